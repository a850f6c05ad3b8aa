/*
 * Builds an outgoing LiteMessage whose id is the message type and whose data is the binary form of
 * all public instance field values, collected by reflection into an object array in field order. A
 * reader that assigns values by index must see the fields in the same order.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace RALNEREX.UnityNetwork
{
    public abstract class SGUBaseMessageToServer : ISGUFMessageToServer
    {

        public MessageToServer MessageType
        {
            get;
            protected set;
        }

        public SGUBaseMessageToServer(MessageToServer type) : base()
        {
            this.MessageType = type;
        }

        public LiteMessage GetRequestData()
        {
            LiteMessage request = new LiteMessage();
            request.id = (int)this.MessageType;

            Type type = this.GetType();
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            // With no public fields, data is left unset and only the id is sent.
            if (fields.Length > 0)
            {
                object[] fieldValues = new object[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    fieldValues[i] = fields[i].GetValue(this);
                }
                request.data = SerializeData.ToBinary(fieldValues);
            }
            return request;
        }
    }//end of class
}
