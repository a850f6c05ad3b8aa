/*
 * Holds the UI references for one match replay row: name, clan, level, rank points and three
 * marker icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVEMatchReplayItem : MonoBehaviour
{
	public Text lbNickName;
	public Text lbClanName;
	public Text lbLevel;
	public Text lbRankPoint;
	public GameObject iconMinTime;
	public GameObject iconMinHp;
	public GameObject iconFirstComplete;
}
