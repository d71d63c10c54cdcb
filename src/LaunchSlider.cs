/*
 * An always-on launch control. Each frame the Horizontal axis rotates the slider, and the slider
 * value bounces between its min and max at one unit per second. Whenever Fire1 reads fully
 * pressed, the player is launched with power from how close the value is to maxHitValue and
 * direction from the rotation. The rotation then resets and the marker is placed for a maxHitValue
 * of 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaunchSlider : MonoBehaviour
{
    [SerializeField] GameObject player;
    [SerializeField] GameObject maxSpot;
    [SerializeField] float rotateSpeed;
    public float maxHitValue = .5f;
    private float sliderSpeed = 1f;
    private bool oscillating = true;
    bool direction = true;

    // Start is called before the first frame update
    void Start()
    {
        transform.rotation = Quaternion.identity;
        oscillating = true;
        maxHitValue = 1f;
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80);
    }

    // Update is called once per frame
    void Update()
    {
        Rotate();
        Oscillate();
        Fire();
    }

    void Rotate()
    {
        transform.Rotate(0, 0, -Input.GetAxis("Horizontal") * rotateSpeed * Time.deltaTime, Space.Self);
    }

    void Fire()
    {
        // GetAxis returns exactly 1 only at full press, and this launches on every frame that
        // holds, not once per press.
        if (Input.GetAxis("Fire1") == 1)
        {
            player.GetComponent<Launcher>().Launch(1 - Mathf.Abs(maxHitValue - GetComponent<Slider>().value), transform.eulerAngles.z +90);
            FindObjectOfType<Launcher>().launching = true;
            ChangeMaxSpot();
        }
    }

    void ChangeMaxSpot()
    {
        transform.rotation = Quaternion.identity;
        maxHitValue = 1f;
        maxSpot.transform.localPosition = new Vector2(0, maxHitValue * 80);
    }

    void Oscillate()
    {
        Slider hitSlider = GetComponent<Slider>();
        
        if(oscillating)
        {
            // The two ifs run in sequence, so a flip to false at the maximum starts the descent in
            // that same frame, while a flip back to true at the minimum waits for the next frame.
            if (direction)
            {
                if (hitSlider.value < hitSlider.maxValue)
                    hitSlider.value += sliderSpeed * Time.deltaTime;
                else
                    direction = false;
            }
            if(direction == false)
            {
                if (hitSlider.value > hitSlider.minValue)
                    hitSlider.value -= sliderSpeed * Time.deltaTime;
                else
                    direction = true;
            }
        }
    }
}
