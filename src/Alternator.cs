/*
 * Moves the object back and forth between two set positions. It snaps to startingPos at Start,
 * then one coroutine waits waitTime, slides to endingPos at speed units per second, waits again
 * and slides back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Alternator : MonoBehaviour
{
    [SerializeField] Vector3 startingPos;
    [SerializeField] Vector3 endingPos;
    [SerializeField] float speed;
    [SerializeField] float waitTime;
    // Start is called before the first frame update
    void Start()
    {
        transform.position = startingPos;
        StartCoroutine(Alternate());
    }

    IEnumerator Alternate()
    {
        yield return new WaitForSeconds(waitTime);
        while (transform.position != endingPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, endingPos, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        
        yield return new WaitForSeconds(waitTime);
        while (transform.position != startingPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, startingPos, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        // Starting a fresh coroutine instead of looping repeats the cycle for as long as the
        // object stays active.
        StartCoroutine(Alternate());

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
