/*
 * One second after Start, fades FadeText's color toward black over two seconds using scaled time,
 * with alpha left out of the fade.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InstantFadeOut : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI FadeText;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(1);
        FadeText.CrossFadeColor(Color.black, 2, false, false);
    }
}
