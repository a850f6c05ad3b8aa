/*
 * Holds the top UI camera, reachable through the static instance.
 */
using UnityEngine;


public class MenuGroupCamera : MonoBehaviour
{
	public static MenuGroupCamera instance;

	public Camera CameraTOPUI;

	void Awake()
	{
		instance = this;
	}
}
