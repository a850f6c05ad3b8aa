/*
 * Copies a unit's attribute values and two permission toggles between UI input fields and a
 * GUITestData object: GetTestData reads the form into a new object and SetAttributesUI writes an
 * object back into the form.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestStatsComp : MonoBehaviour
{
    public InputField inputMaxHP;
    public InputField inputAtkDamage;
    public InputField inputAtkSpeed;
    public InputField inputAtkRange;
    public InputField inputMovSpeed;
    public InputField inputCritChance;
    public InputField inputCritDamage;
    public InputField inputLifeSteal;
    public InputField inputEvasion;
    public InputField inputCooldown;
    public Toggle toggleAllowUseSkill;
    public Toggle toggleAllowNormalAttack;

    public GUITestData GetTestData()
    {
        var g = new GUITestData();
        var attr = new BaseAttributeData();

        // Parsing uses the current culture and throws FormatException for an empty or non-numeric
        // field; maxHP must be a whole number, so text such as 100.5 fails.
        attr.maxHP = int.Parse(inputMaxHP.text);
        attr.atkDamage = float.Parse(inputAtkDamage.text);
        attr.atkSpeed = float.Parse(inputAtkSpeed.text);
        attr.atkRange = float.Parse(inputAtkRange.text);
        attr.movSpeed = float.Parse(inputMovSpeed.text);
        attr.critChance = float.Parse(inputCritChance.text);
        attr.critDamage = float.Parse(inputCritDamage.text);
        attr.lifeSteal = float.Parse(inputLifeSteal.text);
        attr.evasion = float.Parse(inputEvasion.text);
        attr.cooldownReduction = float.Parse(inputCooldown.text);
        
        g.attr = attr;
        g.allowUseSkill = toggleAllowUseSkill.isOn;
        g.allowNormalAttack = toggleAllowNormalAttack.isOn;

        return g;
    }

    public void SetAttributesUI(GUITestData data)
    {
        // Values are written with ToString in the current culture, the same rules that GetTestData
        // later uses to parse them.
        inputMaxHP.text = data.attr.maxHP.ToString();
        inputAtkDamage.text = data.attr.atkDamage.ToString();
        inputAtkSpeed.text = data.attr.atkSpeed.ToString();
        inputAtkRange.text = data.attr.atkRange.ToString();
        inputMovSpeed.text = data.attr.movSpeed.ToString();
        inputCritChance.text = data.attr.critChance.ToString();
        inputCritDamage.text = data.attr.critDamage.ToString();
        inputLifeSteal.text = data.attr.lifeSteal.ToString();
        inputEvasion.text = data.attr.evasion.ToString();
        inputCooldown.text = data.attr.cooldownReduction.ToString();

        toggleAllowUseSkill.isOn = data.allowUseSkill;
        toggleAllowNormalAttack.isOn = data.allowNormalAttack;
    }
}
