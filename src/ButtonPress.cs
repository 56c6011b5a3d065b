/*
 * Repeats an action while a UI button is held. The pointer handlers set isPress, and LateUpdate
 * invokes m_voidEvent once per frame while it is true; releasing or leaving the element clears the
 * flag and raises m_ExitEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonPress : MonoBehaviour, IPointerDownHandler,IPointerUpHandler,IPointerExitHandler 
{
	[SerializeField]
	private VoidEvent m_voidEvent;

	[SerializeField]
	private VoidEvent m_ExitEvent;

	bool isPress = false;
	public bool IsPress
	{
		get
		{
			return isPress;
		}
		set
		{
			isPress = value;
		}
	}

	public void OnPointerDown(PointerEventData evenData)
	{
		isPress = true;
		if (null != m_ExitEvent)
			m_ExitEvent.Invoke();
	}

	public void OnPointerUp(PointerEventData evenData)
	{
		isPress = false;
		if (null != m_ExitEvent)
			m_ExitEvent.Invoke();
	}

	public void OnPointerExit(PointerEventData evenData)
	{
		isPress = false;
		if (null != m_ExitEvent)
			m_ExitEvent.Invoke();
	}


	/// <summary>
	/// Runs once per frame after Update, so at 60 fps a one-second hold invokes m_voidEvent about
	/// 60 times.
	/// </summary>
	void LateUpdate()
	{
		if (!isPress)
			return;

		if (null != m_voidEvent)
			m_voidEvent.Invoke();
	}


}
