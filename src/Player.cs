using UnityEngine;

/// <summary>
/// Walks the body while a button object has moved more than a unit from its starting height, such as
/// the 20-unit press offset from Button; a release may not bring the float back exactly.
/// </summary>
public class Player : MonoBehaviour
{
    private Rigidbody2D rb;
    public GameObject left;
    public GameObject right;
    private float PosLeft, PosRight, run;
    void Start()
    {
        PosLeft = left.transform.position.y;
        PosRight = right.transform.position.y;
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // Left takes priority when both buttons are displaced.
        if (Mathf.Abs(PosLeft - left.transform.position.y) > 1)
        {
            run = -200;
        }
        else if (Mathf.Abs(PosRight - right.transform.position.y) > 1)
        {
            run = 200;
        }
        else
        {
            run = 0;
        }
        // Only x is driven; y keeps the physics velocity so gravity still applies.
        rb.velocity = new Vector2(run, rb.velocity.y);
    }
}
