/*
 * Plays an ending on this object's sprite. It starts black, waits a second, brightens to white at
 * fadeInSpeed per second and holds for two seconds. It then darkens back to black at fadeOutSpeed,
 * waits a second and quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DemoTerminator : MonoBehaviour
{
    SpriteRenderer sr;
    [SerializeField] float fadeInSpeed;
    [SerializeField] float fadeOutSpeed;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();

        sr.color = Color.black;

        StartCoroutine(Terminator());
    }

    IEnumerator Terminator()
    {
        yield return new WaitForSeconds(1);
        // All three channels move by the same step, so testing red alone decides when the sprite
        // is white or black; the three-argument Color also keeps alpha at 1.
        while (sr.color.r < 1 )
        {
            sr.color = new Color(sr.color.r + fadeInSpeed*Time.deltaTime, sr.color.b + fadeInSpeed * Time.deltaTime, sr.color.g + fadeInSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(2);
        while (sr.color.r > 0)
        {
            sr.color = new Color(sr.color.r - fadeOutSpeed * Time.deltaTime, sr.color.b - fadeOutSpeed * Time.deltaTime, sr.color.g - fadeOutSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1);
        Application.Quit();
        Debug.Log("Application was quit");
    }
}
