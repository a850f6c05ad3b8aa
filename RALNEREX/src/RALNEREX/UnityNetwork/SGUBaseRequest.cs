/*
 * Turns a request into a LiteMessage whose id is RequestType and whose data is the binary form of
 * the public instance field values in reflection order. Subclasses set RequestType through its
 * protected setter.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace RALNEREX.UnityNetwork
{
    public abstract class SGUBaseRequest : ISGURequest
    {
        public RequestType RequestType
        {
            get;
            protected set;
        }

        public LiteMessage GetRequestData()
        {
            LiteMessage request = new LiteMessage();
            request.id = (int)this.RequestType;

            Type type = this.GetType();
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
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

        /// <summary>
        /// SGURequestUnit reads this and uses it as its Id.
        /// </summary>
        public RequestType GetRequestType()
        {
            return this.RequestType;
        }
    }//end of class
}
