using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

/// <summary>
/// Binary (BinaryFormatter) form of the objects sent to and from the game server, the same form
/// SGUBaseMessageFromServer reads, so every class sent this way is [Serializable].
/// </summary>
public static class SerializeData
{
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
            return (T)new BinaryFormatter().Deserialize(m);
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
