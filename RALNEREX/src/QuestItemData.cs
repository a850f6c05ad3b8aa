/*
 * Plain state for one quest: its progress, claim and lock flags, and its parameter, with no
 * behavior.
 */
using UnityEngine;

public class QuestItemData
{
    public string ID;
    public string QuestCategory;
    public double Count;
    public bool isCompleted;
    public bool isClam;
    public int Star;
    public string QuestType;
    public int QuestTarget;
    public string QuestParameter;
    public bool isLock;
}
