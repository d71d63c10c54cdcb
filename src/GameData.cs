/*
 * A serializable snapshot of GameStatus's jump count, fall count and play time, copied field by
 * field.
 */
using UnityEngine;

[System.Serializable]
public class GameData 
{
    public int jumps;
    public int falls;
    public float timePlayed;

    public GameData (GameStatus gameStatus)
    {
        jumps = gameStatus.jumps;
        falls = gameStatus.falls;
        timePlayed = gameStatus.timePlayed;
    }
}
