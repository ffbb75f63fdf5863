/*
 * Converts a drag threshold given in centimetres into pixels from the screen DPI and applies it to
 * the EventSystem at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTest : MonoBehaviour 
{


	private const float inchToCm = 2.54f;
	[SerializeField]
	private EventSystem eventSystem;
	[SerializeField]
	private float dragThresholdCM = 0.5f;
	
	private void Start()
	{
		if( eventSystem == null )
		{
			eventSystem = GetComponent<EventSystem>();
		}
		SetDragThreshold();
	}
	
	private void SetDragThreshold()
	{
		if( eventSystem != null )
		{
			// Example: 0.5 cm at 326 dpi gives 0.5 * 326 / 2.54 = 64.2, truncated to 64 pixels; a
			// DPI of 0 gives a threshold of 0.
			eventSystem.pixelDragThreshold = (int)( dragThresholdCM * Screen.dpi / inchToCm );
		}
	}
	
	
}
