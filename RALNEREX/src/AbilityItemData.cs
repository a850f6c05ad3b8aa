/*
 * Plain data record for one ability: its skill, level, experience, icon and unlock state.
 */
using UnityEngine;

public class AbilityItemData
{
    public int ID;
    public BaseSkill ItemSkill;
    public bool IsEquip;
    public int Level;
    public int Exp;
    public Sprite Img;
    public bool IsUnlock;
}
