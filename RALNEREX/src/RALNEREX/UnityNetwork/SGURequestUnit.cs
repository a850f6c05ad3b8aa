/*
 * Tracks the lifecycle of one outgoing request. It starts in Requesting, builds up elapsed time
 * from the deltas passed to Requesting, and compares that time with TimeOut in the same units. It
 * ends through OnCompleted with the reply data or OnTimeout with null, and each end state guards
 * against running the callback twice in a row. Id is the request's RequestType as an int.
 */
using UnityEngine;
using LiteNetLib.Utils;
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace RALNEREX.UnityNetwork
{
    public sealed class SGURequestUnit
    {
        public enum State
        {
            None,
            Requesting,
            Completed,
            Timeout,
            LostConnection
        }

        public SGURequestUnit(ISGURequest request, Action<NetDataReader, SGURequestUnit> callback = null, float requestTimeOut = 10f)
        {
            if (request == null)
            {
                // A null request is rejected up front because Id is read from it.
                throw new NullReferenceException("SGURequestUnit request cannot be null!");
            }

            this.TimeOut = requestTimeOut;
            this.Request = request;
            this.Id = (int)request.GetRequestType();
            this.StateStatus = State.Requesting;
            this.Callback = callback;
        }

        public int Id
        {
            get;
            private set;
        }

        public ISGURequest Request
        {
            get;
            private set;
        }

        public float TimeOut
        {
            get;
            private set;
        }

        private float TimeElapsed
        {
            get;
            set;
        }

        public bool IsTimeOut
        {
            get
            {
                // Example: with a timeout of 10, ten deltas of 1 bring elapsed time to 10, and 10
                // >= 10 counts as timed out.
                return this.TimeElapsed >= this.TimeOut;
            }
        }

        public State StateStatus
        {
            get;
            private set;
        }

        public Action<NetDataReader, SGURequestUnit> Callback
        {
            get;
            private set;
        }

        public void OnCompleted(NetDataReader data)
        {
            // Repeated completions are ignored so the callback sees one reply; a unit that has
            // timed out can still complete later.
            if (this.StateStatus == State.Completed)
                return;

            this.StateStatus = State.Completed;
            if (this.Callback != null)
            {
                this.Callback.Invoke(data, this);
            }
        }

        public void OnTimeout()
        {
            if (this.StateStatus == State.Timeout)
                return;

            this.StateStatus = State.Timeout;
            if (this.Callback != null)
            {
                // Callback exceptions on timeout are caught and logged with the request's id and
                // type instead of propagating.
                try
                {
                    this.Callback.Invoke(null, this);
                }
                catch (Exception e)
                {
                    if (this.Request != null)
                    {
                        Debug.LogErrorFormat("OnTimeout: Id={0}, Type={1}", (int)this.Request.GetRequestType(), this.Request.GetRequestType().ToString());
                    }
                    else
                    {
                        Debug.LogErrorFormat("OnTimeout: Request is null {0}", this.Id);
                    }

                    Debug.LogException(e);
                }
            }
        }

        public void Requesting(float delta)
        {
            // Ticking after completion does nothing; ticking after a timeout sets the state back
            // to Requesting, so a later OnTimeout runs the callback again.
            if (this.StateStatus == State.Completed)
                return;

            this.StateStatus = State.Requesting;
            this.TimeElapsed += delta;
        }
    }//end of class
}//end of namespace
