/*
 * Turns a touch swipe, or a held Player button or mouse drag in the editor, into shot settings for
 * the ball. Update measures each gesture, fills thePower while increasing is set, and maps power
 * and swipe angle onto the static speedFactor and swipeFactore on NewBall. A new touch resets both
 * of those factors. OnGUI draws the filling bar at a 1280x800 design size scaled to the screen,
 * and nothing in Update runs once Score.isGameOver is set.
 */
using UnityEngine;

[System.Serializable]
public class Powerbar : MonoBehaviour
{
	public float fullPower = 194;		//Max Power for the Power Bar.
	private float thePower;				//to store the Calculated Power.
	public bool increasing;				//will be enabled when the FingerPosition Or the Mousebutton is Down.
	private float barSpeed = 25;		//speed to fill the PowerBar..
	public Texture barColor;
	
	private float fingerStartTime;
	private Vector2 fingerStartPos = Vector2.zero;
	private bool showPowerBar;
	
	private bool isSwipe;
	private float minSwipeDist = 30.0f;
	private float maxSwipeTime = 0.5f;
	
	private float native_width;
	private float native_height;
	
	private float gestureTime;
	private float gestureDist;
	private string swipe ;
	
	public GUISkin customSkin;
		
	private float swipeType;
	private string swipeDirection = string.Empty;
	private float magintude;
	private float swipeAngle;
	
	
	
	private Vector2 _startPos; 
	private Vector2 _endPos; 
	private Vector2 direction;
	
		
  private string message = string.Empty ;
	
	public void Start()
	{ 	
		native_width = 1280;
		native_height = 800;
		
		if( Application.isEditor)
		barSpeed = 50;
		else
		barSpeed = 130;
	}
	public void Update()
	{
		if(Score.isGameOver)
			return;
		//-------------------------FOR THE EDITOR-------------------------
		if (Application.isEditor)
		{
			if(Input.GetMouseButtonDown(0))
				_startPos = Input.mousePosition;
			
			if(Input.GetMouseButtonUp(0))
			{
				_endPos = Input.mousePosition;
				swipeAngle = Vector3.Angle(_endPos - _startPos, Vector3.up); 
				swipeAngle = Mathf.Clamp(swipeAngle, 0, 75);

			}
			direction = _endPos-_startPos;
			
			if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
			{
				swipeDirection = "Horizontal" ;
				swipeType = Mathf.Sign(direction.x);
			}
		}
      // ---------------------------------------------------------------
		
		
		
		if (Input.touchCount > 0 )
		{
			TouchPhase touch ;
			foreach (var t in Input.touches)
			{
				touch = t.phase ;
				if (touch == TouchPhase.Began)
				{
					isSwipe = true ;
					showPowerBar = true;
					fingerStartTime = Time.time;
					fingerStartPos = t.position;
					// A new touch zeroes both NewBall factors and the direction, so only what this
					// gesture sets from here on applies to the shot.
					NewBall.speedFactor = 0;
					swipeDirection = string.Empty;
					NewBall.swipeFactore = 0;
					
				}
			
				else if (touch == TouchPhase.Moved)
				{
					gestureTime = Time.time - fingerStartTime;
		         	gestureDist = (t.position - fingerStartPos).magnitude;
			
			         // Power only starts filling for a quick, long enough drag: 40 px within 0.3 s
			         // qualifies, but 20 px, or any move after 0.5 s, does not. Once set,
			         // increasing stays true until the touch ends.
			         if (isSwipe && !(gestureTime >= maxSwipeTime) && !(gestureDist <= minSwipeDist) )
			          increasing = true;
				}
			
				else if (touch == TouchPhase.Ended)
				{ 
			  	 if( increasing)
			 	 { 
					 direction = t.position - fingerStartPos;
					 magintude = direction.magnitude;
					 swipeAngle = Vector3.Angle(t.position - fingerStartPos, Vector3.up); 
					 swipeAngle = Mathf.Clamp(swipeAngle, 0, 75);
		
					 if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
					{
						swipeDirection = "Horizontal" ;
						swipeType = Mathf.Sign(direction.x);
						// For a horizontal swipe the angle is measured from straight down instead,
						// then clamped; e.g. direction (100,-20) is about 78.7° from down and
						// becomes 75.
						swipeAngle = Vector3.Angle(t.position - fingerStartPos, Vector3.down); 
						swipeAngle = Mathf.Clamp(swipeAngle, 0, 75);
					}

			   	}
			   	// Every touch end clears the power and the swipe flag, but showPowerBar stays on;
			   	// only releasing a Player button hides the bar.
			   	increasing = false;
			   	thePower = 0;
				isSwipe = false;
			 	 }
		   	}
		}
	
		//-------- Mouse Down For Editor -----------
		if(Input.GetButtonDown("Player1") || Input.GetButtonDown("Player2") || Input.GetButtonDown("Player3") || Input.GetButtonDown("Player4") || Input.GetButtonDown("Player5"))
		{
			increasing = true;
			showPowerBar = true;
		}
		
		//-------- For Editor-------------------
		if(Input.GetButtonUp("Player1") || Input.GetButtonUp("Player2") || Input.GetButtonUp("Player3") || Input.GetButtonUp("Player4") || Input.GetButtonUp("Player5"))
		{
			increasing = false;
			showPowerBar = false;
			thePower = 0;
		}
		// Defining Swipe Factor according to the Angle
		if(swipeDirection.Equals("Horizontal"))
			if(swipeType > 0){
				// The else below pairs with this swipeType test, so it handles leftward horizontal
				// swipes, and a rightward one gets the negative factor. Angles of exactly 20 or
				// 30, or from 60 to 70, match no band and keep the earlier factor. Example:
				// swipeType +1 at angle 75 gives -1.2.
				if(swipeAngle > 20 && swipeAngle < 30)
				{
					NewBall.swipeFactore = -0.3f;
				}
				else if(swipeAngle > 30 && swipeAngle < 60)
				{
					NewBall.swipeFactore = -0.8f;
				}
				else if(swipeAngle > 70)
				{
					NewBall.swipeFactore = -1.2f;
				}
			}
			else{
				if(swipeAngle > 20 && swipeAngle < 30)
				{
					NewBall.swipeFactore = 0.3f;
				}
				else if(swipeAngle > 30 && swipeAngle < 60)
				{
					NewBall.swipeFactore = 0.8f;
				}
				else if(swipeAngle > 70)
				{
					NewBall.swipeFactore = 1.2f;
				}
				
			}
		
		// Defining Speed Factor according to the Power
		if(increasing)
		{
		  	// barSpeed is set in Start to 130 on a device, so power reaches the 140 band after
		  	// about 1.08 s and the 194 cap after about 1.5 s. Power between 60 and 70, or exactly
		  	// 120 or 140, matches no band and leaves the previous factor.
		  	thePower += Time.deltaTime * barSpeed;
			thePower = Mathf.Clamp(thePower, 0, fullPower);
		
			if(thePower < 60)
			{
				NewBall.speedFactor = -0.9f;
			}
			else if( thePower > 70 && thePower < 120)
			{
				NewBall.speedFactor = 0.0f;
			}
			else if(thePower > 120 &&  thePower < 140)
			{
				NewBall.speedFactor = 0.75f;
			}
			else if (thePower > 140)
			{
				NewBall.speedFactor = 1.5f;
			}
		}
		
		
	 }
	public void OnGUI()
	{
		GUI.skin = customSkin;
		// An int divided by a float gives a fractional ratio; a 1920x1200 screen gives 1.5 on both
		// axes, so every rect below is in 1280x800 units.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS( new Vector3(0,0,0), Quaternion.identity, new Vector3(rx,ry,1));
		if(showPowerBar)
		{
			GUI.Box(new Rect(30,native_height-370,30,200),string.Empty);
			// The fill's bottom stays at y 627 while its top rises with thePower; at the 194 cap
			// the top reaches 433, inside the 430..630 box drawn above.
			GUI.DrawTexture(new Rect(32,native_height - 173 - thePower, 26, thePower), barColor);
		}
	}
	
	/// <summary>
	/// Appends to the same string on each call and returns all of it, so "a" then "b" returns "ab".
	/// </summary>
	public string getMsg(string val)
	{
		message += (val) ;
		return message;
	}
}
