/*
 * Adds an array Contains that scans entries in order, calling each entry's Equals with element and
 * stopping at the first match.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

public static class RZExtensions
{
    public static bool Contains<T>(this T[] array, T element)
    {
        for (var i = 0; i < array.Length; i++)
        {
            if (array[i].Equals(element))
                return true;
        }

        return false;
    }
}
