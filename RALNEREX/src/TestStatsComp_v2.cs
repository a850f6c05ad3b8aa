/*
 * Drives a stats test panel for one BaseCharacter. Buttons step the weapon type, or the weapon
 * tier within a type. After each change, the labels show every total attribute beside its gain
 * over the class base stat. Each weapon path calls InitWeapon, InitCharacterStats, the animation
 * refresh and then SetAttributesUI, in that order, so the labels read totals computed for the new
 * weapon. GetTestData snapshots the weapon and toggle state into a GUITestData_v2.
 */
using System;
using MessageBox;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestStatsComp_v2 : MonoBehaviour
{
    public Text lbMaxHP;
    public Text lbAtkDamage;
    public Text lbAtkSpeed;
    public Text lbAtkRange;
    public Text lbMovSpeed;
    public Text lbCritChance;
    public Text lbCritDamage;
    public Text lbLifeSteal;
    public Text lbEvasion;
    public Text lbCooldown;
    public Text lbWeaponName;

    public Toggle toggleAllowUseSkill;
    public Toggle toggleAllowNormalAttack;
    public Toggle togglePrototype1;
    public Toggle togglePrototype2;

    public BaseCharacter character;
    // v2
    public ConfigWeaponRecord record;


    private void Start()
    {
    }

    /// <summary>
    /// Copies the character's weapon type, the equipped weapon id and the two toggle states into a
    /// new GUITestData_v2. togglePrototype1 and togglePrototype2 are not read.
    /// </summary>
    public GUITestData_v2 GetTestData()
    {
        GUITestData_v2 data = new GUITestData_v2();
        data.weaponType = (int)character.weaponType;
        data.allowUseSkill = toggleAllowUseSkill.isOn;
        data.allowNormalAttack = toggleAllowNormalAttack.isOn;
        data.weaponId = character.weaponEquippedId;

        return data;
    }

    /// <summary>
    /// Each label reads "total (+gain)" with the gain in green, where gain is the total minus the
    /// actor class base stat. For example, a maxHP of 1200 over a base of 1000 shows "1200 (+200)".
    /// Crit damage, life steal and evasion always show +0, and the move-speed gain is rounded to
    /// two decimals.
    /// </summary>
    public void SetAttributesUI(bool allowUseSkill, bool allowNormalAttack)
    {
        // update UI
        lbMaxHP.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.maxHP, character.totalAttr.maxHP - character.actorClass.baseStat.maxHP);
        lbAtkDamage.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.atkDamage, character.totalAttr.atkDamage - character.actorClass.baseStat.atkDamage);
        lbAtkSpeed.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.atkSpeed, character.totalAttr.atkSpeed - character.actorClass.baseStat.atkSpeed);
        lbAtkRange.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.atkRange, character.totalAttr.atkRange - character.actorClass.baseStat.atkRange);
        lbMovSpeed.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.movSpeed, Math.Round(character.totalAttr.movSpeed - character.actorClass.baseStat.movSpeed, 2));
        lbCritChance.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.critChance, character.totalAttr.critChance - character.actorClass.baseStat.critChance);
        lbCritDamage.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.critDamage, 0);
        lbLifeSteal.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.lifeSteal, 0);
        lbEvasion.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.evasion, 0);
        lbCooldown.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.cooldownReduction, character.totalAttr.cooldownReduction - character.actorClass.baseStat.cooldownReduction);

        // Setting isOn raises onValueChanged only when the value differs. The callers in this
        // class pass the toggles' own current values.
        toggleAllowUseSkill.isOn = allowUseSkill;
        toggleAllowNormalAttack.isOn = allowNormalAttack;
    }

    /// <summary>
    /// Steps the weapon type and wraps it, using the weapon animation record count as the number of
    /// types. With 10 records, type 9 plus 1 becomes 0, and type 0 minus 1 becomes 9.
    /// </summary>
    public void OnClickedChangeWeapon(int step)
    {
        var weaponType = (int)character.currWeapon.weaponType;
        weaponType += step;
        // A step that lands on Torc, Bracelet or Staff moves one step further, so those types are
        // passed over. This check runs before the wrap below.
        if (weaponType == (int)WeaponType.Torc || weaponType == (int)WeaponType.Bracelet || weaponType == (int)WeaponType.Staff)
        {
            weaponType += step;
        }

        if (weaponType >= SGConfigManager.configWeaponAnim.Records.Count)
            weaponType = 0;
        else if (weaponType < 0)
            weaponType = SGConfigManager.configWeaponAnim.Records.Count - 1;

        OnChangeWeapon(weaponType);
    }


    /// <summary>
    /// Finds the equipped weapon among the weapons of the current type and moves step places from
    /// it, wrapping at both ends. With four weapons and the last equipped, step 1 selects list[0].
    /// If the equipped id is not in the list, nothing changes.
    /// </summary>
    public void OnClickedChangeTier(int step)
    {
        var list = SGConfigManager.configWeapon.GetListWeaponByType(character.currWeapon.weaponType);
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].id == character.weaponEquippedId)
            {
                if (step > 0)
                {
                    if (i + step < list.Count)
                    {
                        character.InitWeapon(list[i + step].id, 1, 1,0,null);
                        record = list[i + step];
                    }
                    else
                    {
                        character.InitWeapon(list[0].id, 1, 1,0,null);
                        record = list[0];
                    }
                }
                else
                {
                    if (i + step >= 0)
                    {
                        character.InitWeapon(list[i + step].id, 1, 1, 0, null);
                        record = list[i + step];
                    }
                    else
                    {
                        character.InitWeapon(list[list.Count - 1].id, 1, 1,0,null);
                        record = list[list.Count - 1];
                    }
                }
                lbWeaponName.text = I2.Loc.LocalizationManager.GetLocalizeWithName(record.displayName);
                character.InitCharacterStats();
                character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
                SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
                return;
            }
        }
    }


    /// <summary>
    /// Applies a weapon by id and uses its config record for the localised label. An id of 0
    /// changes nothing.
    /// </summary>
    public void ChangeWeaponFirstTime(int weaponId)
    {
        if(weaponId == 0)
        {
            return;
        }
        character.InitWeapon(weaponId, 1, 1, 0, null);
        record = SGConfigManager.configWeapon.GetWeaponByID(weaponId);
        lbWeaponName.text = I2.Loc.LocalizationManager.GetLocalizeWithName(record.displayName);
        character.InitCharacterStats();
        character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
        SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
    }

    /// <summary>
    /// Switches weapon type, setting weaponEquippedId to -1 and giving InitWeapon -1 as the id. The
    /// label takes currWeapon's displayName without the localisation lookup.
    /// </summary>
    public void OnChangeWeapon(int curWeaponType)
    {
        character.weaponType = (WeaponType)curWeaponType;
        character.weaponEquippedId = -1;
        character.InitWeapon(-1, 1, 1, 0, null);
        lbWeaponName.text = character.currWeapon.displayName;
        character.InitCharacterStats();
        character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
        SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
    }
}
