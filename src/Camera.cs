/*
 * Drags the camera sideways. The world point under the mouse is saved on press. Each held frame
 * sets a target x offset by the drag distance and clamped to -345..738. Every frame eases x toward
 * that target by speed times frame time.
 */
using UnityEngine;


public class Camera : MonoBehaviour
{
    public float speed;
    private Vector2 startPos;
    UnityEngine.Camera cam;
    private float targetPos;

    void Start()
    {
        cam = GetComponent<UnityEngine.Camera>();
        targetPos = transform.position.x;
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            startPos = cam.ScreenToWorldPoint(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            float x = cam.ScreenToWorldPoint(Input.mousePosition).x - startPos.x;
            targetPos = Mathf.Clamp(transform.position.x - x, -345, 738);
        }

        transform.position = new Vector3(Mathf.Lerp(transform.position.x, 
            targetPos, speed * Time.deltaTime), transform.position.y, transform.position.z);
    }
}
