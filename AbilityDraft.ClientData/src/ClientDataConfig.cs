/*
 * Root protobuf-net message holding a SampleClass list and one separate SampleClass, filled
 * through the constructor or the setters.
 */
using AbilityDraft.ClientData.Models;
using ProtoBuf;
using System.Collections.Generic;

namespace AbilityDraft.ClientData
{
    [ProtoContract]
    public class ClientDataConfig
    {
        public ClientDataConfig() { }
        public ClientDataConfig(List<SampleClass> listSample, SampleClass sample)
        {
            ListSample = listSample;
            Sample = sample;
        }

        /// <summary>
        /// Field tags 1 and 2 identify members on the wire, so renumbering them breaks reading
        /// existing data.
        /// </summary>
        [ProtoMember(1)]
        public List<SampleClass> ListSample { get; set; }

        [ProtoMember(2)]
        public SampleClass Sample { get; set; }
    }
}
