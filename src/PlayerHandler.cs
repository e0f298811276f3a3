/*
 * Drives the player ship as a per-frame state machine held in the static fields state and
 * subState. Input comes from the mouse in the editor, from tilt, a virtual joystick and an
 * on-screen button on devices, or from a gamepad, and all of it becomes motion of playerTransform.
 * Update first handles pause, spawning, death and a scripted exit sequence, each returning early;
 * it then updates ghost time and FTL energy, applies input, adjusts the trail, clamps the position
 * to the play area and advances the malus, mega and post-hyper timers. Much of this state is
 * public and static, so other classes can read and set it between frames. Awake runs first, then
 * LoadInGameAssets, then InitPlayer before Update; a respawn runs ClearPlayer(false) followed by
 * InitPlayer(false).
 */
using UnityEngine;

[System.Serializable]
public class PlayerHandler : MonoBehaviour
{
    // ---------------
    // - Sensibility -
    // ---------------

    [System.NonSerialized] public static float TABLET_SENSIBILITY_INCLINED  = 1.25f;

    // -------
    // Limits
    [System.NonSerialized] public static float PLAYER_X_LIMIT = InGameHandler.X_LIMIT - 1.2f;
    /// <summary>
    /// Half-extents of the area the player may occupy, set inside InGameHandler's limits by 1.2 on
    /// x and 1.6 on y. Update clamps the position to plus or minus these each frame, and EXIT_SCENE
    /// uses three times them as the point of leaving.
    /// </summary>
    [System.NonSerialized] public static float PLAYER_Y_LIMIT = InGameHandler.Y_LIMIT - 1.6f;
    
    // Speeds
    [System.NonSerialized] public static float LOW_SPEED_FACTOR   = 20;
    /// <summary>
    /// These speeds are in units per second and are multiplied by the clamped frame time.
    /// LOW_SPEED_FACTOR moves the SP1 drift while LIVE, BASE_SPEED_FACTOR drives joystick and
    /// gamepad movement and the SP1 drift in hyper, PANIC_SPEED_FACTOR drives tilt movement, and
    /// HYPER_SPEED drives forward flight along rh's up direction.
    /// </summary>
    [System.NonSerialized] public static float BASE_SPEED_FACTOR  = 30;
    [System.NonSerialized] public static float PANIC_SPEED_FACTOR = 50;
    [System.NonSerialized] public static float HYPER_SPEED        = 25;
    
    // Magnitudes
    [System.NonSerialized] public static float START_BASE_MAGNITUDE       = 0.0004f;
    /// <summary>
    /// START_BASE_MAGNITUDE is compared against a squared length, so input counts as movement once
    /// its length reaches 0.02. END_BASE_MAGNITUDE caps the input length at 0.5, and its square,
    /// 0.25, is what the squared length is tested against before the cap is applied.
    /// </summary>
    [System.NonSerialized] public static float END_BASE_MAGNITUDE         = 0.5f;
    [System.NonSerialized] public static float END_BASE_MAGNITUDE_SQUARED = END_BASE_MAGNITUDE * END_BASE_MAGNITUDE;
    [System.NonSerialized] public static float START_HYPER_MAGNITUDE      = 0.3025f;
    [System.NonSerialized] public static float END_HYPER_MAGNITUDE        = 0.2f*0.2f;
    [System.NonSerialized] public static float START_MEGA_MAGNITUDE       = 0.35f*0.35f;
    [System.NonSerialized] public static float END_MEGA_MAGNITUDE         = 0.1f*0.1f;

    // ---------
    // - Tools -
    // ---------

    [System.NonSerialized] public static float HYPER_TO_LIVE_MAX_TIME = 0.3f;
    /// <summary>
    /// Mega lasts this many seconds of clamped frame time, counted in megaTimer while subState is
    /// MEGA or state is PANIC_MEGA.
    /// </summary>
    [System.NonSerialized] public static float MEGA_MAX_TIME          = 7f;

    /// <summary>
    /// FTL energy is measured in units and units per second. Starting from 1000, hyper at the
    /// consumption InitPlayer chooses (175) empties a full tank in about 5.7 seconds, and the
    /// recharge it chooses (20) refills an empty one in 50 seconds.
    /// </summary>
    [System.NonSerialized] public static float FTL_MAX_ENERGY            = 1000;
    [System.NonSerialized] public static float FTL_LOW_CONSUMPTION      = 150;
    [System.NonSerialized] public static float FTL_MID_CONSUMPTION      = 175;
    [System.NonSerialized] public static float FTL_HIGH_CONSUMPTION     = 200;
    /// <summary>
    /// Hyper can only be started with at least this much energy, and needSecondFTLAlert is raised
    /// at or below it.
    /// </summary>
    [System.NonSerialized] public static float FTL_MIN_ACTIVATION       = 10;
    [System.NonSerialized] public static float FTL_LOW_RECHARGE         = 20;
    [System.NonSerialized] public static float FTL_MID_RECHARGE         = 30;
    [System.NonSerialized] public static float FTL_HIGH_RECHARGE        = 40;
    /// <summary>
    /// Static, so one energy pool is shared with whatever reads it; InitPlayer refills it on every
    /// spawn, respawns included.
    /// </summary>
    [System.NonSerialized] public static float ftl_energy = FTL_MAX_ENERGY;
    /// <summary>
    /// Per-instance rates applied in Update; InitPlayer resets them to the mid consumption and the
    /// low recharge values.
    /// </summary>
    private float ftl_consumption_factor = FTL_MID_CONSUMPTION;
    private float ftl_recharge_factor    = FTL_LOW_RECHARGE;

    // --------
    // - FSMs -
    // --------

    [System.NonSerialized] public static int BORN    = 0;
    /// <summary>
    /// These are state codes compared with plain equality, so they must stay distinct. state takes
    /// BORN, LIVE, HYPER_LIGHT, DEAD, the exit-sequence codes and PANIC_MEGA, while this class only
    /// sets subState to LIVE and tests it against MEGA.
    /// </summary>
    [System.NonSerialized] public static int LIVE    = 1;
    [System.NonSerialized] public static int HYPER_LIGHT = 2;
    [System.NonSerialized] public static int DEAD    = 3;

    /// <summary>
    /// In the scripted exit, ALIGN_PLAYER turns the ship and REACH_CENTER flies it into a central
    /// box. START_SPIRAL then spirals it away along z, and EXIT_SCENE flies it out past the portal
    /// limits, after which it is marked DEAD with hasExitedScene set. This class never assigns
    /// ALIGN_PLAYER; it only moves through the later steps once that state is set.
    /// </summary>
    [System.NonSerialized] public static int ALIGN_PLAYER  = 4;
    [System.NonSerialized] public static int REACH_CENTER  = 5;
    [System.NonSerialized] public static int START_SPIRAL  = 6;
    [System.NonSerialized] public static int EXIT_SCENE    = 7;
    
   /// <summary>
   /// MEGA is used as a subState value and PANIC_MEGA as a state value; this class only leaves
   /// them, through megaTimer or SP2, and never enters them.
   /// </summary>
   [System.NonSerialized] public static int MEGA         = 8;
   [System.NonSerialized] public static int PANIC_MEGA   = 9;

   /// <summary>
   /// Static, so the state machine is shared by every instance and can be changed by other classes
   /// between frames; InitPlayer resets it to BORN and LIVE.
   /// </summary>
   [System.NonSerialized] public static int state    = 0;
   [System.NonSerialized] public static int subState = 0;

    // ------------
    // - Powerups -
    // ------------

    [System.NonSerialized] public static bool hyperActivated = false;
    /// <summary>
    /// hyperActivated mirrors button A at the end of the touch and gamepad paths, except in
    /// PANIC_MODE, where those paths leave it unchanged. postHyperInvincible is raised together
    /// with startTimer whenever hyper or mega is left, and the post-hyper timer clears it.
    /// </summary>
    [System.NonSerialized] public static bool postHyperInvincible = false;

    // -----------
    // - Malus -
    // -----------

    [System.NonSerialized] public static bool malusSP1State = false;
    /// <summary>
    /// SP1 takes over steering: while malusSP1State holds, the ship is translated along malusSP1Dir
    /// instead of following input. It ends after SP1_MALUS_MAX_TIME, or earlier when the ship
    /// reaches a limit after at least SP1_MALUS_MIN_TIME.
    /// </summary>
    [System.NonSerialized] public static float malusSP1Timer = 0;
    [System.NonSerialized] public static float SP1_MALUS_MAX_TIME = 2f;
    [System.NonSerialized] public static float SP1_MALUS_MIN_TIME = 0.3f;
    [System.NonSerialized] public static Vector3 malusSP1Dir;
    /// <summary>
    /// Latch that makes the drop to LIVE happen once when energy runs out during SP1; it clears as
    /// soon as energy is above zero again or the malus ends.
    /// </summary>
    [System.NonSerialized] public static bool malusSP1ChangeState = false;
    
    /// <summary>
    /// While SP2 is active, hyper cannot start, and any hyper or PANIC_MEGA flight is dropped back
    /// to LIVE; it expires after 3 seconds.
    /// </summary>
    [System.NonSerialized] public static bool malusSP2State = false;
    [System.NonSerialized] public static float malusSP2Timer = 0;
    [System.NonSerialized] public static float SP2_MALUS_MAX_TIME = 3f;
    
    /// <summary>
    /// Only SP3's timer is kept in this class; it expires after 1.6 seconds.
    /// </summary>
    [System.NonSerialized] public static bool malusSP3State = false;
    [System.NonSerialized] public static float malusSP3Timer = 0;
    [System.NonSerialized] public static float SP3_MALUS_MAX_TIME = 1.6f;
    
    // -----------
    // - Others -
    // -----------

    [System.NonSerialized] public static float megaTimer      = 0;
    /// <summary>
    /// hyperToLiveTimer counts the post-hyper window only while startTimer is set and state is
    /// LIVE. Once it passes HYPER_TO_LIVE_MAX_TIME it resets startTimer and postHyperInvincible.
    /// </summary>
    [System.NonSerialized] public static float hyperToLiveTimer = 0;
    [System.NonSerialized] public static bool startTimer = false;

    /// <summary>
    /// Set when EXIT_SCENE carries the ship past the portal limits. In arcade mode with a completed
    /// block, it makes DEAD skip the explosion and the life loss and request NEED_CLEAR instead.
    /// </summary>
    [System.NonSerialized] public static bool hasExitedScene = false;
    /// <summary>
    /// isGhost is raised by every InitPlayer and cleared after ghostTimerTTL seconds of unpaused,
    /// unscripted play.
    /// </summary>
    [System.NonSerialized] public static bool isGhost = false;
    private float ghostTimer = 0;
    [System.NonSerialized] public static float GHOST_TTL = 2;
    /// <summary>
    /// The field initializer copies GHOST_TTL when the component is created, so changing GHOST_TTL
    /// later does not affect an existing instance.
    /// </summary>
    private float ghostTimerTTL = GHOST_TTL;
    // Drones
    [System.NonSerialized] public static bool[] dronePositions = new bool[4] {false,false,false,false};
    
    // Accelerometer
    [System.NonSerialized] public static Vector3 calibrateAxis = Vector3.zero;
    [System.NonSerialized] public static Vector3 calibrateAxisRight = Vector3.up;
    [System.NonSerialized] public static Vector3 calibrateAxisUp;
    /// <summary>
    /// Rotation applied by FixAcceleration; only CalibrateAccelerometer writes it.
    /// </summary>
    [System.NonSerialized] public static Quaternion calibrationQuaternion; 

    // GameObjects
    public RotationHandler rh;
    /// <summary>
    /// Scene components set in the Inspector; InitPlayer, ClearPlayer and the asset methods all
    /// dereference them, so each must be assigned.
    /// </summary>
    public TrailRenderer tr;
    public MachineGunFXManager mgm;
    public SpiralFXHandler sp;
    public StarBurstFX sb;
    public StarRingFX sr;
    /// <summary>
    /// Static, so the last instance to run Awake sets it.
    /// </summary>
    [System.NonSerialized] public static ShieldFXHandler sh;
    /// <summary>
    /// leftJoystick and buttonACollider are read only by the touch path and are not assigned in
    /// this class, so they must be set before that path runs.
    /// </summary>
    [System.NonSerialized] public static Joystick leftJoystick;

    // CircleCollider2D GAMEPAD_BUTTON_A
    [System.NonSerialized] public static CircleCollider2D buttonACollider;

    // Fire Flag
    public bool explosionCreated = false;

    /// <summary>
    /// Cached in InitPlayer and used throughout Update, so InitPlayer must run before any Update
    /// that reaches movement. explosionFXPrefab is set by LoadInGameAssets and cleared by
    /// UnloadInGameAssets.
    /// </summary>
    private Transform playerTransform;
    private Transform explosionFXPrefab;

    // Camera UI Top
    private Camera cameraUITop;

    // Drag
    private Vector3 dirVector;
    /// <summary>
    /// Editor mouse steering: targetPos is the clicked point on the z = 40 plane, and dirVector is
    /// the unit direction to it from where the click was seen. newTarget keeps motion going after
    /// the button is released, and speed is the units per second along dirVector.
    /// </summary>
    private Vector3 targetPos;
    private bool newTarget;
    private float speed;

    // Alert Ftl
    private bool needFirstFTLAlert = false;
    /// <summary>
    /// needFirstFTLAlert keeps the low-energy sound from repeating; needSecondFTLAlert is public
    /// and only tracks whether energy is at or below FTL_MIN_ACTIVATION.
    /// </summary>
    [System.NonSerialized] public bool needSecondFTLAlert = false;

    /// <summary>
    /// Grows by frame time during START_SPIRAL and is added to each frame's turn, so the spiral
    /// tightens the longer it lasts.
    /// </summary>
    private float rotCounter = 0;
    /// <summary>
    /// Working movement vector, reused across frames and overwritten by each input path before use.
    /// </summary>
    private Vector3 dir = Vector3.zero;

    // Gamepad buttons
    private bool buttonUp;
    /// <summary>
    /// buttonUp and buttonDown hold this frame's edges. GAMEPAD_BUTTON_A is the latched held state
    /// built from them, or from touches on the on-screen button.
    /// </summary>
    private bool buttonDown;
    private bool GAMEPAD_BUTTON_A;

    /// <summary>
    /// Looks up the shield effect by object name, and the UI camera used to map screen points into
    /// the world; the camera is only searched for when none is assigned.
    /// </summary>
    public virtual void Awake()
    {
        sh = GameObject.Find("ShieldFX").GetComponent(typeof(ShieldFXHandler)) as ShieldFXHandler;
        if(cameraUITop == null)
            cameraUITop = GameObject.Find("Camera-UI-Top").GetComponent(typeof(Camera)) as Camera;
    }

    /// <summary>
    /// Passes asset loading to the six effect components, then loads the player explosion prefab
    /// from Resources. It must run before a death explosion, which instantiates that prefab.
    /// </summary>
    public virtual void LoadInGameAssets()
    {
        rh.LoadInGameAssets();
        sh.LoadInGameAssets();
        mgm.LoadInGameAssets();
        sp.LoadInGameAssets();
        sb.LoadInGameAssets();
        sr.LoadInGameAssets();

        GameObject explosionFXPlayer = Resources.Load("Prefabs/FX/explosionFXPlayer") as GameObject;
        // Keeps the prefab's Transform so Instantiate returns a Transform that can be re-parented.
        explosionFXPrefab = explosionFXPlayer.GetComponent(typeof(Transform)) as Transform;
    }

    /// <summary>
    /// Undoes LoadInGameAssets in the same order and drops the prefab reference.
    /// </summary>
    public virtual void UnloadInGameAssets()
    {
        rh.UnloadInGameAssets();
        sh.UnloadInGameAssets();
        mgm.UnloadInGameAssets();
        sp.UnloadInGameAssets();
        sb.UnloadInGameAssets();
        sr.UnloadInGameAssets();

        explosionFXPrefab = null;
    }

    /// <summary>
    /// Resets everything for a new life: state BORN with subState LIVE, no malus or powerup, zeroed
    /// timers, full FTL energy and a fresh ghost period. full is true for a complete reset and
    /// false for the respawn after a lost life, which keeps the drone slots.
    /// </summary>
    public virtual void InitPlayer(bool full)
    {
        state    = BORN;
        subState = LIVE;

        malusSP1State = false;
        malusSP2State = false;
        malusSP3State = false;
        
        // Turning the components back on matters after ClearPlayer has disabled rh, sh and mgm;
        // the trail stays off until hyper or the exit sequence turns it on.
        rh.enabled = true;
        sh.enabled = true;
        mgm.enabled = true;
        sb.enabled = true;
        sr.enabled = true;
        tr.enabled = false;

        // Variables for powerups
        hyperActivated = false;
        postHyperInvincible = false;
        megaTimer = 0;
        hyperToLiveTimer = 0;
        startTimer = false;

        malusSP1Timer = 0;
        malusSP2Timer = 0;
        malusSP3Timer = 0;
        malusSP1Dir = Vector3.zero;
        malusSP1ChangeState = false;

        // To reset arcade
        hasExitedScene = false;

        explosionCreated = false;

        rotCounter = 0;
        dir = Vector3.zero;

        ftl_energy = FTL_MAX_ENERGY;
        ftl_consumption_factor = FTL_MID_CONSUMPTION;
        ftl_recharge_factor    = FTL_LOW_RECHARGE;
        needFirstFTLAlert  = false;
        needSecondFTLAlert = false;

        // Each life starts as a ghost for ghostTimerTTL seconds.
        isGhost = true;
        ghostTimer = 0;

        // Drone slots survive a respawn and are cleared only on a full reset.
        if(full)
            dronePositions[0] = dronePositions[1] = dronePositions[2] = dronePositions[3] = false;

        playerTransform = GetComponent(typeof(Transform)) as Transform;

        // Child effects are re-initialized against rh's Transform, which is the one whose up
        // direction steers hyper flight; sb and sr also get the full flag, so they too can tell a
        // full reset from a respawn.
        rh.InitRotation();
        sh.InitShieldFXHandler(rh.GetComponent(typeof(Transform)) as Transform);
        mgm.InitMachineGunFXManager();
        sb.InitStarBurstFX(full, rh.GetComponent(typeof(Transform)) as Transform);
        sr.InitStarRingFX(full, rh.GetComponent(typeof(Transform)) as Transform);

        // Editor controls
        if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
        {
            // Editor mouse steering starts stopped, with speed preset to the same 7 that a left
            // click uses.
            newTarget = false;
            speed = 7;
            targetPos = Vector3.zero;
            dirVector = Vector3.zero;
        }
        // Real-Device controls
        else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || 
                LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS     ||
                LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS)
        {
            // Tilt is calibrated only when the device reports a gyroscope or an accelerometer;
            // otherwise calibrationQuaternion keeps whatever it held.
            if(SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer)
                CalibrateAccelerometer();
        }

        // Clears the button edges and the latched A, so a press held during the previous life does
        // not carry over.
        buttonUp = buttonDown = GAMEPAD_BUTTON_A = false;
    }
    
    /// <summary>
    /// Runs once per frame. Pause and the scripted states return before the shared logic, except
    /// that a finished BORN fade and a DEAD player saved by the shield fall through as LIVE in the
    /// same frame. The rest runs in a fixed order (ghost time, FTL energy, input, trail, clamping
    /// to the limits, then timers), so the clamp sees this frame's movement and the SP1 wall check
    /// sees the SP1 time gathered before this frame.
    /// </summary>
    public virtual void Update()
    {
        if(LoopHandler.gameInPause)
        {
            // While paused, only the release of button A is watched, so a button let go during the
            // pause does not stay latched on resume; nothing else advances.
            if(LoopHandler.isGamepadConnected)
            {
                if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS)
                    buttonUp = Input.GetButtonUp("MFI-Button-A");
                else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID   ||
                        LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS ||
                        LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
                        buttonUp = Input.GetButtonUp("HID-Button-A");
                else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
                {
                }
                if(buttonUp) GAMEPAD_BUTTON_A = false;
            }
            return;
        }

        // Clamping the step to 0.0625 s limits the jump after a hitch: a 0.2 s frame moves the
        // ship and ticks timers as if 0.0625 s had passed, so timers run slower than real time on
        // slow frames.
        float deltaTime = Time.deltaTime;
        if(deltaTime > 0.0625f) deltaTime = 0.0625f;

        if(state == BORN)
        {
            // rh.Fade(true) reports when the fade-in is complete. Until then the frame ends here;
            // on the frame it completes, the ship becomes LIVE and continues through the rest of
            // Update.
            if(rh.Fade(true))
                state = LIVE;
            else
                return;
        }
        else if(state == DEAD)
        {
            // A shield that still makes the player invincible cancels the death, and the frame
            // continues as LIVE.
            if(sh.playerInvincible)
            {
                state = LIVE;
            }
            else
            {
                // Player explosion
                if(explosionCreated == false)
                {
                    // The latch makes the explosion and its sound happen once per death, although
                    // this branch repeats every frame until the fade ends.
                    explosionCreated = true;
                    // We dont need the explosionFX on this cases:
                    //        If the scene need reset or we are ready to clear the scene 
                    if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE || 
                       InGameHandler.arcadeBlockCompleted == false         ||
                       hasExitedScene == false)
                    {
                        // The explosion is skipped only when all three hold: arcade mode, a
                        // completed arcade block and a finished scene exit. It is parented to the
                        // player's parent rather than to the player itself.
                        Transform explosionFX = Instantiate(explosionFXPrefab,playerTransform.position,explosionFXPrefab.rotation) as Transform;
                        explosionFX.parent = playerTransform.parent;

                        // Sounds
                        // We dont play this sound if we are ready to clear the scene or we have an arcade block scene that need reset
                        if(LoopHandler.gameSoundsFXOn != 0)
                            AudioManager.PlaySoundFX(AudioManager.PLAYER_EXPLODE);
                    }
                }

                // Puts the shield into ZOMBIE unless it is already DEAD or ZOMBIE, so a DEAD
                // shield is not set back.
                if(ShieldFXHandler.state != ShieldFXHandler.DEAD  && ShieldFXHandler.state != ShieldFXHandler.ZOMBIE)
                    ShieldFXHandler.state = ShieldFXHandler.ZOMBIE;

                // Process until fade end
                if(rh.Fade(false) == true)
                {
                    // Reset or clear case
                    if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE ||
                       InGameHandler.arcadeBlockCompleted == false         ||
                       hasExitedScene == false)
                    {
                        // Logics to restart or game over to reset game
                        if(InGameHandler.playerLife > 0)
                        {
                            // After the fade-out, when rh.Fade(false) returns true, a life is
                            // spent unless this was the finished scene exit. With 3 lives, 2
                            // remain and the player respawns where it is, through
                            // ClearPlayer(false) and InitPlayer(false); with 1 life, 0 remain and
                            // InGameHandler is asked to clear. With playerLife already 0, nothing
                            // changes here.
                            InGameHandler.playerLife--;
                            if(InGameHandler.playerLife == 0)
                                InGameHandler.state = InGameHandler.NEED_CLEAR;
                            else
                            {
                                ClearPlayer(false);
                                InitPlayer(false);
                            }
                        }
                    }
                    // ready to clear
                    else
                        InGameHandler.state = InGameHandler.NEED_CLEAR;
                }
                // Returning keeps a dying ship from being moved or clamped.
                return;
            }
        }
        else if(state == ALIGN_PLAYER)
        {
            // The shield is switched to ZOMBIE as in DEAD. The frame ends until rh.SmoothAlign
            // reports the ship aligned for its position, and then REACH_CENTER follows.
            if(ShieldFXHandler.state != ShieldFXHandler.DEAD  && ShieldFXHandler.state != ShieldFXHandler.ZOMBIE)
                ShieldFXHandler.state = ShieldFXHandler.ZOMBIE;

            if(rh.SmoothAlign(playerTransform.position))
                state = REACH_CENTER;
            
            return;
        }
        else if(state == REACH_CENTER)
        {
            // The trail is forced on, with at least 0.5 of length, for the rest of the exit
            // sequence.
            if(tr.time <= 0.5f)
            {
                tr.time = 0.5f;
                tr.enabled = true;
            }

            Vector3 pos;
            pos = this.playerTransform.position;
            // Moves forward along rh's up at HYPER_SPEED, at most 25 × 0.0625 = 1.5625 units per
            // frame. Once the new position lies inside the box x in [-5, 5], y in [-3, 3], the
            // spiral starts; the move is still applied that frame.
            pos = pos + rh.GetComponent<Transform>().up * HYPER_SPEED * deltaTime;
            if(pos.x >= -5 && pos.x <= 5 && pos.y >= -3 && pos.y <= 3)
                state = START_SPIRAL;
            this.playerTransform.position = pos;
            return;
        }
        else if(state == START_SPIRAL)
        {
            rotCounter += deltaTime;
            // The turn each frame is rotCounter plus 300 degrees per second: after 2 s at 60 fps,
            // that is about 2 + 5 = 7 degrees per frame.
            this.playerTransform.Rotate(0,0,rotCounter+300*deltaTime);
            // Besides moving along rh's up, the ship climbs 5 units per second in z. From the z =
            // 40 that ClearPlayer(true) sets, reaching 57 takes 17 / 5 = 3.4 s of frame time.
            this.playerTransform.position = this.playerTransform.position +
                                            rh.GetComponent<Transform>().up *
                                            HYPER_SPEED * deltaTime +
                                            new Vector3(0,0,5*deltaTime);
            if(this.playerTransform.position.z >= 57f)
                state = EXIT_SCENE;
            return;
        }
        else if(state == EXIT_SCENE)
        {
            Vector3 pos;
            pos = this.playerTransform.position;
            // Twice hyper speed, 50 units per second.
            pos = pos + rh.GetComponent<Transform>().up * HYPER_SPEED * 2 * deltaTime;

            // Leaving is judged against three times the play limits, far beyond the area the clamp
            // below enforces; this state returns before that clamp.
            float PLAYER_X_LIMIT_PORTAL = PLAYER_X_LIMIT * 3;
            float PLAYER_Y_LIMIT_PORTAL = PLAYER_Y_LIMIT * 3;

            if(pos.x >= PLAYER_X_LIMIT_PORTAL || pos.x <= -PLAYER_X_LIMIT_PORTAL ||
               pos.y >= PLAYER_Y_LIMIT_PORTAL || pos.y <= -PLAYER_Y_LIMIT_PORTAL)
            {
                // Marks the exit as finished. In arcade mode with a completed block, the DEAD
                // branch then skips the explosion and the life loss and requests NEED_CLEAR after
                // the fade.
                state = DEAD;
                hasExitedScene = true;
            }

            this.playerTransform.position = pos;
            return;
        }

        // Ghost Timer
        if(isGhost == true)
        {
            // Ghost time advances only in frames that get this far, so pause and the scripted
            // states do not use it up.
            ghostTimer += deltaTime;
            if(ghostTimer >= ghostTimerTTL)
            {
                ghostTimer = 0;
                isGhost = false;
            }
        }
        // Recharge/Consumption FTL
        if(state == HYPER_LIGHT && subState != MEGA)
        {
            // Hyper drains energy except under mega, where it is free; at 175 per second, a
            // clamped 0.0625 s frame costs about 10.9. Energy stops at 0, which the exit checks
            // below test for exactly.
            ftl_energy -= ftl_consumption_factor * deltaTime;
            if(ftl_energy < 0) ftl_energy = 0;
            // The warning sound plays once when energy falls to 150 or less, and re-arms only
            // after energy rises above 150.
            if(ftl_energy <= 150 && needFirstFTLAlert == false)
            {
                needFirstFTLAlert = true;
                // Sounds of warn
                if(LoopHandler.gameSoundsFXOn != 0)
                    AudioManager.PlaySoundFX(AudioManager.PLAYER_LOW_FTL);
            }
            else if(ftl_energy > 150 && needFirstFTLAlert == true)
                needFirstFTLAlert = false;
        }
        else if(state != HYPER_LIGHT)
        {
            // Recharge happens in every state but HYPER_LIGHT, so HYPER_LIGHT under mega neither
            // drains nor recharges. Energy stops at FTL_MAX_ENERGY.
            ftl_energy += ftl_recharge_factor * deltaTime;
            if(ftl_energy > FTL_MAX_ENERGY) ftl_energy = FTL_MAX_ENERGY;
            if(ftl_energy > 150 && needFirstFTLAlert == true)
                needFirstFTLAlert = false;
        }
        // Tracks whether energy is too low to start hyper; no sound is tied to this flag here.
        if(ftl_energy <= FTL_MIN_ACTIVATION && needSecondFTLAlert == false)
            needSecondFTLAlert = true;
        else if(ftl_energy > FTL_MIN_ACTIVATION && needSecondFTLAlert == true)
            needSecondFTLAlert = false;
        
        
        // Logic in case of malus
        if(malusSP1State)
        {
            // Update gamepad inputs
            if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS)
            {
                // SP1 overrides all normal input for the frame, but button A is still tracked so
                // its latched state is right when the malus ends.
                buttonDown = Input.GetButtonDown("MFI-Button-A");
                buttonUp   = Input.GetButtonUp("MFI-Button-A");
            }
            else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID   ||
                    LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS ||
                    LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
                    {
                        buttonDown = Input.GetButtonDown("HID-Button-A");
                        buttonUp   = Input.GetButtonUp("HID-Button-A");
                    }
            else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
            {
            }
            
            // buttonDown and buttonUp are this frame's edges, so the latch only changes on a press
            // or a release. On N3DS they are not read here and keep their earlier values.
            if(buttonDown) GAMEPAD_BUTTON_A = true;
            if(buttonUp)   GAMEPAD_BUTTON_A = false;

            // Editor rotation towards the malus direction
            float angle2 = 0;
            if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR &&
               LoopHandler.isGamepadConnected == false)
            {
               // In the editor without a gamepad, the ship is turned to face malusSP1Dir unless
               // the reported angle is already within 1 of it.
               angle2 = GameUtility.ComputeOrientedAngleSlow2(malusSP1Dir, this.playerTransform.up);
               
               if(Mathf.Abs(angle2) > 1)
                  this.playerTransform.Rotate(0,0, - angle2);
            }
            
            // Once energy is exactly 0, the ship drops to LIVE with the post-hyper window, once
            // thanks to the latch. While any energy remains, SP1 keeps forcing HYPER_LIGHT, which
            // drains it and gives the faster drift until the tank is empty.
            if(ftl_energy == 0 && malusSP1ChangeState == false)
            {
                malusSP1ChangeState = true;
                state = LIVE;
                startTimer = true;
                hyperToLiveTimer = 0;
                postHyperInvincible = true;
            }
            else if(ftl_energy > 0)
            {
                malusSP1ChangeState = false;
                state = HYPER_LIGHT;
            }

            // The drift speed follows the state: 30 in HYPER_LIGHT or PANIC_MEGA, 20 in LIVE, and
            // 0 otherwise.
            float speed_malus = 0;

            if(state == HYPER_LIGHT || state == PANIC_MEGA)
                speed_malus = BASE_SPEED_FACTOR;
            else if(state == LIVE)
                speed_malus = LOW_SPEED_FACTOR;

            // Translate works in the player's local axes, so malusSP1Dir is taken relative to the
            // ship's current orientation.
            this.playerTransform.Translate(malusSP1Dir * speed_malus * deltaTime);
        }
        else // No visual troubles
        {
            // Editor move state
            if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR &&
               LoopHandler.isGamepadConnected == false)
            {
                // Editor without a gamepad: the mouse steers, with the left button for normal
                // movement and the right button for hyper.
                Vector3 inputPos = new Vector3();

                if(subState != MEGA)
                {
                    // Mouse Left Click
                    if(Input.GetMouseButton(0))
                    {
                        // While the left button is held, the target follows the mouse each frame.
                        // The screen point is projected 20 units in front of cameraUITop and its z
                        // forced to 40, and the ship turns to face it and heads there at 7 units
                        // per second. Holding the left button also forces LIVE.
                        state = LIVE;
                        speed = 7;
                        newTarget = true;
                        inputPos = Input.mousePosition;
                        targetPos = cameraUITop.ScreenToWorldPoint(new Vector3(inputPos.x,inputPos.y,20));
                        targetPos.z = 40;
                        Vector3 intDir = targetPos - playerTransform.position;
                        dirVector = Vector3.Normalize(intDir);
                        float angle = GameUtility.ComputeOrientedAngleSlow2(dirVector, playerTransform.up);
                        playerTransform.Rotate(0,0,-angle);
                    }
                    // Mouse Left Click Up
                    else if(Input.GetMouseButtonUp(0))
                    {
                        // Releasing the left button stops the ship, and starts the post-hyper
                        // window if it was in hyper.
                        speed = 0;
                        if(state == HYPER_LIGHT)
                        {
                            state = LIVE;
                            startTimer = true;
                            hyperToLiveTimer = 0;
                            postHyperInvincible = true;
                        }
                    }
                    // Mouse Right Click
                    if(Input.GetMouseButton(1) && ftl_energy >= FTL_MIN_ACTIVATION && state != HYPER_LIGHT)
                    {
                        // Starting with the right button from outside hyper needs at least
                        // FTL_MIN_ACTIVATION energy. SP2 turns the attempt into plain movement at
                        // 7 instead of hyper at 40.
                        if(malusSP2State == false)
                        {
                            state = HYPER_LIGHT;
                            speed = 40;
                        }
                        else if(malusSP2State == true)
                        {
                            state = LIVE;
                            speed = 7;
                        }

                        newTarget = true;
                        inputPos = Input.mousePosition;
                        targetPos = cameraUITop.ScreenToWorldPoint(new Vector3(inputPos.x,inputPos.y,20));
                        targetPos.z = 40;
                        Vector3 intDir = targetPos - playerTransform.position;
                        dirVector = Vector3.Normalize(intDir);
                        float angle = GameUtility.ComputeOrientedAngleSlow2(dirVector, playerTransform.up);
                        playerTransform.Rotate(0,0,-angle);
                    }
                    // Mouse Right Click Hold Down 
                    else if(Input.GetMouseButton(1) && ftl_energy > 0 && state == HYPER_LIGHT)
                    {
                        // Once in hyper, holding the right button only needs energy above 0, so
                        // hyper continues below FTL_MIN_ACTIVATION until the tank is empty.
                        // Outside hyper with energy between 0 and 10, none of the right-button
                        // branches matches and the button does nothing.
                        if(malusSP2State == false)
                        {
                            state = HYPER_LIGHT;
                            speed = 40;
                        }
                        else if(malusSP2State == true)
                        {
                            state = LIVE;
                            speed = 7;
                        }
                        newTarget = true;
                        inputPos = Input.mousePosition;
                        targetPos = cameraUITop.ScreenToWorldPoint(new Vector3(inputPos.x,inputPos.y,20));
                        targetPos.z = 40;
                        Vector3 intDir = targetPos - playerTransform.position;
                        dirVector = Vector3.Normalize(intDir);
                        float angle = GameUtility.ComputeOrientedAngleSlow2(dirVector, playerTransform.up);
                        playerTransform.Rotate(0,0,-angle);
                    }
                    else if(Input.GetMouseButton(1) && ftl_energy == 0)
                    {
                        // With the tank empty, the held right button stops the ship in LIVE; the
                        // post-hyper window starts only if the ship was in hyper.
                        if(state == HYPER_LIGHT)
                        {
                            startTimer = true;
                            hyperToLiveTimer = 0;
                            postHyperInvincible = true;
                        }
                        speed = 0;
                        state = LIVE;
                    }
                    // Mouse Right Click Up
                    else if(Input.GetMouseButtonUp(1))
                    {
                        // Releasing the right button stops the ship and starts the post-hyper
                        // window, whatever the state was.
                        speed = 0;
                        state = LIVE;
                        startTimer = true;
                        hyperToLiveTimer = 0;
                        postHyperInvincible = true;
                    }
                }
                else if(subState == MEGA)
                {
                    // Mouse Left Click or Right Click
                    if(Input.GetMouseButton(1) || Input.GetMouseButton(0))
                    {
                        // Under mega, either button gives hyper at 40 with no energy check, since
                        // mega hyper does not drain; SP2 still forces LIVE at 7.
                        if(malusSP2State == false)
                        {
                            state = HYPER_LIGHT;
                            speed = 40;
                        }
                        else if(malusSP2State == true)
                        {
                            state = LIVE;
                            speed = 7;
                        }
                        newTarget = true;
                        inputPos = Input.mousePosition;
                        targetPos = cameraUITop.ScreenToWorldPoint(new Vector3(inputPos.x,inputPos.y,20));
                        targetPos.z = 40;
                        Vector3 intDir = targetPos - playerTransform.position;
                        dirVector = Vector3.Normalize(intDir);
                        float angle = GameUtility.ComputeOrientedAngleSlow2(dirVector, playerTransform.up);
                        playerTransform.Rotate(0,0,-angle);
                    }
                    // Mouse Left Click or Right Click Up
                    else if(Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(0))
                    {
                        // Releasing either button ends the flight with the post-hyper window; mega
                        // itself goes on until megaTimer runs out.
                        speed = 0;
                        state = LIVE;
                        startTimer = true;
                        hyperToLiveTimer = 0;
                        postHyperInvincible = true;
                    }
                }
                if(newTarget)
                {
                    // Steps speed × time along the fixed dirVector and snaps onto the target once
                    // within 0.5. At 7 units per second and 60 fps each step is about 0.12, so the
                    // snap covers the last few frames' worth of distance.
                    playerTransform.position = playerTransform.position + (dirVector * deltaTime * speed);
                    
                    Vector3 lenVec = targetPos - playerTransform.position;
                    if(lenVec.magnitude <= 0.5f)
                    {
                        playerTransform.position = targetPos;
                        newTarget = false;
                        speed = 0;
                    }
                }
            }
            // Real-Device state
            else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS     ||
                    LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID ||
                    LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS)
            {
               // Touch move if no gamepad is conencted
               if(LoopHandler.isGamepadConnected == false)
               {
                  // Devices without a gamepad use tilt in PANIC_MODE when the sensors exist;
                  // otherwise they use the virtual joystick and the on-screen button A.
                  float sqrMag = 0;
                  float dirMag = 0;
                  
                  // Control with accelerometer/gyroscope
                  if(InGameHandler.gameMode == InGameHandler.PANIC_MODE && 
                     (SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer))
                  {
						// Calibrated acceleration is scaled by 1.25 on tablets, so the same tilt
						// gives a longer input vector there.
						if(LoopHandler.isTablet == true)
							dir = FixAcceleration(Input.acceleration) * TABLET_SENSIBILITY_INCLINED;
						else
							dir = FixAcceleration(Input.acceleration);
                        // Dropping z leaves only the x and y tilt for the dead-zone and cap
                        // checks.
                        dir.z = 0;
                        sqrMag = dir.sqrMagnitude;

                        // Normal movement
                        if(state == LIVE && sqrMag >= START_BASE_MAGNITUDE)
                        {
                           // Set the end magnitude in case it is higher
                           if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                           {
                              // In LIVE, tilt moves the ship once its squared length reaches
                              // START_BASE_MAGNITUDE. Longer tilts are cut to length 0.5; for
                              // example, (0.6, 0.8) becomes (0.3, 0.4).
                              dir = dir.normalized;
                              dir.x = dir.x * END_BASE_MAGNITUDE;
                              dir.y = dir.y * END_BASE_MAGNITUDE;
                           }

                           // The tilt is scaled by PANIC_SPEED_FACTOR × time, with x negated,
                           // before the local-space Translate: at 60 fps, (0.3, 0.4) gives about
                           // (-0.25, 0.33).
                           dirMag = PANIC_SPEED_FACTOR * deltaTime;
                           dir.x = dir.x * -dirMag;
                           dir.y = dir.y *  dirMag;
                           playerTransform.Translate(dir);
                        }
                        // Hyper speed in Mega mode
                        else if(state == PANIC_MEGA)
                        {
                           // In case we reached Mega speed and has pass the magnitude the condition is true
                           if(malusSP2State)
                           {
                              // Under SP2, PANIC_MEGA drops to LIVE with the post-hyper window,
                              // and the ship moves by tilt this frame.
                              state = LIVE;
                              startTimer = true;
                              hyperToLiveTimer = 0;
                              postHyperInvincible = true;

                              // Set the end magnitude in case it is higher
                              if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                              {
                                 dir = dir.normalized;
                                 dir.x = dir.x * END_BASE_MAGNITUDE;
                                 dir.y = dir.y * END_BASE_MAGNITUDE;
                              }

                              dirMag = PANIC_SPEED_FACTOR * deltaTime;
                              dir.x = dir.x * dirMag;
                              dir.y = dir.y * dirMag;
                              playerTransform.Translate(dir);
                           }
                           // Normal Mega Speed
                           else
                           {
                              // Normal PANIC_MEGA flight follows rh's up at HYPER_SPEED regardless
                              // of tilt. Translate uses local axes, and under the (0, 180, 0)
                              // orientation that ClearPlayer sets, local x points opposite world
                              // x; negating x makes the world motion match rh's up.
                              dirMag = HYPER_SPEED * deltaTime;
                              dir.x = rh.GetComponent<Transform>().up.x * -dirMag;
                              dir.y = rh.GetComponent<Transform>().up.y *  dirMag;
                              playerTransform.Translate(dir);
                           }
                        }
                  }
                  // Control with the virtual joystick and the touch button A
                  else if(Input.touchSupported)
                  {
                     // Joystick x is negated for the same local-axis reason.
                     dir = leftJoystick.position;
                     dir.x = -dir.x;

                     // Button A counts as held if any touch, cast from cameraUITop onto
                     // LoopHandler.plane, lands inside buttonACollider. The loop stops at the
                     // first hit, and with no touches the button counts as released.
                     GAMEPAD_BUTTON_A = false;
                     foreach(Touch touch in Input.touches)
                     {
                        Ray ray = cameraUITop.ScreenPointToRay(touch.position);
                        float distance = 0;
                        LoopHandler.plane.Raycast(ray, out distance);
                        Vector3 point = ray.GetPoint(distance);
                        if(buttonACollider.OverlapPoint(point))
                        {
                           GAMEPAD_BUTTON_A = true;
                           break;
                        }
                        GAMEPAD_BUTTON_A = false;
                     }

                     sqrMag = dir.sqrMagnitude;

                     // Hyper activated only with button A
                     if(state == LIVE && (ftl_energy >= FTL_MIN_ACTIVATION || subState == MEGA) &&
                        malusSP2State == false && hyperActivated == true)
                     {
                        // Hyper starts from LIVE when A was held at the end of the last frame
                        // (hyperActivated), energy is at least FTL_MIN_ACTIVATION or mega is
                        // active, and SP2 is off. The ship does not move on the frame it switches.
                        state = HYPER_LIGHT;
                     }
                     // Normal movement
                     else if(state == LIVE && sqrMag >= START_BASE_MAGNITUDE)
                     {
                        // Set the end magnitude in case it is higher
                        if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                        {
                           // Normal movement is capped at length 0.5, as with tilt, and scaled by
                           // BASE_SPEED_FACTOR × time: a full stick at 60 fps moves 0.5 × 0.5 =
                           // 0.25 units.
                           dir = dir.normalized;
                           dir.x = dir.x * END_BASE_MAGNITUDE;
                           dir.y = dir.y * END_BASE_MAGNITUDE;
                        }

                        dirMag = BASE_SPEED_FACTOR * deltaTime;
                        dir.x = dir.x * dirMag;
                        dir.y = dir.y * dirMag;
                        playerTransform.Translate(dir);
                     }
                     // Releasing button A exits the hyperlight state
                     else if(state == HYPER_LIGHT && hyperActivated == true)
                     {
                        // An empty tank outside mega, or SP2, ends hyper: the ship goes to LIVE
                        // with the post-hyper window and takes one normal movement step. Otherwise
                        // it flies along rh's up at HYPER_SPEED, and the joystick does not steer.
                        if((subState != MEGA && ftl_energy == 0) || malusSP2State == true)
                        {
                           state = LIVE;
                           startTimer = true;
                           hyperToLiveTimer = 0;
                           postHyperInvincible = true;

                           // Set the end magnitude in case it is higher
                           if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                           {
                              dir = dir.normalized;
                              dir.x = dir.x * END_BASE_MAGNITUDE;
                              dir.y = dir.y * END_BASE_MAGNITUDE;
                           }

                           dirMag = BASE_SPEED_FACTOR * deltaTime;
                           dir.x = dir.x * dirMag;
                           dir.y = dir.y * dirMag;
                           playerTransform.Translate(dir);
                        }
                        else
                        {
                           dirMag = HYPER_SPEED * deltaTime;
                           dir.x = rh.GetComponent<Transform>().up.x * -dirMag;
                           dir.y = rh.GetComponent<Transform>().up.y *  dirMag;
                           playerTransform.Translate(dir);
                        }
                     }
                     // HyperLight movement without acceleration
                     else if(state == HYPER_LIGHT && hyperActivated == false)
                     {
                        // Releasing A drops hyper to LIVE with a normal movement step; unlike the
                        // exits above, this branch does not start the post-hyper window.
                        state = LIVE;
                        // Set the end magnitude in case it is higher
                        if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                        {
                           dir = dir.normalized;
                           dir.x = dir.x * END_BASE_MAGNITUDE;
                           dir.y = dir.y * END_BASE_MAGNITUDE;
                        }

                        dirMag = BASE_SPEED_FACTOR * deltaTime;
                        dir.x = dir.x * dirMag;
                        dir.y = dir.y * dirMag;
                        playerTransform.Translate(dir);
                     }

                     // hyperActivated is set from this frame's button A for the next frame's
                     // checks; in PANIC_MODE this path leaves it as it is.
                     if(InGameHandler.gameMode != InGameHandler.PANIC_MODE)
                     {
                        if(GAMEPAD_BUTTON_A)
                           hyperActivated = true;
                        else
                           hyperActivated = false;
                     }
                  }
               }
            }

            // Gamepad controls
            if(LoopHandler.isGamepadConnected)
            {
               // Control with accelerometer/gyroscope
               if(InGameHandler.gameMode == InGameHandler.PANIC_MODE &&
                    (SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer))
               {
                  // With a gamepad in PANIC_MODE on a device with sensors, the ship is still
                  // steered by tilt, and the gamepad is not read for movement.
                  float sqrMag = 0;
                  float dirMag = 0;

                  // N3DS reads the gyroscope's user acceleration and uses its z as the vertical
                  // input; other platforms use calibrated acceleration, as in the touch path.
                  if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
                  {
                     dir = Input.gyro.userAcceleration;
                     dir.x = -dir.x;
                     dir.y = dir.z;
                  }
                  else
						{
							if(LoopHandler.isTablet == true)
								dir = FixAcceleration(Input.acceleration) * TABLET_SENSIBILITY_INCLINED;
							else
								dir = FixAcceleration(Input.acceleration);
						}

                  // From here on the logic mirrors the device tilt path; the platform tests on the
                  // speed factor give the same value either way.
                  dir.z = 0;
                  sqrMag = dir.sqrMagnitude;

                  // Normal movement
                  if(state == LIVE && sqrMag >= START_BASE_MAGNITUDE)
                  {
                     // Set the end magnitude in case it is higher
                     if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                     {
                        dir = dir.normalized;
                        dir.x = dir.x * END_BASE_MAGNITUDE;
                        dir.y = dir.y * END_BASE_MAGNITUDE;
                     }

                     if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
                        dirMag = PANIC_SPEED_FACTOR * deltaTime;
                     else
                        dirMag = PANIC_SPEED_FACTOR * deltaTime;
                     dir.x = dir.x * - dirMag;
                     dir.y = dir.y *   dirMag;
                     playerTransform.Translate(dir);
                  }
                  // Hyper Speed In Mega Speed
                  else if(state == PANIC_MEGA)
                  {
                     // In case we reached Mega speed and has pass the magnitude the condition is true
                     if(malusSP2State)
                     {
                        // As in the device tilt path, SP2 drops PANIC_MEGA to LIVE with the
                        // post-hyper window, and otherwise the ship flies along rh's up.
                        state = LIVE;
                        startTimer = true;
                        hyperToLiveTimer = 0;
                        postHyperInvincible = true;

                        // Set the end magnitude in case it is higher
                        if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                        {
                           dir = dir.normalized;
                           dir.x = dir.x * END_BASE_MAGNITUDE;
                           dir.y = dir.y * END_BASE_MAGNITUDE;
                        }

                        if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
                           dirMag = PANIC_SPEED_FACTOR * deltaTime;
                        else
                           dirMag = PANIC_SPEED_FACTOR * deltaTime;
                        dir.x = dir.x * dirMag;
                        dir.y = dir.y * dirMag;
                        playerTransform.Translate(dir);
                     }
                     // Normal Mega Speed
                     else
                     {
                        if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
                           dirMag = HYPER_SPEED * deltaTime;
                        else
                           dirMag = HYPER_SPEED * deltaTime;
                        dir.x = rh.GetComponent<Transform>().up.x * -dirMag;
                        dir.y = rh.GetComponent<Transform>().up.y *  dirMag;
                        playerTransform.Translate(dir);
                     }
                  }
               }
               // Gamepad axes and button A
               else
               {
                  // Gamepad axes and button A are read per platform. On N3DS nothing is read here,
                  // so the axes stay 0 and dir becomes zero.
                  float sqrMag = 0;
                  float dirMag = 0;

                  float axisCrossRight = 0;
                  float axisCrossLeft  = 0;
                  float axisStickRight = 0;
                  float axisStickLeft  = 0;

                  if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS)
                  {
                     axisCrossRight = Input.GetAxis("MFI-Horizontal");
                     axisCrossLeft  = Input.GetAxis("MFI-DPad-Horizontal");
                     axisStickRight = Input.GetAxis("MFI-Vertical");
                     axisStickLeft  = Input.GetAxis("MFI-DPad-Vertical");
                     buttonDown = Input.GetButtonDown("MFI-Button-A");
                     buttonUp   = Input.GetButtonUp("MFI-Button-A");
                  }
                  else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID   ||
                          LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS ||
                          LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
                          {
                              axisCrossRight = Input.GetAxis("HID-Horizontal");
                              axisCrossLeft  = Input.GetAxis("HID-DPad-Horizontal");
                              axisStickRight = Input.GetAxis("HID-Vertical");
                              axisStickLeft  = Input.GetAxis("HID-DPad-Vertical");
                              buttonDown = Input.GetButtonDown("HID-Button-A");
                              buttonUp   = Input.GetButtonUp("HID-Button-A");
                          }
                        else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
                        {}
                        

                  // Update Button A
                  if(buttonDown) GAMEPAD_BUTTON_A = true;
                  if(buttonUp)   GAMEPAD_BUTTON_A = false;

                  // The Horizontal and Vertical pair takes priority over the DPad pair, and both
                  // are negated for the local-axis flip. With no axis input dir becomes zero; a
                  // Horizontal value of 1 gives dir.x = -1, which is later cut to -0.5.
                  if(axisCrossRight != 0 || axisStickRight != 0)
                  {
                     dir.x = -axisCrossRight;
                     dir.y = -axisStickRight;
                  }
                  else if(axisCrossLeft != 0 || axisStickLeft != 0)
                  {
                     dir.x = -axisCrossLeft;
                     dir.y = -axisStickLeft;
                  }
                  else
                     dir = Vector3.zero;

                  // From here on the logic matches the touch path, with the latched gamepad A in
                  // place of the on-screen button.
                  sqrMag = dir.sqrMagnitude;

                  // Hyper activated only with button A
                  if(state == LIVE && (ftl_energy >= FTL_MIN_ACTIVATION || subState == MEGA) &&
                     malusSP2State == false && hyperActivated == true)
                  {
                     state = HYPER_LIGHT;
                  }
                  // Normal movement in live state or movement if it has a malus inversion in hyper light state
                  else if(state == LIVE && sqrMag >= START_BASE_MAGNITUDE)
                  {
                     // Set the end magnitude in case it is higher
                     if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                     {
                        dir = dir.normalized;
                        dir.x = dir.x * END_BASE_MAGNITUDE;
                        dir.y = dir.y * END_BASE_MAGNITUDE;
                     }

                     dirMag = BASE_SPEED_FACTOR * deltaTime;
                     dir.x = dir.x * dirMag;
                     dir.y = dir.y * dirMag;
                     playerTransform.Translate(dir);
                  }
                  // Logic for Gamepad, if you let click button A will exit hyperlight state
                  else if(state == HYPER_LIGHT && hyperActivated == true)
                  {
                     if((subState != MEGA && ftl_energy == 0) || malusSP2State == true)
                     {
                        // Same exit as the touch path; the gamepad path also has the PANIC_MEGA
                        // case below.
                        state = LIVE;
                        // Variables to smooth acceleration
                        startTimer = true;
                        hyperToLiveTimer = 0;
                        postHyperInvincible = true;

                        // Set the end magnitude in case it is higher
                        if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                        {
                           dir = dir.normalized;
                           dir.x = dir.x * END_BASE_MAGNITUDE;
                           dir.y = dir.y * END_BASE_MAGNITUDE;
                        }

                        dirMag = BASE_SPEED_FACTOR * deltaTime;
                        dir.x = dir.x * dirMag;
                        dir.y = dir.y * dirMag;
                        playerTransform.Translate(dir);
                     }
                     else
                     {
                        dirMag = HYPER_SPEED * deltaTime;
                        dir.x = rh.GetComponent<Transform>().up.x * -dirMag;
                        dir.y = rh.GetComponent<Transform>().up.y *  dirMag;
                        playerTransform.Translate(dir);
                     }
                  }
                  // HyperLight movement without acceleration
                  else if(state == HYPER_LIGHT && hyperActivated == false)
                  {
                     state = LIVE;
                     // Set the end magnitude in case it is higher
                     if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                     {
                        dir = dir.normalized;
                        dir.x = dir.x * END_BASE_MAGNITUDE;
                        dir.y = dir.y * END_BASE_MAGNITUDE;
                     }

                     dirMag = BASE_SPEED_FACTOR * deltaTime;
                     dir.x = dir.x * dirMag;
                     dir.y = dir.y * dirMag;
                     playerTransform.Translate(dir);
                  }
                  // If we was in Mega mode and has pass the magnitude the condition is true
                  else if(state == PANIC_MEGA)
                  {
                     // For PANIC_MEGA reached without tilt control, SP2 drops it to LIVE with the
                     // post-hyper window and a normal step; otherwise the ship keeps flying along
                     // rh's up.
                     if(malusSP2State == true)
                     {
                        state = LIVE;
                        startTimer = true;
                        hyperToLiveTimer = 0;
                        postHyperInvincible = true;

                        // Set the end magnitude in case it is higher
                        if(sqrMag > END_BASE_MAGNITUDE_SQUARED)
                        {
                           dir = dir.normalized;
                           dir.x = dir.x * END_BASE_MAGNITUDE;
                           dir.y = dir.y * END_BASE_MAGNITUDE;
                        }

                        dirMag = BASE_SPEED_FACTOR * deltaTime;
                        dir.x = dir.x * dirMag;
                        dir.y = dir.y * dirMag;
                        playerTransform.Translate(dir);
                     }
                     else
                     {
                        dirMag = HYPER_SPEED * deltaTime;
                        dir.x = rh.GetComponent<Transform>().up.x * -dirMag;
                        dir.y = rh.GetComponent<Transform>().up.y *  dirMag;
                        playerTransform.Translate(dir);
                     }
                  }
               }
               

               // Same end-of-frame update of hyperActivated as in the touch path.
               if(InGameHandler.gameMode != InGameHandler.PANIC_MODE)
               {
                  if(GAMEPAD_BUTTON_A)
                     hyperActivated = true;
                  else
                     hyperActivated = false;
               }
            }
        }


        // Restore trail renderer
        if(state == LIVE &&  tr.enabled == true && tr.time >= 0)
        {
            // In LIVE the trail shrinks by 0.5 of length per second, so from 0.5 it disappears
            // after one second and is then disabled.
            tr.time = tr.time - 0.5f * deltaTime;
            if(tr.time <= 0)
            {
                tr.time = 0;
                tr.enabled = false;
            }
        }
        // Trail renderer increment
        else if((state == HYPER_LIGHT || state == PANIC_MEGA) && tr.time <= 0.5f)
        {
            // Hyper and PANIC_MEGA restore the trail to at least 0.5 and turn it on.
            tr.time = 0.5f;
            tr.enabled = true;
        }
      
      // Check to limit movement
      bool changedPosition = false;
        
        // Each axis is clamped separately to plus or minus its limit. Reaching a limit exactly
        // also counts as touching it for the SP1 check below.
        if(playerTransform.position.x >= PLAYER_X_LIMIT)
        {
           float diffPosX = PLAYER_X_LIMIT;
         Vector3 pos = playerTransform.position;
            pos.x = diffPosX;
            playerTransform.position = pos;
            changedPosition = true;
        }
        else if(playerTransform.position.x <= -PLAYER_X_LIMIT)
        {
         float diffPosX = -PLAYER_X_LIMIT;
         Vector3 pos = playerTransform.position;
            pos.x = diffPosX;
            playerTransform.position = pos;
            changedPosition = true;
        }
        if(playerTransform.position.y >= PLAYER_Y_LIMIT)
        {
         float diffPosY = PLAYER_Y_LIMIT;
         Vector3 pos = playerTransform.position;
            pos.y = diffPosY;
            playerTransform.position = pos;
            changedPosition = true;
        }
        else if(playerTransform.position.y <= -PLAYER_Y_LIMIT)
        {
         float diffPosY = -PLAYER_Y_LIMIT;
         Vector3 pos = playerTransform.position;
            pos.y = diffPosY;
            playerTransform.position = pos;
            changedPosition = true;
        }

        // Cancel malus SP1 if we touch limit with a minimum time
        if(changedPosition && malusSP1State && malusSP1Timer >= SP1_MALUS_MIN_TIME)
        {
            // SP1 ends early when the ship reaches a limit after at least 0.3 s of the malus.
            // malusSP1Timer advances later in this frame, so the test uses the time gathered
            // before it. In the editor, the mouse target is also dropped and the ship returns to
            // LIVE with the post-hyper window.
            malusSP1State = false;
            malusSP1Timer = 0;
            if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
            {
                newTarget = false;
                speed = 0;
                state = LIVE;
                startTimer = true;
                hyperToLiveTimer = 0;
                postHyperInvincible = true;
            }
        }

        // HyperToLive and post Hyper invincible counter
        if(startTimer && state == LIVE)
        {
            // The window grows only while LIVE and ends on the first frame after it exceeds
            // HYPER_TO_LIVE_MAX_TIME: at 60 fps, that is roughly 19 frames of counting, cleared on
            // the 20th.
            if(hyperToLiveTimer <= HYPER_TO_LIVE_MAX_TIME)
                hyperToLiveTimer += deltaTime;
            else
            {
                hyperToLiveTimer = 0;
                startTimer = false;
                postHyperInvincible = false;
            }
        }
        // Mega timer to reset mega powerup
        if(subState == MEGA || state == PANIC_MEGA)
        {
            // Mega ends after MEGA_MAX_TIME: subState returns to LIVE, PANIC_MEGA becomes LIVE,
            // and the post-hyper window starts. A ship in HYPER_LIGHT under mega stays in
            // HYPER_LIGHT and now drains energy.
            megaTimer += deltaTime;
            if(megaTimer >= MEGA_MAX_TIME)
            {
                speed = 0;
                subState = LIVE;
                if(state == PANIC_MEGA)
                    state = LIVE;
                
                // Set the post hyper reset and its timer
                startTimer = true;
                hyperToLiveTimer = 0;
                // Reset megaTimer
                megaTimer = 0;
                postHyperInvincible = true;

                if(LoopHandler.gameSoundsFXOn != 0)
                    AudioManager.PlaySoundFX(AudioManager.BNS_MEGA_ENDS);
            }
        }
        // Player malus SP1 timer
        if(malusSP1State)
        {
            // SP1 also ends after SP1_MALUS_MAX_TIME; in the editor this also ends mega and any
            // mouse target.
            malusSP1Timer += deltaTime;
            if(malusSP1Timer >= SP1_MALUS_MAX_TIME)
            {
                malusSP1State = false;
                malusSP1ChangeState = false;
                malusSP1Timer = 0;
                if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
                {
                    newTarget = false;
                    speed = 0;
                    subState = LIVE;
                    state = LIVE;
                    startTimer = true;
                    hyperToLiveTimer = 0;
                    megaTimer = 0;
                    postHyperInvincible = true;
                }
            }
        }

        // Player malus SP2 timer (Mega speed)
        if(malusSP2State)
        {
            // SP2 and SP3 simply expire after their maximum times and reset their timers.
            malusSP2Timer += deltaTime;
            if(malusSP2Timer >= SP2_MALUS_MAX_TIME)
            {
                malusSP2State = false;
                malusSP2Timer = 0;
            }
        }
        // Player malus SP3 timer (Drag)
        if(malusSP3State)
        {
            malusSP3Timer += deltaTime;
            if(malusSP3Timer >= SP3_MALUS_MAX_TIME)
            {
                malusSP3State = false;
                malusSP3Timer = 0;
            }
        }
    }

    /// <summary>
    /// Disables and clears the rotation, shield and machine-gun components, leaving sb and sr
    /// running. full moves the ship to (0, 0, 40), and the orientation is reset to (0, 180, 0) in
    /// every case, which the negated x in the movement code depends on.
    /// </summary>
    public virtual void ClearPlayer(bool full)
    {
        rh.enabled = false;
        sh.enabled = false;
        mgm.enabled = false;

        rh.ClearRotation();
        sh.ClearShieldFXHandler();
        mgm.ClearMachineGunFXManager();

        if(full)
            playerTransform.position = new Vector3(0,0,40);
        playerTransform.localEulerAngles = new Vector3(0,180,0);
    }
    
    public static void CalibrateAccelerometer()
    {
        // Calibration treats a device held with gravity along (0, -0.5, -1) as level. The rotation
        // from (0, 0, -1) to that tilt is inverted, so a reading in that direction maps onto the z
        // axis with no x or y, and falls inside the dead zone.
        Vector3 tiltOffset = new Vector3(0.0f,-0.5f,-1.0f);
        Quaternion upQuaternion = Quaternion.FromToRotation(new Vector3(0,0,-1), tiltOffset);
        calibrationQuaternion = Quaternion.Inverse(upQuaternion);
    }

    public static Vector3 FixAcceleration (Vector3 acc)
    {
        // Applies the calibration to a raw reading; the tilt paths then drop z and use only x and
        // y.
        Vector3 fixedAcceleration = calibrationQuaternion * acc;
        return fixedAcceleration; 
    } // end FixAcceleration
}
