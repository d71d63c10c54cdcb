// The start: loads the game's first scene and plays it from standard input, one line a step (see
// README.md). Its output is the game's Debug.Log lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
SceneManager.LoadScene("Story");
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    int frames = 1;
    List<string> pressed = new List<string>();
    Input.axes.Clear();
    Input.mouseHeld = false;
    foreach (string item in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] pair = item.Split('=');
        if (int.TryParse(item, out int count))
            frames = count;
        else if (pair.Length == 1)
        {
            pressed.Add(item);
            Input.axes[item] = 1;
        }
        else if (pair[0] == "mouse")
        {
            Input.mousePosition = Point(pair[1]);
            Input.mouseHeld = true;
        }
        else if (pair[0] == "click")
            Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == pair[1])?.onClick.Invoke();
        else if (pair[0] == "land")
        {
            // The stand-in simulates no physics: the player lands where the flight would end.
            Rigidbody2D body = Object.FindObjectOfType<Launcher>().GetComponent<Rigidbody2D>();
            body.transform.position = Point(pair[1]);
            body.velocity = Vector2.zero;
            body.angularVelocity = 0;
        }
        else
            Input.axes[pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
    }
    for (int i = 0; i < frames && Application.isPlaying; i++)
    {
        Input.buttonsDown = i == 0 ? pressed : new List<string>();
        Engine.Frame();
    }
}
// At the end of input the player quits, as Unity's player does, so the game saves.
if (Application.isPlaying)
    Application.Quit();

static Vector2 Point(string text)
{
    float[] xy = text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    return new Vector2(xy[0], xy[1]);
}
