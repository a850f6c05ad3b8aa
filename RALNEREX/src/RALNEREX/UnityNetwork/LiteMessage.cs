namespace RALNEREX.UnityNetwork
{
    /// <summary>
    /// One protocol message: its id (a RequestType, MessageToServer or MessageFromServerType
    /// value), the error code of a reply, and the BinaryFormatter body (null when empty).
    /// </summary>
    public class LiteMessage
    {
        public int id;
        public int errorCode;
        public byte[] data;
    }
}
