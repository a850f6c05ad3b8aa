/*
 * Protobuf-net message pairing a string with a SampleEnum value, settable by constructor or
 * properties.
 */
using AbilityDraft.ClientData.Enums;
using ProtoBuf;

namespace AbilityDraft.ClientData.Models
{
    [ProtoContract]
    public class SampleClass
    {
        [ProtoMember(1)]
        public string Variable1 { get; set; }

        [ProtoMember(2)]
        public SampleEnum VariableEnum { get; set; }

        /// <summary>
        /// Parameterless constructor lets protobuf-net create instances before filling properties.
        /// </summary>
        public SampleClass() { }

        public SampleClass(string variable1, SampleEnum variableEnum)
        {
            Variable1 = variable1;
            VariableEnum = variableEnum;
        }
    }
}
