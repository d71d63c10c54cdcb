/*
 * Plays a scripted story and then loads the Game scene. Type adds one character every typeSpeed
 * seconds, waits waitTime and calls NextSentence, which clears the text and types the next entry.
 * After the last entry, EndStoryDialogue fades the text to black over two seconds and loads Game,
 * and pressing Fire1 jumps straight to that ending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StoryDialogueManager : MonoBehaviour
{
    [SerializeField] float typeSpeed = 0.02f;
    [SerializeField] float waitTime = 1f;

    public TextMeshProUGUI DisplayText;
    public string[] sentences;
    private int index;

    public GameObject TextCanvas;

    void Start()
    {
        TextCanvas.SetActive(false);
        StartDialogue();
    }

    public void StartDialogue()
    {
        StartCoroutine(Type()); 
    }

    void Update()
    {
        Skip();
    }

    void Skip()
    {
        // Typing is not stopped here; each press starts its own ending coroutine.
        if (Input.GetButtonDown("Fire1"))
        {
            StartCoroutine(EndStoryDialogue());
        }
    }

    IEnumerator StartNextScentence()
    {
        yield return new WaitForSeconds(waitTime);
        NextSentence();
    }

    IEnumerator Type()
    {
        TextCanvas.SetActive(true);
        // sentences needs at least one entry, since index starts at 0.
        foreach (char letter in sentences[index].ToCharArray())
        {
            DisplayText.text += letter;
            yield return new WaitForSeconds(typeSpeed);
        }
        yield return new WaitForSeconds(waitTime);
        NextSentence();
    }

    public void NextSentence()
    {
        if (index < sentences.Length - 1)
        {
            index++;
            DisplayText.text = "";
            StartCoroutine(Type());
        }
        else
        {
            StartCoroutine(EndStoryDialogue());
        }
    }

    IEnumerator EndStoryDialogue()
    {
        DisplayText.CrossFadeColor(Color.black, 2f, false, false);
        yield return new WaitForSeconds(2f);
        FindObjectOfType<SceneLoader>().LoadGame();
        TextCanvas.SetActive(false);
    }
}
