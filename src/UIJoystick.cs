/*
 * Turns drags on this object into offsets and raises them as events. A begun or continued drag
 * sends the pointer's offset from the object's position, divided by radius and capped at length 1.
 * An ended drag always sends zero.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIJoystick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public event Action<Vector2> OnJoystickStart, OnJoystickMove, OnJoystickEnd;
	public float radius = 100;

	public void OnBeginDrag (PointerEventData eventData)
	{
		if (OnJoystickStart != null) {
			OnJoystickStart (GetOffset (eventData));
		}
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (OnJoystickMove != null) {
			OnJoystickMove (GetOffset (eventData));
		}
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		if (OnJoystickEnd != null) {
			OnJoystickEnd (Vector2.zero);
		}
	}

	// the drag's offset from the centre over the radius, at most 1 long
	Vector2 GetOffset (PointerEventData eventData)
	{
		Vector2 offset = (eventData.position - new Vector2 (transform.position.x, transform.position.y)) / radius;
		// A pointer at (150, 0) from the centre with radius 100 gives (1.5, 0), length 1.5, scaled
		// back to (1, 0).
		return offset.magnitude > 1 ? offset / offset.magnitude : offset;
	}
}
