/*
 * Runs a two-press launch. StartAiming, called from outside, turns on aiming, during which the
 * Horizontal axis rotates this slider. The first Fire1 press starts Hit, which fills the slider at
 * one unit per second. A second press or a full slider calls Jump, which launches the player,
 * marks the Launcher as launching and resets the slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HitSlider : MonoBehaviour
{
    [SerializeField] GameObject player;
    Launcher playerLauncher;
    [SerializeField] GameObject maxSpot;
    [SerializeField] float rotateSpeed;
    Slider hitSlider;
    public float maxHitValue = .5f;
    private float sliderSpeed = 1f;
    bool direction = true;
    public bool aiming;
    public bool startingLaunch;

    // Start is called before the first frame update
    void Start()
    {
        playerLauncher = player.GetComponent<Launcher>();
        hitSlider = GetComponent<Slider>();
        hitSlider.value = 0;
        transform.rotation = Quaternion.identity;
        // The marker sits maxHitValue*80 local units up, so 0.5 puts it 40 units along the bar.
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80);
    }

    // Update is called once per frame
    void Update()
    {
        Rotate();
        Fire();
    }

    void Rotate()
    {
        if (aiming)
        {
            transform.Rotate(0, 0, -Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime, Space.Self);
        }
    }

    void Fire()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            if (aiming)
            {
                StartCoroutine(Hit());
                aiming = false;
                startingLaunch = true;
            }
            else if (startingLaunch)
            {
                Jump();
            }
        }
    }

    IEnumerator Hit()
    {
        Debug.Log("Starting Hit");

        // A jump made by a second press sets launching, which ends the charge, so the slider stays
        // reset for the next one, and stops a second jump when the slider fills.
        while (hitSlider.value < hitSlider.maxValue && !playerLauncher.launching)
        {
            hitSlider.value += sliderSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
           
        if(!playerLauncher.launching)
            Jump();
    }

    public void StartAiming()
    {
        if(!aiming && !startingLaunch)
        {
            Debug.Log("Starting aiming");
            aiming = true; 
        }
    }

    void Jump()
    {
        // Power is 1 minus the distance from maxHitValue: with maxHitValue 0.5, a value of 0.5
        // gives 1, and a value of 0 or 1 gives 0.5. The angle is the slider's z rotation plus 90
        // degrees.
        player.GetComponent<Launcher>().Launch(1 - Mathf.Abs(maxHitValue - GetComponent<Slider>().value), transform.eulerAngles.z + 90);
        FindObjectOfType<Launcher>().launching = true;
        startingLaunch = false;
        hitSlider.value = 0;

    }

    void ChangeMaxSpot()
    {
        transform.rotation = Quaternion.identity;
        maxHitValue = 1f;
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80);
    }
}
