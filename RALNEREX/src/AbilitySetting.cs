using System.Collections.Generic;

/// <summary>
/// Ability timing rules per game mode: the delay between skills in the fixed-order cooldown loop
/// and the point pool of the Elixir mode. GetSetting picks the mode; ApplySetting readies a skill
/// copy under it.
/// </summary>
public static class AbilitySetting
{
    public class Setting
    {
        public float DelayCooldown = 1f;
        public float CooldownPointStart = 3f;
        public float CooldownPointMax = 10f;
    }

    static readonly Dictionary<GameMode, Setting> settings = new Dictionary<GameMode, Setting>();
    static Setting current = new Setting();

    public static Setting GetSetting(GameMode mode)
    {
        if (!settings.TryGetValue(mode, out current))
        {
            current = new Setting();
            settings[mode] = current;
        }
        return current;
    }

    public static Setting GetCurrentSetting()
    {
        return current;
    }

    /// <summary>Clears the skill's cooldown state so it starts the match ready.</summary>
    public static BaseSkill ApplySetting(BaseSkill skill)
    {
        if (skill != null)
        {
            skill.cooldownTimer = 0;
            skill.QueueCooldown = false;
            skill.stopCoolDown = false;
        }
        return skill;
    }
}
