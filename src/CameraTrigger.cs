/*
 * When a collider tagged "player" enters this trigger, the FollowPlayer found once at Start is
 * told whether to track the player, and is given this trigger's camPos and followSpeed as its
 * target.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    [SerializeField] Vector3 camPos;
    [SerializeField] float followSpeed = 1f;
    [SerializeField] bool follow;
    FollowPlayer followPlayer;

    private void Start()
    {
        followPlayer = FindObjectOfType<FollowPlayer>();
    }

    public Vector3 GetCamPos()
    {
        return camPos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "player") 
        {
            if(follow)
                followPlayer.SetFollow(true);
            else
                followPlayer.SetFollow(false);

            followPlayer.SetTarget(camPos, followSpeed);

            Debug.Log(name + " triggered by " + collision.name);
        }
    }
}
