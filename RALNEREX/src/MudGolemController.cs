/// <summary>
/// The golem MudGolemSkill summons: a ShardGolemController that also carries the lifetime and
/// boulder cooldown MudGolemSkill sets for its shard golems.
/// </summary>
public class MudGolemController : ShardGolemController
{
    [UnityEngine.HideInInspector] public float lifeTimeShardGolem;
    [UnityEngine.HideInInspector] public float cooldownHurlBoulderShardgolem;
}
