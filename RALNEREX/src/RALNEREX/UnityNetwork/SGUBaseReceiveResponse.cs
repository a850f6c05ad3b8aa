/*
 * Base for responses read from a NetDataReader. GetResponseData reads an int error code first and
 * constructs T with that code. Only when the code is 0 does the instance Read the rest of the data
 * and Execute. Failures are logged, and the partly filled response is still returned.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using LiteNetLib.Utils;
using UnityEngine;

namespace RALNEREX.UnityNetwork
{
    public abstract class SGUBaseReceiveResponse : ISGUReceiveResponse
    {
        protected int errorCode;

        public SGUBaseReceiveResponse(int _errorCode)
        {
            errorCode = _errorCode; 
        }

        public abstract void Read(NetDataReader reader);
        public abstract void Execute();

        public ErrorCode ErrorCode
        {
            get
            {
                return (ErrorCode)errorCode;
            }
        }

        public static T GetResponseData<T>(NetDataReader _data) where T : ISGUReceiveResponse
        {
            var isSuccess = false;
            T resp = default(T);
            // A null reader is treated as error code 4, so T is still built and returned without
            // any reading.
            var errCode = _data != null ? _data.GetInt() : 4;
            // An int's GetHashCode is the value itself, so T's constructor gets the raw code; T
            // needs a public constructor taking one int.
            resp = (T)Activator.CreateInstance(typeof(T), errCode.GetHashCode());
            isSuccess = true;
            if (isSuccess)
            {
                try
                {
                    if (errCode == 0)
                    {
                        resp.Read(_data);
                        resp.Execute();
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogErrorFormat("Could not read the data of class = {0}, reason:{1}", typeof(T), ex.StackTrace);
                }

            }
            return resp;
        }
    }//end of class
}
