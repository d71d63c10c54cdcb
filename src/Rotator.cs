/*
 * Spins the object without end about its local z axis at rotateSpeed degrees per second, after a
 * delay of waitTime; the loop never exits, so the spin goes on while the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Rotator : MonoBehaviour
{
    [SerializeField] private float rotateDegrees;
    [SerializeField] private float waitTime;
    [SerializeField] private float rotateSpeed;

    void Start()
    {
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        Debug.Log("Go agane!");
        Vector3 rotationTarget = new Vector3(0, 0, transform.eulerAngles.z + rotateDegrees);
        Debug.Log("Rotation targert = " + rotationTarget);
        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            transform.Rotate(new Vector3(0, 0, rotateSpeed*Time.deltaTime), Space.Self);
            yield return new WaitForEndOfFrame();
        }
    }
}
