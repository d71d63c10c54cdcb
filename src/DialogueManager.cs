using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI DisplayText;
    public string[] sentences;
    int index;
    [SerializeField] float typeSpeed = .02f;
    public GameObject continueButton;
    public GameObject TextCanvas;

    // Start is called before the first frame update
    void Start()
    {
        TextCanvas.SetActive(false);
    }

    public void StartDialogue()
    {
        StartCoroutine(Type());
    }

    // Update is called once per frame
    void Update()
    {
        // Typing is finished only when the shown text equals the whole sentence, so the continue
        // button appears only then.
        if(DisplayText.text == sentences[index])
        {
            continueButton.SetActive(true);

            if(Input.GetButtonDown("Fire1"))
            {
                NextSentence();
            }
        }
    }

    IEnumerator Type()
    {
        TextCanvas.SetActive(true);

        // Letters are appended one by one, so the text must be cleared before a new sentence is
        // typed.
        foreach (char letter in sentences[index].ToCharArray())
        {
            DisplayText.text += letter;
            yield return new WaitForSeconds(typeSpeed);
        }
    }

    public void NextSentence()
    {
        continueButton.SetActive(false);
        
        if(index < sentences.Length - 1)
        {
            index++;
            DisplayText.text = "";
            StartCoroutine(Type());
        }
        else
        { 
            // close everything and fade back in
            FindObjectOfType<Carrier>().finishTalking();
            // FadeIn is started twice on the same filter, so two coroutines raise the alpha
            // together.
            StartCoroutine(FindObjectOfType<DarknessFilter>().FadeIn());
            continueButton.SetActive(false);
            TextCanvas.SetActive(false);
            // The dialogue is over: Update no longer shows the button or takes Fire1, and the fades
            // go on.
            enabled = false;
            StartCoroutine(FindObjectOfType<DarknessFilter>().FadeIn());
        }
    }
}
