using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

/// <summary>
/// Binary (BinaryFormatter) form of the objects sent to and from the game server, the same form
/// SGUBaseMessageFromServer reads, so every class sent this way is [Serializable].
/// </summary>
public static class SerializeData
{
    /// <summary>
    /// The only types that bytes from the other side may make: the game's own classes, and the plain
    /// values and generic collections (List, Dictionary, ...) of the core library that hold them.
    /// </summary>
    public static readonly SerializationBinder Binder = new GameTypesBinder();

    sealed class GameTypesBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !Allowed(type))
                throw new SerializationException("Type not allowed in a message: " + typeName);
            return type;
        }

        static bool Allowed(Type type)
        {
            if (type.IsArray)
                return Allowed(type.GetElementType());
            if (type.IsGenericType && !type.GetGenericArguments().All(Allowed))
                return false;
            return type.Assembly == typeof(SerializeData).Assembly || type.IsPrimitive || type == typeof(string)
                || type.IsGenericType && type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic";
        }
    }

    public static byte[] ToBinary(object obj)
    {
        if (obj == null)
            return null;
        using (var m = new MemoryStream())
        {
            new BinaryFormatter().Serialize(m, obj);
            return m.ToArray();
        }
    }

    public static T FromBinary<T>(byte[] data)
    {
        if (data == null || data.Length == 0)
            return default(T);
        using (var m = new MemoryStream(data))
        {
            return (T)new BinaryFormatter { Binder = Binder }.Deserialize(m);
        }
    }

    /// <summary>
    /// A server push after its short 1002: the message id, then the length-prefixed body when there
    /// is one (the layout the client's own 1003 messages use).
    /// </summary>
    public static LiteMessage ToEmitMessage(NetDataReader reader)
    {
        LiteMessage msg = new LiteMessage();
        msg.id = reader.GetInt();
        if (reader.AvailableBytes > 0)
            msg.data = reader.GetBytesWithLength();
        return msg;
    }
}
