using UnityEngine;

/// <summary>
/// Camera zoom by two-finger pinch or mouse wheel, changing the perspective field of view within
/// minField..maxField.
/// </summary>
public class PinchZoomScript : MonoBehaviour {

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    
    public float minField = 10;
    public float maxField = 60;
    
    //if the user use the zoom, we allow to interract
    public static bool interact;
    
    /// <summary>
    /// Static and off by default, so other scripts must enable zoom; interact records that the
    /// player has zoomed.
    /// </summary>
    public static bool allowZoom = false;
    
	void Update()
	{
		// If there are two touches on the device...
		if (Input.touchCount == 2	&&	allowZoom)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

            interact = true;
            
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			 
			// Positive when the fingers move closer, which widens the field of view and zooms out.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
		
			// ... change the field of view based on the change in distance between the touches.
            GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

            // Keep the field of view between the allowed limits.
			GetComponent<Camera>().fieldOfView = Mathf.Clamp( GetComponent<Camera>().fieldOfView, minField, maxField);
		}
        
        
        if(allowZoom)
        {
            // Each wheel notch moves the view 2 degrees, clamped to the same limits as the pinch.
            if(Input.GetAxis("Mouse ScrollWheel") < 0 ) // back
            {
                    interact = true;
                    GetComponent<Camera>().fieldOfView += 2;
                    GetComponent<Camera>().fieldOfView = Mathf.Clamp( GetComponent<Camera>().fieldOfView, minField, maxField);
            }
            
            if( Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                    interact = true;
                    GetComponent<Camera>().fieldOfView -= 2;
                    GetComponent<Camera>().fieldOfView = Mathf.Clamp( GetComponent<Camera>().fieldOfView, minField, maxField);
            }
        }
	}
}
