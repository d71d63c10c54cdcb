/*
 * Loads scenes by name: Carrier ends the demo and Game starts play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneLoader : MonoBehaviour
{
    public void TerminateDemo() => SceneManager.LoadScene("Carrier");
    public void LoadGame() => SceneManager.LoadScene("Game");
}
