namespace AbilityDraft.ClientData.Enums
{
    /// <summary>
    /// Members are serialized as their integer values 0, 1, 2; reordering changes meaning.
    /// </summary>
    public enum SampleEnum
    {
        One,
        Two,
        Three
    }
}
