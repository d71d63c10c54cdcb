using UnityEngine;

public class GoToMouseOnDrag : MonoBehaviour
{
    [SerializeField] GameObject dragPoint;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void OnMouseDrag()
    {
        // ScreenToWorldPoint takes z from the mouse position, which is zero, so with a perspective
        // camera this returns the camera's own position.
        transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
