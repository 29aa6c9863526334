/*
 * Runs the player's rider in a three-lane runner: each frame Update reads the static input code
 * posted by other scripts, slides the body between lanes at x = -2.2, 0 and 2.2 (or steers by
 * accelerometer in tilt mode), and keeps a camera focus object trailing at roughly x / 1.5. Jumps,
 * slides, wheelies and lane moves are raised through the static CharacterAnimationEvents bus and
 * handled by the Set* methods, which swap animation clips, collider boxes and physics flags.
 * Jumping then moves the body by hand until it lands, and the idle check in Update raises Idle to
 * restore the collider and physics. On death it plays a clip, cancels power-ups and raises
 * GameOver after two seconds, and SwitchCharacter swaps between the road and water bodies that
 * every other method works through.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Pending action code, consumed by Update: 0 none, 1 left, 2 right, 3 jump, 4 slide, 5 shield.
    /// Lane codes stay set while the body travels and are cleared on arrival; jump, slide and
    /// shield are cleared as soon as they are handled.
    /// </summary>
    public static int input;
    /// <summary>
    /// True marks a freshly posted input that Update must apply once; while false, Update moves x
    /// toward characterArea in steps.
    /// </summary>
    public static bool setArea;
    /// <summary>
    /// Target lane, changed at once when a lane move is applied; the position catches up over later
    /// frames.
    /// </summary>
    public Enumerations.Area characterArea;
    public Enumerations.CharacterState state;
    public Animation anim;
    public GameObject collider;
    public GameObject cameraFocus;
    /// <summary>
    /// Seconds spent in the Dead state, compared against 2 to raise GameOver.
    /// </summary>
    private float stateTime;
    /// <summary>
    /// Cleared by jump, slide, wheelie and Jumping; while false, Update raises Idle once the idle
    /// clip is playing, which restores collider and physics.
    /// </summary>
    private bool setIdle;
    /// <summary>
    /// Jump state machine flags: up and down give the phase, shocker marks the small bounce after
    /// landing, and jumpAgain queues a further jump requested in mid-air.
    /// </summary>
    private bool jumpState;
    private bool up;
    private bool down;
    private bool shocker;
    private bool jumpAgain;
    /// <summary>
    /// Absolute y the rise stops at, not a height above the ground.
    /// </summary>
    private float jumpHeight;
    public GameObject character;
    public Rigidbody rigid;
    public static string deathAnimation;
    /// <summary>
    /// Shield cooldown gate, cleared when a shield is used and set again by the 5-second timer in
    /// Update.
    /// </summary>
    public static bool nextShieldAvailable;
    private bool deathAnimationCompleted;
    private bool startAgain;
    private float shieldTime;
    public GameObject waterWave;
    public GameObject waterCollider;
    public GameObject waterCharacter;
    public GameObject waterRotatingEffect;
    public Rigidbody waterRigid;
    public GameObject roadCollider;
    public GameObject roadCharacter;
    public GameObject roadRotatingEffect;
    public Rigidbody roadRigid;
    /// <summary>
    /// Road and water modes are flipped together in Start and SwitchCharacter, so exactly one is
    /// true.
    /// </summary>
    public static bool roadChMode;
    public static bool waterChMode;
    public GameObject changingEffect;
    /// <summary>
    /// When set, input 3 and 4 are dropped instead of raising Jump or Slide.
    /// </summary>
    public bool deactivateJump;
    /// <summary>
    /// Vertical speed in units per second for Jumping; changed every frame during a jump.
    /// </summary>
    private float jumpSpeed = 3.0f;

    /// <summary>
    /// Subscribes this instance's handlers to the static event buses; OnDestroy must remove the
    /// same handlers.
    /// </summary>
    void Awake()
    {
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameStart, GameStartAgain);

        CharacterAnimationEvents.RegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Idle, SetCharacterIdle);

        CharacterAnimationEvents.RegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Left, SetCharacterLeft);

        CharacterAnimationEvents.RegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Right, SetCharacterRight);

        CharacterAnimationEvents.RegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Jump, SetCharacterJump);

        CharacterAnimationEvents.RegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Slide, SetCharacterSlide);

        CharacterAnimationEvents.RegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Wheelie, SetCharacterWheelie);
    }

    // Use this for initialization
    private void Start()
    {
        SettingGroundPoint.groundPoint = new Vector3(0, 0, 0);

        PlayerSessionData.Reset();

        state = Enumerations.CharacterState.Moving;

        characterArea = Enumerations.Area.Mid;

        // Animation component of the selected rider under PaajiWithScooter, looked up by path;
        // SwitchCharacter repeats this lookup.
        anim = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName()).GetComponent<Animation>();

        input = 0;

        setArea = false;

        stateTime = 0f;

        setIdle = true;

        jumpHeight = 2f;

        // Runs SetCharacterIdle at once through the bus, putting the body on ground height 0 set
        // just above.
        CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Idle);

        deathAnimation = "crashCars";

        nextShieldAvailable = true;

        // Starts in road mode: the water body is hidden and character, collider and rigid point at
        // the road objects.
        waterCharacter.SetActiveRecursively(false);

        collider = roadCollider;

        character = roadCharacter;

        rigid = roadRigid;

        roadChMode = true;

        waterChMode = false;

        deactivateJump = false;
    }

    // Update is called once per frame
    private void Update()
    {
        // Power-up timers advance every frame, even before the game starts or after death.
        PowerUp.Update(Time.deltaTime);
        if (GameEvents.GetGameState() == GameEvents.eGameEvents.GameStart)
        {
            if (state == Enumerations.CharacterState.Moving)
            {
                // The cooldown runs only while the shield power-up (progressBars[3]) is off and no
                // shield is ready; once more than 5 seconds of frame time have built up the next
                // shield is allowed and the timer restarts.
                if (!PowerUp.progressBars[3].IsActive && !nextShieldAvailable)
                {
                    if (shieldTime > 5f)
                    {
                        nextShieldAvailable = true;
                        shieldTime = 0f;
                    }
                    else
                    {
                        shieldTime += Time.deltaTime;
                    }
                }

                // Tilt mode replaces lane input: a jump in progress is cancelled on the spot
                // (upright, physics back on, y set to 0) before steering by accelerometer.
                if (Inputprocessor.gameTiltingInput)
                {
                    if (jumpState)
                    {
                        transform.eulerAngles = new Vector3(0, 0, 0);

                        rigid.rigidbody.useGravity = true;

                        rigid.rigidbody.isKinematic = false;

                        setIdle = true;

                        jumpState = up = down = shocker = false;

                        character.transform.position = new Vector3(character.transform.position.x, 0, character.transform.position.z);
                    }

                    UpdateWhenFastMode();
                }
                else
                {
                    // Also runs while the jump clip plays, so the landing steps still complete
                    // after jumpState is cleared.
                    if (jumpState || anim.IsPlaying("jump"))
                    {
                        Jumping();
                    }

                    // Once a queued idle clip starts after a jump, slide or wheelie, raising Idle
                    // restores collider, gravity and ground height; it is held back while still
                    // jumping.
                    if (anim.IsPlaying("idle"))
                    {
                        if (!setIdle || rigid.rigidbody.isKinematic)
                        {
                            if (!jumpState)
                            {
                                CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Idle);
                            }
                        }
                    }

                    // Lane travel: moves x 0.25 per frame toward the new lane until it passes the
                    // lane centre, then clamps, clears input and returns to idle unless a wheelie
                    // is playing.
                    if (!setArea)
                    {
                        switch (characterArea)
                        {
                            case Enumerations.Area.Left:

                                float lX = transform.position.x;

                                // Example from the middle lane: x goes 0, -0.25, ... -2.25 after
                                // nine frames; on the tenth, -2.25 < -2.2 clamps to -2.2 and
                                // clears input.
                                if (input == 1)
                                {
                                    if (lX < -2.2f)
                                    {
                                        lX = -2.2f;
                                        input = 0;

                                        if (!anim.IsPlaying("wheelie"))
                                        {
                                            anim.CrossFade("idle");
                                        }
                                    }
                                    else
                                    {
                                        lX -= 0.25f;
                                    }
                                }

                                transform.position = new Vector3(lX, transform.position.y, transform.position.z);

                                // The camera focus follows at x / 1.5, but only while its current
                                // x is inside ±1.7.
                                if (cameraFocus.transform.position.x > -1.7f)
                                {
                                    cameraFocus.transform.position = new Vector3(lX / 1.5f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);
                                }

                                break;
                            case Enumerations.Area.Mid:

                                float lM = transform.position.x;

                                if (input == 1)
                                {
                                    if (lM < 0f)
                                    {
                                        lM = 0f;
                                        input = 0;

                                        if (!anim.IsPlaying("wheelie"))
                                        {
                                            anim.CrossFade("idle");
                                        }
                                    }
                                    else
                                    {
                                        lM -= 0.25f;
                                    }
                                }

                                // The middle lane is reached from either side, so both directions
                                // are checked; each stops once it crosses 0.
                                if (input == 2)
                                {
                                    if (lM > 0f)
                                    {
                                        lM = 0f;
                                        input = 0;

                                        if (!anim.IsPlaying("wheelie"))
                                        {
                                            anim.CrossFade("idle");
                                        }
                                    }
                                    else
                                    {
                                        lM += 0.25f;
                                    }
                                }

                                transform.position = new Vector3(lM, transform.position.y, transform.position.z);

                                if (cameraFocus.transform.position.x > -1.7f)
                                {
                                    if (cameraFocus.transform.position.x < 1.7f)
                                    {
                                        cameraFocus.transform.position = new Vector3(lM / 1.5f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);
                                    }
                                }

                                break;
                            case Enumerations.Area.Right:

                                float lR = transform.position.x;

                                if (input == 2)
                                {
                                    if (lR > 2.2f)
                                    {
                                        lR = 2.2f;
                                        input = 0;

                                        if (!anim.IsPlaying("wheelie"))
                                        {
                                            anim.CrossFade("idle");
                                        }
                                    }
                                    else
                                    {
                                        lR += 0.25f;
                                    }
                                }

                                transform.position = new Vector3(lR, transform.position.y, transform.position.z);

                                if (cameraFocus.transform.position.x < 1.7f)
                                {
                                    cameraFocus.transform.position = new Vector3(lR / 1.5f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);
                                }

                                break;
                        }
                    }

                    // With nothing pending and not jumping, pins the body and camera focus exactly
                    // to the lane's fixed positions, removing any leftover offset from stepping or
                    // clamping.
                    if (input == 0 && !jumpState)
                    {
                        switch (characterArea)
                        {
                            case Enumerations.Area.Left:

                                transform.position = new Vector3(-2.2f, transform.position.y, transform.position.z);

                                cameraFocus.transform.position = new Vector3(-1.46f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);

                                break;
                            case Enumerations.Area.Mid:

                                transform.position = new Vector3(0f, transform.position.y, transform.position.z);

                                cameraFocus.transform.position = new Vector3(0f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);

                                break;
                            case Enumerations.Area.Right:

                                transform.position = new Vector3(2.2f, transform.position.y, transform.position.z);

                                cameraFocus.transform.position = new Vector3(1.46f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);

                                break;
                        }

                        // The road body's shadow shows only while settled in a lane and not
                        // sliding; lane moves, actions, death and tilt idle hide it.
                        if (roadChMode && !anim.IsPlaying("slide"))
                        {
                            GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "/Shadow").GetComponent<Renderer>().enabled = true;
                        }
                    }

                    // Applies a freshly posted input once. Lane moves change characterArea only
                    // when a neighbouring lane exists and leave input set so the travel block
                    // moves x on later frames; jump and slide clear input here. setArea is cleared
                    // in every case.
                    if (input != 0 && setArea)
                    {
                        // Stops the current clip before the raised event starts its own.
                        anim.Stop();

                        if (input == 1 && characterArea == Enumerations.Area.Mid)
                        {
                            characterArea = Enumerations.Area.Left;

                            CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Left);

                            if (waterChMode)
                            {
                                waterWave.GetComponent<WaterWaveRotation>().rotateLeft();
                            }
                        }
                        else if (input == 1 && characterArea == Enumerations.Area.Right)
                        {
                            characterArea = Enumerations.Area.Mid;

                            CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Left);

                            if (waterChMode)
                            {
                                waterWave.GetComponent<WaterWaveRotation>().rotateLeft();
                            }
                        }
                        else if (input == 2 && characterArea == Enumerations.Area.Mid)
                        {
                            characterArea = Enumerations.Area.Right;

                            CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Right);

                            if (waterChMode)
                            {
                                waterWave.GetComponent<WaterWaveRotation>().rotateRight();
                            }
                        }
                        else if (input == 2 && characterArea == Enumerations.Area.Left)
                        {
                            characterArea = Enumerations.Area.Mid;

                            CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Right);

                            if (waterChMode)
                            {
                                waterWave.GetComponent<WaterWaveRotation>().rotateRight();
                            }
                        }
                        else if (input == 3)
                        {
                            if (!deactivateJump)
                            {
                                CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Jump);
                            }
                            else
                            {
                                jumpAgain = false;
                            }

                            input = 0;
                        }
                        else if (input == 4)
                        {
                            if (!deactivateJump)
                            {
                                CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Slide);
                            }

                            input = 0;
                        }

                        setArea = false;

                        if (roadChMode)
                        {
                            GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "/Shadow").GetComponent<Renderer>().enabled = false;
                        }
                    }

                    // Shield input is handled whether or not setArea is set. A shield is used only
                    // when the cooldown allows and the stored count is above 0; otherwise the
                    // request is dropped. Either way a running slide is ended by raising Idle.
                    if (input == 5 && nextShieldAvailable)
                    {
                        if (PlayerDataFile.ShieldCount > 0)
                        {
                            PlayerDataFile.ShieldCount--;

                            PowerUp.SetPowerUp(PowerUp.progressBars[3].Id, true);

                            nextShieldAvailable = false;
                        }

                        input = 0;

                        if (anim.IsPlaying("slide"))
                        {
                            CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Idle);
                        }
                    }
                    else if (input == 5)
                    {
                        input = 0;

                        if (anim.IsPlaying("slide"))
                        {
                            CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Idle);
                        }
                    }


                }
            }
            else if (state == Enumerations.CharacterState.Dead)
            {
                // Starts the death clip once per death; deathAnimationCompleted blocks repeats
                // until the timer below resets it. y is set to 0 first so a death in mid-air plays
                // on the ground.
                if (!anim.IsPlaying(deathAnimation) && !deathAnimationCompleted)
                {
                    character.transform.position = new Vector3(character.transform.position.x, 0, character.transform.position.z);

                    anim.CrossFade(deathAnimation);

                    deathAnimationCompleted = true;

                    // Iterates a snapshot array, so SetPowerUp may change currentProgressBars
                    // without disturbing the loop.
                    foreach (PowerUp p in PowerUp.currentProgressBars.ToArray())
                    {
                        PowerUp.SetPowerUp(p.Id, false);
                    }

                    if (roadChMode)
                    {
                        GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "/Shadow").GetComponent<Renderer>().enabled = false;
                    }
                }

                stateTime += Time.deltaTime;

                // After more than 2 seconds dead, clears jump flags, sets startAgain so
                // GameStartAgain queues a jump on restart, sets RoadPanning.cont which
                // GameStartAgain requires, and raises GameOver.
                if (stateTime > 2f)
                {
                    GamePlaySounds.StopAll();

                    jumpState = up = down = shocker = false;

                    stateTime = 0f;

                    deathAnimationCompleted = false;

                    startAgain = true;

                    RoadPanning.cont = true;

                    GameEvents.TriggerEvent(GameEvents.eGameEvents.GameOver);
                }

                // Cleared every dead frame so input posted during death is not applied after
                // restart.
                input = 0;
            }
        }
    }

    /// <summary>
    /// Steers by the accelerometer's x with a dead zone of ±0.135; movement is 20 × deltaTime ×
    /// tilt, e.g. tilt -0.5 at deltaTime 0.02 moves -0.2 per frame. At ±2.2 the body is clamped and
    /// goes to its fast-mode idle; y is held at 0 throughout.
    /// </summary>
    private void UpdateWhenFastMode()
    {
        if (Input.acceleration.x < -0.135f)
        {
            if (transform.position.x > -2.2f)
            {
                if (!anim.IsPlaying("leftTilt"))
                {
                    anim.CrossFade("leftTilt");
                }

                transform.position = new Vector3(transform.position.x + 20f * Time.deltaTime * Input.acceleration.x, 0, transform.position.z);

                cameraFocus.transform.position = new Vector3(transform.position.x / 1.5f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);
            }
            else
            {
                TriggerFastModeAnim();

                transform.position = new Vector3(-2.2f, 0, transform.position.z);
            }
        }
        else if (Input.acceleration.x > 0.135f)
        {
            if (transform.position.x < 2.2f)
            {
                if (!anim.IsPlaying("rightTilt"))
                {
                    anim.CrossFade("rightTilt");
                }

                transform.position = new Vector3(transform.position.x + 20f * Time.deltaTime * Input.acceleration.x, 0, transform.position.z);

                cameraFocus.transform.position = new Vector3(transform.position.x / 1.5f, cameraFocus.transform.position.y, cameraFocus.transform.position.z);
            }
            else
            {
                TriggerFastModeAnim();

                transform.position = new Vector3(2.2f, 0, transform.position.z);
            }
        }
        else if (Input.acceleration.x > -0.135f)
        {
            if (Input.acceleration.x < 0.135f)
            {
                TriggerFastModeAnim();
            }
        }
    }

    /// <summary>
    /// The Chopper rider has its own fast-mode idle clip; other riders cross-fade to idle, and in
    /// road mode this also hides the shadow.
    /// </summary>
    private void TriggerFastModeAnim()
    {
        if (CharacterChanger.GetSelectedPlayerName().Equals("Chopper"))
        {
            if (!anim.IsPlaying("fastModeIdle"))
            {
                anim.CrossFade("fastModeIdle");
            }
        }
        else
        {
            if (!anim.IsPlaying("idle"))
            {
                anim.CrossFade("idle");

                if (roadChMode)
                {
                    GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName() + "/Shadow").GetComponent<Renderer>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// The event dictionaries are static and outlive this component, so every handler added in
    /// Awake is removed here.
    /// </summary>
    void OnDestroy()
    {
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameStart, GameStartAgain);

        CharacterAnimationEvents.DeRegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Idle, SetCharacterIdle);

        CharacterAnimationEvents.DeRegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Left, SetCharacterLeft);

        CharacterAnimationEvents.DeRegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Right, SetCharacterRight);

        CharacterAnimationEvents.DeRegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Jump, SetCharacterJump);

        CharacterAnimationEvents.DeRegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Slide, SetCharacterSlide);
        
        CharacterAnimationEvents.DeRegisterEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Wheelie, SetCharacterWheelie);
    }

    /// <summary>
    /// Idle handler and common reset after jumps, slides and wheelies: restores the full-height
    /// collider box for the current mode, upright rotation and a non-kinematic body under gravity,
    /// and clears every jump flag.
    /// </summary>
    private void SetCharacterIdle()
    {
        if (roadChMode)
        {
            collider.GetComponent<BoxCollider>().size = new Vector3(0.26f, 1.16f, 1f);

            collider.GetComponent<BoxCollider>().center = new Vector3(0f, 0.11f, 0f);
        }
        else
        {
            collider.GetComponent<BoxCollider>().size = new Vector3(0.93f, 1.07f, 1.32f);

            collider.GetComponent<BoxCollider>().center = new Vector3(0f, 0.11f, 0f);
        }

        transform.eulerAngles = new Vector3(0, 0, 0);

        rigid.rigidbody.useGravity = true;

        rigid.rigidbody.isKinematic = false;

        setIdle = true;

        jumpState = up = down = shocker = false;

        // Uses SettingGroundPoint's y, which Start sets to 0, rather than a fixed height.
        character.transform.position = new Vector3(character.transform.position.x, SettingGroundPoint.groundPoint.y, character.transform.position.z);

        anim.CrossFade("idle");
    }

    /// <summary>
    /// Plays the lean clip at once and queues a cross-fade to idle after it.
    /// </summary>
    private void SetCharacterLeft()
    {
        anim.Play("left");

        anim.CrossFadeQueued("idle");
    }

    private void SetCharacterRight()
    {
        anim.Play("right");

        anim.CrossFadeQueued("idle");
    }

    /// <summary>
    /// Starts a jump, or while already jumping just queues another one.
    /// </summary>
    private void SetCharacterJump()
    {
        // In mid-air only jumpAgain is set; Jumping starts the new jump on landing or at the top
        // of the landing bounce. Without super jump the height is reset and speed set to 8.5,
        // which applies to whatever phase is running.
        if (jumpState)
        {
            jumpAgain = true;

            if (!PowerUp.progressBars[2].IsActive)
            {
                jumpHeight = (SettingGroundPoint.groundPoint.y == 0) ? 2f : 1f;

                jumpSpeed = 8.5f;
            }
        }
        else if (!jumpState)
        {
            anim.Stop();

            // Heights are absolute y: on ground 0 a normal jump peaks at 2 and a super jump
            // (progressBars[2] active) at 3.8; on raised ground they are 0.1 and 1.
            if (PowerUp.progressBars[2].IsActive)
            {
                jumpHeight = (SettingGroundPoint.groundPoint.y == 0) ? 3.8f : 1f;

                jumpSpeed = 11.5f;

                anim.CrossFade("superJump");
            }
            else
            {
                jumpHeight = (SettingGroundPoint.groundPoint.y == 0) ? 2f : 0.1f;

                jumpSpeed = 8.5f;

                anim.CrossFade("jump");
            }

            anim.CrossFadeQueued("idle");

            jumpState = true;

            jumpAgain = false;

            up = true;

            // A kinematic body without gravity lets Jumping move the character by Translate while
            // physics stays out of the way.
            rigid.rigidbody.isKinematic = true;

            rigid.rigidbody.useGravity = false;

            setIdle = false;
        }
    }

    /// <summary>
    /// Shrinks the collider to a low, flat box for the current mode; setIdle is cleared so Idle
    /// restores the full box once the idle clip resumes.
    /// </summary>
    private void SetCharacterSlide()
    {
        if (roadChMode)
        {
            collider.GetComponent<BoxCollider>().size = new Vector3(1.41f, 0.21f, 1f);

            collider.GetComponent<BoxCollider>().center = new Vector3(0f, -0.365f, 0f);
        }
        else
        {
            collider.GetComponent<BoxCollider>().size = new Vector3(0.93f, 0.21f, 1.32f);

            collider.GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 0f);
        }

        setIdle = false;

        // Sliding in mid-air turns the jump into a quick drop: phase switched to falling at speed
        // 30, with gravity back on.
        if (jumpState)
        {
            jumpSpeed = 30f;

            up = false;

            down = true;

            rigid.rigidbody.useGravity = true;

            rigid.rigidbody.isKinematic = false;
        }

        anim.CrossFade("slide");

        anim.CrossFadeQueued("idle");
    }

    /// <summary>
    /// Cross-fades to the wheelie, then idle; while the wheelie plays, reaching a lane does not cut
    /// it to idle.
    /// </summary>
    private void SetCharacterWheelie()
    {
        anim.CrossFade("wheelie");

        anim.CrossFadeQueued("idle");

        setIdle = false;
    }

    /// <summary>
    /// Moves the body one step per Update as a state machine over up, down and shocker: rise to
    /// jumpHeight, fall with growing speed to the ground, then either start a queued jump or bounce
    /// 0.07 above ground and land for good, clearing jumpState.
    /// </summary>
    private void Jumping()
    {
        // On ground 0, once the rise passes 75% of the height the speed drops to 1.2 (1.75 with
        // super jump) for a slow approach to the top; with height 2 this starts above 1.5.
        if (character.transform.position.y > (SettingGroundPoint.groundPoint.y + (0.75f * (jumpHeight - SettingGroundPoint.groundPoint.y))) && up && SettingGroundPoint.groundPoint.y == 0)
        {
            jumpSpeed = PowerUp.progressBars[2].IsActive ? 1.75f : 1.2f;
        }

        if (character.transform.position.y < jumpHeight && up && !shocker)
        {
            character.transform.Translate(0, jumpSpeed * Time.deltaTime, 0);
        }
        else if (character.transform.position.y < (SettingGroundPoint.groundPoint.y + 0.07f) && up && shocker)
        {
            character.transform.Translate(0, jumpSpeed * Time.deltaTime, 0);
        }
        else if (character.transform.position.y >= jumpHeight && up && !shocker)
        {
            up = false;

            down = true;

            jumpSpeed = PowerUp.progressBars[2].IsActive ? 4f : 2.2f;
        }
        else if (character.transform.position.y >= (SettingGroundPoint.groundPoint.y + 0.07f) && up && shocker)
        {
            if (jumpAgain)
            {
                up = true;

                down = false;

                jumpSpeed = PowerUp.progressBars[2].IsActive ? 11.5f : 8.5f;

                anim.Stop();

                if (PowerUp.progressBars[2].IsActive)
                {
                    anim.CrossFade("superJump");
                }
                else
                {
                    anim.CrossFade("jump");
                }

                anim.CrossFadeQueued("idle");

                jumpAgain = false;

                shocker = false;
            }
            else
            {
                up = false;

                down = true;
            }
        }

        // Below half the height the fall gains an extra 1.5 (2.2) per frame on top of the 0.9
        // (1.3) added while descending; with height 2 the extra starts below 1.
        if (character.transform.position.y < (SettingGroundPoint.groundPoint.y + (0.5f * (jumpHeight - SettingGroundPoint.groundPoint.y))) && down)
        {
            jumpSpeed += PowerUp.progressBars[2].IsActive ? 2.2f : 1.5f;
        }

        if (character.transform.position.y > SettingGroundPoint.groundPoint.y && down)
        {
            character.transform.Translate(0, -jumpSpeed * Time.deltaTime, 0);

            jumpSpeed += PowerUp.progressBars[2].IsActive ? 1.3f : 0.9f;
        }
        else if (character.transform.position.y <= SettingGroundPoint.groundPoint.y && down && !shocker)
        {
            character.transform.position = new Vector3(character.transform.position.x, SettingGroundPoint.groundPoint.y, character.transform.position.z);

            down = false;

            up = true;

            if (jumpAgain)
            {
                jumpSpeed = PowerUp.progressBars[2].IsActive ? 11.5f : 8.5f;

                anim.Stop();

                if (PowerUp.progressBars[2].IsActive)
                {
                    anim.CrossFade("superJump");
                }
                else
                {
                    anim.CrossFade("jump");
                }

                anim.CrossFadeQueued("idle");

                jumpAgain = false;
            }
            else
            {
                shocker = true;

                // The bounce rises at a thirtieth of the landing speed, e.g. 15 becomes 0.5, so
                // the lift is slow and small.
                jumpSpeed = jumpSpeed / 30;
            }
        }
        else if (character.transform.position.y <= SettingGroundPoint.groundPoint.y && down && shocker)
        {
            character.transform.position = new Vector3(character.transform.position.x, SettingGroundPoint.groundPoint.y, character.transform.position.z);

            down = false;

            shocker = false;

            if (CharacterAnimationEvents.GetCharacterAnimationState() != CharacterAnimationEvents.eCharacterAnimationEvents.Slide)
            {
                anim.CrossFade("idle");
            }

            if (jumpAgain)
            {
                up = true;

                jumpSpeed = PowerUp.progressBars[2].IsActive ? 11.5f : 8.5f;

                anim.Stop();

                if (PowerUp.progressBars[2].IsActive)
                {
                    anim.CrossFade("superJump");
                }
                else
                {
                    anim.CrossFade("jump");
                }

                anim.CrossFadeQueued("idle");

                jumpAgain = false;
            }
            else
            {
                jumpState = false;
            }
        }

        // Kept kinematic after every step, even after a slide turned physics back on; with setIdle
        // cleared, Update's idle check restores physics once jumpState is false.
        rigid.rigidbody.isKinematic = true;

        setIdle = false;
    }

    /// <summary>
    /// Handles GameStart only when RoadPanning.cont is set, which the death timer sets; resets to
    /// Moving, idle and a fresh death timer.
    /// </summary>
    private void GameStartAgain()
    {
        if (RoadPanning.cont)
        {
            state = Enumerations.CharacterState.Moving;

            jumpState = up = down = shocker = false;

            CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Idle);

            stateTime = 0f;

            deathAnimationCompleted = false;

            // After a death, posts a jump request so the next Update starts the run with a jump.
            if (startAgain)
            {
                setArea = true;

                input = 3;

                startAgain = false;
            }
        }
    }

    /// <summary>
    /// Flips between road and water bodies; swapping character, rigid and collider makes every
    /// other method act on the active body.
    /// </summary>
    public void SwitchCharacter()
    {
        changingEffect.GetComponent<ParticleSystem>().Play();

        if (roadChMode)
        {
            CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.WaterRoad);

            roadCharacter.SetActiveRecursively(false);

            waterCharacter.SetActiveRecursively(true);

            character = waterCharacter;

            rigid = waterRigid;

            collider = waterCollider;

            roadChMode = false;

            waterChMode = true;

            // Looked up again by the same path after the body swap.
            anim = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName()).GetComponent<Animation>();

            waterRotatingEffect.SetActiveRecursively(false);

            waterRotatingEffect.active = true;

            // Turns on the effect of each running power-up (skipping Id -1) on the new body; Id 1
            // also raises the Shocker camera event after the mode's own camera event.
            foreach (PowerUp p in PowerUp.currentProgressBars)
            {
                if (p.Id != -1)
                {
                    PowerUp.GetEffect(p.Id).SetActiveRecursively(true);
                }

                if (p.Id == 1)
                {
                    CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Shocker);
                }
            }
        }
        else if (waterChMode)
        {
            CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Normal);

            roadCharacter.SetActiveRecursively(true);

            waterCharacter.SetActiveRecursively(false);

            character = roadCharacter;

            rigid = roadRigid;

            collider = roadCollider;

            roadChMode = true;

            waterChMode = false;

            anim = GameObject.Find("PaajiWithScooter/" + CharacterChanger.GetSelectedPlayerName()).GetComponent<Animation>();

            roadRotatingEffect.SetActiveRecursively(false);

            roadRotatingEffect.active = true;

            foreach (PowerUp p in PowerUp.currentProgressBars)
            {
                if (p.Id != -1)
                {
                    PowerUp.GetEffect(p.Id).SetActiveRecursively(true);
                }

                if (p.Id == 1)
                {
                    CameraEvents.TriggerEvent(CameraEvents.eCameraEvents.Shocker);
                }
            }

            // Returning to the road stops every particle system on objects tagged Breath.
            GameObject[] breaths = GameObject.FindGameObjectsWithTag("Breath");

            foreach (GameObject g in breaths)
            {
                ParticleSystem s = g.GetComponent<ParticleSystem>();

                s.Stop();
            }
        }
    }
}
