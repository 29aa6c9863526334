/*
 * Turns arrow keys, Space, swipes and double taps into a number written to Character.input: 1
 * left, 2 right, 3 forward, 4 back, 5 the Space action. Moves also set Character.setArea. Update
 * reads input only while the static gameTouchInput is on; the GameStart and GamePause events
 * switch it, as does GameFastModeTrigger.
 */
using UnityEngine;

public class Inputprocessor : MonoBehaviour
{
    private int touchCount;

    /// <summary>
    /// tapTime times the current touch, tapCount counts quick taps toward a double tap, and
    /// idleTime times the gap after a touch ends.
    /// </summary>
    private int tapCount;
    private float tapTime;
    private float idleTime;
    private bool tapTimeActive;
    private bool idleInputState;

    public static bool gameTouchInput;
    public static bool gameTiltingInput;
    /// <summary>
    /// Set once a swipe has produced a command, blocking more swipes until the touch ends or no
    /// touches remain.
    /// </summary>
    private bool detectTouch;

    void Awake()
    {
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameStart, GameTouchInputProcessorActivated);
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GamePause, GameTouchInputProcessorDeActivated);
    }

    void Start()
    {
        tapTime = 0f;

        gameTouchInput = true;
        gameTiltingInput = false;
    }

    void Update()
    {

        if(gameTouchInput)
        {
            // Keyboard input
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                Character.setArea = true;
                Character.input = 1;
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                Character.setArea = true;
                Character.input = 2;
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                Character.setArea = true;
                Character.input = 3;
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                Character.setArea = true;
                Character.input = 4;
            }
            else if (Input.GetKeyDown(KeyCode.Space))
            {
                Character.input = 5;
            }

            // Touch gesture input
            if (!RoadPanning.stopPanning)
            {
                touchCount = Input.touchCount;
                if (touchCount > 0)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        Touch touch = Input.GetTouch(i);
                        switch (touch.phase)
                        {
                            case TouchPhase.Began:
                                tapTimeActive = true;
                                idleInputState = false;
                                break;
                            case TouchPhase.Moved:
                                // A swipe fires only when no command is pending in Character.input
                                // and this touch has not already swiped.
                                if (Character.input == 0 && !detectTouch)
                                    CallTouchMoved(touch);
                                break;
                            case TouchPhase.Canceled:
                            case TouchPhase.Ended:
                                tapTimeActive = false;
                                CallTap();
                                tapTime = 0f;
                                idleInputState = true;
                                detectTouch = false;
                                break;
                        }
                    }
                }
                else
                {
                    detectTouch = false;
                }
            }

            if (tapTimeActive)
            {
                tapTime += Time.deltaTime;
                if (tapTime > .25f)
                {
                    // Parking tapTime at 2 makes this long press fail CallTap's 0.25 s test when
                    // it ends, so it is not counted.
                    tapTime = 2f;
                    tapTimeActive = false;
                    tapCount = 0;
                }
            }
            if (idleInputState)
            {
                idleTime += Time.deltaTime;
                // If the next touch does not begin within about 0.25 s of the last one ending, the
                // partial double tap is dropped.
                if (idleTime > .25f)
                {
                    idleInputState = false;
                    tapCount = 0;
                    idleTime = 0f;
                }
            }
        }
        if(gameTiltingInput)
        {
        }
    }

    void CallTouchMoved(Touch touch)
    {
        Character.setArea = true;
        // sideway touch
        if (Mathf.Abs(touch.deltaPosition.x) >= Mathf.Abs(touch.deltaPosition.y))
        {
            if (touch.deltaPosition.x > 5f)
            {
                Character.input = 2;
                tapCount = 0;
                detectTouch = true;
            }
            if (touch.deltaPosition.x < -5f)
            {
                //lt
                Character.input = 1;
                tapCount = 0;
                detectTouch = true;
            }
        }
        else
        {
            if (touch.deltaPosition.y > 5f)
            {
                //fw
                Character.input = 3;
                tapCount = 0;
                detectTouch = true;
            }
            if (touch.deltaPosition.y < -5f)
            {
                //bw
                Character.input = 4;
                tapCount = 0;
                detectTouch = true;
            }
        }
    }

    void CallTap()
    {
        // Two touches each held at most 0.25 s, close enough together that the idle timer has not
        // cleared the count, reach tapCount 2 and send 5.
        if (tapTime <= 0.25f)
        {
            tapCount += 1;
            tapTime = 0f;
        }

        if (tapCount == 2)
        {
            Character.input = 5;
            tapCount = 0;
            idleTime = 0f;
        }
    }

    /// <summary>
    /// Removes the handlers added in Awake so the events stop calling into this destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameStart, GameTouchInputProcessorActivated);
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GamePause, GameTouchInputProcessorDeActivated);
    }

    private void GameTouchInputProcessorActivated()
    {
        gameTouchInput = true;
    }

    private void GameTouchInputProcessorDeActivated()
    {
        gameTouchInput = false;
    }

    private void GameTiltingInputProcessorActivated()
    {
        gameTiltingInput = true;
    }

    private void GameTiltingInputProcessorDeActivated()
    {
        gameTiltingInput = false;
    }
}
