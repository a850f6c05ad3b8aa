/*
 * Holds one slot's assigned skill id and chosen level.
 */
using UnityEngine;

public class TestSkillsButton : MonoBehaviour
{
    public int id;
    public int level;
}
