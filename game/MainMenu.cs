/*
 * Runs every 2D screen of the game, all chosen by one MainMenuState value: the splash and main
 * menu, the upgrade, character, store, free-coins and help pages, and the in-game HUD, pause,
 * resume countdown and game-over board. GameEvents handlers registered in Awake feed changeState,
 * which does each screen's one-time setup such as time scale, scene renderers and ad caching. Each
 * frame Update handles input for the current state, and OnGUI draws that state with immediate-mode
 * GUI on a 480 by 800 portrait grid through PseudoRect_Potrait. The deltaTime, scaleFactor and
 * isScrolling fields are shared between several states and mean different things in each. Leaving
 * a ride goes through reloadLevel, which reloads the scene and leaves the static CHOICE for
 * initGame to pick the opening screen.
 */
using System;
using UnityEngine;
using SetGUIResolutionAutomatically;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Lerp rate for the vertical scroll methods. Each frame the scroll position moves step ×
    /// Time.deltaTime of the way to target, so 30 at 60 fps covers about half the remaining
    /// distance. A fling divides it by 5, and several places set it back to 30.
    /// </summary>
    private float step = 30f; // speed
    /// <summary>
    /// Per-second turn that rotateStoreCharacters applies to the character disc. Its sign is the
    /// swipe direction: negative after a swipe to the right, positive after one to the left. The
    /// sign also decides whether currentPlayerIndex goes up or down.
    /// </summary>
    private float rotateStep = 5f;
    /// <summary>
    /// Angle still to turn before the disc reaches the next slot. rotateStoreCharacters counts it
    /// down and resets it to this same value when a slot is reached.
    /// </summary>
    private float counter = 0.785f; // 45 degrees apart
    /// <summary>
    /// Seconds left on the game-over continue board. changeState sets it to 10 on entering
    /// GameOverScreen, and game_overGUI counts it below zero before switching to the score board.
    /// </summary>
    private float resumeAfterOverTime = 5f;

    public GUISkin customSkin;

    public Texture[] buttonsTextures;

    public Font[] smallFonts;
    public Font[] largeFonts;

    private Character character;

    #region Loading Screen Variables
    /// <summary>
    /// Seconds the loader bar has been filling. The bar reaches its full 380 width when this value
    /// reaches 5.
    /// </summary>
    float stateTime;
    /// <summary>
    /// Seconds the splash logo has been on screen so far.
    /// </summary>
    float logoTime;
    /// <summary>
    /// Static, so the daily 100-coin award in updateMENU fires at most once per process, even
    /// across scene reloads.
    /// </summary>
    private static bool dailyCoinsAwarded = false;
    public Texture2D mainScreenTex;
    public Texture2D loader;
    public Texture2D loadingFill;
    /// <summary>
    /// Static, so the splash and loader play once per process and are skipped when reloadLevel
    /// reloads the scene. mainMenuGUI sets it again to replay the loader before Upgrades.
    /// </summary>
    static bool showLoading = true;
    /// <summary>
    /// Static like showLoading, so the logo splash plays once per process and is skipped when the
    /// loader is replayed for Upgrades.
    /// </summary>
    static bool showCompanyLogo = true;
    public Texture2D companyLogo;
    #endregion
            
    /// <summary>
    /// Every screen the component can be in. NONE is the starting value and the value
    /// GameMenuActivated forces before re-entering MainMenuScreen. GAME_TAPPED has no case in
    /// OnGUI, so nothing is drawn during it.
    /// </summary>
    enum MainMenuState
    {
        NONE,
        MainMenuScreen,
        GAME_TAPPED,
        UpgradesScreen,
        BikerScreen,
        StoreScreen,
        FreeCoinsScreen,
        HelpScreen,
        GamePlayScreen,
        GameResumeCountDownScreen,
        GameOverScreen,
        GamePauseScreen
    }

    #region Object References
    /// <summary>
    /// Tray whose children are the selectable characters on the biker screen. Its child count is
    /// the wrap-around bound for currentPlayerIndex.
    /// </summary>
    private GameObject rotatingDisc = null;
    #endregion

    /// <summary>
    /// Changed only through changeState, except that GameMenuActivated clears it to NONE first.
    /// </summary>
    private MainMenuState state = MainMenuState.NONE;

    #region GUI Declarations

    #region ScrollVeiw Variables
    /// <summary>
    /// Offset of whichever scroll view is on screen, shared by the store, help, upgrades and
    /// free-coins pages. setScrollingScreen zeroes it on entry to upgrades, help and store.
    /// </summary>
    private Vector2 scrollPosition = new Vector2(0, 0);
    /// <summary>
    /// Position that scrollPosition is eased toward. While no drag runs, the GUI methods copy
    /// scrollPosition into it, so the next drag or glide starts from where the view actually is,
    /// including after the scroll bar was used.
    /// </summary>
    private Vector2 target = new Vector2(0, 0);
    /// <summary>
    /// True while a vertical drag or its glide is running, and also while the disc is turning on
    /// the biker screen; one flag serves both uses.
    /// </summary>
    private bool isScrolling = false;
    /// <summary>
    /// Last pointer coordinate seen: Y for the vertical scroll, X for the disc swipe.
    /// </summary>
    private float initialTouch = 0f;
    /// <summary>
    /// Has a different meaning in each state. It is a countdown in seconds that blocks menu taps
    /// after a state change, the last frame's drag distance while scrolling, and a real-time
    /// timestamp during the pause and resume animations. It is separate from Time.deltaTime.
    /// </summary>
    private float deltaTime = 0f;
    #endregion

    #region GamePause Scaling variables
    /// <summary>
    /// Animation progress for the pause and resume screens. It runs 0 to 1 for the pause panel zoom
    /// and 0 to 3 real seconds for the resume countdown.
    /// </summary>
    private float scaleFactor = 0f;
    #endregion

    #endregion

    /// <summary>
    /// Screen to open after reloadLevel reloads the scene: 0 main menu, 1 upgrades, 2 store, 3
    /// straight into a new ride. Static so it survives the reload.
    /// </summary>
    private static int CHOICE = 0;
    /// <summary>
    /// Index of the character in front on the biker screen, wrapped to the disc's child count.
    /// </summary>
    private static int currentPlayerIndex = 0;
    /// <summary>
    /// Toggled by updateGAME_START to make the shield icon blink; the icon is drawn while this is
    /// false.
    /// </summary>
    private bool moveRight = false;
    /// <summary>
    /// Copied into GUI.enabled at the start of each OnGUI. It is cleared while an interstitial is
    /// open and while the update prompt covers the main menu.
    /// </summary>
    private bool enableGUI = false;
    /// <summary>
    /// Swings between about -0.2 and 0.2 to time the shield blink.
    /// </summary>
    private float warningBlink = 0f;
    /// <summary>
    /// Set only by the update prompt's button, so OnResume grants the download reward only if that
    /// button was used in this process.
    /// </summary>
    private bool downloadButtonPressed = false;

    #region GUI Methods
    /// <summary>
    /// Draws the current screen, or the splash and loader until showLoading clears. On several
    /// pages the key and coin totals are drawn after the page so they sit on top of its background.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = customSkin;
        GUI.enabled = enableGUI;

        if (!showLoading)
        {
            switch (state)
            {
                case MainMenuState.MainMenuScreen:
                    mainMenuGUI();
                    break;
                case MainMenuState.UpgradesScreen:
                    upgradesGUI();
                    GUI.Label(PseudoRect_Potrait.SetRect(85, 30, 90, 30), "" + PlayerSessionData.TOTAL_KEYS, "MiddleAlignedBlack");
                    GUI.Label(PseudoRect_Potrait.SetRect(295, 30, 105, 30), "" + PlayerSessionData.TOTAL_COINS, "MiddleAlignedBlack");
                    break;
                case MainMenuState.BikerScreen:
                    meGUI();
                    GUI.Label(PseudoRect_Potrait.SetRect(85, 30, 90, 30), "" + PlayerSessionData.TOTAL_KEYS, "MiddleAlignedBlack");
                    GUI.Label(PseudoRect_Potrait.SetRect(295, 30, 105, 30), "" + PlayerSessionData.TOTAL_COINS, "MiddleAlignedBlack");
                    break;
                case MainMenuState.StoreScreen:
                    storeGUI();
                    GUI.Label(PseudoRect_Potrait.SetRect(85, 30, 90, 30), "" + PlayerSessionData.TOTAL_KEYS, "MiddleAlignedBlack");
                    GUI.Label(PseudoRect_Potrait.SetRect(295, 30, 105, 30), "" + PlayerSessionData.TOTAL_COINS, "MiddleAlignedBlack");
                    break;
                case MainMenuState.GamePlayScreen:
                    game_startGUI();
                    break;
                case MainMenuState.GameOverScreen:
                    game_overGUI();
                    break;
                case MainMenuState.GamePauseScreen:
                    game_pauseGUI();
                    break;
                case MainMenuState.GameResumeCountDownScreen:
                    game_resumeGUI();
                    break;
                case MainMenuState.HelpScreen:
                    helpGUI();
                    break;
                case MainMenuState.FreeCoinsScreen:
                    freeCoinsGUI();
                    GUI.Label(PseudoRect_Potrait.SetRect(85, 30, 90, 30), "" + PlayerSessionData.TOTAL_KEYS, "MiddleAlignedBlack");
                    GUI.Label(PseudoRect_Potrait.SetRect(295, 30, 105, 30), "" + PlayerSessionData.TOTAL_COINS, "MiddleAlignedBlack");
                    break;
            }
        }
        else
        {
            LoadingScreen();
        }

    }
    #region GUI Panels
    /// <summary>
    /// Shows the logo for 5 seconds, then the loading art with a bar whose clip group widens by 76
    /// per second. At stateTime 2.5 the visible fill is 190 of 380 wide. Clearing showLoading hands
    /// OnGUI over to the state switch.
    /// </summary>
    private void LoadingScreen()
    {
        if (showCompanyLogo)
        {
            if (logoTime > 5)
            {
                logoTime = 0;
                showCompanyLogo = false;
            }
            else
            {
                logoTime += Time.deltaTime;
            }
            GUI.DrawTexture(PseudoRect_Potrait.SetRect(0, 0, 480, 800), companyLogo);
        }
        else
        {
            if (stateTime > 5)
            {
                stateTime = 0;
                showLoading = false;
            }
            else
            {
                stateTime += Time.deltaTime;
            }

            GUI.DrawTexture(PseudoRect_Potrait.SetRect(0, 0, 480, 800), mainScreenTex);
            GUI.DrawTexture(PseudoRect_Potrait.SetRect(50, 705, 380, 37), loader);
            // The group clips the full-width fill texture, so only its left part shows.
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(50, 705, 76 * stateTime, 37));
            GUI.DrawTexture(PseudoRect_Potrait.SetRect(0, 0, 380, 37), loadingFill);
            GUI.EndGroup();
        }
    }
    /// <summary>
    /// Draws one countdown digit from scaleFactor, which updateGAME_RESUME advances in real
    /// seconds. Nothing is drawn once it reaches 3.
    /// </summary>
    private void game_resumeGUI()
    {
        // Pause_3 at 0-1, Pause_2 at 1-2, Pause_1 at 2-3
        if (scaleFactor < 1)
        {
            GUI.Box(PseudoRect_Potrait.SetRect(200, 300, 100, 100), "", "Pause_3");
        }
        else if (scaleFactor < 2)
        {
            GUI.Box(PseudoRect_Potrait.SetRect(200, 300, 100, 100), "", "Pause_2");
        }
        else if (scaleFactor < 3)
        {
            GUI.Box(PseudoRect_Potrait.SetRect(200, 300, 100, 100), "", "Pause_1");
        }
    }
    /// <summary>
    /// In-game HUD: running power-up timers, shield count, score, session coins, multiplier and the
    /// pause button.
    /// </summary>
    private void game_startGUI()
    {
        /* POWERUP ICONS */
        for (int i = 0; i < PowerUp.currentProgressBars.Count; i++)
        {
            // Only three slots have positions; any further bar index keeps (0, 0).
            float xAxis = 0, yAxis = 0;
            switch (i)
            {
                case 0:
                    xAxis = 300;
                    yAxis = 710;
                    break;
                case 1:
                    xAxis = 120;
                    yAxis = 710;
                    break;
                case 2:
                    xAxis = 300;
                    yAxis = 630;
                    break;
            }
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(xAxis, yAxis, 180, 85));

            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 180, 85), "", PowerUp.currentProgressBars[i].FilledStyle);

            // The clip width shrinks as Progress grows, so less of the progress style shows over
            // the filled one. At Progress 0 the width is 118, and it reaches zero at Progress 118.
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, 0, (180 - (PowerUp.currentProgressBars[i].Progress) - 62), 85));
            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 180, 85), "", PowerUp.currentProgressBars[i].ProgressStyle);
            GUI.EndGroup();

            GUI.EndGroup();
        }
        // The shield icon stays up while bar 3 is active. Otherwise, once
        // Character.nextShieldAvailable is false, the second branch draws it only in the phases
        // where moveRight is false, so it blinks.
        if (PowerUp.progressBars[3].IsActive)
        {
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, 700, 100, 95));
            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 100, 95), "", "HUD_Shield");
            GUI.Label(PseudoRect_Potrait.SetRect(50, 5, 50, 50), "" + PlayerSessionData.SHIELD_COUNT, "MiddleAlignedYellow");
            GUI.EndGroup();
        }
        else if (!Character.nextShieldAvailable && !moveRight)
        {
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, 700, 100, 95));
            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 100, 95), "", "HUD_Shield");
            GUI.Label(PseudoRect_Potrait.SetRect(50, 5, 50, 50), "" + PlayerSessionData.SHIELD_COUNT, "MiddleAlignedYellow");
            GUI.EndGroup();
        }

        GUI.Box(PseudoRect_Potrait.SetRect(330, 20, 150, 50), "", "HUD_Score");
        GUI.Box(PseudoRect_Potrait.SetRect(350, 60, 150, 50), "", "HUD_Coin");
        GUI.Label(PseudoRect_Potrait.SetRect(350, 20, 115, 50), "" + PlayerSessionData.SESSION_SCORE, "RightAlignedYellow");
        GUI.Label(PseudoRect_Potrait.SetRect(330, 60, 115, 50), "" + PlayerSessionData.SESSION_COINS, "RightAlignedYellow");
        GUI.Label(PseudoRect_Potrait.SetRect(190, 7, 140, 80), "" + RoadPanning.multiplier, "HUD_Multiplier");

        // The pause button exists only while the character is in the Moving state.
        if (character.state == Enumerations.CharacterState.Moving)
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(5, 15, 50, 50), "", "Pause_Button"))
            {
                GameEvents.TriggerEvent(GameEvents.eGameEvents.GamePause);
            }
        }
    }
    /// <summary>
    /// Pause panel that grows from the screen centre (240, 400) as scaleFactor goes from 0 to 1.
    /// Each rect is written as the centre minus a scaled offset, so the layout stays centred at
    /// every scale.
    /// </summary>
    private void game_pauseGUI()
    {
        GUI.Box(PseudoRect_Potrait.SetRect(240 - scaleFactor * 240, 400 - (scaleFactor * 400), scaleFactor * 480, scaleFactor * 800), "", "Pause_BG2");

        // The button shown follows the current mute flag, and a click stores the opposite
        // preference in PlayerDataFile.
        if (!GamePlaySounds.IsMute)
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(240 - scaleFactor * 80, 400 - (scaleFactor * 170), scaleFactor * 155, scaleFactor * 60), "", "Pause_SFX_On"))
            {
                PlayerDataFile.IsSFXOff = true;
            }
        }
        else
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(240 - scaleFactor * 80, 400 - (scaleFactor * 170), scaleFactor * 155, scaleFactor * 60), "", "Pause_SFX_Off"))
            {
                PlayerDataFile.IsSFXOff = false;
            }
        }

        if (!GamePlayMusic.IsMute)
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(240 - scaleFactor * 80, 400 - (scaleFactor * 82), scaleFactor * 155, scaleFactor * 60), "", "Pause_Music_On"))
            {
                PlayerDataFile.IsMusicOff = true;
            }
        }
        else
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(240 - scaleFactor * 80, 400 - (scaleFactor * 82), scaleFactor * 155, scaleFactor * 60), "", "Pause_Music_Off"))
            {
                PlayerDataFile.IsMusicOff = false;
            }
        }

        // Home leaves the run by reloading the scene rather than changing state, so gameplay
        // objects start fresh. The argument becomes CHOICE.
        if (GUI.Button(PseudoRect_Potrait.SetRect(240 - scaleFactor * 80, 400 + (scaleFactor * 6), scaleFactor * 155, scaleFactor * 60), "", "Pause_Home"))
        {
            reloadLevel(0);
        }

        // Resuming goes through the 3-second countdown first. Time.timeScale stays 0 until
        // GameStart brings back GamePlayScreen.
        if (GUI.Button(PseudoRect_Potrait.SetRect(240 - scaleFactor * 80, 400 + (scaleFactor * 94), scaleFactor * 155, scaleFactor * 60), "", "Pause_Resume"))
        {
            changeState(MainMenuState.GameResumeCountDownScreen);
        }
    }
    /// <summary>
    /// Has two phases keyed on resumeAfterOverTime. While it is at or above zero, a continue board
    /// offers a video or a key purchase. Once it goes negative, the final score board shows with
    /// replay and navigation buttons.
    /// </summary>
    private void game_overGUI()
    {
        if (resumeAfterOverTime < 0)
        {
            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "BG_GameOver");
            GUI.Label(PseudoRect_Potrait.SetRect(150, 360, 270, 40), "" + (int)GetComponent<ScoreCalculator>().score, "MiddleAlignedWhite54");
            GUI.Label(PseudoRect_Potrait.SetRect(210, 460, 150, 40), "" + (int)GetComponent<ScoreCalculator>().coins, "MiddleAlignedWhite54");

            if (GUI.Button(PseudoRect_Potrait.SetRect(90, 640, 300, 80), "", "RideAgain"))
            {
                AndroidInterface.SendEvent("ui_action", "button_press", "ride_again");
                reloadLevel(3);
            }
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, 706, 480, 90));
            if (GUI.Button(PseudoRect_Potrait.SetRect(7.5f, 11, 150, 78), "", "Menu"))
            {
                reloadLevel(0);
            }
            if (GUI.Button(PseudoRect_Potrait.SetRect(165, 16, 150, 73), "", "Push"))
            {
                reloadLevel(1);
            }
            if (GUI.Button(PseudoRect_Potrait.SetRect(322.5f, 0f, 150, 89), "", "Store"))
            {
                reloadLevel(2);
            }
            GUI.EndGroup();

            GUI.Label(PseudoRect_Potrait.SetRect(85, 30, 90, 30), "" + PlayerSessionData.TOTAL_KEYS, "MiddleAlignedBlack");
            GUI.Label(PseudoRect_Potrait.SetRect(295, 30, 105, 30), "" + (int)GetComponent<ScoreCalculator>().totalCoins, "MiddleAlignedBlack");
        }
        else
        {
            // Uses scaled time, so the countdown halts whenever Time.timeScale is 0, as it is
            // while the continue video runs or after a refused key purchase.
            resumeAfterOverTime -= Time.deltaTime;
            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "MenuAlpha");

            GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, 64.5f, 480, 671));

            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 671), "", "Board_Continue");
            // Truncated to whole seconds: 9.7 shows as 9, and anything between 0 and 1 shows 0.
            GUI.Label(PseudoRect_Potrait.SetRect(209, 50, 50, 60), "" + (int)resumeAfterOverTime, "MiddleAlignedWhite54");

            // GUI.Button is evaluated first, so the click is taken even when time is frozen or the
            // network check fails. The timeScale test blocks a second request while the video has
            // already frozen time. The continue flag is set before the ad is requested.
            if (GUI.Button(PseudoRect_Potrait.SetRect(17, 196, 445, 142), "", GUIStyle.none) && Time.timeScale > 0 && AndroidInterface.IsNetworkAvailable(true))
            {
                Time.timeScale = 0;
                TapjoySample.isContinueVideoActivated = true;
                TapjoyPlugin.GetFullScreenAd();
                AndroidInterface.SetLoadingBar(true);
                AndroidInterface.SendEvent("ui_action", "button_press", "Continue_Video");
            }
            // Each continue in a session costs one more key: the first costs 1 and the second 2,
            // since SESSION_KEYS_USED rises after each success.
            GUI.Label(PseudoRect_Potrait.SetRect(370, 400, 55, 40), "" + (PlayerSessionData.SESSION_KEYS_USED + 1), "MiddleAlignedWhite54");
            GUI.Label(PseudoRect_Potrait.SetRect(200, 420, 55, 40), "" + PlayerSessionData.TOTAL_KEYS, "MiddleAlignedWhite54");
            // Without braces, the else below belongs to the BuyLife test. Success resumes play
            // through OnResumeAfterVideoWatched. Refusal sets Time.timeScale to 0, stopping the
            // countdown until OnResume or OnInterstitialClosed restores it.
            if (GUI.Button(PseudoRect_Potrait.SetRect(360, 440, 82, 45), "", "UseButton") && Time.timeScale > 0)
                if (StoreManager.BuyLife(PlayerSessionData.SESSION_KEYS_USED + 1, StoreManager.Currency.KEY))
                {
                    OnResumeAfterVideoWatched();
                    PlayerSessionData.SESSION_KEYS_USED++;
                }
                else
                {
                    Time.timeScale = 0;
                }

            if (GUI.Button(PseudoRect_Potrait.SetRect(360, 530, 82, 45), "", "BuyButton") && Time.timeScale > 0)
            {
                AndroidInterface.BuyItem(InAppData.SKU_BUNCH_OF_KEYS);
            }
            GUI.EndGroup();

            // Checked right after the decrement, so the switch happens in the frame the timer
            // crosses zero. From the next frame the first branch runs, so StartScoreCalculator and
            // hiding every renderer happen once per game over.
            if (resumeAfterOverTime < 0)
            {
                GetComponent<ScoreCalculator>().StartScoreCalculator();
                setRender(false);
            }
        }
    }
    /// <summary>
    /// Picks the action button for the character in front. Owned but not selected shows Key_Bought,
    /// wired to BuyCharacter. Owned and selected shows a Key_Equipped button whose click is
    /// ignored. Unowned shows Key_Buy with the price. An unowned character that is selected gets no
    /// button.
    /// </summary>
    private void meGUI()
    {
        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "BG_Character");

        if (StoreManager.IsPlayerBought(currentPlayerIndex))
        {
            if (!CharacterChanger.IsPlayerSelected(currentPlayerIndex))
            {
                if (GUI.Button(PseudoRect_Potrait.SetRect(25, 110, 141, 210), "", "Key_Bought"))
                {
                    StoreManager.BuyCharacter(currentPlayerIndex);
                }
            }
            else
            {
                GUI.Button(PseudoRect_Potrait.SetRect(25, 110, 141, 210), "", "Key_Equipped");
            }
        }
        else if (!CharacterChanger.IsPlayerSelected(currentPlayerIndex))
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(25, 110, 141, 210), "", "Key_Buy"))
            {
                StoreManager.BuyCharacter(currentPlayerIndex);
            }
            GUI.Label(PseudoRect_Potrait.SetRect(62, 265, 65, 40), "" + StoreManager.GetCharacterCostPrice(currentPlayerIndex), "MiddleAlignedYellow");
        }
        menuBottomButtons();
    }
    /// <summary>
    /// Eight fixed purchase rows inside a scroll view. Each row's Buy button passes its own SKU to
    /// AndroidInterface.BuyItem.
    /// </summary>
    private void storeGUI()
    {
        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "BG_Store");

        // The 1290-high content holds eight 150-high rows with 10-unit gaps.
        scrollPosition = GUI.BeginScrollView(PseudoRect_Potrait.SetRect(0, 185, 480, 507), scrollPosition, PseudoRect_Potrait.SetRect(-32, 0, 410, 1290));

        // While no drag runs, target follows the view, so the next drag or glide starts from the
        // current offset, including one set by the scroll bar.
        if (!isScrolling)
        {
            target = scrollPosition;
        }

        for (int i = 0; i < 8; i++)
        {
            // Row i starts at i×150 + (i+1)×10: row 0 at 10, row 7 at 1130. Row 7 ends at 1280,
            // inside the 1290 content height.
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, i * 150 + (i + 1) * 10, 410, 150), "");
            switch (i)
            {
                case 0:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_coinStack");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.STACK_OF_COINS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.STACK_OF_COINS_RATE, "MiddleAlignedWhite");

                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_STACK_OF_COINS);
                    }

                    break;
                case 1:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_coinPile");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.PILE_OF_COINS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.PILE_OF_COINS_RATE, "MiddleAlignedWhite");
                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_PILE_OF_COINS);
                    }

                    break;
                case 2:

                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_coinBag");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.BAG_OF_COINS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.BAG_OF_COINS_RATE, "MiddleAlignedWhite");
                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_BAG_OF_COINS);
                    }

                    break;
                case 3:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_coinChest");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.CHEST_OF_COINS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.CHEST_OF_COINS_RATE, "MiddleAlignedWhite");
                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_CHEST_OF_COINS);
                    }

                    break;
                case 4:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_coinVault");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.VAULT_OF_COINS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.VAULT_OF_COINS_RATE, "MiddleAlignedWhite");
                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_VAULT_OF_COINS);
                    }

                    break;
                case 5:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_keyBunch");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.BUNCH_OF_KEYS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.BUNCH_OF_KEYS_RATE, "MiddleAlignedWhite");
                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_BUNCH_OF_KEYS);
                    }

                    break;
                case 6:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_keyHeap");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.HEAP_OF_KEYS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.HEAP_OF_KEYS_RATE, "MiddleAlignedWhite");
                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_HEAP_OF_KEYS);
                    }
                    break;
                case 7:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Store_keyBox");

                    GUI.Label(PseudoRect_Potrait.SetRect(130, 60, 180, 60), InAppData.BOX_OF_KEYS_DESC, "UpperLeftAligned");
                    GUI.Label(PseudoRect_Potrait.SetRect(305, 60, 82, 45), InAppData.BOX_OF_KEYS_RATE, "MiddleAlignedWhite");
                    if (GUI.Button(PseudoRect_Potrait.SetRect(302, 95, 82, 45), "", "BuyButton"))
                    {
                        AndroidInterface.BuyItem(InAppData.SKU_BOX_OF_KEYS);
                    }

                    break;
            }
            GUI.EndGroup();
        }

        GUI.EndScrollView();

        menuBottomButtons();

    }
    /// <summary>
    /// Three help pages, each 559 high, stacked in a 1683-high scroll view; 3 × 559 = 1677.
    /// </summary>
    private void helpGUI()
    {
        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "BG_HelpMenu");

        scrollPosition = GUI.BeginScrollView(PseudoRect_Potrait.SetRect(30, 131, 450, 561), scrollPosition, PseudoRect_Potrait.SetRect(0, 0, 430, 1683));

        if (!isScrolling)
        {
            target = scrollPosition;
        }

        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 425, 559), "", "Help1Screen");
        GUI.Box(PseudoRect_Potrait.SetRect(0, 559, 425, 559), "", "Help2Screen");
        GUI.Box(PseudoRect_Potrait.SetRect(0, 1118, 425, 559), "", "Help3Screen");

        GUI.EndScrollView();

        menuBottomButtons();
    }
    /// <summary>
    /// The shield purchase sits on a fixed board above a scroll view that holds the Nitro, Magnet
    /// and Shocker upgrade rows. All four are bought with coins.
    /// </summary>
    private void upgradesGUI()
    {
        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "BG_Upgrades");

        #region Shields
        GUI.BeginGroup(PseudoRect_Potrait.SetRect(22, 185, 430, 157));
        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 430, 157), "", "Board_Shield");
        GUI.Label(PseudoRect_Potrait.SetRect(310, 48, 104, 42), "" + StoreManager.ItemsMap[StoreManager.ItemEnum.SHIELD].CostPrice, "MiddleAlignedWhite");
        GUI.Label(PseudoRect_Potrait.SetRect(25, 12, 40, 40), "" + PlayerSessionData.SHIELD_COUNT, "MiddleAlignedWhite");
        if (GUI.Button(PseudoRect_Potrait.SetRect(322, 80, 82, 45), "", "BuyButton"))
        {
            StoreManager.BuyItem(StoreManager.ItemEnum.SHIELD, StoreManager.Currency.COIN);
        }
        GUI.EndGroup();
        #endregion
        // The 490-high content fits the three rows; the last one ends at 480.
        scrollPosition = GUI.BeginScrollView(PseudoRect_Potrait.SetRect(0, 345, 480, 347), scrollPosition, PseudoRect_Potrait.SetRect(-32, 0, 410, 490));

        if (!isScrolling)
        {
            target = scrollPosition;
        }

        for (int i = 0; i < 3; i++)
        {
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, i * 150 + (i + 1) * 10, 410, 150), "");
            switch (i)
            {
                #region Nitro
                case 0:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Board_Nitro");
                    // At the limit, the price and button are replaced by the UpgradeFull badge.
                    if (PlayerSessionData.NITRO_LEVEL == StoreManager.ItemsMap[StoreManager.ItemEnum.NITRO].Limit)
                    {
                        GUI.Box(PseudoRect_Potrait.SetRect(302, 70, 82, 45), "", "UpgradeFull");
                    }
                    else
                    {
                        GUI.Label(PseudoRect_Potrait.SetRect(305, 45, 82, 45), "" + StoreManager.ItemsMap[StoreManager.ItemEnum.NITRO].CostPrice, "MiddleAlignedWhite");
                        if (GUI.Button(PseudoRect_Potrait.SetRect(302, 80, 82, 45), "", "BuyButton"))
                        {
                            StoreManager.BuyItem(StoreManager.ItemEnum.NITRO, StoreManager.Currency.COIN);
                        }
                    }

                    // Draws one lamp per level up to Limit, 32 apart from x 107. With Limit 5 and
                    // level 2, the lamps at 107 and 139 are lit and those at 171, 203 and 235 are
                    // dark.
                    for (int j = 0; j < StoreManager.ItemsMap[StoreManager.ItemEnum.NITRO].Limit; j++)
                    {
                        if (j < PlayerSessionData.NITRO_LEVEL)
                        {
                            GUI.Box(PseudoRect_Potrait.SetRect(107 + (32 * j), 90, 32, 38), "", "LightOn");
                        }
                        else
                        {
                            GUI.Box(PseudoRect_Potrait.SetRect(107 + (32 * j), 90, 32, 38), "", "LightOff");
                        }
                    }

                    break;
                #endregion
                #region Magnet
                case 1:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Board_Magnet");

                    if (PlayerSessionData.MAGNET_LEVEL == StoreManager.ItemsMap[StoreManager.ItemEnum.MAGNET].Limit)
                    {
                        GUI.Box(PseudoRect_Potrait.SetRect(302, 70, 82, 45), "", "UpgradeFull");
                    }
                    else
                    {
                        GUI.Label(PseudoRect_Potrait.SetRect(305, 45, 82, 45), "" + StoreManager.ItemsMap[StoreManager.ItemEnum.MAGNET].CostPrice, "MiddleAlignedWhite");
                        if (GUI.Button(PseudoRect_Potrait.SetRect(302, 80, 82, 45), "", "BuyButton"))
                        {
                            StoreManager.BuyItem(StoreManager.ItemEnum.MAGNET, StoreManager.Currency.COIN);
                        }
                    }
                    for (int j = 0; j < StoreManager.ItemsMap[StoreManager.ItemEnum.MAGNET].Limit; j++)
                    {
                        if (j < PlayerSessionData.MAGNET_LEVEL)
                        {
                            GUI.Box(PseudoRect_Potrait.SetRect(107 + (32 * j), 90, 32, 38), "", "LightOn");
                        }
                        else
                        {
                            GUI.Box(PseudoRect_Potrait.SetRect(107 + (32 * j), 90, 32, 38), "", "LightOff");
                        }
                    }

                    break;
                #endregion
                #region Shocker
                case 2:
                    GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Board_Shocker");

                    if (PlayerSessionData.SHOCKER_LEVEL == StoreManager.ItemsMap[StoreManager.ItemEnum.SHOCKER].Limit)
                    {
                        GUI.Box(PseudoRect_Potrait.SetRect(302, 70, 82, 45), "", "UpgradeFull");
                    }
                    else
                    {
                        GUI.Label(PseudoRect_Potrait.SetRect(305, 45, 82, 45), "" + StoreManager.ItemsMap[StoreManager.ItemEnum.SHOCKER].CostPrice, "MiddleAlignedWhite");
                        if (GUI.Button(PseudoRect_Potrait.SetRect(302, 80, 82, 45), "", "BuyButton"))
                        {
                            StoreManager.BuyItem(StoreManager.ItemEnum.SHOCKER, StoreManager.Currency.COIN);
                        }
                    }
                    for (int j = 0; j < StoreManager.ItemsMap[StoreManager.ItemEnum.SHOCKER].Limit; j++)
                    {
                        if (j < PlayerSessionData.SHOCKER_LEVEL)
                        {
                            GUI.Box(PseudoRect_Potrait.SetRect(107 + (32 * j), 90, 32, 38), "", "LightOn");
                        }
                        else
                        {
                            GUI.Box(PseudoRect_Potrait.SetRect(107 + (32 * j), 90, 32, 38), "", "LightOff");
                        }
                    }

                    break;
                    #endregion
            }
            GUI.EndGroup();
        }

        GUI.EndScrollView();

        menuBottomButtons();
    }
    /// <summary>
    /// Shows two cooldown videos, an offers wall and, until the page is liked, a like row. The like
    /// row decides both the container, scroll view or plain group, and where the offers board and
    /// its button sit.
    /// </summary>
    private void freeCoinsGUI()
    {
        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "BG_FreeCoins");

        if (!PlayerSessionData.IS_FB_LIKED)
        {

            // Begin and end must match: the scroll view is opened only when the like row is shown,
            // and the GUI.EndScrollView at the end closes it under the same test.
            scrollPosition = GUI.BeginScrollView(PseudoRect_Potrait.SetRect(0, 200, 480, 507), scrollPosition, PseudoRect_Potrait.SetRect(-32, 0, 410, 650));
            if (!isScrolling)
            {
                target = scrollPosition;
            }
        }
        else
        {
            // Without the like row the layout fits, so a plain group is used. The GUI.EndGroup at
            // the end closes it.
            GUI.BeginGroup(PseudoRect_Potrait.SetRect(32, 200, 410, 490));
        }

        // Key Video
        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Board_Keys");

        // Time elapsed since the last key video, measured on the local clock.
        TimeSpan span = DateTime.Now.Subtract(PlayerSessionData.LAST_KEY_VIDEO_TIME);

        // The key video is offered once per 24 hours. Both Get buttons are replaced by a pressed
        // look while either video is in progress.
        if (span.TotalHours >= 24)
        {
            if (!TapjoySample.isKeyVideoActivated && !TapjoySample.isFreebieVideoActivated)
            {
                if (GUI.Button(PseudoRect_Potrait.SetRect(305, 15, 82, 45), "", "GetButton") && AndroidInterface.IsNetworkAvailable(true))
                {
                    TapjoySample.isKeyVideoActivated = true;
                    TapjoyPlugin.GetFullScreenAd();
                    AndroidInterface.SetLoadingBar(true);
                    AndroidInterface.SendEvent("ui_action", "button_press", "24_Hours_Video");
                }
            }
            else
            {
                GUI.Box(PseudoRect_Potrait.SetRect(305, 15, 82, 45), "", "GetButtonPressed");
            }
            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 410, 150), "", "Key_Board_Keys");
        }
        else
        {
            // Remaining time is shown as 23−h : 59−m : 59−s of the elapsed span. For example, 5 h
            // 10 m 20 s elapsed shows 18:49:39. The fields are not zero-padded.
            GUI.Label(PseudoRect_Potrait.SetRect(295, 0, 100, 140), "Try Again after " + (23 - span.Hours) + ":" + (59 - span.Minutes) + ":" + (59 - span.Seconds), "MiddleAlignedWhite");
        }

        // Freebie Video


        GUI.Box(PseudoRect_Potrait.SetRect(0, 160, 410, 150), "", "Board_Freebies");

        // The freebie video uses a one-hour window, so its countdown shows minutes and seconds
        // after a fixed 0 hour.
        span = DateTime.Now.Subtract(PlayerSessionData.LAST_FREEBIE_VIDEO_TIME);

        if (span.TotalHours >= 1)
        {
            if (!TapjoySample.isKeyVideoActivated && !TapjoySample.isFreebieVideoActivated)
            {

                if (GUI.Button(PseudoRect_Potrait.SetRect(305, 175, 82, 45), "", "GetButton") && AndroidInterface.IsNetworkAvailable(true))
                {
                    TapjoySample.isFreebieVideoActivated = true;
                    TapjoyPlugin.GetFullScreenAd();
                    AndroidInterface.SetLoadingBar(true);
                    AndroidInterface.SendEvent("ui_action", "button_press", "1_Hour_Video");
                }
            }
            else
            {
                GUI.Box(PseudoRect_Potrait.SetRect(305, 175, 82, 45), "", "GetButtonPressed");

            }
            GUI.Box(PseudoRect_Potrait.SetRect(0, 160, 410, 150), "", "Freebie_Board_Freebies");
        }
        else
        {
            GUI.Label(PseudoRect_Potrait.SetRect(295, 165, 100, 140), "Try Again after 0:" + (59 - span.Minutes) + ":" + (59 - span.Seconds), "MiddleAlignedWhite");
        }

        // For TapJoy
        if (!PlayerSessionData.IS_FB_LIKED)
        {
            // With the like row present, the offers board moves down to 480 so the like board can
            // take 320.
            GUI.Box(PseudoRect_Potrait.SetRect(0, 480, 410, 150), "", "Board_TapJoy");
        }
        else
        {
            GUI.Box(PseudoRect_Potrait.SetRect(0, 320, 410, 150), "", "Board_TapJoy");
        }

        // The offers button is locked out by the same video flags as the Get buttons. Its rect
        // follows the current layout.
        if (!TapjoySample.isKeyVideoActivated && !TapjoySample.isFreebieVideoActivated)
        {
            Rect tapJoyButtonRect;
            if (!PlayerSessionData.IS_FB_LIKED)
            {
                tapJoyButtonRect = PseudoRect_Potrait.SetRect(305, 535, 82, 45);
            }
            else
            {
                tapJoyButtonRect = PseudoRect_Potrait.SetRect(305, 375, 82, 45);
            }

            if (GUI.Button(tapJoyButtonRect, "", "GetButton") && AndroidInterface.IsNetworkAvailable(true))
            {
                AndroidInterface.SetLoadingBar(true);
                TapjoyPlugin.ShowOffers();
                AndroidInterface.SendEvent("ui_action", "button_press", "tapjoy_offers");
            }
        }
        else
        {
            Rect tapJoyButtonRect;
            if (!PlayerSessionData.IS_FB_LIKED)
            {
                tapJoyButtonRect = PseudoRect_Potrait.SetRect(305, 535, 82, 45);
            }
            else
            {
                tapJoyButtonRect = PseudoRect_Potrait.SetRect(305, 375, 82, 45);
            }
            GUI.Box(tapJoyButtonRect, "", "GetButtonPressed");
        }

        if (!PlayerSessionData.IS_FB_LIKED)
        {
            GUI.Box(PseudoRect_Potrait.SetRect(0, 320, 410, 150), "", "Board_FBLike");

            // Each click increments AndroidInterface.IsFBLiked and opens the page. IS_FB_LIKED is
            // only read in this method.
            if (GUI.Button(PseudoRect_Potrait.SetRect(305, 335, 82, 45), "", "GetButton") && AndroidInterface.IsNetworkAvailable(true))
            {
                AndroidInterface.IsFBLiked++;
                Application.OpenURL("https://m.facebook.com/signalbreakercainmgames");
                AndroidInterface.SendEvent("ui_action", "button_press", "fb_like");
            }
            GUI.Label(PseudoRect_Potrait.SetRect(295, 350, 100, 140), "500 Coins", "MiddleAlignedWhite");
            GUI.EndScrollView();
        }
        else
        {
            GUI.EndGroup();
        }

        menuBottomButtons();
    }

    /// <summary>
    /// Bottom bar shared by the sub-menus. Menu on the left always returns to the main menu. The
    /// right slot is Store on the free-coins page and earnCoins elsewhere. The middle opens Store
    /// from Upgrades, shows nothing on Help, and opens Upgrades from the other pages.
    /// </summary>
    private void menuBottomButtons()
    {
        GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, 690, 480, 110));
        if (GUI.Button(PseudoRect_Potrait.SetRect(7.5f, 16, 150, 89), "", "Menu"))
        {
            changeState(MainMenuState.MainMenuScreen);
        }

        if (state == MainMenuState.FreeCoinsScreen)
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(322.5f, 16, 150, 89), "", "Store"))
            {
                changeState(MainMenuState.StoreScreen);
            }
        }
        else
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(322.5f, 16, 150, 89), "", "earnCoins"))
            {
                changeState(MainMenuState.FreeCoinsScreen);
            }
        }

        if (state == MainMenuState.HelpScreen)
        {
        }
        else if (state == MainMenuState.UpgradesScreen)
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(165, 8, 150, 96), "", "Store"))
            {
                changeState(MainMenuState.StoreScreen);
            }
        }
        else
        {
            if (GUI.Button(PseudoRect_Potrait.SetRect(165, 23, 150, 82), "", "Push"))
            {
                changeState(MainMenuState.UpgradesScreen);
            }
        }
        GUI.EndGroup();

    }
    /// <summary>
    /// Main menu overlay: leaderboard entry, top buttons, invisible buttons over the 3D bottom
    /// buttons, and an update prompt. The prompt covers everything while the package is absent and
    /// the network is up.
    /// </summary>
    private void mainMenuGUI()
    {
        // The leaderboard entry appears only once a name has arrived.
        if (AndroidInterface.PLAYER_LB_DATA.name != null)
        {
            GUI.Label(PseudoRect_Potrait.SetRect(350, 200, 115, 50), "" + AndroidInterface.PLAYER_LB_DATA.name, "RightAlignedYellow");
            GUI.Label(PseudoRect_Potrait.SetRect(350, 250, 115, 50), "" + AndroidInterface.PLAYER_LB_DATA.score, "RightAlignedYellow");
            GUI.Label(PseudoRect_Potrait.SetRect(350, 300, 115, 50), "" + AndroidInterface.PLAYER_LB_DATA.rank, "RightAlignedYellow");
        }

        GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 85), "", "TopButtonsBG");

        if (GUI.Button(PseudoRect_Potrait.SetRect(10, 15, 93, 55), "", "HelpButton"))
        {
            changeState(MainMenuState.HelpScreen);
        }

        if (GUI.Button(PseudoRect_Potrait.SetRect(340, 5, 130, 65), "", "TrophyButton"))
        {
            AndroidInterface.ShowAchievementsScreen();
        }

        if (GUI.Button(PseudoRect_Potrait.SetRect(170, 5, 130, 65), "", "MoreGames"))
        {
            LeadBolt.ShowAppWall();
        }

        GUI.BeginGroup(PseudoRect_Potrait.SetRect(0, 720, 480, 70));
        // GUIStyle.none makes these transparent hit areas over the 3D buttons in the scene. Their
        // x ranges (25–200, 220–340, 350–450) match the desktop pressed-texture tests in
        // updateMENU.
        if (GUI.Button(PseudoRect_Potrait.SetRect(25, 0, 175, 70), "", GUIStyle.none))
        {
            AndroidInterface.ShowLeaderBoardScreen();
        }

        if (GUI.Button(PseudoRect_Potrait.SetRect(220, 0, 120, 70), "", GUIStyle.none))
        {
            changeState(MainMenuState.BikerScreen);
        }

        if (GUI.Button(PseudoRect_Potrait.SetRect(350, 0, 100, 70), "", GUIStyle.none))
        {
            // Shows the loader again before the upgrades page. showCompanyLogo is already false,
            // so only the 5-second loader plays.
            showLoading = true;
            changeState(MainMenuState.UpgradesScreen);
        }
        GUI.EndGroup();

        // changeState leaves enableGUI false while this prompt is due, so the buttons above are
        // drawn disabled. GUI.enabled is forced on here so the prompt itself can be clicked.
        if (!PlayerSessionData.IS_PACKAGE_PRESENT && AndroidInterface.IsNetworkAvailable(false))
        {
            GUI.enabled = true;
            GUI.Box(PseudoRect_Potrait.SetRect(0, 0, 480, 800), "", "Pause_BG1");
            if (GUI.Button(PseudoRect_Potrait.SetRect(48.5f, 80, 383, 640), "", "UpdatedBG"))
            {
                // Marking the package present hides the prompt for the rest of the session.
                // downloadButtonPressed lets OnResume check for the install later.
                PlayerSessionData.IS_PACKAGE_PRESENT = true;
                downloadButtonPressed = true;
                Application.OpenURL("market://details?id=" + "com.renlavia.hds");
                enableGUI = true;
            }
        }
    }
    #endregion
    #endregion
    /// <summary>
    /// Restores the unpressed textures, odd indices 1, 3 and 5, on the three 3D buttons. The
    /// pressed ones are the even indices 0, 2 and 4.
    /// </summary>
    private void resetButtonTextures()
    {
        GameObject.Find("LeaderBoardButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[1];
        GameObject.Find("MeButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[3];
        GameObject.Find("ShopButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[5];

    }
    #region FrameUpdate
    /// <summary>
    /// Handles per-frame input for the current state. In the main menu, tapped and gameplay states,
    /// while a LeadBolt ad is loaded the normal input is skipped and Escape only hides the ad.
    /// </summary>
    void Update()
    {
        switch (state)
        {
            case MainMenuState.MainMenuScreen:
                if (LeadBolt.isAdLoaded)
                {
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        LeadBolt.HideAd();
                    }
                }
                else if (!PlayerSessionData.IS_PACKAGE_PRESENT && AndroidInterface.IsNetworkAvailable(false))
                {
                    // Escape dismisses the update prompt for the session and re-enables the menu.
                    // It does not set downloadButtonPressed, so OnResume gives no reward.
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        PlayerSessionData.IS_PACKAGE_PRESENT = true;
                        enableGUI = true;
                    }
                }
                else
                {
                    updateMENU();
                }
                break;
            case MainMenuState.UpgradesScreen:
            case MainMenuState.StoreScreen:
            case MainMenuState.FreeCoinsScreen:
            case MainMenuState.HelpScreen:
                updateUPGRADES_STORE_FREECOINS_HELP();
                break;
            case MainMenuState.BikerScreen:
                updateME();
                break;
            case MainMenuState.GAME_TAPPED:
                if (LeadBolt.isAdLoaded && Input.GetKeyDown(KeyCode.Escape))
                {
                    LeadBolt.HideAd();
                }
                break;
            case MainMenuState.GamePlayScreen:
                if (LeadBolt.isAdLoaded)
                {
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        LeadBolt.HideAd();
                    }
                }
                else
                {
                    updateGAME_START();
                }
                break;
            case MainMenuState.GameOverScreen:
                updateGAME_OVER();
                break;
            case MainMenuState.GameResumeCountDownScreen:
                updateGAME_RESUME();
                break;
            case MainMenuState.GamePauseScreen:
                updateGAME_PAUSE();
                break;
        }
    }
    /// <summary>
    /// Escape pauses, like the HUD button. When no next shield is available, warningBlink runs from
    /// 0.2 to below -0.2 and back, flipping moveRight at each end. At 60 fps each half takes about
    /// 24 frames, so the icon shows for roughly 0.4 s and hides for 0.4 s.
    /// </summary>
    private void updateGAME_START()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameEvents.TriggerEvent(GameEvents.eGameEvents.GamePause);
        }
        if (!Character.nextShieldAvailable)
        {
            // Move Left...
            if (!moveRight && warningBlink > -0.2f)
            {
                warningBlink -= Time.deltaTime;
                if (warningBlink < -0.2f)
                    moveRight = true;
            }
            else if (moveRight && warningBlink < 0.2f)
            {
                warningBlink += Time.deltaTime;
                if (warningBlink > 0.2f)
                    moveRight = false;
            }

        }
    }

    /// <summary>
    /// Escape from any sub-menu returns to the main menu. Scrolling follows the mouse on desktop
    /// and the first touch on handheld; other device types get no scrolling.
    /// </summary>
    private void updateUPGRADES_STORE_FREECOINS_HELP()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            changeState(MainMenuState.MainMenuScreen);
        }
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            scrollOnClickY();
        }
        else if (SystemInfo.deviceType == DeviceType.Handheld)
        {
            scrollOnTouchY();
        }
    }

    /// <summary>
    /// Main menu input: the tap lockout countdown, the daily award, the start tap, the pressed look
    /// on the 3D buttons, and Escape for the rate or quit dialog.
    /// </summary>
    private void updateMENU()
    {
        // deltaTime here is the lockout set by changeState: 5 seconds when the menu opens behind
        // the loader, 1 second otherwise. Taps start a game only once it is negative.
        if (deltaTime > 0)
        {
            deltaTime -= Time.deltaTime;
        }
        // The daily coin award waits until the tap lockout has expired, and is granted once per
        // process through dailyCoinsAwarded.
        if (AndroidInterface.IsNotified && !dailyCoinsAwarded && deltaTime < 0)
        {
            AndroidInterface.ShowPopUp("You have earned 100 coins today!");
            PlayerDataFile.Coins += 100;
            dailyCoinsAwarded = true;
        }
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            if (Input.GetMouseButtonUp(0))
            {
                resetButtonTextures();
            }
            else if (Input.GetMouseButton(0))
            {
                float xAxis = Input.mousePosition.x;
                float yAxis = Input.mousePosition.y;

                // A press in the vertical band between mapped y 120 and 712 starts the game. The
                // logos are tweened away and GameTapped is raised; its handler moves to
                // GAME_TAPPED.
                if (deltaTime < 0 && Input.GetMouseButtonDown(0))
                {
                    if (yAxis < PseudoRect_Potrait.SetPointAtYAxis(712) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(120))
                    {
                        hideLogo();
                        AndroidInterface.SendEvent("ui_action", "button_press", "game_tapped");
                        GameEvents.TriggerEvent(GameEvents.eGameEvents.GameTapped);
                    }
                }
                // On press, the matching 3D button gets its pressed texture. Holding outside all
                // three areas restores them, and so does releasing.
                if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(25) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(200) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(10) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(80))
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject.Find("LeaderBoardButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[0];
                    }
                }
                else if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(220) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(340) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(10) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(80))
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject.Find("MeButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[2];
                    }
                }
                else if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(350) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(450) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(10) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(80))
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        GameObject.Find("ShopButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[4];
                    }
                }
                else
                {
                    resetButtonTextures();
                }
            }
        }
        else if (SystemInfo.deviceType == DeviceType.Handheld)
        {
            // Touch areas differ from the desktop ones and follow 150-wide slots at 7.5, 165 and
            // 322.5. Any touch that ends restores the textures first.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    resetButtonTextures();
                }
                float xAxis = Input.GetTouch(0).position.x;
                float yAxis = Input.GetTouch(0).position.y;

                // The handheld start tap matches the desktop one but sends no analytics event.
                if (Input.GetTouch(0).phase == TouchPhase.Began && deltaTime < 0)
                {
                    if (yAxis < PseudoRect_Potrait.SetPointAtYAxis(712) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(120))
                    {
                        hideLogo();
                        GameEvents.TriggerEvent(GameEvents.eGameEvents.GameTapped);
                    }
                }
                if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(7.5f) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(157.5f) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(0) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(90))
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        GameObject.Find("LeaderBoardButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[0];
                    }
                }
                else if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(165) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(165 + 150.5f) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(0) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(90))
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        GameObject.Find("MeButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[2];
                    }
                }
                else if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(330 - 7.5f) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(330 - 7.5f + 150.5f) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(0) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(90))
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        GameObject.Find("ShopButton").GetComponent<Renderer>().material.mainTexture = buttonsTextures[4];
                    }
                }
                else
                {
                    resetButtonTextures();
                }
            }
        }

        // Escape asks to quit once the app is rated, and asks for a rating otherwise. The answers
        // go to AndroidInterface.CallBacks handlers.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerDataFile.IsAppRated)
            {
                AndroidInterface.ShowAlertPopUpWithTwoButtons("Quit ?", "Do you want to exit ?", "Yes", "No", AndroidInterface.CallBacks.OnQuit, AndroidInterface.CallBacks.OnQuitCancel);
            }
            else
            {
                AndroidInterface.ShowAlertPopUpWithTwoButtons("Rate Us", "Provide us rating and Review ! ", "Now", "Later", AndroidInterface.CallBacks.OnRateUs, AndroidInterface.CallBacks.OnLater);
            }
        }
    }
    private void updateGAME_OVER()
    {
    }
    /// <summary>
    /// Time.timeScale is 0 after a pause, so elapsed time comes from realtimeSinceStartup.
    /// deltaTime holds the previous stamp, seeded by changeState; the difference is added to
    /// scaleFactor and the stamp is stored again. After 3 real seconds GameStart is raised on every
    /// frame until the handler leaves this state.
    /// </summary>
    private void updateGAME_RESUME()
    {
        if (scaleFactor < 3)
        {
            deltaTime = (Time.realtimeSinceStartup - deltaTime);
            scaleFactor += deltaTime;
            deltaTime = Time.realtimeSinceStartup;
        }
        else
        {
            GameEvents.TriggerEvent(GameEvents.eGameEvents.GameStart);
        }
    }
    /// <summary>
    /// Uses the same real-time stepping as the countdown but five times faster, so the panel
    /// reaches full size after 0.2 real seconds and is then held at exactly 1. Escape starts the
    /// resume countdown.
    /// </summary>
    private void updateGAME_PAUSE()
    {
        if (scaleFactor < 1)
        {
            deltaTime = (Time.realtimeSinceStartup - deltaTime);
            scaleFactor += (deltaTime * 5);
            deltaTime = Time.realtimeSinceStartup;
        }
        else
        {
            scaleFactor = 1;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            changeState(MainMenuState.GameResumeCountDownScreen);
        }
    }
    /// <summary>
    /// Escape returns to the main menu; swipes turn the character disc.
    /// </summary>
    private void updateME()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            changeState(MainMenuState.MainMenuScreen);
        }
        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            scrollOnClickX();
        }
        else if (SystemInfo.deviceType == DeviceType.Handheld)
        {
            scrollOnTouchX();
        }
    }

    /// <summary>
    /// Touch-driven vertical scroll with easing. While the finger moves, target shifts by each
    /// frame's movement. On release, target is pushed a further 5 times the last movement and step
    /// drops to 6, giving a slower glide. The glide stops once no finger is down and the view is
    /// within 10 of target.
    /// </summary>
    private void scrollOnTouchY()
    {
        if (isScrolling)
        {
            scrollPosition = Vector2.Lerp(scrollPosition, target, step * Time.deltaTime);
        }

        if (Input.touchCount <= 0 && (scrollPosition.y <= target.y + 10 && scrollPosition.y >= target.y - 10))
        {
            step = 30f;
            target.y = scrollPosition.y;
            isScrolling = false;
        }

        if (Input.touchCount > 0)
        {
            float yAxis = Input.GetTouch(0).position.y;
            float xAxis = Input.GetTouch(0).position.x;

            // Touches outside the scroll area only update initialTouch, so distance travelled
            // outside is not counted as a drag on re-entry.
            if (yAxis > PseudoRect_Potrait.SetPointAtYAxis(90) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(615) && xAxis > PseudoRect_Potrait.SetPointAtXAxis(23) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(460))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    target.Set(scrollPosition.x, scrollPosition.y);
                    deltaTime = 0;
                    initialTouch = yAxis;
                    step = 30f;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    target.Set(scrollPosition.x, target.y - 5 * deltaTime);
                    step = step / 5;
                    initialTouch = yAxis;
                    return;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    // Example: the finger goes from y 300 to 288 in one frame, so deltaTime
                    // becomes 12 and target.y drops by 12. Releasing right after drops it by
                    // another 60.
                    deltaTime = initialTouch - yAxis;
                    target.Set(scrollPosition.x, target.y - deltaTime);
                    initialTouch = yAxis;
                    step = 30f;
                    isScrolling = true;

                }
            }
            else
            {
                initialTouch = yAxis;
            }
        }
    }
    /// <summary>
    /// Mouse version of scrollOnTouchY with the same easing, fling and stop rules. Press, release
    /// and hold stand in for the touch phases.
    /// </summary>
    private void scrollOnClickY()
    {
        if (isScrolling)
        {
            scrollPosition = Vector2.Lerp(scrollPosition, target, step * Time.deltaTime);
        }
        // Excluding the release frame keeps isScrolling on, so the fling target set further down
        // is eased to rather than dropped.
        if (!Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0) && (scrollPosition.y <= target.y + 10 && scrollPosition.y >= target.y - 10))
        {
            step = 30f;
            target.y = scrollPosition.y;
            isScrolling = false;
        }
        float yAxis = Input.mousePosition.y;
        float xAxis = Input.mousePosition.x;

        if (yAxis > PseudoRect_Potrait.SetPointAtYAxis(90) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(615) && xAxis > PseudoRect_Potrait.SetPointAtXAxis(23) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(460))
        {
            if (Input.GetMouseButtonDown(0))
            {
                target.Set(scrollPosition.x, scrollPosition.y);
                initialTouch = yAxis;
                deltaTime = 0;
                step = 30f;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                target.Set(scrollPosition.x, target.y - 5 * deltaTime);
                step = step / 5;
                initialTouch = yAxis;
                return;
            }
            else if (Input.GetMouseButton(0))
            {
                deltaTime = initialTouch - yAxis;
                target.Set(scrollPosition.x, target.y - deltaTime);
                initialTouch = yAxis;
                step = 30f;
                isScrolling = true;

            }
        }
        else
        {
            initialTouch = yAxis;
        }
    }

    /// <summary>
    /// A swipe of more than 50 units inside the disc area starts one slot turn and turns off the
    /// character effect. Right gives a negative rotateStep, left a positive one. During a turn,
    /// initialTouch follows the finger and the method returns early, so a held finger must move
    /// another 50 after the turn ends to start the next.
    /// </summary>
    private void scrollOnTouchX()
    {
        if (isScrolling)
        {
            rotateStoreCharacters();
            if (Input.touchCount > 0)
            {
                initialTouch = Input.GetTouch(0).position.x;
                return;
            }
        }
        else if (!isScrolling && Input.touchCount > 0)
        {
            float xAxis = Input.GetTouch(0).position.x;
            float yAxis = Input.GetTouch(0).position.y;

            if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(26) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(454) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(23) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(533))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    initialTouch = xAxis;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if ((xAxis - initialTouch) > 50)
                    {
                        isScrolling = true;
                        rotateStep = -5f;
                        CharacterChanger.ActivateEffect(false);
                    }
                    else if ((xAxis - initialTouch) < -50)
                    {
                        rotateStep = 5f;
                        isScrolling = true;
                        CharacterChanger.ActivateEffect(false);
                    }
                }
            }
            else
            {
                initialTouch = xAxis;
            }
        }
    }
    /// <summary>
    /// Mouse version of scrollOnTouchX: a drag held more than 50 units from the press point starts
    /// a turn.
    /// </summary>
    private void scrollOnClickX()
    {
        if (isScrolling)
        {
            rotateStoreCharacters();
            if (Input.GetMouseButton(0))
            {
                initialTouch = Input.mousePosition.x;
                return;
            }
        }
        else if (!isScrolling && Input.GetMouseButton(0))
        {
            float xAxis = Input.mousePosition.x;
            float yAxis = Input.mousePosition.y;

            if (xAxis > PseudoRect_Potrait.SetPointAtXAxis(26) && xAxis < PseudoRect_Potrait.SetPointAtXAxis(454) && yAxis > PseudoRect_Potrait.SetPointAtYAxis(23) && yAxis < PseudoRect_Potrait.SetPointAtYAxis(533))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    initialTouch = xAxis;
                }
                else if (Input.GetMouseButton(0))
                {
                    if ((xAxis - initialTouch) > 50)
                    {
                        isScrolling = true;
                        rotateStep = -5f;
                        CharacterChanger.ActivateEffect(false);
                    }
                    else if ((xAxis - initialTouch) < -50)
                    {
                        rotateStep = 5f;
                        isScrolling = true;
                        CharacterChanger.ActivateEffect(false);
                    }
                }
            }
            else
            {
                initialTouch = xAxis;
            }
        }
    }
    #endregion

    #region EventHandlers
    void GameTappedActivated()
    {
        changeState(MainMenuState.GAME_TAPPED);
    }

    void GamePauseActivated()
    {
        changeState(MainMenuState.GamePauseScreen);
    }

    void GameStartActivated()
    {
        changeState(MainMenuState.GamePlayScreen);
    }

    /// <summary>
    /// State is cleared to NONE first, so changeState's same-state guard cannot skip the main-menu
    /// setup when the menu is already current.
    /// </summary>
    void GameMenuActivated()
    {
        state = MainMenuState.NONE;
        changeState(MainMenuState.MainMenuScreen);
    }

    void GameOverActivated()
    {
        changeState(MainMenuState.GameOverScreen);
    }
    #endregion

    /// <summary>
    /// Handlers are registered in Awake so they exist before Start's initGame raises GameMenu or
    /// GameTapped. OnDestroy removes the same five.
    /// </summary>
    void Awake()
    {
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameTapped, GameTappedActivated);
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameMenu, GameMenuActivated);
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameStart, GameStartActivated);
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GameOver, GameOverActivated);
        GameEvents.RegisterEvent(GameEvents.eGameEvents.GamePause, GamePauseActivated);
        // DecideFont runs before any OnGUI, so the first frame already uses the fonts for this
        // resolution.
        DecideFont();
    }

    // Use this for initialization
    void Start()
    {
        // Looks up scene objects by name. The player object, RotationTray and the other named
        // objects used later must exist, or the later calls throw on null.
        // AndroidInterface.InitActivity runs only while no Activity is set.
        character = GameObject.Find("PaajiWithScooter").GetComponent<Character>();
        rotatingDisc = GameObject.Find("RotationTray");
        if (AndroidInterface.Activity == null)
        {
            AndroidInterface.InitActivity();
        }
        initGame();

    }

    /// <summary>
    /// Picks the small and large fonts by the resolution type's integer value, so both arrays need
    /// an entry for every type. Every custom style gets the small font, and MiddleAlignedWhite54
    /// then gets the large one.
    /// </summary>
    private void DecideFont()
    {
        Font smallFont = smallFonts[((int)DisplayMetricsUtil.GetResolutionType())];
        Font largeFont = largeFonts[((int)DisplayMetricsUtil.GetResolutionType())];

        for (int i = 0; i < customSkin.customStyles.Length; i++)
        {
            customSkin.customStyles[i].font = smallFont;
        }

        customSkin.FindStyle("MiddleAlignedWhite54").font = largeFont;
    }

    /// <summary>
    /// Shows the stored high score, then opens the screen chosen by CHOICE. Cases 1 and 2 first
    /// raise GameMenu so the main-menu setup and logo animation run, then switch page. Case 3 skips
    /// the menu, raises GameTapped and moves MenuAlpha to z −10 as gameplay does. A value outside
    /// 0–3 opens no screen.
    /// </summary>
    private void initGame()
    {
        GameObject.Find("HighScore").GetComponent<TextMesh>().text = "" + PlayerDataFile.HighScore;
        switch (CHOICE)
        {
            case 0:
                GameEvents.TriggerEvent(GameEvents.eGameEvents.GameMenu);
                showLogo();
                break;
            case 1:
                GameEvents.TriggerEvent(GameEvents.eGameEvents.GameMenu);
                showLogo();
                changeState(MainMenuState.UpgradesScreen);
                break;
            case 2:
                GameEvents.TriggerEvent(GameEvents.eGameEvents.GameMenu);
                showLogo();
                changeState(MainMenuState.StoreScreen);
                break;
            case 3:
                GameEvents.TriggerEvent(GameEvents.eGameEvents.GameTapped);
                GameObject menuAlpha = GameObject.Find("MenuAlpha");
                menuAlpha.transform.position = new Vector3(0, 2.766534f, -10);
                break;
        }
    }
    /// <summary>
    /// Turns the disc by rotateStep × Time.deltaTime each frame and subtracts the size of that turn
    /// from counter. Once counter passes zero, the overshoot is turned back, the index moves one
    /// slot with wrap-around, and the turn ends. Example: rotateStep 5 at 0.02 s per frame turns
    /// 0.1 per frame; after eight frames counter is −0.015, and the disc is turned back by 0.015.
    /// </summary>
    private void rotateStoreCharacters()
    {
        float rotateAngle = rotateStep * Time.deltaTime;
        rotatingDisc.transform.RotateAroundLocal(Vector3.up, rotateAngle);
        // Both branches shrink counter, because rotateAngle is negative when the step is negative.
        if (rotateStep > 0)
            counter -= rotateAngle;
        else if (rotateStep < 0)
            counter += rotateAngle;
        if (counter <= 0)
        {
            if (rotateStep < 0)
            {
                currentPlayerIndex++;
                if (currentPlayerIndex >= rotatingDisc.transform.GetChildCount())
                {
                    currentPlayerIndex = 0;
                }
                // For a negative step the turn was negative, so turning by −counter, a positive
                // value, takes back the overshoot. The other branch turns by counter, a negative
                // value, for the opposite direction.
                rotatingDisc.transform.RotateAroundLocal(Vector3.up, -counter);
            }
            else if (rotateStep > 0)
            {
                currentPlayerIndex--;
                if (currentPlayerIndex < 0)
                {
                    currentPlayerIndex = rotatingDisc.transform.GetChildCount() - 1;
                }
                rotatingDisc.transform.RotateAroundLocal(Vector3.up, counter);
            }
            isScrolling = false;
            // Reset for the next swipe. It must equal counter's starting value, or later stops drift
            // off the slot grid.
            counter = 0.785f;
        }
    }
    #region GameObject Based Controlling Methods
    /// <summary>
    /// Applies a state change once; asking for the current state does nothing. It re-enables the
    /// GUI, sets the tap lockout in deltaTime, resets the 3D button textures and reports the screen
    /// name as a view, except for GAME_TAPPED. Then the per-state setup below runs, and some cases
    /// overwrite deltaTime again.
    /// </summary>
    private void changeState(MainMenuState state)
    {
        if (this.state != state)
        {

            enableGUI = true;
            // The lockout is five seconds when the main menu comes up behind the loader, so taps
            // during the splash do not start a game, and one second for any other change.
            if (showLoading && state == MainMenuState.MainMenuScreen)
            {
                deltaTime = 5;
            }
            else
            {
                deltaTime = 1;
            }
            this.state = state;
            resetButtonTextures();

            if (state != MainMenuState.GAME_TAPPED)
            {
                AndroidInterface.SendView(Enum.GetName(typeof(MainMenuState), state));
            }
            switch (state)
            {
                case MainMenuState.MainMenuScreen:
                    // Leaves enableGUI false while the update prompt would show, which needs the
                    // network. Offline, the menu stays enabled.
                    if (AndroidInterface.IsNetworkAvailable(false))
                    {
                        enableGUI = PlayerSessionData.IS_PACKAGE_PRESENT;
                    }

                    setRender(true);
                    setRotatingDisc(false);
                    Time.timeScale = 1f;
                    setPlayersPosition();

                    // MenuAlpha sits at z 5.085142 on the menu and at −10 for gameplay and for
                    // initGame case 3.
                    GameObject menuAlpha = GameObject.Find("MenuAlpha");
                    menuAlpha.transform.position = new Vector3(0, 2.766534f, 5.085142f);

                    LeadBolt.ShowAppAd();
                    break;
                case MainMenuState.UpgradesScreen:
                    setScrollingScreen();
                    break;
                case MainMenuState.HelpScreen:
                    setScrollingScreen();
                    break;
                case MainMenuState.GameOverScreen:
                    // Gives ten seconds on the continue board, overriding the field's starting
                    // value.
                    resumeAfterOverTime = 10;
                    if (!LeadBolt.isAdCached)
                    {
                        LeadBolt.CacheAppAd();
                    }
                    break;

                case MainMenuState.GAME_TAPPED:
                    setRender(true);
                    setRotatingDisc(false);
                    setPlayersPosition();
                    // Caches an interstitial if none is cached; otherwise shows the cached one.
                    if (!LeadBolt.isAdCached)
                    {
                        LeadBolt.CacheAppAd();
                    }
                    else
                    {
                        LeadBolt.ShowAppAd();
                    }
                    CharacterAnimationEvents.TriggerEvent(CharacterAnimationEvents.eCharacterAnimationEvents.Wheelie);
                    break;
                case MainMenuState.BikerScreen:
                    setRender(false);
                    // The biker screen always opens at rotation (0, 180, 0) with index 0 and no
                    // turn running, so the index and the disc angle agree.
                    rotatingDisc.transform.eulerAngles = new Vector3(0, 180, 0);
                    currentPlayerIndex = 0;
                    isScrolling = false;
                    setRotatingDisc(true);
                    break;

                case MainMenuState.GamePlayScreen:
                    GamePlayMusic.ResumeAll();
                    Time.timeScale = 1f;
                    menuAlpha = GameObject.Find("MenuAlpha");
                    menuAlpha.transform.position = new Vector3(0, 2.766534f, -10);
                    moveRight = false;
                    // Starting at 0.2 with moveRight false begins the shield blink in its visible
                    // phase.
                    warningBlink = 0.2f;
                    break;
                case MainMenuState.GameResumeCountDownScreen:
                    scaleFactor = 0;
                    // Seeds the real-time stamp that updateGAME_RESUME subtracts from.
                    deltaTime = Time.realtimeSinceStartup;
                    break;
                case MainMenuState.StoreScreen:
                    setScrollingScreen();
                    break;
                case MainMenuState.GamePauseScreen:
                    scaleFactor = 0;
                    deltaTime = Time.realtimeSinceStartup;
                    // Freezes scaled time and stops all sound. The GamePlayScreen case resumes the
                    // music and restores the time scale.
                    Time.timeScale = 0;
                    GamePlaySounds.StopAll();
                    GamePlayMusic.StopAll();

                    break;
            }
        }
    }
    /// <summary>
    /// Common entry for the scrolling pages. It hides the 3D scene and the disc, zeroes the scroll
    /// view and target, and stops any glide, so the page opens at its top.
    /// </summary>
    private void setScrollingScreen()
    {
        setRender(false);
        scrollPosition.Set(0, 0);
        target.Set(0, 0);
        step = 30f;
        initialTouch = 0f;
        deltaTime = 0f;
        isScrolling = false;
        setRotatingDisc(false);
    }
    /// <summary>
    /// Tweens the two logo halves away, fades MenuAlpha out over 1 s and moves the bottom buttons
    /// off. showLogo plays the reverse, with delays.
    /// </summary>
    private void hideLogo()
    {
        iTween.RotateBy(GameObject.Find("SignalLogoPivot"), iTween.Hash("z", 0.5, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
        iTween.RotateBy(GameObject.Find("BreakerLogoPivot"), iTween.Hash("z", -0.5, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
        iTween.FadeTo(GameObject.Find("MenuAlpha"), 0f, 1f);
        iTween.MoveTo(GameObject.Find("MenuBottomButtons"), iTween.Hash("y", 0.3, "time", 0.2f, "delay", 0.1f, "easetype", iTween.EaseType.easeInBack));
    }
    private void showLogo()
    {
        iTween.FadeTo(GameObject.Find("MenuAlpha"), 1f, 1f);
        iTween.RotateBy(GameObject.Find("SignalLogoPivot"), iTween.Hash("z", -0.5, "time", 0.8f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.RotateBy(GameObject.Find("BreakerLogoPivot"), iTween.Hash("z", 0.5, "time", 0.5f, "delay", 0.7f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.MoveTo(GameObject.Find("MenuBottomButtons"), iTween.Hash("y", 0.6344778, "time", 0.2f, "delay", 0.7f, "easetype", iTween.EaseType.easeOutBack));
    }
    /// <summary>
    /// Shows or hides every renderer under the disc, together with the spotlight rays and light.
    /// </summary>
    private void setRotatingDisc(bool isVisible)
    {
        foreach (Renderer renderer in rotatingDisc.GetComponentsInChildren<Renderer>())
        {
            renderer.enabled = isVisible;
        }
        GameObject.Find("SpotlightRays").GetComponent<Renderer>().enabled = isVisible;
        GameObject.Find("Spotlight").GetComponent<Light>().enabled = isVisible;
    }
    /// <summary>
    /// Puts the player object and the main camera back at their menu positions.
    /// </summary>
    private void setPlayersPosition()
    {
        GameObject.Find("PaajiWithScooter").transform.position = new Vector3(-0.3604716f, 0, -10);
        Camera.main.transform.position = GameObject.Find("CamTargetMenu").transform.position;
    }
    /// <summary>
    /// Toggles every Renderer in the scene. It hides the 3D world behind full-screen 2D pages and
    /// brings it back.
    /// </summary>
    private void setRender(bool isOn)
    {
        foreach (Renderer renderer in FindObjectsOfType(typeof(Renderer)))
        {
            renderer.enabled = isOn;
        }
    }
    /// <summary>
    /// Clears the three event tables before reloading, so handlers from this instance do not
    /// remain. choice is stored in the static CHOICE for the next instance's initGame.
    /// </summary>
    private void reloadLevel(int choice)
    {
        GameEvents.ResetEvents();
        CameraEvents.ResetEvents();
        CharacterAnimationEvents.ResetEvents();
        CHOICE = choice;
        Application.LoadLevel(Application.loadedLevel);
    }
    #endregion

    void OnDestroy()
    {
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameMenu, GameMenuActivated);
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameTapped, GameTappedActivated);
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameOver, GameOverActivated);
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GameStart, GameStartActivated);
        GameEvents.DeRegisterEvent(GameEvents.eGameEvents.GamePause, GamePauseActivated);
    }

    #region Callback functions
    /// <summary>
    /// When called during gameplay, raises GamePause; in any other state it does nothing.
    /// </summary>
    public void OnPause()
    {
        if (state == MainMenuState.GamePlayScreen)
        {
            GameEvents.TriggerEvent(GameEvents.eGameEvents.GamePause);
        }

    }
    /// <summary>
    /// Restores time unless the pause screen is open, then may grant the download reward once.
    /// IsAwarded prevents a repeat, downloadButtonPressed requires the prompt's button in this
    /// process, and the package check confirms the install. The reward is 1000 coins and the six
    /// character flags.
    /// </summary>
    public void OnResume()
    {
        if (state != MainMenuState.GamePauseScreen)
            Time.timeScale = 1f;

        if (!PlayerDataFile.IsAwarded && downloadButtonPressed && AndroidInterface.CheckPackageAppIsPresent("com.renlavia.hds"))
        {
            PlayerDataFile.Coins += 1000;
            PlayerDataFile.IsSidBought = true;
            PlayerDataFile.IsJackBought = true;
            PlayerDataFile.IsMarioBought = true;
            PlayerDataFile.IsBellaBought = true;
            PlayerDataFile.IsJuliaBought = true;
            PlayerDataFile.IsEmmaBought = true;
            PlayerDataFile.IsAwarded = true;
            AndroidInterface.ShowPopUp("Thanks for downloading Humpty Dumpty Smash. You have been awarded with 1000 coins and all unlocked characters.");
        }
    }
    /// <summary>
    /// Restarts play through GameStart, which leads to GamePlayScreen and a time scale of 1, then
    /// plays the puff effect and sound. The key-continue path calls it too.
    /// </summary>
    public void OnResumeAfterVideoWatched()
    {
        GameEvents.TriggerEvent(GameEvents.eGameEvents.GameStart);
        GameObject.Find("Main Camera/Puff").GetComponent<ParticleSystem>().Play();
        GamePlaySounds.play("Death");
    }
    /// <summary>
    /// Re-enables the GUI and sets the time scale to 1 in every state, including the pause screen.
    /// </summary>
    public void OnInterstitialClosed()
    {
        enableGUI = true;
        Time.timeScale = 1;
    }
    /// <summary>
    /// Disables the GUI in every state, but freezes time only in the tapped, gameplay and game-over
    /// states.
    /// </summary>
    public void OnInterstitialOpened()
    {
        enableGUI = false;
        if (state == MainMenuState.GAME_TAPPED || state == MainMenuState.GamePlayScreen || state == MainMenuState.GameOverScreen)
        {
            Time.timeScale = 0;
        }
    }
    #endregion
}
