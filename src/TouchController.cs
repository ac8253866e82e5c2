/*
 * Turns touches and controller buttons into named messages sent through MessageDispatcher, such as
 * Swiped Up, Tapped, LongPressed and Let Go. A starting touch clears letGoOfScreen, and while it
 * stays down Update adds frame time until longPressTime passes, then sends LongPressed once.
 * Ending or cancelling a touch resets that state and sends Let Go. Controller input maps straight
 * to the same messages: Action3 press and release give right then left, and Action1 press and
 * release give LongPressed and Let Go.
 */
using UnityEngine;
using InControl;
using TouchPhase = UnityEngine.TouchPhase;
using com.ootii.Messages;

public class TouchController : MonoBehaviour {
	
	private bool gestureApplied;

	public bool longPressing;
    public bool action1Pressed;

    public float longPressTime = 0.2f;

    public float longPressCountUp;
    private bool countingLongPress;
    public bool letGoOfScreen = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // The timer runs before this frame's touches are read, so it starts counting on the frame
        // after a touch begins; at 60 frames per second, 0.2 seconds takes about 12 frames.
        if(!letGoOfScreen)
        {
            longPressCountUp += Time.deltaTime;
            if(longPressCountUp >= longPressTime && !longPressing)
            {
                longPressing = true;
                MessageDispatcher.SendMessage("LongPressed");
            }
        }

		InputDevice controller = InputManager.ActiveDevice;
        if(controller.DPadUp.WasPressed)
        {
            MessageDispatcher.SendMessage("Swiped Up");
        }
        if(controller.DPadDown.WasPressed)
        {
            MessageDispatcher.SendMessage("Swiped Down");
        }
        if(controller.DPadRight.WasPressed)
        {
            MessageDispatcher.SendMessage("Swiped Right");
        }
        if(controller.DPadLeft.WasPressed)
        {
            MessageDispatcher.SendMessage("Swiped Left");
        }
        // Suppressed during a touch long press, so holding the screen and pressing Action4 sends
        // no Tapped.
        if(controller.Action4.WasPressed && !longPressing)
        {
            MessageDispatcher.SendMessage("Tapped");
        }
        if(controller.LeftStickUp.WasPressed)
        {
            MessageDispatcher.SendMessage("Swiped Up");
        }
        if(controller.LeftStickDown.WasPressed)
        {
            MessageDispatcher.SendMessage("Swiped Down");
        }
        if(controller.Action3.WasPressed)
        {
            MessageDispatcher.SendMessage("Swiped Right");
        }
        if(controller.Action3.WasReleased)
        {
            MessageDispatcher.SendMessage("Swiped Left");
        }
        if(controller.Action1.WasPressed)
        {
            MessageDispatcher.SendMessage("LongPressed");
        }
        if(controller.Action1.WasReleased)
        {
            MessageDispatcher.SendMessage("Let Go");
        }
        if(controller.RightBumper.WasPressed)
        {
            MessageDispatcher.SendMessage("Tapped");
        }
        if(controller.LeftBumper.WasPressed)
        {
            MessageDispatcher.SendMessage("Tapped");
        }
        if(controller.RightTrigger.WasPressed)
        {
            MessageDispatcher.SendMessage("Tapped");
        }
        if(controller.LeftTrigger.WasPressed)
        {
            MessageDispatcher.SendMessage("Tapped");
        }
        

        foreach(var touch in TouchManager.Touches) 
        {   
            if(touch.phase == TouchPhase.Began)
            {
                // Only flags the press; the counter is reset when a touch ends, not here.
                letGoOfScreen = false;
            }

			// Ending or cancelling any touch clears the long-press state, even if other fingers are
			// still down.
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                letGoOfScreen = true;
                longPressing = false;
                longPressCountUp = 0f;
                MessageDispatcher.SendMessage("Let Go");
            }
        }
	}

    private void CheckActions()
    {
        

        
    }
}
