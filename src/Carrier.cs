/*
 * Shows the body object and sets the animator's doneTalking flag when talking ends, and can return
 * to the Carrier scene through a SceneLoader found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Carrier : MonoBehaviour
{
    Animator animator;
    [SerializeField] GameObject body;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void finishTalking()
    {
        body.SetActive(true);
        animator.SetBool("doneTalking", true);
    }

    public void EndDemo() => FindObjectOfType<SceneLoader>().TerminateDemo();
}
