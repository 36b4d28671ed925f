/*
 * Pressing a UI element raises it 20 units and releasing lowers it by the same 20, so a full press
 * leaves it at its starting height.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{    
    public void OnPointerDown(PointerEventData eventData)
    {
        transform.position = new Vector2(transform.position.x, transform.position.y + 20);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.position = new Vector2(transform.position.x, transform.position.y - 20);
    }
}
