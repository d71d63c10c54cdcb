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
        // ScreenToWorldPoint takes z as the distance from the camera, so the pointer is placed at the
        // object's own depth.
        Vector3 pointer = Input.mousePosition;
        pointer.z = transform.position.z - Camera.main.transform.position.z;
        transform.position = Camera.main.ScreenToWorldPoint(pointer);
    }
}
