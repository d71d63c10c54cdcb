/*
 * Makes the attached Light pulse forever. Each cycle waits one second, raises the intensity by
 * 0.75 per second until it reaches 0.3, lowers it by 0.5 per second until it drops to zero, then
 * starts a fresh coroutine for the next cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pulse : MonoBehaviour
{
    Light light;
    void Start()
    {
       light = GetComponent<Light>();
       StartCoroutine(LightPulse());
    }

    IEnumerator LightPulse()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 1f));
        while (light.intensity < 0.3)
        {
            light.intensity += 0.75f * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        while (light.intensity > 0)
        {
            light.intensity -= 0.5f * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(LightPulse());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
