/*
 * Controls the alpha of a white sprite. At Start the sprite is set opaque and fades out at 0.25
 * per second, about four seconds. FadeIn, started from outside, raises alpha at 0.05 per second,
 * about twenty seconds, then calls SceneLoader.TerminateDemo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DarknessFilter : MonoBehaviour
{
    SpriteRenderer sr;
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();

        sr.color = Color.white;

        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        while(sr.color.a > 0)
        {
            sr.color = new Color(1,1,1, sr.color.a - 0.25f * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    public IEnumerator FadeIn()
    {
        while (sr.color.a < 1)
        {
            sr.color = new Color(1, 1, 1, sr.color.a + 0.05f * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        FindObjectOfType<SceneLoader>().TerminateDemo();
    }

    private void Update()
    {

    }
}
