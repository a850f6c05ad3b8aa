/*
 * Logs the received test value as a warning and changes no state.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_Test : SGUBaseMessageFromServer
{
    public int test;

    public MS_Test() { }

    public override void Process()
    {
        Debug.LogWarning("Process data server ne. Data = " + test);
    }
}
