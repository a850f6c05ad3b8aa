/*
 * Sorts a RaycastHit array in place by ascending distance with a bubble sort; null arrays and
 * arrays of zero or one hit are left untouched.
 */
using UnityEngine;

public static class ClassExtensions
{
    //-----------------------------------
    //	Raycast
    //-----------------------------------
    public static void Sort(this RaycastHit[] hits)
    {
        if (hits == null)
            return;

        int length = hits.Length;
        if (length <= 1)
            return;

        int i, j;
        RaycastHit swap;
        for (i = 0; i < length; i++)
        {
            for (j = 0; j < length - 1; j++)
            {
                // Swaps only on strictly greater, so hits at equal distance keep their order.
                if (hits[j].distance > hits[j + 1].distance)
                {
                    swap = hits[j + 1];
                    hits[j + 1] = hits[j];
                    hits[j] = swap;
                }
            }
        }
    }
}
