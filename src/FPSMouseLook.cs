/*
 * Turns touches on the right half of the screen into look rotation and fire flags. Update skips
 * while time is nearly paused, runs MouseLook, then picks aim or normal sensitivity from the
 * selected weapon's WeaponScript. MouseLook tracks one finger through lastFingerId: it sets
 * Fire_Btn_down when the finger starts and keeps Fire_Btn true while it is held. The finger's drag
 * yaws or pitches the object.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("FPS system/Character/FPS MouseLook")]
public class FPSMouseLook : MonoBehaviour
{
	// Options
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivity = 4;
	public float aimSensitivity= 2;
	[HideInInspector]
	public float sensitivityX = 5;
	[HideInInspector]
	public float sensitivityY = 5;
	private float minimumX = -360;
	private float maximumX = 360;
	
	public float minimumY = -80;
	public float maximumY = 80;
	
	private float rotationY ;
	
	private WeaponManager weapManager;
	private WeaponScript weapScript;
	
	[HideInInspector]
	public float currentSensitivity;
	
	
	private float fingerDownTime;
	public int tapCount;
	public float tapTimeWindow;
	public Rect touchZoneMouse;
	public bool touchPad;
	
	public int lastFingerId = -1;
	public float tapTimeDelta = .3f;        //Time allowed between taps

	
	public bool Fire_Btn = false;		
	public bool Fire_Btn_down = false;

	public Vector2 touch_Pos;
	
	public void Awake ()
	{
		weapManager = GameObject.FindWithTag("WeaponManager").GetComponent<WeaponManager>();

		
		
	int HORIZONTAL_RESOLUTION = 1280;
	int VERTICAL_RESOLUTION = 800;
	
	// x stands for the orientation that you are using and y stands for the vertical orientation.
	Vector2 NIDScale = new Vector2(Screen.width/HORIZONTAL_RESOLUTION, Screen.height/VERTICAL_RESOLUTION);
	
	
	
	touchZoneMouse = new Rect(Screen.width/2, 0, Screen.width, Screen.height);
	}	

	public void Update ()
	{

		
		if (Time.timeScale <.01f)
			return;
			
	
		MouseLook ();
		
		if (weapManager.SelectedWeapon)
			weapScript = weapManager.SelectedWeapon.GetComponent<WeaponScript>();
		
		if (weapScript && weapScript.aimed)
			currentSensitivity = aimSensitivity;
		else 
			currentSensitivity = sensitivity;
			
		sensitivityX = currentSensitivity;
		sensitivityY = currentSensitivity;
	}
	
	
		public void MouseLook(){         //Method called by Update()
		
		


		
		
		for (int j=0;j<Input.touchCount;j++){   //Loop through each touch
			Touch touch = Input.GetTouch(j);
			bool InTouchZone_Ms=false;
			Vector2 posit_;
			posit_ = touch.position;
			    // Touch positions count up from the bottom of the screen, but the zone rect is
			    // top-down, so y is flipped before the Contains test.
			    posit_.y = Screen.height - posit_.y;
			
			if (touchZoneMouse.Contains(posit_)  && touch.phase == TouchPhase.Began){  
			InTouchZone_Ms=true;	

			}		
			
		


		
				
		// Any touch that is not a newly tracked finger clears Fire_Btn_down, so with several
		// touches the last one processed decides it.
		if (InTouchZone_Ms && (lastFingerId == -1 || lastFingerId != touch.fingerId)) 
	    {
		lastFingerId = touch.fingerId;
			
		if(tapTimeWindow>0) //Double Tap
		{
		tapCount++;
		}
	    else {                                   //New tap initiated
		tapCount = 1;
		tapTimeWindow = tapTimeDelta;
		}
		
		if(touch.phase==TouchPhase.Began)
		{
		Fire_Btn_down=true;
		}

		}
		else
		Fire_Btn_down=false;
			
			
			
			
			
	
		if(lastFingerId == touch.fingerId)                  //If last finger up then reset tracking
		{
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{ 
			Fire_Btn=false;
			Fire_Btn_down=false;
			lastFingerId = -1;
			}
			else
			Fire_Btn=true;
			
			// Any axes value other than MouseX pitches instead. For example, a 10-pixel upward
			// drag at sensitivity 4 adds 40 degrees, clamped to the default 80.
			if (axes == RotationAxes.MouseX)  
		{
			transform.Rotate(0, touch.deltaPosition.x *sensitivityX, 0);
		}
		else 
		{
			rotationY += touch.deltaPosition.y *sensitivityY ;
			 rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);			
		}
		}	    
		
		}
		
		}
	
	public void Recoil(float amount ){

		// The kick only changes the stored pitch, so it shows, clamped, on the next tracked drag.
		rotationY+= amount ;

	}



}
