/*
 * Purchase outcome states, with INCOMPLETE = 0 as the default.
 */
using UnityEngine;

public enum PurchaseState
{
    INCOMPLETE = 0,
    COMPLETED,
    FAILED,
}
