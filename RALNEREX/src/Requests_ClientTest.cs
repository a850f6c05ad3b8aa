/*
 * Exercises a request/response round trip with fixed data. The request holds the list 1, 2, 3, 4,
 * and the reply is read as an int, a float, a string and an int array, in that order. Execute then
 * only writes a log line.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ClientTestRequest : SGUBaseRequest
{
    public List<int> testList;
    public ClientTestRequest()
    {
        this.RequestType = RequestType.TEST_REQUEST;
        testList = new List<int>();
        testList.Add(1);
        testList.Add(2);
        testList.Add(3);
        testList.Add(4);
    }
}
public class ClientTestResponse : SGUBaseReceiveResponse
{
    public int testInt;
    public float testFloat;
    public string testString;
    public int[] testInts;

    public ClientTestResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        testInt = reader.GetInt();
        testFloat = reader.GetFloat();
        testString = reader.GetString();
        testInts = reader.GetIntArray();
    }

    public override void Execute()
    {
        Debug.Log("Do something here...");
    }
}
