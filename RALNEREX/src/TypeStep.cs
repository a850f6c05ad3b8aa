/// <summary>
/// Tutorial step kinds: none, NPC chat box, single button select or multiple button select.
/// </summary>
public enum TypeStep
{
    None,
    NPCChatBox,
    ButtonSelect,
    MutiButtonSelect
}
