/*
 * Fills a server message's public instance fields from a binary-serialized object array and leaves
 * Process to each subclass. Read deserializes the bytes with the shared binder. It then copies the
 * values into fields by position, in the order reflection returns the fields.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace RALNEREX.UnityNetwork
{
    public abstract class SGUBaseMessageFromServer : ISGUMessageFromServer
    {
        public abstract void Process();

        public void Read(byte[] data)
        {
            // Null or empty data leaves every field unchanged.
            if (data != null && data.Length > 0)
            {
                using (var m = new MemoryStream())
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = SerializeData.Binder;
                    m.Write(data, 0, data.Length);
                    m.Seek(0, SeekOrigin.Begin);

                    object o = bf.Deserialize(m);
                    Type type = this.GetType();

                    FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
                    // This cast throws if the payload is not an object array.
                    object[] values = (object[])o;
                    // A count mismatch is only logged: surplus values are ignored, and fields
                    // beyond the array's end keep their current values.
                    if (fields.Length != values.Length)
                    {
                        Debug.LogError("Data response not same number fields");
                    }
                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (i >= values.Length)
                        {
                            break;
                        }
                        fields[i].SetValue(this, values[i]);
                    }
                }
            }
        }
    }//end of class
}
