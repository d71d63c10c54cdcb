/*
 * Runs the player's launch, grab and latch cycle on a Rigidbody2D with two Grabber hands. Each
 * frame Update calls Rotate, CheckForGround, CheckUngrab and Latch in that order. Rotate steers or
 * spins the body and makes both hands grab when they touch walls. CheckForGround reopens aiming
 * through hitSlider when the body has stopped or hangs by both hands, and Latch moves a two-handed
 * hold from each hand's grabJoint to its grabFixedJoint. The public Launch sets the flight
 * velocity and releases every hand, and the player's grabbing and latching flags follow the hands'
 * own grabbing flags until FullUngrab or Ungrab resets them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Launcher : MonoBehaviour
{
    /// <summary>
    /// Found in Start; Launch adds a jump to it on every call and a fall when the player ends
    /// lower.
    /// </summary>
    private GameStatus gameStatus;
    [SerializeField] private LaunchSlider launchSlider;
    [SerializeField] private HitSlider hitSlider;
    [SerializeField] private float powerMultiplier = 10f;
    [SerializeField] private float torqueMultipler = 10f;
    [SerializeField] private float walkingSpeed = 1f;
    [SerializeField] Grabber hand;
    [SerializeField] Grabber hand1;

    public bool launching; // checks if player is mid flight
    public bool grabbing; // checks if player is grabbing
    public bool walking; // check is player is on the ground and able to walk
    public bool latching; // both hands grabbing

    float startHeight; // height of the player when the launch starts
    float endHeight; // height of the player when the launch ends

    /// <summary>
    /// Last hand passed to Grab, whether or not that call attached a joint; Rotate pivots around
    /// this hand while the player is launching and grabbing.
    /// </summary>
    Grabber grabHand;

    [SerializeField] GameObject vcam1;
    [SerializeField] GameObject vcam2;
    [SerializeField] float CamMaxX;
    [SerializeField] float CamMinX;

    /// <summary>
    /// Grab radius given to both hands once they latch; FullUngrab and Ungrab restore each hand's
    /// originalGrabRadius.
    /// </summary>
    [SerializeField] float latchedGrabRadius;

    void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        // Sets the normal time scale so that physics and the deltaTime-based steering run at full
        // rate in this scene.
        Time.timeScale = 1;
    }

    void Update()
    {
        // Rotate can make both hands grab in this frame, so Latch, which runs later, sees two
        // grabbing hands in the same frame.
        Rotate();
        CheckForGround();
        CheckUngrab();
        Latch();
    }

    void Latch()
    {
        // The latching flag lets this block run once per two-handed hold; it stays set until
        // FullUngrab or Ungrab clears it.
        if (hand.grabbing == true && hand1.grabbing == true && latching == false)
        { // checks if both hands are grabbing and latched is false
            latching = true;
            hand.grabRadius = latchedGrabRadius;

            // set new anchor point for hand to detect grip points
            hand.grabFixedJoint.connectedBody = hand.collidingWall;
            // The anchor is the hand's offset from the wall, turned back by the wall's z angle.
            // Example: an offset of (3, 4) gives mag 5 and ang about 53.13 degrees; with the wall
            // turned 90 degrees the angle becomes about -36.87 degrees and the anchor (4, -3).
            Vector2 axis = new Vector2(hand.transform.position.x - hand.collidingWall.GetComponent<Transform>().position.x, hand.transform.position.y - hand.collidingWall.GetComponent<Transform>().position.y);
            float mag = Vector2.Distance(Vector2.zero, axis);
            Debug.Log("Radius = " + mag);
            float ang = Mathf.Atan2(hand.transform.position.y - hand.collidingWall.GetComponent<Transform>().position.y, hand.transform.position.x - hand.collidingWall.GetComponent<Transform>().position.x);
            Debug.Log("Angle = " + ang * Mathf.Rad2Deg);
            Debug.Log("Block angle = " + hand.collidingWall.transform.eulerAngles.z * Mathf.Rad2Deg);
            hand.grabFixedJoint.connectedAnchor = new Vector2(mag * Mathf.Cos(ang - hand.collidingWall.transform.eulerAngles.z * Mathf.Deg2Rad), mag * Mathf.Sin(ang - hand.collidingWall.transform.eulerAngles.z * Mathf.Deg2Rad));
            hand.grabFixedJoint.enabled = true;
            
            Debug.Log("Setting connect anchor to " + hand.grabJoint.connectedAnchor);


            // Same conversion for the second hand, using its own colliding wall.
            hand1.grabRadius = latchedGrabRadius;

            // set new anchor point for hand to detect grip points
            hand1.grabFixedJoint.connectedBody = hand1.collidingWall;
            axis = new Vector2(hand1.transform.position.x - hand1.collidingWall.GetComponent<Transform>().position.x, hand1.transform.position.y - hand1.collidingWall.GetComponent<Transform>().position.y);
            mag = Vector2.Distance(Vector2.zero, axis);
            Debug.Log("Radius = " + mag);
            ang = Mathf.Atan2(hand1.transform.position.y - hand1.collidingWall.GetComponent<Transform>().position.y, hand1.transform.position.x - hand1.collidingWall.GetComponent<Transform>().position.x);
            Debug.Log("Angle = " + ang * Mathf.Rad2Deg);
            Debug.Log("Block angle = " + hand1.collidingWall.transform.eulerAngles.z * Mathf.Rad2Deg);
            hand1.grabFixedJoint.connectedAnchor = new Vector2(mag * Mathf.Cos(ang - hand1.collidingWall.transform.eulerAngles.z * Mathf.Deg2Rad), mag * Mathf.Sin(ang - hand1.collidingWall.transform.eulerAngles.z * Mathf.Deg2Rad));
            hand1.grabFixedJoint.enabled = true;
            Debug.Log("Setting connect anchor to " + hand1.grabJoint.connectedAnchor);


            // Both fixed joints are enabled before the moving grabJoints are turned off and
            // cleared, so each hand ends up held only by its fixed joint.
            hand.grabJoint.enabled = false;
            hand.grabJoint.connectedBody = null;
            hand.grabJoint.connectedAnchor = Vector2.zero;
 
            hand1.grabJoint.enabled = false;
            hand1.grabJoint.connectedBody = null;
            hand1.grabJoint.connectedAnchor = Vector2.zero;
        }
    }

    void CheckUngrab()
    { // checks if player hits enter to ungrab
        // One press of the Ungrab button releases all hands at once.
        if (Input.GetButtonDown("Ungrab"))
        {
            FullUngrab();
        }
    }

    void Walk()
    { // allows player to walk along the ground
        if (walking == true && launching == false && grabbing == false)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                // The target is 10 units away, so each frame moves walkingSpeed times deltaTime as
                // long as that step is under 10, and y never changes.
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 10, transform.position.y), walkingSpeed * Time.deltaTime);
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x - 10, transform.position.y), walkingSpeed * Time.deltaTime);
            }
        }    
    }

    void CheckCamera()
    { // change from x focus to y focus
        // Outside the range CamMinX to CamMaxX the second camera shows; inside it, bounds
        // included, the first one shows.
        if (transform.position.x > CamMaxX || transform.position.x < CamMinX)
        {
            vcam2.gameObject.SetActive(true);
            vcam1.gameObject.SetActive(false);
        }
        else
        {
            vcam1.gameObject.SetActive(true);
            vcam2.gameObject.SetActive(false);
        }
    }

    public void Grab(GameObject h, Rigidbody2D wall)
    {
        Grabber grabber = h.GetComponent<Grabber>();
        // A hand that is already grabbing keeps its joint, so calling Grab again for it only
        // refreshes the flags below.
        if(grabber.grabbing == false)
        { // is hand currently grabbing
            Debug.Log("Changing anchor");
            grabber.grabJoint.connectedBody = wall;
            Vector2 axis = new Vector2(h.transform.position.x - wall.GetComponent<Transform>().position.x, h.transform.position.y - wall.GetComponent<Transform>().position.y);
            float mag = Vector2.Distance(Vector2.zero, axis);
            Debug.Log("Radius = " + mag);
            float ang = Mathf.Atan2(h.transform.position.y - wall.GetComponent<Transform>().position.y, h.transform.position.x - wall.GetComponent<Transform>().position.x);
            Debug.Log("Angle = " + ang * Mathf.Rad2Deg);
            Debug.Log("Block angle = " + wall.transform.eulerAngles.z*Mathf.Rad2Deg);
            // Anchor in the wall's frame, worked out as in Latch; it depends on connectedBody
            // being this wall.
            grabber.grabJoint.connectedAnchor = new Vector2(mag * Mathf.Cos(ang - wall.transform.eulerAngles.z * Mathf.Deg2Rad), mag * Mathf.Sin(ang - wall.transform.eulerAngles.z * Mathf.Deg2Rad));

            grabber.grabJoint.enabled = true;

            Debug.Log("Setting connect anchor to " + grabber.grabJoint.connectedAnchor);
        }
        // This runs in both cases, so grabHand is always the hand from the latest call.
        grabHand = h.GetComponent<Grabber>();
  
        grabbing = true;
        grabHand.grabbing = true;
        Debug.Log(h.name + " is grabbing");
    }

    private void FullUngrab()
    {
        // Releases every Grabber in the scene, not only the two hand fields.
        foreach (Grabber h in FindObjectsOfType<Grabber>())
        {
            h.grabJoint.enabled = false;
            h.grabJoint.connectedBody = null;
            h.grabJoint.connectedAnchor = Vector2.zero;

            h.grabFixedJoint.enabled = false;
            h.grabFixedJoint.connectedBody = null;
            h.grabFixedJoint.connectedAnchor = Vector2.zero;

            h.grabbing = false;
            h.grabRadius = h.originalGrabRadius;
        }
        grabbing = false;
        latching = false;
    }

    public void Ungrab(Grabber h)
    {
        h.grabJoint.enabled = false;
        h.grabJoint.connectedBody = null;
        h.grabJoint.connectedAnchor = Vector2.zero;

        h.grabFixedJoint.enabled = false;
        h.grabFixedJoint.connectedBody = null;
        h.grabFixedJoint.connectedAnchor = Vector2.zero;

        h.grabbing = false;

        h.grabRadius = h.originalGrabRadius;

        // Clears the player's flags even if the other hand still holds, so Rotate then treats the
        // player as not grabbing.
        grabbing = false;
        latching = false;
    }

    private IEnumerator GrabTimer()
    {
        // After three seconds, a hold without both hands grabbing is fully released.
        yield return new WaitForSeconds(3);
        if (hand.grabbing == false || hand1.grabbing == false)
        {
            FullUngrab();
        }
    }

    private void Rotate()
    { // controls leaning
        
        if (launching == true && grabbing == false)
        { // if the player is flying launching the control to rotate and cancel angular velocity
            // Right input adds negative torque, which turns the body clockwise. Torque is added
            // only while the angular velocity, in degrees per second, is above -360 in that
            // direction or below 360 in the other, so input alone never spins the body faster than
            // one turn per second.
            if (Input.GetAxis("Horizontal") > 0)
            {
                if (GetComponent<Rigidbody2D>().angularVelocity > -360)
                {
                    GetComponent<Rigidbody2D>().AddTorque(-torqueMultipler * Time.deltaTime);
                }
            }
            else if (Input.GetAxis("Horizontal") < 0)
            {
                if (GetComponent<Rigidbody2D>().angularVelocity < 360)
                {
                    GetComponent<Rigidbody2D>().AddTorque(torqueMultipler * Time.deltaTime);
                }
            }
        }
        else
        {
            if (launching == true && grabbing == true)
            { // when hurtling and grabbing
                // Swinging works while at least one hand is off a wall: the body turns one degree
                // per frame around grabHand, so the rate follows the frame rate.
                if (hand.collidingWithWall == false || hand1.collidingWithWall == false)
                {
                    if (Input.GetAxis("Horizontal") > 0)
                    {
                        transform.RotateAround(grabHand.transform.position, Vector3.forward, 1);
                    }
                    else if (Input.GetAxis("Horizontal") < 0)
                    {
                        transform.RotateAround(grabHand.transform.position, Vector3.forward, -1);
                    }
                }
            }
            // This sits in the else branch, so it runs whenever the player is not flying free.
            // With both hands on walls and at least one not yet grabbing, both hands grab and the
            // velocity is zeroed so the body stops there.
            if (hand.collidingWithWall == true && hand1.collidingWithWall == true)
            {   
                
                if (hand.grabbing == false || hand1.grabbing == false)
                {
                    Debug.Log("Trying secondary grab");
                    Grab(hand.gameObject, hand.collidingWall.GetComponent<Rigidbody2D>());
                    Grab(hand1.gameObject, hand1.collidingWall.GetComponent<Rigidbody2D>());

                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                }
                

            }
        }
    }

    private void CheckForGround()
    { // checks if player is on the ground despite not being in the colliding with the ground
        // Only an exact zero velocity counts as being on the ground. Since this runs every frame,
        // StartLaunch is called again on each frame that either condition holds.
        if (GetComponent<Rigidbody2D>().velocity == Vector2.zero)
        {
            launching = false;
            walking = true;
            StartLaunch();
        }
        else if (hand.grabbing == true && hand1.grabbing == true)
        {
            walking = false;
            launching = false;
            StartLaunch();
        }    
    }

    void StartLaunch()
    {
        hitSlider.gameObject.SetActive(true);
        hitSlider.StartAiming();
    }

    public void Launch(float power, float direction)
    {
        gameStatus.AddJump();
        Debug.Log("The player jumped");
        endHeight = transform.position.y;
        // startHeight is the y recorded at the previous launch, and 0 before the first one; ending
        // lower than that counts as a fall.
        if (endHeight < startHeight)
        {
            gameStatus.AddFall();
            Debug.Log("The player fell last jump");
        }
        // direction is in degrees. Example: power 1, direction 90 and a multiplier of 10 give a
        // velocity of (0, 10).
        GetComponent<Rigidbody2D>().velocity = power * powerMultiplier * new Vector2(Mathf.Cos(direction * Mathf.Deg2Rad), Mathf.Sin(direction * Mathf.Deg2Rad));
        launchSlider.gameObject.SetActive(false);

        // Releasing all joints after setting the velocity lets the body move off freely.
        FullUngrab();
        // Recorded before any physics step, so this is the height the new jump starts from.
        startHeight = transform.position.y;
    }
}
