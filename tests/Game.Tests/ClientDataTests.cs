/*
 * Checks that ClientDataTypeModel writes a value to a memory stream and reads back an equal one.
 * The values tried are a config holding a list and a single sample, a bare list, and a bare enum.
 * It also checks that an enum value outside SampleEnum's members is refused.
 */
using System.Collections.Generic;
using System.IO;
using AbilityDraft.ClientData;
using AbilityDraft.ClientData.Enums;
using AbilityDraft.ClientData.Models;
using Xunit;

public class ClientDataTests
{
    /// <summary>
    /// Serializes into a fresh stream and deserializes from it with a new model, so only what was
    /// written survives.
    /// </summary>
    static T RoundTrip<T>(T value)
    {
        var model = new ClientDataTypeModel();
        using var stream = new MemoryStream();
        model.Serialize(stream, value);
        // Rewinds the stream, since writing leaves the position at the end and reading starts from
        // the current position.
        stream.Position = 0;
        // Passing null as the existing instance has the model build a new object of type T.
        return (T)model.Deserialize(stream, null, typeof(T));
    }

    [Fact]
    public void ConfigReadsBackEqualFieldByField()
    {
        var config = new ClientDataConfig(
            new List<SampleClass> { new SampleClass("a", SampleEnum.TEST1), new SampleClass("b", SampleEnum.TEST2) },
            new SampleClass("single", SampleEnum.TEST0));

        var back = RoundTrip(config);

        Assert.Equal(2, back.ListSample.Count);
        Assert.Equal("a", back.ListSample[0].Variable1);
        Assert.Equal(SampleEnum.TEST1, back.ListSample[0].VariableEnum);
        Assert.Equal("b", back.ListSample[1].Variable1);
        Assert.Equal(SampleEnum.TEST2, back.ListSample[1].VariableEnum);
        Assert.Equal("single", back.Sample.Variable1);
        Assert.Equal(SampleEnum.TEST0, back.Sample.VariableEnum);
    }

    [Fact]
    public void TopLevelListAndEnumRoundTrip()
    {
        var list = RoundTrip(new List<SampleClass> { new SampleClass("x", SampleEnum.TEST2) });
        Assert.Equal("x", Assert.Single(list).Variable1);
        Assert.Equal(SampleEnum.TEST2, RoundTrip(SampleEnum.TEST2));
    }

    [Fact]
    public void UnknownEnumValueIsRefused()
    {
        var model = new ClientDataTypeModel();
        using var stream = new MemoryStream();
        // (SampleEnum)7 is past the enum's members, and the model refuses it with a ProtoException
        // while writing.
        Assert.ThrowsAny<ProtoBuf.ProtoException>(() => model.Serialize(stream, new SampleClass("x", (SampleEnum)7)));
    }
}
