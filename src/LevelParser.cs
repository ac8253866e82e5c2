/*
 * Turns JSON text into the menu's level list or a level through JsonUtility, adding no checks of
 * its own.
 */
using UnityEngine;

public class LevelParser
{
    public static MenuLevels LoadMenuLevels(string json)
    {
        return JsonUtility.FromJson<MenuLevels>(json);
    }

    public static Level LoadLevel(string json)
    {
        return JsonUtility.FromJson<Level>(json);
    }
}
