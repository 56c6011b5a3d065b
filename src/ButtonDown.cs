/*
 * Tracks in isButtonDown whether the pointer is held on this UI element, and raises onButtonDown
 * on every press.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ButtonDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler 
{
	[SerializeField]
	public VoidEvent onButtonDown;

	public void OnPointerDown(PointerEventData evenData)
	{
		Debug.Log("OnPointerDown");
		// isButtonUp gates the change, so isButtonDown is set only after a release has been seen,
		// while the event fires on every press.
		if (isButtonUp)
		{
			isButtonDown = true;
			isButtonUp = false;
		}
		if (null != onButtonDown)
			onButtonDown.Invoke();
	}

	bool isButtonUp = true;
	public bool isButtonDown;
	public void OnPointerUp(PointerEventData eventData)
	{
		isButtonDown = false;
		isButtonUp = true;
	}
}
