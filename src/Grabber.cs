/*
 * Lets one hand grab a wall. Each frame it casts a short ray from the hand toward grabTarget on
 * layer 10, records the hit's Rigidbody2D, and asks the Launcher to Grab while the Grab axis is
 * held. When the ray stops hitting during a grab, it asks the Launcher to Ungrab. The hand is then
 * put back at defaultPos, and the sprite is set from collidingWithWall and grabbing, which this
 * class reads but never sets.
 */
using UnityEngine;

public class Grabber : MonoBehaviour
{
    [SerializeField] Launcher jumper;
    [SerializeField] GameObject hand;
    [SerializeField] GameObject grabTarget;
    [SerializeField] Vector2 defaultPos;
    [SerializeField] public HingeJoint2D grabJoint;
    [SerializeField] public FixedJoint2D grabFixedJoint;
    [SerializeField] Sprite ArmClosed;
    [SerializeField] Sprite ArmOpen;
    public float originalGrabRadius = 0.33f;
    public float grabRadius = 0.33f;
    public bool collidingWithWall;
    public bool grabbing;
    SpriteRenderer spriteRenderer;
    public Rigidbody2D collidingWall;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        Grab();
        resetPos();
        SetVisuals();        
    }

    void ReadVelocity()
    {
        Debug.Log(name + ": " + GetComponent<Rigidbody2D>().velocity.magnitude);
        if (GetComponent<Rigidbody2D>().velocity.magnitude > 0.0001f && grabbing)
        {
            jumper.Ungrab(this);
        }
    }

    void SetVisuals()
    {
        // A gray closed arm means holding on, a white open arm means a wall is in reach, and a
        // white closed arm means there is nothing to grab.
        if(collidingWithWall && grabbing)
        {
            spriteRenderer.sprite = ArmClosed;
            spriteRenderer.color = Color.gray;
        }
        else if (collidingWithWall && !grabbing)
        {
            spriteRenderer.sprite = ArmOpen;
            spriteRenderer.color = Color.white;
        }
        else
        {
            spriteRenderer.sprite = ArmClosed;
            spriteRenderer.color = Color.white;
        }
    }

    void resetPos()
    {
        hand.transform.localPosition = defaultPos;
    }

    void Grab()
    {
        RaycastHit2D grabThis = CheckRaycast();

        if (grabThis.collider)
        {
            collidingWall = grabThis.collider.gameObject.GetComponent<Rigidbody2D>();
            collidingWithWall = true;
            // A wall with no Rigidbody2D still counts as in reach for the visuals, but it cannot
            // be grabbed.
            if(Input.GetAxis("Grab") > 0 && !grabbing && collidingWall != null)
            {
                Debug.Log(this.gameObject.name + "Succesfully grabbing");
                jumper.Grab(this.gameObject, collidingWall);
            }
        }
        else
        {
            collidingWall = null;
            collidingWithWall = false;
            if(grabbing)
            {
                jumper.Ungrab(this);
                Debug.Log(this.gameObject.name + "no longer colliding with wall and ungrabbing");
            }
        }
    }

    RaycastHit2D CheckRaycast()
    {
        // Only bit 10 is set, so the cast sees colliders on layer 10 alone.
        int layerMask = 1 << 10;

        Debug.DrawRay(hand.transform.position, grabRadius * (grabTarget.transform.position - hand.transform.position), Color.yellow, 1f);

        // Raycast normalises the direction, so grabRadius alone sets the reach: 0.33 units from
        // the hand toward grabTarget.
        return Physics2D.Raycast(
            hand.transform.position,
            grabTarget.transform.position - hand.transform.position,
            grabRadius, layerMask);
    }
}
