/*
 * Counts jumps, falls and seconds played. The counts are loaded through SaveSystem at Start and
 * saved after each jump, each fall and on quit.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GameStatus : MonoBehaviour
{
    public int jumps;
    public int falls;
    public float timePlayed;

    private void Start()
    {
        Load();
        StartCoroutine(AddTime());
    }

    private void OnApplicationQuit()
    {
        Save();
    }

    public void AddJump()
    {
        jumps += 1;
        Save();
    }

    public void AddFall()
    {
        falls += 1;
        Save();
    }

    /// <summary>
    /// Waits in real time, so timeScale does not slow it. Each tick starts the next coroutine, and
    /// the time is saved only together with a jump, a fall or a quit.
    /// </summary>
    public IEnumerator AddTime()
    {
        yield return new WaitForSecondsRealtime(1);
        timePlayed += 1;
        StartCoroutine(AddTime());
    }

    public void Save()
    {
        SaveSystem.SaveData(this);
    }

    public void Load()
    {
        GameData data = SaveSystem.LoadData(this);
        // With no save file yet, the counters stay at zero.
        if (data == null)
            return;
        jumps = data.jumps;
        falls = data.falls;
        timePlayed = data.timePlayed;

        Debug.Log("Time played = " + timePlayed);
    }
}
