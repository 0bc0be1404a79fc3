/*
 * Names four screens or phases: welcome, setting, map and end.
 */
using UnityEngine;

public enum GAMESTATE
{
    WELCOME,
    SETTING,
    MAP,
    END
}
