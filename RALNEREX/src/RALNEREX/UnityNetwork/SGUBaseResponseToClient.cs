/*
 * Sends a reply to a peer over LiteNetLib. Send writes a header of the short 1001, the response id
 * and the error code into a fresh NetDataWriter. When the code is 0 it lets the subclass Write its
 * payload, then sends the writer reliably and in order. Send needs a peer, which only the
 * constructor taking a NetPeer sets.
 */
using System;
using System.Reflection;
using LiteNetLib;
using LiteNetLib.Utils;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace RALNEREX.UnityNetwork
{
    public abstract class SGUBaseResponseToClient
    {
        public int rid
        {
            get;
            private set;
        }

        public NetPeer peer
        {
            get;
            private set;
        }

        public ErrorCode errorCode
        {
            get;
            private set;
        }

        public NetDataWriter writer
        {
            get;
            private set;
        }

        public SGUBaseResponseToClient(int id, ErrorCode errorCode) : base()
        {
            this.rid = id;
            this.errorCode = errorCode;
        }

        public SGUBaseResponseToClient(NetPeer peer, int id, ErrorCode errorCode) : base()
        {
            this.peer = peer;
            this.rid = id;
            this.errorCode = errorCode;
        }

        public void Send()
        {
            LiteMessage response = new LiteMessage();
            response.id = this.rid;
            response.errorCode = (int)this.errorCode;
            response.data = null;


            // writer is created here before Write runs, so subclasses append to it inside Write
            // and cannot use it earlier.
            writer = new NetDataWriter();
            writer.Put((Int16)1001);
            writer.Put(response.id);
            writer.Put(response.errorCode);

            if ((int)errorCode == 0)
            {
                Write();
                Type type = this.GetType();
                // Non-public fields are also serialized into response.data, but only the writer is
                // sent; the two sizes are logged for comparison.
                var fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                if (fields.Length > 0)
                {
                    object[] fieldValues = new object[fields.Length];
                    for (int i = 0; i < fields.Length; i++)
                    {
                        fieldValues[i] = fields[i].GetValue(this);
                    }

                    object data = fieldValues;
                    response.data = SerializeData.ToBinary(data);
                    Debug.LogWarning("Old Size Data = " + response.data.Length);
                    Debug.LogWarning("New Size Data = " + writer.Length);
                }
            }
            peer.Send(writer, DeliveryMethod.ReliableOrdered);
        }

        public abstract void Write();
    }
}
