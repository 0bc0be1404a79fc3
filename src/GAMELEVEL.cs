/*
 * Declares three difficulty levels, from EASY to HARD.
 */
using UnityEngine;

public enum GAMELEVEL
{
    EASY,
    MEDIUM,
    HARD
}
