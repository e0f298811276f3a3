/*
 * Drives one sprite enemy through a BORN, LIVE, DEAD life. InitEnemy must run first: it caches
 * components, spawns a trail collider generator, sets up the chosen movement pattern and sets
 * stats by enemy type. In BORN, Update runs a bounce scale-in, then switches to LIVE and starts
 * the trail generator. In LIVE, each frame moves the enemy by its pattern, resizes its collider
 * from the player's state and, every 0.3 s, checks the screen border. Collisions in
 * OnTriggerStay2D or leaving the screen set DEAD, after which Update fades the sprite and trail on
 * each frame, releases any group counter and destroys the object.
 */
using UnityEngine;

public class EnemyDimensional : MonoBehaviour {
	
	/// <summary>
	/// Timer shared by Bounce and LerpAngle; Bounce resets it to 0 when it ends, so a later turn in
	/// LerpAngle starts from 0.
	/// </summary>
	private float 				t;
	
	//
	// Dimensional ENEMY	
	//

	[System.NonSerialized]
	public static int 			DIM_1 					= 1;
	[System.NonSerialized]
	public static int 			DIM_2 					= 2;
	[System.NonSerialized]
	public static int 			DIM_3 					= 3;	

	[System.NonSerialized]
	public static int 			SCORE_DIM_1 			= 5;
	[System.NonSerialized]
	public static int 			SCORE_DIM_2 			= 7;
	[System.NonSerialized]
	public static int 			SCORE_DIM_3 			= 9;

	[System.NonSerialized]
	public static int 			MOVE_CIRCULAR 			= 0;
	[System.NonSerialized]
	public static int 			MOVE_SPIRAL_INT 		= 1;
	[System.NonSerialized]
	public static int 			MOVE_SPIRAL_EXT 		= 2;
	[System.NonSerialized]
	public static int 			MOVE_ZIG_ZAG 			= 3;
	[System.NonSerialized]
	public static int 			MOVE_HORIZONTAL 		= 4;
	[System.NonSerialized]
	public static int 			MOVE_VERTICAL 			= 5;	
	
	// SCALE
	[System.NonSerialized]
	public static float 		MAX_SCALE 				= 0.7f;
	// BOUNCE
	[System.NonSerialized]
	public static float 		BOUNCE 					= 4;
	/// <summary>
	/// 4π, so over the one-second bounce the cosine runs two full cycles.
	/// </summary>
	[System.NonSerialized]
	public static float 		P1_BOUNCE 				= Mathf.PI * BOUNCE;
	/// <summary>
	/// Adding 3π/2 turns the cosine into sin(4πt), so the scale starts at exactly 1.
	/// </summary>
	[System.NonSerialized]
	public static float 		P2_BOUNCE 				= 3 * Mathf.PI * 0.5f;	
	[System.NonSerialized]
	public static float 		BORDER_CHECK_TTL 		= 0.3f;
	
	public int					state;
	[System.NonSerialized]
	public static int	 		BORN 					= 0;
	[System.NonSerialized]
	public static int	 		LIVE 					= 1;
	[System.NonSerialized]
	public static int	 		DEAD 					= 2;
	
	public int					enemyType;
	public int					moveType;	
	public bool					isInGroup;
	public float				speed;
	public int					score;
	public bool					hasBecameVisible;
	public float				liveRadius;
	public float				hyperlightRadius;
	public TrailRenderer		trailRender;
	public Sprite				enemyWhiteSprite;
	
	/// <summary>
	/// Orbit sign, always +1 or -1 after InitEnemy; it flips the orbit direction and the sprite's
	/// facing.
	/// </summary>
	private int					dir;
	private Vector3				tmpVec;
	private Vector3				dirVector;
	private Vector3				startPos;
	private float				angleRot;
	private float				minAngle;
	private float				maxAngle;
	/// <summary>
	/// Orbit radius for circular and spiral moves, and the radius of the random target circle for
	/// zig-zag.
	/// </summary>
	private float				ray;
	/// <summary>
	/// Elapsed time used by MoveCircular against circularTTL and by MoveZigZag against
	/// changeDirTTL.
	/// </summary>
	private float				timerDir;
	private float				timerBorderCheck;
	private float				circularTTL;
	private	float				changeDirTTL;	
	private bool				internalSpiralDone;
	
	private Transform 			enemyTransform;	
	private SpriteRenderer		enemyRenderer;
	private CircleCollider2D 	enemyCollider;
	private Transform			playerTransform;
	private TrailCollidersGenerator	scriptTCG;
	private EnemyGroupRow				scriptEGRow;
	private EnemyGroupColumn			scriptEGColumn;
	private EnemyGroupRandom			scriptEGRandomZigZag;
	private EnemyGroupSpiral			scriptEGSpiralInt;
	private EnemyGroupSpiral			scriptEGSpiralExt;

	public Transform 			trailControllerPrefab;
	public Transform 			explosionFXPrefab;

// MEMBER METHODS:
	public virtual void InitEnemy (Transform plt, int ety, int mty, int dr, bool iig) {
		state					= BORN;
		playerTransform			= plt;
		enemyType				= ety;
		moveType				= mty;
		isInGroup				= iig;
		hasBecameVisible		= false;
		timerBorderCheck		= BORDER_CHECK_TTL;
		enemyTransform 			= (Transform)GetComponent(typeof(Transform));
		enemyRenderer 			= (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		enemyCollider			= (CircleCollider2D)GetComponent(typeof(CircleCollider2D));		
		
		// The trail controller is made a sibling rather than a child, so destroying this enemy's
		// GameObject does not also destroy it as a child.
		Transform 	trailControllerGO = (Transform)Instantiate (trailControllerPrefab, Vector3.zero, Quaternion.identity);
		trailControllerGO.parent	= enemyTransform.parent;
		scriptTCG					= (TrailCollidersGenerator)trailControllerGO.GetComponent(typeof(TrailCollidersGenerator));
		
		if(moveType == MOVE_ZIG_ZAG) {
			// Zig-zag aims at a random point inside a circle of radius Y_LIMIT around the origin,
			// then rotates the sprite so its up axis faces that way.
			ray = InGameHandler.Y_LIMIT;
			Vector2 centralTarget	= (Random.insideUnitCircle * ray);
			dirVector.x				= centralTarget.x - enemyTransform.position.x;
			dirVector.y				= centralTarget.y - enemyTransform.position.y;
			dirVector.z				= 0;
			dirVector.Normalize();
			
			float angle = GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
			enemyTransform.Rotate(0, 0, -angle);
		}
		else if(moveType == MOVE_HORIZONTAL) {
			// Enemies spawned on the right side travel left with z rotation 270, and others travel
			// right with z rotation 90.
			if(enemyTransform.position.x > 0) {
				dirVector.x = -1;
				dirVector.y = 0;
				dirVector.z = 0;
				
				int degree				= 270;
				tmpVec					= enemyTransform.localEulerAngles;
				tmpVec.z				= degree;
				enemyTransform.localEulerAngles = tmpVec;
			}
			else {
				dirVector.x = 1;
				dirVector.y = 0;
				dirVector.z = 0;
				
				int degree				= 90;
				tmpVec					= enemyTransform.localEulerAngles;
				tmpVec.z				= degree;
				enemyTransform.localEulerAngles = tmpVec;
			}
		}
		else if(moveType == MOVE_VERTICAL) {
			// Spawned above the centre line, the enemy travels down with z rotation 180; otherwise
			// it travels up and keeps its rotation.
			if(enemyTransform.position.y > 0) {
				dirVector.x = 0;
				dirVector.y = -1;
				dirVector.z = 0;
				
				int degree				= 180;
				tmpVec					= enemyTransform.localEulerAngles;
				tmpVec.z				= degree;
				enemyTransform.localEulerAngles = tmpVec;
			}
			else {
				dirVector.x = 0;
				dirVector.y = 1;
				dirVector.z = 0;
			}
		}
		else {
			if(moveType == MOVE_CIRCULAR)
				ray 				= 4.0f;
			else if(moveType == MOVE_SPIRAL_INT) {
				ray 				= 8;
				trailRender.time	= 3;
				internalSpiralDone	= false;
			}
			else if(moveType == MOVE_SPIRAL_EXT) {
				ray 				= 1;
				trailRender.time	= 4;
			}
				

			// The spawn point becomes the orbit centre, and the enemy is moved onto the circle at
			// angle -π/2·dir. With dir 1 and ray 4 it sits 4 units below the spawn point; with dir
			// -1 it sits 4 units above.
			angleRot 				= Mathf.PI * 0.5f;
			dir 					= dr;
			if(dir != 1 && dir != -1) {
				// The integer Random.Range excludes its maximum, so this yields 0 or 1, and 0 is
				// mapped to -1.
				dir 				= Random.Range (0,2);
				if(dir == 0)
					dir 			= -1;
			}				
			float angle 			= -angleRot * dir;

			startPos.x				= enemyTransform.position.x;
			startPos.y				= enemyTransform.position.y;
			startPos.z				= 40;
	
			tmpVec.x 				= startPos.x + Mathf.Cos(angle) * ray;
			tmpVec.y 				= startPos.y + Mathf.Sin(angle) * ray;
			tmpVec.z 				= startPos.z;
			enemyTransform.position = tmpVec;
			
			if(dir == 1) {
				tmpVec.x				= 0;
				tmpVec.y				= 180;
				// The extra -180 when dir is 1 turns the sprite to face along the path.
				tmpVec.z				= ( -180 + Mathf.Rad2Deg * angleRot * dir);	//CUSTOM
				enemyTransform.localEulerAngles = tmpVec;
			}
			else {
				tmpVec.x				= 0;
				tmpVec.y				= 180;
				tmpVec.z				= ( Mathf.Rad2Deg * angleRot * dir);			//CUSTOM
				enemyTransform.localEulerAngles = tmpVec;
			}				
		}				
		

		// Only DIM_1 sets changeDirTTL (6 to 9 whole seconds) and only DIM_2 sets circularTTL (8
		// to 11); for other types those fields stay at their default of 0.
		if(enemyType == DIM_1) {
			speed					= 2.5f;
			liveRadius				= 0.5f;
			hyperlightRadius		= 1.0f;
			score					= SCORE_DIM_1;
			changeDirTTL			= Random.Range(6,10);
		}
		else if(enemyType == DIM_2) {
			speed					= 2;
			liveRadius				= 0.5f;
			hyperlightRadius		= 1.0f;
			score					= SCORE_DIM_2;
			circularTTL				= Random.Range(8,12);
		}
		else if(enemyType == DIM_3) {
			speed					= 10;
			liveRadius				= 0.5f;
			hyperlightRadius		= 1.0f;
			score					= SCORE_DIM_3;
		}
	}
	
	/// <summary>
	/// Stores the group and counts this enemy as alive in it. Any group type other than the first
	/// four is cast to EnemyGroupSpiral and treated as the external spiral.
	/// </summary>
	public virtual void SetGroupCounterRef (int gty, MonoBehaviour eg) {
		if(gty == EnemyGenerator.EG_ROW_DIM) {
			scriptEGRow					= (EnemyGroupRow)eg;
			scriptEGRow.currentLiveGenEnemies++;
		}
		else if(gty == EnemyGenerator.EG_COLUMN_DIM) {
			scriptEGColumn				= (EnemyGroupColumn)eg;
			scriptEGColumn.currentLiveGenEnemies++;
		}
		else if(gty == EnemyGenerator.EG_RANDOM_ZIGZAG_DIM) {
			scriptEGRandomZigZag		= (EnemyGroupRandom)eg;
			scriptEGRandomZigZag.currentLiveGenEnemies++;
		}
		else if(gty == EnemyGenerator.EG_SPIRAL_INT_DIM) {
			scriptEGSpiralInt			= (EnemyGroupSpiral)eg;
			scriptEGSpiralInt.currentLiveGenEnemies++;
		}
		else {
			scriptEGSpiralExt			= (EnemyGroupSpiral)eg;
			scriptEGSpiralExt.currentLiveGenEnemies++;			
		}
	}
	
	/// <summary>
	/// Decrements the first stored group in this order; a single SetGroupCounterRef call leaves
	/// only one of them set.
	/// </summary>
	public virtual void RemoveGroupCounterRef () {
		if(scriptEGRow != null)
			scriptEGRow.currentLiveGenEnemies--;
		else if(scriptEGColumn != null)
			scriptEGColumn.currentLiveGenEnemies--;
		else if(scriptEGRandomZigZag != null)
			scriptEGRandomZigZag.currentLiveGenEnemies--;
		else if(scriptEGSpiralInt != null)
			scriptEGSpiralInt.currentLiveGenEnemies--;
		else if(scriptEGSpiralExt != null)
			scriptEGSpiralExt.currentLiveGenEnemies--;
	}
	
	// MEMBER METHODS:
	public virtual void Update () {	
		if(LoopHandler.gameInPause) return;
		
		if(state == BORN)
			Bounce();
		
		else if(state == LIVE) {
			
			if(moveType == MOVE_CIRCULAR)
				MoveCircular();
			else if(moveType == MOVE_SPIRAL_INT)
				MoveInternalSpiral();
			else if(moveType == MOVE_SPIRAL_EXT)
				MoveExternalSpiral();
			else if(moveType == MOVE_ZIG_ZAG)
				MoveZigZag();
			else if(moveType == MOVE_HORIZONTAL)
				MoveHorizontal();
			else if(moveType == MOVE_VERTICAL)
				MoveVertical();


			// The collider grows to hyperlightRadius while the player is in hyper light or panic
			// mega, and shrinks back only in LIVE; other player states leave the radius unchanged.
			if(PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA)
				enemyCollider.radius = hyperlightRadius;
			else if(PlayerHandler.state == PlayerHandler.LIVE)
				enemyCollider.radius = liveRadius;
	
	
			//
			// BORDER CHECK
			//
			timerBorderCheck  += Time.deltaTime;
			if(timerBorderCheck >= BORDER_CHECK_TTL) {
				// Subtracting the interval rather than zeroing keeps the leftover time, so checks
				// stay about 0.3 s apart.
				timerBorderCheck -= BORDER_CHECK_TTL;
				
				float x = enemyTransform.position.x;
				float cmpx = x;
				float y = enemyTransform.position.y;
				float cmpy = y;
				// Inclusive rectangle of ±X_LIMIT by ±Y_LIMIT. An enemy is removed for leaving it
				// only after it has once been inside, so enemies spawned off-screen can fly in.
				if(cmpx <= InGameHandler.X_LIMIT && x >= -InGameHandler.X_LIMIT && cmpy <= InGameHandler.Y_LIMIT && y>=-InGameHandler.Y_LIMIT) {
					if(hasBecameVisible == false)
						hasBecameVisible = true;
				}
				else {
					if(hasBecameVisible == true) {
						// -1 marks a border exit, which makes ClearEnemy use its fastest fade.
						timerBorderCheck = -1;
						ClearEnemy();
					}
				}			
			}
				
				
		}
		else if(state == DEAD) {
			// Runs on every DEAD frame to keep the fade going until the object is destroyed.
			ClearEnemy();
		}
	}
	
	/// <summary>
	/// The first block runs once, on the first call for a still-living enemy; DestroyEnemy has
	/// already done it for killed enemies. Each call then lowers alpha by deltaTime times a fade
	/// rate: 1 on graphics above MID_GFX, 2 at MID_GFX or below, 4 after a border exit. At rate 2,
	/// alpha 1 reaches 0 in 0.5 s. The trail time drops by 10 per second, and the object is
	/// destroyed once both reach 0.
	/// </summary>
	public virtual void ClearEnemy () {
		if(state != DEAD) {
			state = DEAD;
			Destroy(enemyCollider);
			enemyRenderer.sprite	= enemyWhiteSprite;
			scriptTCG.ClearGenerator();
		}
		
		// This local shadows the speed field, so the movement speed is unaffected.
		float speed;
		if(LoopHandler.gameGfxQuality > LoopHandler.MID_GFX && timerBorderCheck != -1)
			speed = 1;
		else if(LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX && timerBorderCheck != -1)
			speed = 2;
		else
			speed = 4;
			
		float a = enemyRenderer.color.a - Time.deltaTime*speed;
		Color tmpColor	= enemyRenderer.color;
		tmpColor.a 		= a;
		enemyRenderer.color	= tmpColor;
		
		trailRender.time -= Time.deltaTime*10;
		if (trailRender.time <= 0 && enemyRenderer.color.a <= 0) {
			if(isInGroup)
				RemoveGroupCounterRef ();
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Checks are ordered: seeker search volumes are ignored, then the laser barrier, then weapons,
	/// then contact with the player. Weapon hits kill in BORN as well as LIVE, while barrier and
	/// player contact need LIVE.
	/// </summary>
	public virtual void OnTriggerStay2D (Collider2D other) {
		if(other.CompareTag(InGameHandler.SEEKER_SEARCH_TAG) || other.CompareTag(InGameHandler.ENEMY_SEEKER_SEARCH_TAG))
			return;
		if(state == DEAD)
			return;
			
		LaserBarrier 				scriptLB 		= (LaserBarrier)other.GetComponent(typeof(LaserBarrier));
		// An active barrier scores double the enemy's score.
		if(scriptLB != null && state == LIVE) {
			if(scriptLB.state == LaserBarrier.LIVE) {
				ScoreHandler.ComputeScore (score*2, false, true);
				DestroyEnemy ();
				if(LoopHandler.gameSoundsFXOn != 0)
					AudioManager.PlaySoundFX (AudioManager.ENEMY_LASER_EXPLODE);
			}
		}
		else if(other.CompareTag(InGameHandler.WEAPON_TAG)) {
			ScoreHandler.ComputeScore (score, false, true);
			DestroyEnemy ();
			if(LoopHandler.gameSoundsFXOn != 0)
				AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
		}
		else if(other.CompareTag(InGameHandler.WEAPON_MGUN_TAG)) {
			MachineGunFXHandler 	scriptMG 		= (MachineGunFXHandler)other.GetComponent(typeof(MachineGunFXHandler));
			scriptMG.DestroyBullet ();
			ScoreHandler.ComputeScore (score, false, true);
			DestroyEnemy ();
			if(LoopHandler.gameSoundsFXOn != 0)
				AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
		}
		else if(other.CompareTag(InGameHandler.WEAPON_MISSLE_TAG)) {
			SeekerMissleFXHandler 	scriptSM 		= (SeekerMissleFXHandler)other.GetComponent(typeof(SeekerMissleFXHandler));
			scriptSM.DestroyBullet ();
			ScoreHandler.ComputeScore (score, false, true);
			DestroyEnemy ();
			if(LoopHandler.gameSoundsFXOn != 0)
				AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
		}
		else if(other.CompareTag(InGameHandler.WEAPON_VIRUS_TAG)) {
			ScoreHandler.ComputeScore (score, false, true);
			DestroyEnemy ();

			VirusFXHandler		scriptVir 		= (VirusFXHandler)other.GetComponent(typeof(VirusFXHandler));
			scriptVir.DestroyVirus	(enemyTransform.position);
			if(LoopHandler.gameSoundsFXOn != 0)
				AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
		}
		else if(
			(
				PlayerHandler.state == PlayerHandler.HYPER_LIGHT ||
				PlayerHandler.state == PlayerHandler.PANIC_MEGA ||
				(PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible)
			) && state == LIVE
		) {
			// The second argument is true only in this player-contact kill.
			ScoreHandler.ComputeScore (score, true, true);
			DestroyEnemy ();
			if(LoopHandler.gameSoundsFXOn != 0)
				AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
		}
		else if(PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible == false && state == LIVE) {
	 		// On contact with a vulnerable player, an active shield absorbs the hit: unless the
	 		// player is a ghost the shield is set to explode, and the enemy dies. Without a shield
	 		// the player dies unless a ghost.
	 		if(
	 			(ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
			) {
				if(
					PlayerHandler.isGhost == false
				)
					ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
				ScoreHandler.ComputeScore (score, false, true);
				DestroyEnemy ();
				if(LoopHandler.gameSoundsFXOn != 0)
					AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
			}
	 		else if(
	 			PlayerHandler.isGhost == false
			)
				PlayerHandler.state = PlayerHandler.DEAD;
		}
	}
	
	/// <summary>
	/// Performs the same DEAD transition as ClearEnemy and also spawns the explosion; Update then
	/// calls ClearEnemy each frame to fade out. On the N3DS platform the particle emission is fixed
	/// at 15.
	/// </summary>
	private void DestroyEnemy () {
		state 						= DEAD;
		Destroy(enemyCollider);
		enemyRenderer.sprite		= enemyWhiteSprite;
		scriptTCG.ClearGenerator();
			
		Transform	expl			= (Transform)Instantiate(explosionFXPrefab, enemyTransform.position, explosionFXPrefab.rotation);
		expl.parent					= enemyTransform.parent;
		ParticleEmitter scriptPE	= null;
			
		if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS) {
			scriptPE					= (ParticleEmitter)expl.GetComponent(typeof(ParticleEmitter));
			scriptPE.minEmission		= 15;
			scriptPE.maxEmission		= 15;
		}		
	}
	
	
	
	
	/// <summary>
	/// Orbits at speed radians per second, so a DIM_2 at speed 2 laps in about 3.14 s, until
	/// timerDir reaches circularTTL. It then flies straight along its up axis at three times speed.
	/// angleRot wraps to 0 past 2π.
	/// </summary>
	private void MoveCircular () {
		timerDir += Time.deltaTime;
		if(timerDir < circularTTL) {
			angleRot 				+= Time.deltaTime * speed;
			if(angleRot > 2*Mathf.PI)
				angleRot = 0;
			float angle 			= -angleRot * dir;
			tmpVec.x 				= startPos.x + Mathf.Cos(angle) * ray;
			tmpVec.y 				= startPos.y + Mathf.Sin(angle) * ray;
			tmpVec.z 				= startPos.z;
			enemyTransform.position = tmpVec;
			
			if(dir == 1) {
				tmpVec.x				= 0;
				tmpVec.y				= 180;
				tmpVec.z				= ( -180 + Mathf.Rad2Deg * angleRot * dir);	//CUSTOM
				enemyTransform.localEulerAngles = tmpVec;
			}
			else {
				tmpVec.x				= 0;
				tmpVec.y				= 180;
				tmpVec.z				= ( Mathf.Rad2Deg * angleRot * dir);			//CUSTOM
				enemyTransform.localEulerAngles = tmpVec;
			}
		}
		else {
			float move				= Time.deltaTime * speed * 3;
			enemyTransform.position += enemyTransform.up * move;
		}
	}
	
	
	/// <summary>
	/// The radius shrinks by 0.8 per second while the angular step speed/ray grows, so the orbit
	/// tightens and speeds up. From ray 8, the radius reaches 1 after 8.75 s.
	/// </summary>
	private void MoveInternalSpiral () {
		ray								-= Time.deltaTime * 0.8f;
		if(ray > 1) {
			angleRot 					+= Time.deltaTime * speed / ray;
			float angle 				= -angleRot * dir;
			tmpVec.x 					= startPos.x + Mathf.Cos(angle) * ray;
			tmpVec.y 					= startPos.y + Mathf.Sin(angle) * ray;
			tmpVec.z 					= startPos.z;
			enemyTransform.position		= tmpVec;
			
			if(dir == 1) {
				tmpVec.x				= 0;
				tmpVec.y				= 180;
				tmpVec.z				= ( -180 + Mathf.Rad2Deg * angleRot * dir);	//CUSTOM
				enemyTransform.localEulerAngles = tmpVec;
			}
			else {
				tmpVec.x				= 0;
				tmpVec.y				= 180;
				tmpVec.z				= ( Mathf.Rad2Deg * angleRot * dir);			//CUSTOM
				enemyTransform.localEulerAngles = tmpVec;
			}
		}
		else {
			// Runs once when the spiral ends: speed becomes 6, so the straight flight runs at 8.4
			// units per second. The trail generator is retuned to time-to-live 3 - 1 = 2 and time
			// step 6 × 0.045 = 0.27.
			if(internalSpiralDone == false) {
				speed					= 6;
				trailRender.time		= 3;
				scriptTCG.SetTimeToLives(2.5f);
				scriptTCG.timeToLive		= (trailRender.time-1);
				scriptTCG.timeStep			= (float)(speed*0.045);
				internalSpiralDone			= true;
			}
			float move				= Time.deltaTime * speed * 1.4f;
			enemyTransform.position += enemyTransform.up * move;
		}
	}

	/// <summary>
	/// The radius grows by 1 per second without limit while the angular speed falls as speed/ray;
	/// only the border check ends this move.
	/// </summary>
	private void MoveExternalSpiral () {
		ray 							+= Time.deltaTime;
		angleRot 						+= Time.deltaTime * speed / ray;
		float angle 					= -angleRot * dir;
		tmpVec.x 						= startPos.x + Mathf.Cos(angle) * ray;
		tmpVec.y 						= startPos.y + Mathf.Sin(angle) * ray;
		tmpVec.z 						= startPos.z;
		enemyTransform.position			= tmpVec;
		
		if(dir == 1) {
			tmpVec.x					= 0;
			tmpVec.y					= 180;
			tmpVec.z					= ( -180 + Mathf.Rad2Deg * angleRot * dir);	//CUSTOM
			enemyTransform.localEulerAngles = tmpVec;
		}
		else {
			tmpVec.x					= 0;
			tmpVec.y					= 180;
			tmpVec.z					= ( Mathf.Rad2Deg * angleRot * dir);			//CUSTOM
			enemyTransform.localEulerAngles = tmpVec;
		}
	}
	
	private void MoveZigZag () {
		timerDir						+= Time.deltaTime;
		// Every changeDirTTL seconds, it picks a new target and records a turn from the current z
		// angle to the new heading. Movement switches to the new direction at once while the
		// sprite turns.
		if(timerDir >= changeDirTTL) {
			timerDir					-= changeDirTTL;
			Vector2 centralTarget		= (Random.insideUnitCircle * ray);
			dirVector.x					= centralTarget.x - enemyTransform.position.x;
			dirVector.y					= centralTarget.y - enemyTransform.position.y;
			dirVector.z					= 0;
			dirVector.Normalize();
			
			
			float angle					= GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
			minAngle					= enemyTransform.localEulerAngles.z;
			maxAngle					= -angle + minAngle;
		}
		
		// minAngle and maxAngle both 0 means no turn in progress; a turn lasts 0.5 s because
		// LerpAngle runs at speed 2.
		if(minAngle != 0 || maxAngle != 0) {
			
			float z						= LerpAngle(minAngle, maxAngle, 2);
			tmpVec						= enemyTransform.localEulerAngles;
			tmpVec.z					= z;
			enemyTransform.localEulerAngles = tmpVec;
			
			// LerpAngle returns b exactly when it finishes, so this equality ends the turn.
			if(z == maxAngle)
				minAngle = maxAngle = 0;
		}
		

		float move						= Time.deltaTime * speed;
		enemyTransform.position			+= dirVector * move;
	}
	
	private void MoveHorizontal () {
		float move						= Time.deltaTime * speed;
		enemyTransform.position			+= dirVector * move;
	}
	private void MoveVertical () {
		float move						= Time.deltaTime * speed;
		enemyTransform.position			+= dirVector * move;
	}
	
	/// <summary>
	/// Scale is 1 + |sin(4πt)| · 0.7 · (1 - t), which gives four shrinking pulses. At t = 0.125 it
	/// peaks at 1 + 0.7 × 0.875 = 1.6125.
	/// </summary>
	private void Bounce () {
		t								+= Time.deltaTime;
		if(t < 1) {
			float init   				= P1_BOUNCE * t;
			float start  				= P2_BOUNCE;
			float val    				= Mathf.Cos(init + start) * (MAX_SCALE * (1-t));
			if(val < 0.0f) val			= -val;
			val							+= 1.0f;
			tmpVec.x 					= val;
			tmpVec.y 					= val;
			tmpVec.z 					= 1.0f;
			enemyTransform.localScale 	= tmpVec;
		}
		else {
			t							 = 0.0f;
			state						 = LIVE;
			tmpVec.x 					 = 1.0f;
			tmpVec.y 					 = 1.0f;
			tmpVec.z 					 = 1.0f;
			enemyTransform.localScale 	 = tmpVec;
			if(enemyType == DIM_1) {
				scriptTCG.InitGenerator(
					enemyTransform,
					trailRender.time - 2,
					(float)(speed*0.35),
					-1,
					-1
				);				
			}
			else if(enemyType == DIM_2) {
				scriptTCG.InitGenerator(
					enemyTransform,
					trailRender.time - 0.5f,
					(float)(speed*0.125),
					-1,
					-1
				);				
			}
			else if(enemyType == DIM_3 && moveType == MOVE_SPIRAL_EXT) {
				scriptTCG.InitGenerator(
					enemyTransform,
					trailRender.time - 0.5f,
					(float)(speed*0.020),
					-1,
					-1
				);		
			}
			else if(enemyType == DIM_3 && moveType == MOVE_SPIRAL_INT) {
				scriptTCG.InitGenerator(
					enemyTransform,
					trailRender.time - 0.75f,
					(float)(speed*0.020),
					-1,
					-1
				);		
			}
		}
	}
		
	/// <summary>
	/// Linear blend from a to b driven by the shared t; it interpolates the raw degree values
	/// without wrapping at 360. When t reaches 1 it resets t and returns b exactly.
	/// </summary>
	private float LerpAngle (float a, float b, float speed) {
		t				+= Time.deltaTime * speed;
		float z;
		if(t < 1) {
			z			= a*(1-t) + b*t;
		}
		else {
			t			= 0;
			z			= b;
		}
		return z;
	}
}
