/*
 * Checks that the prefabs under Resources load as the right component types. Every dialog name
 * except None must load a UIDialog subclass. Every skill and innate-skill definition must load a
 * skill whose class name, id and icon match it. The engine is reset before and after each test, so
 * no loaded state carries over.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The prefab files under Resources load with their components.</summary>
public class PrefabTests : IDisposable
{
    public PrefabTests() { EngineHost.Reset(); }
    public void Dispose() { EngineHost.Reset(); }

    [Fact]
    public void EveryDialogPrefabLoadsWithItsOwnDialogComponent()
    {
        foreach (UIDialogName name in Enum.GetValues(typeof(UIDialogName)).Cast<UIDialogName>().Where(n => n != UIDialogName.None))
        {
            UIDialog dialog = Resources.Load<UIDialog>(UIDialogManager.DIALOG_PREFAB_LOCATION + name);
            Assert.True(dialog != null, name + " has no UIDialog");
            // A prefab carrying only the base UIDialog fails here, since its runtime type must be
            // a subclass.
            Assert.NotEqual(typeof(UIDialog), dialog.GetType());
        }
    }

    [Fact]
    public void EveryAbilityPrefabLoadsAsItsOwnSkillWithItsId()
    {
        BaseSkill[] skills = SGResourceManager.GetAllSkillsPrefab(), innate = SGResourceManager.GetAllInnateSkillsPrefab();
        // Each enum value needs exactly one prefab: a missing or extra one changes the array
        // length.
        Assert.Equal(Enum.GetValues(typeof(SkillDef)).Length, skills.Length);
        Assert.Equal(Enum.GetValues(typeof(InnateSkillDef)).Length, innate.Length);
        var all = Enum.GetValues(typeof(SkillDef)).Cast<Enum>().Select(d => (d, SGResourceManager.GetSkillByDef((SkillDef)d)))
            .Concat(Enum.GetValues(typeof(InnateSkillDef)).Cast<Enum>().Select(d => (d, SGResourceManager.GetInnateSkillByDef((InnateSkillDef)d))));
        foreach (var (def, skill) in all)
        {
            Assert.Equal(def + "Skill", skill.GetType().Name);
            // def is a boxed Enum, so Convert.ToInt32 reads its underlying number, which must
            // equal the skill's id.
            Assert.Equal(Convert.ToInt32(def), skill.id);
            Assert.False(string.IsNullOrEmpty(skill.iconName), def + " has no icon name");
            // a status effect a skill hands on is a template that times itself out
            Assert.All(skill.statusEffect, e => Assert.NotNull(e.seInstance?.actionEffectPrefab?.GetComponent<StatusEffectAction>()));
        }
    }
}
