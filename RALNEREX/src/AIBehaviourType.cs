/// <summary>
/// AI movement behaviour modes. Numbering starts at 1, so default(AIBehaviourType), which is 0,
/// matches no member.
/// </summary>
public enum AIBehaviourType
{
    Stay = 1,
    Wander,
    Patrol
}
