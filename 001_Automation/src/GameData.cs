/*
 * Tracks in a static Loaded flag whether Load has been called.
 */
using System;

[Serializable]
public class GameData
{
    public static bool Loaded = false;

    public static void Save()
    {
    }

    public static void Load()
    {
        Loaded = true;
    }
    public static void Reset()
    {
    }    
}
