/*
 * Holds a single static LastestMainMenuUI reference shared program-wide; it is null until
 * assigned.
 */
using UnityEngine;



public class CustomMainMenuUI
{
    public static LastestMainMenuUI lastestMainMenuUI;
}
