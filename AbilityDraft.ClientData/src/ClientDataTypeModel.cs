/*
 * Reads and writes a fixed set of types in protobuf wire format by hand, as a protobuf-net
 * TypeModel. The base class asks GetKeyImpl for a type's index in knownTypes and passes that index
 * to Serialize or Deserialize, which pick the matching Write or Read overload. The config and list
 * overloads call the SampleClass overloads for nested messages, wrapping each one in StartSubItem
 * and EndSubItem. On read, unknown fields are skipped, while enum numbers outside the three known
 * members throw.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

namespace AbilityDraft.ClientData
{
    public sealed class ClientDataTypeModel : TypeModel
    {

        /// <summary>
        /// A type's position in this array is its key, and Serialize and Deserialize switch on the
        /// same numbers, so reordering or inserting an entry shifts the keys of every later type;
        /// for example SampleClass is key 1 and the enum is key 3.
        /// </summary>
        private static readonly System.Type[] knownTypes = new System.Type[] {
            typeof(AbilityDraft.ClientData.ClientDataConfig),
            typeof(AbilityDraft.ClientData.Models.SampleClass),
            typeof(System.Collections.Generic.List<AbilityDraft.ClientData.Models.SampleClass>),
            typeof(AbilityDraft.ClientData.Enums.SampleEnum)};

        /// <summary>
        /// Writes each ListSample item as field 1 and Sample as field 2, both as length-delimited
        /// sub-messages; a null list or a null Sample writes nothing for that field.
        /// </summary>
        private static void Write(ClientData.ClientDataConfig obj, ProtoWriter dest)
        {
            object value;
            SubItemToken subitem;
            // Only the exact type is accepted, because only its own fields are written here.
            if (obj.GetType() != typeof(ClientData.ClientDataConfig)) TypeModel.ThrowUnexpectedSubtype(typeof(ClientData.ClientDataConfig), obj.GetType());
            List<ClientData.Models.SampleClass> listSample = obj.ListSample;
            if (listSample != null)
            {
                foreach (ClientData.Models.SampleClass item in listSample)
                {
                    // Every element gets its own header, so a list of three items becomes three
                    // separate field-1 entries.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    value = item;
                    // The token from StartSubItem must be handed to EndSubItem after the nested
                    // Write so the sub-message's length prefix is completed.
                    subitem = ProtoWriter.StartSubItem(value, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(subitem, dest);
                }
            }
            value = obj.Sample;
            if (value != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                subitem = ProtoWriter.StartSubItem(value, dest);
                Write((ClientData.Models.SampleClass)value, dest);
                ProtoWriter.EndSubItem(subitem, dest);
            }
        }

        /// <summary>
        /// Loops until ReadFieldHeader returns 0, which marks the end of the message or sub-item.
        /// The instance is created on the first field seen, or after the loop if there were none,
        /// so even an empty message yields a non-null config.
        /// </summary>
        private static ClientData.ClientDataConfig Read(ClientData.ClientDataConfig obj, ProtoReader source)
        {
            object value;
            int fieldNumber;
            int key;
            SubItemToken subitem;
            List<ClientData.Models.SampleClass> listSample;
            ClientData.Models.SampleClass sample;
            while ((key = source.ReadFieldHeader()) > 0)
            {
                switch (key)
                {
                    case 1:
                        // NoteObject registers the new instance with the reader before its fields
                        // are filled.
                        if (obj == null) ProtoReader.NoteObject(obj = new ClientData.ClientDataConfig(), source);
                        listSample = obj.ListSample;
                        // Keeps the original reference so the property is set only when a new list
                        // had to be created.
                        value = listSample;
                        if (listSample == null) listSample = new List<ClientData.Models.SampleClass>();
                        fieldNumber = source.FieldNumber;
                        // Consumes a run of adjacent field-1 entries in one pass, since
                        // TryReadFieldHeader advances only when the next header has that field
                        // number; a later non-adjacent field 1 re-enters this case and appends to
                        // the same list.
                        do
                        {
                            subitem = ProtoReader.StartSubItem(source);
                            // Each element starts from null, so a new SampleClass is made per
                            // entry.
                            listSample.Add(Read((ClientData.Models.SampleClass)null, source));
                            ProtoReader.EndSubItem(subitem, source);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        if (value != listSample) obj.ListSample = listSample;
                        break;
                    case 2:
                        if (obj == null) ProtoReader.NoteObject(obj = new ClientData.ClientDataConfig(), source);
                        sample = obj.Sample;
                        subitem = ProtoReader.StartSubItem(source);
                        // An existing Sample is passed in, so a repeated field 2 merges its fields
                        // into the same object instead of replacing it.
                        sample = Read(sample, source);
                        ProtoReader.EndSubItem(subitem, source);
                        if (sample != null) obj.Sample = sample;
                        break;
                    default:
                        if (obj == null) ProtoReader.NoteObject(obj = new ClientData.ClientDataConfig(), source);
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) ProtoReader.NoteObject(obj = new ClientData.ClientDataConfig(), source);
            return obj;
        }

        /// <summary>
        /// Writes Variable1 as field 1 when it is not null, and VariableEnum as field 2 only when
        /// it is not TEST0, so an object holding TEST0 writes no field 2 at all.
        /// </summary>
        private static void Write(ClientData.Models.SampleClass obj, ProtoWriter dest)
        {
            object value;
            SubItemToken subitem;
            if (obj.GetType() != typeof(ClientData.Models.SampleClass)) TypeModel.ThrowUnexpectedSubtype(typeof(ClientData.Models.SampleClass), obj.GetType());
            value = obj.Variable1;
            if (value != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString((string)value, dest);
            }
            ClientData.Enums.SampleEnum enumValue = obj.VariableEnum;
            if (enumValue != ClientData.Enums.SampleEnum.TEST0)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                // Maps each member to its wire number explicitly; a value outside the three
                // members, such as the integer 5 cast to the enum, throws instead of being
                // written.
                switch (enumValue)
                {
                    case ClientData.Enums.SampleEnum.TEST0:
                        ProtoWriter.WriteInt32(0, dest);
                        break;
                    case ClientData.Enums.SampleEnum.TEST1:
                        ProtoWriter.WriteInt32(1, dest);
                        break;
                    case ClientData.Enums.SampleEnum.TEST2:
                        ProtoWriter.WriteInt32(2, dest);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(dest, enumValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Wire numbers 0, 1 and 2 map to TEST0, TEST1 and TEST2, and any other number throws. If
        /// field 2 is absent, VariableEnum keeps whatever the object already held, or the new
        /// instance's default.
        /// </summary>
        private static ClientData.Models.SampleClass Read(ClientData.Models.SampleClass obj, ProtoReader source)
        {
            int key;
            string variable1;
            int rawEnum;
            ClientData.Enums.SampleEnum variableEnum = 0;
            while ((key = source.ReadFieldHeader()) > 0)
            {
                switch (key)
                {
                    case 1:
                        if (obj == null) ProtoReader.NoteObject(obj = new ClientData.Models.SampleClass(), source);
                        variable1 = source.ReadString();
                        if (variable1 != null) obj.Variable1 = variable1;
                        break;
                    case 2:
                        if (obj == null) ProtoReader.NoteObject(obj = new ClientData.Models.SampleClass(), source);
                        rawEnum = source.ReadInt32();
                        switch (rawEnum)
                        {
                            case 0:
                                variableEnum = ClientData.Enums.SampleEnum.TEST0;
                                break;
                            case 1:
                                variableEnum = ClientData.Enums.SampleEnum.TEST1;
                                break;
                            case 2:
                                variableEnum = ClientData.Enums.SampleEnum.TEST2;
                                break;
                            default:
                                source.ThrowEnumException(typeof(ClientData.Enums.SampleEnum), rawEnum);
                                break;
                        }
                        obj.VariableEnum = variableEnum;
                        break;
                    default:
                        if (obj == null) ProtoReader.NoteObject(obj = new ClientData.Models.SampleClass(), source);
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) ProtoReader.NoteObject(obj = new ClientData.Models.SampleClass(), source);
            return obj;
        }

        /// <summary>
        /// Uses the same layout as the config's list field, repeated field 1 sub-messages, so a
        /// list written here reads back as a config's ListSample and the reverse.
        /// </summary>
        private static void Write(List<ClientData.Models.SampleClass> obj, ProtoWriter dest)
        {
            object value;
            SubItemToken subitem;
            if (obj.GetType() != typeof(List<ClientData.Models.SampleClass>)) TypeModel.ThrowUnexpectedSubtype(typeof(List<ClientData.Models.SampleClass>), obj.GetType());
            foreach (ClientData.Models.SampleClass item in obj)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                value = item;
                subitem = ProtoWriter.StartSubItem(value, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(subitem, dest);
            }
        }

        /// <summary>
        /// Appends to the list passed in, or to a new one when it is null; fields other than 1 are
        /// skipped, and no input still returns an empty list.
        /// </summary>
        private static List<ClientData.Models.SampleClass> Read(List<ClientData.Models.SampleClass> obj, ProtoReader source)
        {
            int fieldNumber;
            SubItemToken subitem;
            int key;
            while ((key = source.ReadFieldHeader()) > 0)
            {
                switch (key)
                {
                    case 1:
                        if (obj == null) ProtoReader.NoteObject(obj = new List<ClientData.Models.SampleClass>(), source);
                        if (obj == null) obj = new List<ClientData.Models.SampleClass>();
                        // Stores the current field number so the inner loop keeps reading only
                        // while the next header repeats it.
                        fieldNumber = source.FieldNumber;
                        do
                        {
                            subitem = ProtoReader.StartSubItem(source);
                            obj.Add(Read((ClientData.Models.SampleClass)null, source));
                            ProtoReader.EndSubItem(subitem, source);
                        } while (source.TryReadFieldHeader(fieldNumber));
                        break;
                    default:
                        if (obj == null) ProtoReader.NoteObject(obj = new List<ClientData.Models.SampleClass>(), source);
                        source.SkipField();
                        break;
                }
            }
            if (obj == null) ProtoReader.NoteObject(obj = new List<ClientData.Models.SampleClass>(), source);
            return obj;
        }

        /// <summary>
        /// A bare enum value is written as a field-1 varint holding its wire number.
        /// </summary>
        private static void Write(ClientData.Enums.SampleEnum obj, ProtoWriter dest)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            switch (obj)
            {
                case ClientData.Enums.SampleEnum.TEST0:
                    ProtoWriter.WriteInt32(0, dest);
                    break;
                case ClientData.Enums.SampleEnum.TEST1:
                    ProtoWriter.WriteInt32(1, dest);
                    break;
                case ClientData.Enums.SampleEnum.TEST2:
                    ProtoWriter.WriteInt32(2, dest);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(dest, obj);
                    break;
            }
        }

        /// <summary>
        /// Reads the varint directly without a field header loop; the obj argument only selects
        /// this overload and is not used.
        /// </summary>
        private static ClientData.Enums.SampleEnum Read(ClientData.Enums.SampleEnum obj, ProtoReader source)
        {
            int value = source.ReadInt32();
            switch (value)
            {
                case 0: return ClientData.Enums.SampleEnum.TEST0;
                case 1: return ClientData.Enums.SampleEnum.TEST1;
                case 2: return ClientData.Enums.SampleEnum.TEST2;
                default:
                    source.ThrowEnumException(typeof(ClientData.Enums.SampleEnum), value);
                    // ThrowEnumException throws, so this return is reached only to satisfy the
                    // method's return type.
                    return default(ClientData.Enums.SampleEnum);
            }
        }

        /// <summary>
        /// Returns -1 for any type not in the array; only an exact match counts, so a subclass of a
        /// listed type also gets -1.
        /// </summary>
        protected override int GetKeyImpl(System.Type T)
        {
            return System.Array.IndexOf(knownTypes, T);
        }

        /// <summary>
        /// The key comes from GetKeyImpl; any key outside 0 to 3 writes nothing.
        /// </summary>
        protected override void Serialize(int key, object value, ProtoWriter dest)
        {
            switch (key)
            {
                case 0:
                    Write((ClientData.ClientDataConfig)value, dest);
                    break;
                case 1:
                    Write((ClientData.Models.SampleClass)value, dest);
                    break;
                case 2:
                    Write((System.Collections.Generic.List<AbilityDraft.ClientData.Models.SampleClass>)value, dest);
                    break;
                case 3:
                    Write((AbilityDraft.ClientData.Enums.SampleEnum)value, dest);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The value is an existing instance to merge into, or null to create a new one; an unknown
        /// key returns null.
        /// </summary>
        protected override object Deserialize(int key, object value, ProtoReader source)
        {
            switch (key)
            {
                case 0:
                    return Read((ClientData.ClientDataConfig)value, source);
                case 1:
                    return Read((ClientData.Models.SampleClass)value, source);
                case 2:
                    return Read((System.Collections.Generic.List<AbilityDraft.ClientData.Models.SampleClass>)value, source);
                case 3:
                    // The enum arrives boxed, so a null value is replaced with the default member
                    // before calling Read.
                    if ((value != null)) return Read((ClientData.Enums.SampleEnum)value, source);
                    else return Read(default(ClientData.Enums.SampleEnum), source);
                default:
                    return null;
            }
        }
    }
}
