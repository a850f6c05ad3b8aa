/*
 * Three sample values numbered 0, 1 and 2 by declaration order; reordering changes their
 * serialized numbers.
 */
namespace AbilityDraft.ClientData.Enums
{
    public enum SampleEnum
    {
        TEST0,
        TEST1,
        TEST2
    }
}
