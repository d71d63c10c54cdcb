/*
 * Moves this object each frame in one of two modes picked by follow: chasing the player's position
 * at speed with targetPos's z, or easing toward targetPos. CameraTrigger sets both through
 * SetFollow and SetTarget.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField] Launcher player;
    [SerializeField] float minSpeed = 1f;
    float speed;
    float initialDistance;
    Vector3 targetPos;
    public bool follow;

    // Update is called once per frame
    void Update()
    {
        Follow();
        GoToTarget();
    }

    void Follow() 
    { 
        if(follow)
        {
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position + new Vector3(0, 0 , targetPos.z), speed*Time.deltaTime);
        }
    }

    void GoToTarget()
    {
        if (transform.position != targetPos && !follow)
        {
            // Speed scales with the share of the starting distance still left, plus minSpeed so it
            // still arrives: with speed 2, halfway there gives 2*0.5+1 = 2 units per second.
            float totalSpeed = (speed * (Vector3.Distance(transform.position, targetPos) / initialDistance)) + minSpeed;
            transform.position = Vector3.MoveTowards(transform.position, targetPos, totalSpeed * Time.deltaTime);
        }
    }

    public void SetTarget(Vector3 newPos, float s)
    {
        speed = s;
        targetPos = newPos;
        initialDistance = Vector3.Distance(transform.position, targetPos);
    }

    public void SetFollow(bool f)
    {
        follow = f;
    }
}
