/*
 * Routes music, sound effects and voice lines through three AudioSources kept in static fields, so
 * any code can call the static Play methods without holding a reference to the component. Awake
 * copies the inspector-assigned sources and menu/UI clips into those statics, and it must run
 * before any static method touches them. LoadInGameAssets fills the gameplay clips for the current
 * InGameHandler.gameMode, and UnloadInGameAssets clears them under that same mode. Update runs a
 * two-phase music fade that PlayMusic requests. It also advances per-effect cooldown timers, which
 * PlaySoundFX and PlayVoice check and reset so that one clip cannot stack on itself within a short
 * window.
 */
using UnityEngine;


/// <summary>
/// Main AudioManager class, to be included in the main GameWorld
/// </summary>
[System.Serializable]
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Music IDs are passed to PlayMusic and stored in currentMusic. They share the values 0 to 2
	/// with the effect and voice IDs, so a number means something only together with the method it
	/// is passed to. These are mutable statics, not constants.
	/// </summary>
	[System.NonSerialized]
    public static int INGAME_MUSIC = 1;//0x01
	[System.NonSerialized]
    public static int BOSS_MUSIC = 2;//0x02
	[System.NonSerialized]
    public static int MENU_MUSIC = 0;//0x00
	/// <summary>
	/// Effect IDs for PlaySoundFX and Play3DSoundFX. PLAYER_APPEARING equals MENU_MUSIC and
	/// VOICE_READY, so passing one to the wrong method picks an unrelated clip without any error.
	/// </summary>
	[System.NonSerialized]
    public static int PLAYER_APPEARING = 0;//0x00
	[System.NonSerialized]
    public static int PLAYER_HYPERLIGHT = 1;//0x01
	[System.NonSerialized]
    public static int PLAYER_EXPLODE = 2;//0x02
	[System.NonSerialized]
    public static int PLAYER_LOW_FTL = 3;//0x03
	[System.NonSerialized]
    public static int ENEMY_EXPLODE = 4;//0x04
	[System.NonSerialized]
    public static int ENEMY_LASER_EXPLODE = 5;//0x05
	[System.NonSerialized]
    public static int ENEMY_SP_NEG_EFFECT = 6;//0x06
	[System.NonSerialized]
    public static int ENEMY_TMP_TIMER_EXPLODE = 7;//0x07
	[System.NonSerialized]
    public static int ENEMY_TMP_PERFECT = 8;//0x08
	[System.NonSerialized]
    public static int BNS_FTL = 9;//0x09
	[System.NonSerialized]
    public static int BNS_MEGA = 10;//0x0a
	/// <summary>
	/// BNS_MEGA_ENDS is 34, after the UI IDs, so the effect values run from 0 to 34 without a gap.
	/// They are not in declaration order.
	/// </summary>
	[System.NonSerialized]
    public static int BNS_MEGA_ENDS = 34;//0x22
	[System.NonSerialized]
    public static int BNS_SCORE = 11;//0x0b
	[System.NonSerialized]
    public static int BNS_SHIELD = 12;//0x0c
	[System.NonSerialized]
    public static int WPN_BOMB = 13;//0x0d
	[System.NonSerialized]
    public static int WPN_LASER = 14;//0x0e
	[System.NonSerialized]
    public static int WPN_GLOBE = 15;//0x0f
	[System.NonSerialized]
    public static int WPN_CRYSTAL = 16;//0x10
	[System.NonSerialized]
    public static int WPN_MGUN = 17;//0x11
	[System.NonSerialized]
    public static int WPN_MISSLE = 18;//0x12
	[System.NonSerialized]
    public static int WPN_VIRUS = 19;//0x13
	[System.NonSerialized]
    public static int BRR_ACTIVATION = 20;//0x14
	[System.NonSerialized]
    public static int BRR_LASER_BARRIER = 21;//0x15
	[System.NonSerialized]
    public static int BOSS_CORE_HIT = 22;//0x16
	[System.NonSerialized]
    public static int BOSS_EXPLODE = 23;//0x17
	[System.NonSerialized]
    public static int BOSS_MID_EXPLODE = 24;//0x18
	[System.NonSerialized]
    public static int BOSS_SHOOT = 25;//0x19
	[System.NonSerialized]
    public static int BOSS_LASER_DAMAGE = 26;//0x1a
	[System.NonSerialized]
    public static int BOSS_ROAR = 27;//0x1b
	[System.NonSerialized]
    public static int UI_TITLE = 28;//0x1c
	[System.NonSerialized]
    public static int UI_BUTTON = 29;//0x1d
	[System.NonSerialized]
    public static int UI_START = 30;//0x1e
	[System.NonSerialized]
    public static int UI_PAUSE = 31;//0x1f
	[System.NonSerialized]
    public static int UI_STAGE_UNLOCK = 32; //0x20
	[System.NonSerialized]
    public static int UI_GAME_COMPLETE = 33; //0x21
	/// <summary>
	/// Voice IDs are read only by PlayVoice and repeat the values 0 to 3 used above.
	/// </summary>
	[System.NonSerialized]
    public static int VOICE_READY = 0;//0x00
	[System.NonSerialized]
    public static int VOICE_LEVELUP = 1;//0x01
	[System.NonSerialized]
    public static int VOICE_GAMEOVER = 2;//0x02
	[System.NonSerialized]
    public static int VOICE_CONGRATS = 3;//0x03
	/// <summary>
	/// Sentinel for both fadeState (no fade running) and currentMusic (no track chosen).
	/// ResumeMusic with currentMusic at NONE matches no branch in PlayMusic and does nothing.
	/// </summary>
	[System.NonSerialized]
    public static int NONE = -1;
	/// <summary>
	/// The two fade phases that Update steps through: a fade out always leads into a fade in, and
	/// the fade in ends back at NONE.
	/// </summary>
	[System.NonSerialized]
    public static int MUSIC_FADE_IN = 0;//0x00
	[System.NonSerialized]
    public static int MUSIC_FADE_OUT = 1;//0x01
	/// <summary>
	/// Set by PlayMusic, advanced by Update. While it is NONE and the game is paused, Update
	/// returns early.
	/// </summary>
	[System.NonSerialized]
    public static int fadeState;
	/// <summary>
	/// Chosen track, read by Update when the fade out reaches zero to decide which clip to assign.
	/// </summary>
	[System.NonSerialized]
    public static int currentMusic;
	/// <summary>
	/// Filled from the inspector fields in Awake. Every static play method dereferences these, so
	/// calling one before Awake throws.
	/// </summary>
	[System.NonSerialized]
    public static AudioSource aSourceMusic;
	[System.NonSerialized]
    public static AudioSource aSourceSounds;
	[System.NonSerialized]
    public static AudioSource aSourceVoices;
	/// <summary>
	/// Music clips. The menu clip comes from the inspector; the in-game tracks are loaded per game
	/// mode by LoadInGameAssets, so the tracks of the other modes stay null.
	/// </summary>
	[System.NonSerialized]
    public static AudioClip menuMusicClip;
	[System.NonSerialized]
    public static AudioClip arcadeMusicClip;
	[System.NonSerialized]
    public static AudioClip infinityMusicClip;
	[System.NonSerialized]
    public static AudioClip panicMusicClip;
	[System.NonSerialized]
    public static AudioClip bossMusicClip;

	/// <summary>
	/// Gameplay effect clips, null until LoadInGameAssets runs and again after UnloadInGameAssets.
	/// PlayOneShot is then handed null.
	/// </summary>
	[System.NonSerialized]
    public static AudioClip plrAppearingClip;
	[System.NonSerialized]
    public static AudioClip plrHyperlightClip;
	[System.NonSerialized]
    public static AudioClip plrExplodeClip;
	[System.NonSerialized]
    public static AudioClip plrLowFtlClip;
	[System.NonSerialized]
    public static AudioClip enemyExplodeClip;
	[System.NonSerialized]
    public static AudioClip enemyLaserExplodeClip;
	[System.NonSerialized]
    public static AudioClip enemySPNegEffectClip;
	[System.NonSerialized]
    public static AudioClip enemyTMPTimerExplodeClip;
	[System.NonSerialized]
    public static AudioClip enemyTMPPerfectClip;
	
	[System.NonSerialized]
    public static AudioClip bonusFtlClip;
	[System.NonSerialized]
    public static AudioClip bonusMegaClip;
	[System.NonSerialized]
    public static AudioClip bonusMegaEndsClip;
	[System.NonSerialized]
    public static AudioClip bonusScoreClip;
	[System.NonSerialized]
    public static AudioClip bonusShieldClip;
	[System.NonSerialized]
    public static AudioClip wpnBombClip;
	[System.NonSerialized]
    public static AudioClip wpnLaserClip;
	[System.NonSerialized]
    public static AudioClip wpnGlobeClip;
	[System.NonSerialized]
    public static AudioClip wpnCrystalClip;
	[System.NonSerialized]
    public static AudioClip wpnMGunClip;
	[System.NonSerialized]
    public static AudioClip wpnMissleClip;
	[System.NonSerialized]
    public static AudioClip wpnVirusClip;
	[System.NonSerialized]
    public static AudioClip brrActivationClip;
	[System.NonSerialized]
    public static AudioClip brrLaserBarrierClip;

	[System.NonSerialized]
    public static AudioClip bossCoreHitClip;
	[System.NonSerialized]
    public static AudioClip bossExplodeClip;
	[System.NonSerialized]
    public static AudioClip bossMidExplodeClip;
	[System.NonSerialized]
    public static AudioClip bossShootClip;
	[System.NonSerialized]
    public static AudioClip bossLaserDamageClip;
	[System.NonSerialized]
    public static AudioClip bossRoarClip;
	[System.NonSerialized]
    public static AudioClip uiTitleClip;
	[System.NonSerialized]
    public static AudioClip uiButtonClip;
	[System.NonSerialized]
    public static AudioClip uiStartClip;
	[System.NonSerialized]
    public static AudioClip uiPauseClip;
	[System.NonSerialized]
    public static AudioClip uiStageUnlockClip;
	[System.NonSerialized]
    public static AudioClip uiGameCompleteClip;

	/// <summary>
	/// Voice clips. UnloadInGameAssets sets them to null, and LoadInGameAssets does not assign
	/// them.
	/// </summary>
	[System.NonSerialized]
    public static AudioClip voiceReadyClip;
	[System.NonSerialized]
    public static AudioClip voiceLevelUpClip;
	[System.NonSerialized]
    public static AudioClip voiceGameOverClip;
	[System.NonSerialized]
    public static AudioClip voiceCongratsClip;

	/// <summary>
	/// Cooldown timers, one per throttled sound, measured in seconds since the clip last played.
	/// Update stops adding once a timer passes its interval, so the values stay small instead of
	/// growing without limit.
	/// </summary>
	[System.NonSerialized]
    private static float timerPlrAppearing;
	[System.NonSerialized]
    private static float timerPlrHyperlight;
	[System.NonSerialized]
    private static float timerPlrExplode;
	[System.NonSerialized]
    private static float timerPlrLowFtl;
	[System.NonSerialized]
    private static float timerEnemyExplode;
	[System.NonSerialized]
    private static float timerEnemyLaserExplode;
	[System.NonSerialized]
    private static float timerEnemySPNegEffect;
	[System.NonSerialized]
    private static float timerEnemyTMPTimerExplode;
	[System.NonSerialized]
    private static float timerEnemyTMPPerfect;
	[System.NonSerialized]
    private static float timerBonusFtl;
	[System.NonSerialized]
    private static float timerBonusMega;
	[System.NonSerialized]
    private static float timerBonusMegaEnds;
	[System.NonSerialized]
    private static float timerBonusScore;
	[System.NonSerialized]
    private static float timerBonusShield;
	[System.NonSerialized]
    private static float timerWpnBomb;
	[System.NonSerialized]
    private static float timerWpnLaser;
	[System.NonSerialized]
    private static float timerWpnGlobe;
	[System.NonSerialized]
    private static float timerWpnCrystal;
	[System.NonSerialized]
    private static float timerWpnMGun;
	[System.NonSerialized]
    private static float timerWpnMissle;
	[System.NonSerialized]
    private static float timerWpnVirus;
	[System.NonSerialized]
    private static float timerBrrActivation;
	[System.NonSerialized]
    private static float timerBrrLaserBarrier;
	[System.NonSerialized]
    private static float timerBossCoreHit;
	[System.NonSerialized]
    private static float timerBossExplode;
	[System.NonSerialized]
    private static float timerBossMidExplode;
	[System.NonSerialized]
    private static float timerBossShoot;
	[System.NonSerialized]
    private static float timerBossLaserDamage;
	[System.NonSerialized]
    private static float timerBossRoar;
	[System.NonSerialized]
    private static float timerVoiceReady;
	[System.NonSerialized]
    private static float timerVoiceLevelUp;
	[System.NonSerialized]
    private static float timerVoiceGameOver;
	[System.NonSerialized]
    private static float timerVoiceCongrats;
	/// <summary>
	/// Cooldown thresholds in seconds: most effects wait MIN_SFX_INTERVAL (raised to 0.1 on N3DS in
	/// Awake), PLAYER_LOW_FTL waits MAX_SFX_INTERVAL, and voices wait MIN_VOICES_INTERVAL.
	/// </summary>
	[System.NonSerialized]
    public static float MIN_SFX_INTERVAL = 0.05f;
	[System.NonSerialized]
    public static float MAX_SFX_INTERVAL = 1.5f;
	[System.NonSerialized]
    public static float MIN_VOICES_INTERVAL = 4f;
	/// <summary>
	/// Target volume of the fade in, captured from the music source in Awake, so the volume set in
	/// the inspector is restored after each fade.
	/// </summary>
	[System.NonSerialized]
    private static float defaultMusicVolume = 1.0f;
	
	//Audiomanagers' unity editor variables
	public AudioSource ASMusic = null;
	/// <summary>
	/// Inspector slots that Awake copies into the static fields. ASMusic must be assigned, because
	/// Awake reads its volume.
	/// </summary>
	public AudioSource ASSounds = null;
	public AudioSource ASVoices = null;
	public AudioClip ACMenuMusic = null;
	public AudioClip ACUiTitle = null;
	public AudioClip ACUiButton = null;
	public AudioClip ACUiStart = null;
	public AudioClip ACUiPause = null;
	public AudioClip ACUiStageUnlock = null;
	public AudioClip ACUiGameComplete = null;
	

	/// <summary>
	/// Resets the music state, publishes the inspector references as statics and zeroes every
	/// cooldown timer. A second AudioManager would overwrite all of these shared values.
	/// </summary>
	public virtual void Awake()
	{
		// With both set to NONE, Update does no fading until PlayMusic is called.
		fadeState = NONE;
		currentMusic = NONE;
		
		aSourceMusic = ASMusic;
		aSourceSounds = ASSounds;
		aSourceVoices = ASVoices;
		// Must come after aSourceMusic is assigned. The fade in later raises the volume back up to
		// this value.
		defaultMusicVolume = aSourceMusic.volume;
		menuMusicClip = ACMenuMusic;
		uiTitleClip = ACUiTitle;
        uiButtonClip = ACUiButton;
        uiStartClip = ACUiStart;
        uiPauseClip = ACUiPause;
        uiStageUnlockClip = ACUiStageUnlock;
        uiGameCompleteClip = ACUiGameComplete;
		
		// Starting at zero blocks each sound until its timer passes the interval. At a deltaTime
		// of 0.02, an effect with the 0.05 interval becomes playable on the third frame (0.06),
		// while voices wait about four seconds.
		timerPlrAppearing = 0;
		timerPlrHyperlight = 0;
		timerPlrExplode = 0;
		timerPlrLowFtl = 0;
		timerEnemyExplode = 0;
		timerEnemyLaserExplode = 0;
		timerEnemySPNegEffect = 0;
		timerEnemyTMPTimerExplode = 0;
		timerEnemyTMPPerfect = 0;
		timerBonusFtl = 0;
		timerBonusMega = 0;
		timerBonusMegaEnds = 0;
		timerBonusScore = 0;
		timerBonusShield = 0;
		timerWpnBomb = 0;
		timerWpnLaser = 0;
		timerWpnGlobe = 0;
		timerWpnCrystal = 0;
		timerWpnMGun = 0;
		timerWpnMissle = 0;
		timerWpnVirus = 0;
		timerBrrActivation = 0;
		timerBrrLaserBarrier = 0;
		timerBossCoreHit = 0;
		timerBossExplode = 0;
		timerBossMidExplode = 0;
		timerBossShoot = 0;
		timerBossLaserDamage = 0;
		timerBossRoar = 0;
		timerVoiceReady = 0;
		timerVoiceLevelUp = 0;
		timerVoiceGameOver = 0;
		timerVoiceCongrats = 0;

		// On N3DS the interval doubles, so a repeated effect can play at most about ten times a
		// second instead of about twenty.
		if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
			MIN_SFX_INTERVAL = 0.1f;
	}

	/// <summary>
	/// Loads the gameplay clips from Resources. Which clips are loaded depends on
	/// InGameHandler.gameMode, so set the mode before calling. Resources.Load returns null for a
	/// path it cannot find, and that null is stored.
	/// </summary>
	public static void LoadInGameAssets()
	{
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		{
			// Arcade mode is the only mode that loads the boss track.
			arcadeMusicClip = (AudioClip)Resources.Load("Audio/Musics/Astroboy");
			bossMusicClip = (AudioClip)Resources.Load("Audio/Musics/CrashBoom");
		}
		else if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
			infinityMusicClip = (AudioClip)Resources.Load("Audio/Musics/Hyperbola");
		else if(InGameHandler.gameMode == InGameHandler.PANIC_MODE)
			panicMusicClip = (AudioClip)Resources.Load("Audio/Musics/Escape");
		
		plrAppearingClip = (AudioClip)Resources.Load("Audio/SoundsFX/playerAppearing");
		plrHyperlightClip = (AudioClip)Resources.Load("Audio/SoundsFX/playerHyperlight");
		plrExplodeClip = (AudioClip)Resources.Load("Audio/SoundsFX/playerExplode");
		plrLowFtlClip = (AudioClip)Resources.Load("Audio/SoundsFX/playerLowFTL");
		brrLaserBarrierClip = (AudioClip)Resources.Load("Audio/SoundsFX/brrLaserBarrier");
		brrActivationClip = (AudioClip)Resources.Load("Audio/SoundsFX/brrActivation");
		
		enemyExplodeClip = (AudioClip)Resources.Load("Audio/SoundsFX/enemyExplode");
		// Reuses the barrier clip, so it must be loaded above this line; otherwise this field
		// would copy a stale or null value.
		enemyLaserExplodeClip = brrLaserBarrierClip;
		enemySPNegEffectClip = (AudioClip)Resources.Load("Audio/SoundsFX/enemySPNegEffect");
		// Panic mode skips the TMP clips and the score-bonus clip. UnloadInGameAssets mirrors
		// these conditions.
		if(InGameHandler.gameMode != InGameHandler.PANIC_MODE)
		{
			enemyTMPTimerExplodeClip = (AudioClip)Resources.Load("Audio/SoundsFX/enemyTMPExplode");
			enemyTMPPerfectClip = (AudioClip)Resources.Load("Audio/SoundsFX/enemyTMPPerfect");
		}
		
		bonusFtlClip = (AudioClip)Resources.Load("Audio/SoundsFX/bnsFtl");
		bonusMegaClip = (AudioClip)Resources.Load("Audio/SoundsFX/bnsMega");
		bonusMegaEndsClip = (AudioClip)Resources.Load("Audio/SoundsFX/bnsMega_inverted");
		if(InGameHandler.gameMode != InGameHandler.PANIC_MODE)
			bonusScoreClip = (AudioClip)Resources.Load("Audio/SoundsFX/bnsScore");
		bonusShieldClip = (AudioClip)Resources.Load("Audio/SoundsFX/bnsShield");
		
		wpnBombClip = (AudioClip)Resources.Load("Audio/SoundsFX/wpnBomb");
		wpnLaserClip = (AudioClip)Resources.Load("Audio/SoundsFX/wpnLaser");
		wpnGlobeClip = (AudioClip)Resources.Load("Audio/SoundsFX/wpnGlobe");
		wpnCrystalClip = (AudioClip)Resources.Load("Audio/SoundsFX/wpnCrystal");
		wpnMGunClip = (AudioClip)Resources.Load("Audio/SoundsFX/wpnMGun");
		wpnMissleClip = (AudioClip)Resources.Load("Audio/SoundsFX/wpnMissle");
		wpnVirusClip = (AudioClip)Resources.Load("Audio/SoundsFX/wpnVirus");
		
		// Boss core, explode, mid-explode and laser-damage clips are set only in arcade mode.
		// Mid-explode and laser damage reuse the player-explode and barrier clips loaded above.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		{
			bossCoreHitClip = (AudioClip)Resources.Load("Audio/SoundsFX/bossCoreHit");
			bossExplodeClip = (AudioClip)Resources.Load("Audio/SoundsFX/bossExplode");
			bossMidExplodeClip = plrExplodeClip;
			bossLaserDamageClip = brrLaserBarrierClip;
		}
		bossShootClip = (AudioClip)Resources.Load("Audio/SoundsFX/bossShoot");
		bossRoarClip = (AudioClip)Resources.Load("Audio/SoundsFX/bossRoar");
	}

	/// <summary>
	/// Drops the references set by LoadInGameAssets. It uses the same gameMode checks, so the mode
	/// must not change between the two calls, or some clips stay referenced.
	/// </summary>
	public static void UnloadInGameAssets()
	{
		// Only the music field for the current mode is cleared. The menu and UI clips from Awake
		// are kept.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		{
			arcadeMusicClip = null;
			bossMusicClip = null;
		}
		else if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
			infinityMusicClip = null;
		else if(InGameHandler.gameMode == InGameHandler.PANIC_MODE)
			panicMusicClip = null;
		
		plrAppearingClip = null;
		plrHyperlightClip = null;
		plrExplodeClip = null;
		plrLowFtlClip = null;
		brrLaserBarrierClip = null;
		brrActivationClip = null;
		
		enemyExplodeClip = null;
		enemyLaserExplodeClip = null;
		enemySPNegEffectClip = null;
		if(InGameHandler.gameMode != InGameHandler.PANIC_MODE)
		{
			enemyTMPTimerExplodeClip = null;
			enemyTMPPerfectClip = null;
		}
		
		bonusFtlClip = null;
		bonusMegaClip = null;
		bonusMegaEndsClip = null;
		if(InGameHandler.gameMode != InGameHandler.PANIC_MODE)
			bonusScoreClip = null;
		bonusShieldClip = null;
		
		wpnBombClip = null;
		wpnLaserClip = null;
		wpnGlobeClip = null;
		wpnCrystalClip = null;
		wpnMGunClip = null;
		wpnMissleClip = null;
		wpnVirusClip = null;
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		{
			bossCoreHitClip = null;
			bossExplodeClip = null;
			bossMidExplodeClip = null;
			bossLaserDamageClip = null;
		}
		bossShootClip = null;
		bossRoarClip = null;
		// Voice clips are cleared here whatever the mode.
		voiceReadyClip = null;
		voiceLevelUpClip = null;
		voiceGameOverClip = null;
		voiceCongratsClip = null;
	}

	/// <summary>
	/// Runs once per frame. It advances any music fade and then ticks the cooldown timers.
	/// </summary>
	public virtual void Update ()
	{
		// While paused with no fade running, nothing advances, so cooldowns freeze. A fade still
		// completes during a pause.
		if(LoopHandler.gameInPause && fadeState == NONE)
			return;
		if(fadeState == MUSIC_FADE_OUT)
		{
			// Volume drops by 2 per second; from a volume of 1.0 the fade out takes 0.5 s.
			aSourceMusic.volume -= Time.deltaTime * 2.0f;
			if(aSourceMusic.volume <= 0)
			{
				aSourceMusic.volume = 0;
				fadeState = MUSIC_FADE_IN;
				// Swaps in the clip for currentMusic while the volume is silent. In-game music is
				// chosen by gameMode, and a value that matches nothing leaves the current clip as
				// it is.
				if(currentMusic != NONE)
					if(currentMusic == MENU_MUSIC)
						aSourceMusic.clip = menuMusicClip;
					else if(currentMusic == INGAME_MUSIC && InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
						aSourceMusic.clip = arcadeMusicClip;
					else if(currentMusic == INGAME_MUSIC && InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
						aSourceMusic.clip = infinityMusicClip;
					else if(currentMusic == INGAME_MUSIC && InGameHandler.gameMode == InGameHandler.PANIC_MODE)
						aSourceMusic.clip = panicMusicClip;
					else if(currentMusic == BOSS_MUSIC)
						aSourceMusic.clip = bossMusicClip;
				// Play is skipped when music is switched off or the source is already playing. The
				// fade in still runs either way.
				if(LoopHandler.gameMusicOn != 0 && !aSourceMusic.isPlaying)
					aSourceMusic.Play();
			}
		}
		else if(fadeState == MUSIC_FADE_IN)
		{
			// Rises at the same rate of 2 per second. With defaultMusicVolume at 0.8, the fade in
			// takes 0.4 s.
			aSourceMusic.volume += Time.deltaTime * 2.0f;
			
			// Clamped to the default so that overshoot on the last frame does not leave the volume
			// above it.
			if(aSourceMusic.volume >= defaultMusicVolume)
			{
				aSourceMusic.volume = defaultMusicVolume;
				fadeState = NONE;
			}
		}
		
		// One deltaTime is used for all timers. Each one grows only while it is at or below its
		// threshold, so it stops just past that threshold, where the play methods treat it as
		// ready.
		float deltaTime = Time.deltaTime;
		if(timerPlrAppearing <= MIN_SFX_INTERVAL)
			timerPlrAppearing += deltaTime;
		if(timerPlrHyperlight <= MIN_SFX_INTERVAL)
			timerPlrHyperlight += deltaTime;
		if(timerPlrExplode <= MIN_SFX_INTERVAL)
			timerPlrExplode += deltaTime;
		// Low FTL uses the longer 1.5 s window, matching the check in PlaySoundFX.
		if(timerPlrLowFtl <= MAX_SFX_INTERVAL)
			timerPlrLowFtl += deltaTime;
		if(timerEnemyExplode <= MIN_SFX_INTERVAL)
			timerEnemyExplode += deltaTime;
		if(timerEnemyLaserExplode <= MIN_SFX_INTERVAL)
			timerEnemyLaserExplode += deltaTime;
		if(timerEnemySPNegEffect <= MIN_SFX_INTERVAL)
			timerEnemySPNegEffect += deltaTime;
		if(timerEnemyTMPTimerExplode <= MIN_SFX_INTERVAL)
			timerEnemyTMPTimerExplode += deltaTime;
		if(timerEnemyTMPPerfect <= MIN_SFX_INTERVAL)
			timerEnemyTMPPerfect += deltaTime;
		if(timerBonusFtl <= MIN_SFX_INTERVAL)
			timerBonusFtl += deltaTime;
		if(timerBonusMega <= MIN_SFX_INTERVAL)
			timerBonusMega += deltaTime;
		if(timerBonusMegaEnds <= MIN_SFX_INTERVAL)
			timerBonusMegaEnds += deltaTime;
		if(timerBonusScore <= MIN_SFX_INTERVAL)
			timerBonusScore += deltaTime;
		if(timerBonusShield <= MIN_SFX_INTERVAL)
			timerBonusShield += deltaTime;
		if(timerWpnBomb <= MIN_SFX_INTERVAL)
			timerWpnBomb += deltaTime;
		if(timerWpnLaser <= MIN_SFX_INTERVAL)
			timerWpnLaser += deltaTime;
		if(timerWpnGlobe <= MIN_SFX_INTERVAL)
			timerWpnGlobe += deltaTime;
		if(timerWpnCrystal <= MIN_SFX_INTERVAL)
			timerWpnCrystal += deltaTime;
		if(timerWpnMGun <= MIN_SFX_INTERVAL)
			timerWpnMGun += deltaTime;
		if(timerWpnMissle <= MIN_SFX_INTERVAL)
			timerWpnMissle += deltaTime;
		if(timerWpnVirus <= MIN_SFX_INTERVAL)
			timerWpnVirus += deltaTime;
		if(timerBrrActivation <= MIN_SFX_INTERVAL)
			timerBrrActivation += deltaTime;
		if(timerBrrLaserBarrier <= MIN_SFX_INTERVAL)
			timerBrrLaserBarrier += deltaTime;
		if(timerBossCoreHit <= MIN_SFX_INTERVAL)
			timerBossCoreHit += deltaTime;
		if(timerBossExplode <= MIN_SFX_INTERVAL)
			timerBossExplode += deltaTime;
		if(timerBossMidExplode <= MIN_SFX_INTERVAL)
			timerBossMidExplode += deltaTime;
		if(timerBossShoot <= MIN_SFX_INTERVAL)
			timerBossShoot += deltaTime;
		if(timerBossLaserDamage <= MIN_SFX_INTERVAL)
			timerBossLaserDamage += deltaTime;
		if(timerBossRoar <= MIN_SFX_INTERVAL)
			timerBossRoar += deltaTime;
		// Voice timers use the 4 s window checked by PlayVoice.
		if(timerVoiceReady <= MIN_VOICES_INTERVAL)
			timerVoiceReady += deltaTime;
		if(timerVoiceLevelUp <= MIN_VOICES_INTERVAL)
			timerVoiceLevelUp += deltaTime;
		if(timerVoiceGameOver <= MIN_VOICES_INTERVAL)
			timerVoiceGameOver += deltaTime;
		if(timerVoiceCongrats <= MIN_VOICES_INTERVAL)
			timerVoiceCongrats += deltaTime;
	}
	
	/// <summary>
	/// Has an empty body; calling it does nothing.
	/// </summary>
	public virtual void Main()
	{
		
	}
	
	/// <summary>
	/// Requests a track by starting a fade out, and Update performs the switch when the volume
	/// reaches zero. Unknown IDs are ignored.
	/// </summary>
	public static void PlayMusic(int music)
	{
		if(music == MENU_MUSIC)
		{
			// currentMusic changes only when the source holds a different clip. Asking for the
			// track that is already loaded still fades out and back in, which restarts the source
			// if it had stopped.
			if(aSourceMusic.clip != menuMusicClip)
			{
				fadeState = MUSIC_FADE_OUT;
				currentMusic = music;
			}
			else
				fadeState = MUSIC_FADE_OUT;
		}
		else if(music == INGAME_MUSIC)
		{
			// Compares against the clip for the current gameMode. Unlike the menu case, a request
			// for the same clip during a pause is ignored, so it cannot start a fade at that time.
			if((aSourceMusic.clip != arcadeMusicClip && InGameHandler.gameMode == InGameHandler.ARCADE_MODE) || 
				(aSourceMusic.clip != infinityMusicClip && InGameHandler.gameMode == InGameHandler.INFINITY_MODE) || 
				(aSourceMusic.clip != panicMusicClip && InGameHandler.gameMode == InGameHandler.PANIC_MODE))
			{
				fadeState = MUSIC_FADE_OUT;
				currentMusic = music;
			}
			else if(!LoopHandler.gameInPause)
				fadeState = MUSIC_FADE_OUT;
		}
		else if(music == BOSS_MUSIC)
		{
			// Same rule as in-game music: switch when the clip differs, otherwise refade only when
			// not paused.
			if(aSourceMusic.clip != bossMusicClip)
			{
				fadeState = MUSIC_FADE_OUT;
				currentMusic = music;
			}
			else if(!LoopHandler.gameInPause)
				fadeState = MUSIC_FADE_OUT;
		}
	}

	/// <summary>
	/// Pause keeps the clip and fadeState as they are. ResumeMusic goes through PlayMusic and a
	/// fade, not through UnPause.
	/// </summary>
	public static void PauseMusic()
	{
		if(aSourceMusic.isPlaying)
			aSourceMusic.Pause();
	}

	/// <summary>
	/// Stop only affects playback; currentMusic keeps its value, so ResumeMusic can start that
	/// track again.
	/// </summary>
	public static void StopMusic()
	{
		if(aSourceMusic.isPlaying)
			aSourceMusic.Stop();
	}

	/// <summary>
	/// Replays the stored track with the fade rules of PlayMusic. It has no effect while
	/// currentMusic is NONE.
	/// </summary>
	public static void ResumeMusic()
	{
		PlayMusic(currentMusic);
	}

	/// <summary>
	/// Plays one effect on the shared sounds source with PlayOneShot, so effects overlap instead of
	/// cutting each other off. Each gameplay effect plays only if its timer is past the interval,
	/// and playing it resets the timer to zero. A call that arrives too soon is dropped, not
	/// queued. UI effects at the end skip the cooldown.
	/// </summary>
	public static void PlaySoundFX(int fx)
	{
		if(fx == PLAYER_APPEARING && timerPlrAppearing > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(plrAppearingClip);
			timerPlrAppearing = 0;
		}
		else if(fx == PLAYER_HYPERLIGHT && timerPlrHyperlight > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(plrHyperlightClip);
			timerPlrHyperlight = 0;
		}
		else if(fx == PLAYER_EXPLODE && timerPlrExplode > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(plrExplodeClip);
			timerPlrExplode = 0;
		}
		else if(fx == PLAYER_LOW_FTL && timerPlrLowFtl > MAX_SFX_INTERVAL)
		{
			// With the 1.5 s window, a repeated low-FTL warning plays at most about once every 1.5
			// s, even if it is requested every frame.
			aSourceSounds.PlayOneShot(plrLowFtlClip);
			timerPlrLowFtl = 0;
		}
		else if(fx == ENEMY_EXPLODE && timerEnemyExplode > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(enemyExplodeClip);
			timerEnemyExplode = 0;
		}			
		else if(fx == ENEMY_LASER_EXPLODE && timerEnemyLaserExplode > MIN_SFX_INTERVAL)
		{
			// Has its own timer but shares the barrier clip, so the same sound can play through
			// both IDs within one window.
			aSourceSounds.PlayOneShot(enemyLaserExplodeClip);
			timerEnemyLaserExplode = 0;
		}
		else if(fx == ENEMY_SP_NEG_EFFECT && timerEnemySPNegEffect > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(enemySPNegEffectClip);
			timerEnemySPNegEffect = 0;
		}
		else if(fx == ENEMY_TMP_TIMER_EXPLODE && timerEnemyTMPTimerExplode > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(enemyTMPTimerExplodeClip);
			timerEnemyTMPTimerExplode = 0;
		}
		else if(fx == ENEMY_TMP_PERFECT && timerEnemyTMPPerfect > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(enemyTMPPerfectClip);
			timerEnemyTMPPerfect = 0;
		}
		else if(fx == BNS_FTL && timerBonusFtl > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bonusFtlClip);
			timerBonusFtl = 0;
		}
		else if(fx == BNS_MEGA && timerBonusMega > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bonusMegaClip);
			timerBonusMega = 0;
		}
		else if(fx == BNS_MEGA_ENDS && timerBonusMegaEnds > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bonusMegaEndsClip);
			timerBonusMegaEnds = 0;
		}
		else if(fx == BNS_SCORE && timerBonusScore > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bonusScoreClip);
			timerBonusScore = 0;
		}
		else if(fx == BNS_SHIELD && timerBonusShield > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bonusShieldClip);
			timerBonusShield = 0;
		}
		else if(fx == WPN_BOMB && timerWpnBomb > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(wpnBombClip);
			timerWpnBomb = 0;
		}
		else if(fx == WPN_LASER && timerWpnLaser > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(wpnLaserClip);
			timerWpnLaser = 0;
		}
		else if(fx == WPN_GLOBE && timerWpnGlobe > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(wpnGlobeClip);
			timerWpnGlobe = 0;
		}
		else if(fx == WPN_CRYSTAL && timerWpnCrystal > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(wpnCrystalClip);
			timerWpnCrystal = 0;
		}
		else if(fx == WPN_MGUN && timerWpnMGun > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(wpnMGunClip);
			timerWpnMGun = 0;
		}
		else if(fx == WPN_MISSLE && timerWpnMissle > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(wpnMissleClip);
			timerWpnMissle = 0;
		}
		else if(fx == WPN_VIRUS && timerWpnVirus > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(wpnVirusClip);
			timerWpnVirus = 0;
		}
		else if(fx == BRR_ACTIVATION && timerBrrActivation > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(brrActivationClip);
			timerBrrActivation = 0;
		}
		else if(fx == BRR_LASER_BARRIER && timerBrrLaserBarrier > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(brrLaserBarrierClip);
			timerBrrLaserBarrier = 0;
		}
		else if(fx == BOSS_CORE_HIT && timerBossCoreHit > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bossCoreHitClip);
			timerBossCoreHit = 0;
		}
		else if(fx == BOSS_EXPLODE && timerBossExplode > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bossExplodeClip);
			timerBossExplode = 0;
		}
		else if(fx == BOSS_MID_EXPLODE && timerBossMidExplode > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bossMidExplodeClip);
			timerBossMidExplode = 0;
		}
		else if(fx == BOSS_SHOOT && timerBossShoot > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bossShootClip);
			timerBossShoot = 0;
		}
		else if(fx == BOSS_LASER_DAMAGE && timerBossLaserDamage > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bossLaserDamageClip);
			timerBossLaserDamage = 0;
		}
		else if(fx == BOSS_ROAR && timerBossRoar > MIN_SFX_INTERVAL)
		{
			aSourceSounds.PlayOneShot(bossRoarClip);
			timerBossRoar = 0;
		}
		else if(fx == UI_TITLE)
			aSourceSounds.PlayOneShot(uiTitleClip);
		else if(fx == UI_BUTTON)
			aSourceSounds.PlayOneShot(uiButtonClip);
		else if(fx == UI_START)
			aSourceSounds.PlayOneShot(uiStartClip);
		else if(fx == UI_PAUSE)
			aSourceSounds.PlayOneShot(uiPauseClip);
		else if(fx == UI_STAGE_UNLOCK)
			aSourceSounds.PlayOneShot(uiStageUnlockClip);
		else if(fx == UI_GAME_COMPLETE)
			aSourceSounds.PlayOneShot(uiGameCompleteClip);
	}

	/// <summary>
	/// Plays a positional sound on a temporary GameObject at pos. It does not use the cooldown
	/// timers, so each call adds another object.
	/// </summary>
	public static void Play3DSoundFX(int fx, Vector3 pos)
	{
		// A new object for each call lets several positioned sounds play at once, each from its
		// own point.
		GameObject soundObj = new GameObject("OneShot-3DAudio");
		((Transform)soundObj.GetComponent(typeof(Transform))).position = pos;
		AudioSource aSource = (AudioSource)soundObj.AddComponent(typeof(AudioSource));
		// BOSS_EXPLODE is the only ID that sets a clip here; any other fx leaves the source
		// without a clip.
		if(fx == BOSS_EXPLODE)
			aSource.clip = bossExplodeClip;
		// Copies the sounds source's volume, so these sounds follow the same volume setting.
		aSource.volume = aSourceSounds.volume;
		// Linear rolloff: full volume within 1 unit, fading to silence at 100 units.
		aSource.rolloffMode = AudioRolloffMode.Linear;
		aSource.minDistance = 1;
		aSource.maxDistance = 100;
		// A spatialBlend of 1 makes the source fully 3D, so position and distance decide what is
		// heard.
		aSource.spatialBlend = 1f;
		aSource.Play();
		// The object's lifetime is taken from bossExplodeClip's length, so that clip must be
		// loaded (arcade mode) when this runs.
		Object.Destroy(soundObj, bossExplodeClip.length);
	}
	
	/// <summary>
	/// Plays a voice line on the voices source. The same timer scheme as the effects applies with a
	/// 4 s window, so a repeated line within 4 s is dropped. IDs outside 0 to 3 are ignored.
	/// </summary>
	public static void PlayVoice(int voice)
	{
		if(voice == VOICE_READY && timerVoiceReady > MIN_VOICES_INTERVAL)
		{
			aSourceVoices.PlayOneShot(voiceReadyClip);
			timerVoiceReady = 0;
		}
		else if(voice == VOICE_LEVELUP && timerVoiceLevelUp > MIN_VOICES_INTERVAL)
		{
			aSourceVoices.PlayOneShot(voiceLevelUpClip);
			timerVoiceLevelUp = 0;
		}
		else if(voice == VOICE_GAMEOVER && timerVoiceGameOver > MIN_VOICES_INTERVAL)
		{
			aSourceVoices.PlayOneShot(voiceGameOverClip);
			timerVoiceGameOver = 0;
		}
		else if(voice == VOICE_CONGRATS && timerVoiceCongrats > MIN_VOICES_INTERVAL)
		{
			aSourceVoices.PlayOneShot(voiceCongratsClip);
			timerVoiceCongrats = 0;
		}
	}
}
