/*
 * Runs the head of a snake enemy through its life. InitEnemy sets a movement pattern, radii and
 * score from the type code. Each unpaused Update then runs the states BORN → LIVE → ZOMBIE → DEAD.
 * BORN plays a one-second scale bounce. LIVE and ZOMBIE run one of three steering routines plus a
 * border check every 0.3 s that sets isOut. DEAD fades the sprite and destroys the object.
 * OnTriggerStay2D uses the other collider's tag or components to decide whether the snake dies,
 * the player dies or the shield explodes. EnemySnakeManager reads state, isOut and score, and
 * calls ClearEnemy.
 */
using UnityEngine;

[System.Serializable()]
public class EnemySnake : MonoBehaviour{
	
	/// <summary>
	/// Margin between random waypoints and the player limits, so waypoints fall in [-PLAYER_X_LIMIT
	/// + 4.25, PLAYER_X_LIMIT - 4.25], and the same for y.
	/// </summary>
	public static float OFFSET = 4.25f;
	
	/// <summary>
	/// A candidate waypoint this close to the head or closer is rejected, and a new one is drawn on
	/// the next frame.
	/// </summary>
	public static float MIN_DISTANCE = 6;
	
	public static int MOVE_SIN = 0;
	public static int MOVE_PATH = 1;
	public static int MOVE_TOWARDS = 2;
	/// <summary>
	/// MOVE_TTL is the seconds of steering before GO_AWAY is forced. ATTACK_TTL is the seconds
	/// spent in REACH_POINT before a charge at the player.
	/// </summary>
	public static float MOVE_TTL = 25;
	public static float ATTACK_TTL = 7;
	
	public static int SNK_1 = 1;
	public static int SNK_2 = 2;
	public static int SNK_3 = 3;
	public static int SNK_MID_BOSS = 4;
	
	public static int SCORE_SNK_1 = 100;
	public static int SCORE_SNK_2 = 150;
	public static int SCORE_SNK_3 = 200;
	
	/// <summary>
	/// BORN while bouncing in, LIVE while it can hit and be hit, ZOMBIE after being killed (fading
	/// to half alpha), DEAD while ClearEnemy fades it out and destroys it.
	/// </summary>
	public static int BORN = 0;
	public static int LIVE = 1;
	public static int DEAD = 2;
	public static int ZOMBIE = 3;
	public int state = 0;
	
	/// <summary>
	/// CHOOSE_POINT and REACH_POINT alternate. GO_AWAY is final. Only MoveTowards enters
	/// ATTACK_PLAYER.
	/// </summary>
	public static int CHOOSE_POINT = 0;
	public static int REACH_POINT = 1;
	public static int GO_AWAY = 2;
	public static int ATTACK_PLAYER = 3;
	public int moveState = 0;
	
	/// <summary>
	/// Attack steps, run in the order ORIENTATION, MOVE, ORIENTATION_BACK, MOVE_BACK.
	/// </summary>
	public static int ORIENTATION = 1;
	public static int MOVE = 2;
	public static int ORIENTATION_BACK = 3;
	public static int MOVE_BACK = 4;
	public int moveSubState = 0;
	
	public static int NONE = 0;
	
	public float speed;
	public float rotSpeed;
	
	private int enemyType;
	private int moveType;
	
	private float moveTimer;
	private float attackTimer;
	private float attackSpeed;
	private float rotAttackSpeed;
		
	/// <summary>
	/// Seconds elapsed in the birth bounce; set back to 0 when the bounce ends.
	/// </summary>
	private float t;
	private Vector3	tmpVec;
	private Vector3	dirVector;
	
	public static float MAX_SCALE = 0.7f;
	/// <summary>
	/// With BOUNCE 4, cos(4πt + 3π/2) equals sin(4πt), so the bounce has four swells within its one
	/// second.
	/// </summary>
	public static float BOUNCE = 4;
	public static float P1_BOUNCE = Mathf.PI * BOUNCE;
	public static float P2_BOUNCE = 3*Mathf.PI/2;
	
	public static float BORDER_CHECK_TTL = 0.3f;
	/// <summary>
	/// Counts up to BORDER_CHECK_TTL between border checks. It is set to -1 once the snake has left
	/// the field, which also makes the fades in Update and ClearEnemy run at their fastest rate.
	/// </summary>
	private float timerBorderCheck = 0;
	/// <summary>
	/// Set by the first check that finds the head inside the limits, so a snake spawned outside the
	/// field is not marked out before it enters.
	/// </summary>
	public bool hasBecameVisible = false;
	
	public int score;
	
	private Vector3		nextPoint;
	private Vector3		returnPoint;
	
	public float liveRadius;
	public float hyperlightRadius;
	
	public float angularSpeed;
	
	private float currentAngle;
	/// <summary>
	/// Turning gain for MoveSin, in degrees per second at full sine. It starts at 100 and is raised
	/// to 200 for good once the phase passes π.
	/// </summary>
	private float	k;
	
	/// <summary>
	/// Either 1 or -1, drawn per SNK_1 snake; it mirrors the sine turn so that some snakes curl the
	/// other way.
	/// </summary>
	private int sinVerse;
	
	/// <summary>
	/// Set once a snake that had been visible leaves the field. The manager clears the snake when
	/// the head and all followers are out.
	/// </summary>
	public bool isOut = false;
	
	public Sprite enemyWhiteSprite;
	
	private Transform enemyTransform;
	private SpriteRenderer enemyRenderer;
	private CircleCollider2D enemyCollider;
	private Transform playerTransform;
	public Transform explosionFXPrefab;
	
	/// <summary>
	/// Must run before Update, because Update uses the cached components and playerTransform. A
	/// type other than SNK_1 to SNK_3 leaves moveType unchanged.
	/// </summary>
	public void InitEnemy(Transform plt, int ety){
		state = BORN; 
		playerTransform = plt;
		
		enemyType = ety;
		
		hasBecameVisible = false;
		timerBorderCheck = 0;
		isOut = false;
		
		enemyTransform = (Transform)GetComponent(typeof(Transform));
		enemyRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		enemyCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		
		if (enemyType == SNK_1){
			
			moveType = MOVE_SIN;
			currentAngle = 0;
			k = 100;
			liveRadius = 0.7f;
			hyperlightRadius = 1.0f;
			score = SCORE_SNK_1;
			
			// The integer Random.Range excludes its upper bound, so this gives 0 or 1 with equal
			// odds.
			if (Random.Range(0,2) == 1) sinVerse = -1;
			else sinVerse = 1;
			
		} else if (enemyType == SNK_2){
			
			moveType = MOVE_PATH;
			moveState = CHOOSE_POINT;
			// Only z matters here; CHOOSE_POINT fills in x and y.
			nextPoint = new Vector3(0, 0, enemyTransform.position.z);
			liveRadius = 1.0f;
			hyperlightRadius = 1.2f;
			score = SCORE_SNK_2;
			moveTimer = 0;
			
		} else if (enemyType == SNK_3){
			
			moveType = MOVE_TOWARDS;
			moveState = CHOOSE_POINT;
			moveSubState = NONE;
			nextPoint = new Vector3(0, 0, enemyTransform.position.z);
			returnPoint = nextPoint;
			liveRadius = 1.0f;
			hyperlightRadius = 1.2f;
			score = SCORE_SNK_3;
			moveTimer = 0;
			attackTimer = 0;
			// Charge speeds are taken from speed and rotSpeed at this call. For example, speed 2
			// gives an attackSpeed of 6, and changing speed later does not change it.
			attackSpeed = speed * 3;
			rotAttackSpeed = rotSpeed * 2;
			
		}
		
    }
	
	
	/*************/
	/* U P D A T E */
	/*************/
	
	public void Update () {
		
		// Every timer advances by Time.deltaTime after this check, so pausing freezes them all.
		if (LoopHandler.gameInPause) return;
		
		if (state == BORN){
			
			Bounce();
				
		} else if (state == LIVE || state == ZOMBIE){
			
			// A ZOMBIE snake keeps moving while it fades, but only down to 0.5 alpha. ClearEnemy
			// fades the other half after the manager clears the snake.
			if (state == ZOMBIE){
				
				// on fait disparaitre le serpent
				if (enemyRenderer.color.a > 0.5f){
					
					// Fade rate in alpha per second: 1 on high quality, 2 at MID_GFX or below, and
					// 4 once the snake has left the field. At 60 fps the high-quality rate is
					// about 0.017 per frame.
					if (LoopHandler.gameGfxQuality > LoopHandler.MID_GFX && timerBorderCheck != -1) enemyRenderer.color = new Color(enemyRenderer.color.r, enemyRenderer.color.g, enemyRenderer.color.b, enemyRenderer.color.a - Time.deltaTime);
					else if (LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX && timerBorderCheck != -1) enemyRenderer.color = new Color(enemyRenderer.color.r, enemyRenderer.color.g, enemyRenderer.color.b, enemyRenderer.color.a - Time.deltaTime * 2);
					else enemyRenderer.color = new Color(enemyRenderer.color.r, enemyRenderer.color.g, enemyRenderer.color.b, enemyRenderer.color.a - Time.deltaTime * 4);
					
					if (enemyRenderer.color.a < 0.5f) enemyRenderer.color = new Color(enemyRenderer.color.r, enemyRenderer.color.g, enemyRenderer.color.b, 0.5f);
				}
				
			}
			
			if (moveType == MOVE_SIN) this.MoveSin();
			else if (moveType == MOVE_PATH) this.MovePath();
			else if (moveType == MOVE_TOWARDS) this.MoveTowards();
			
			if (!isOut){
				timerBorderCheck += Time.deltaTime;
			
				if (timerBorderCheck >= BORDER_CHECK_TTL){
					// Subtracting the period instead of resetting it keeps the checks on a 0.3 s
					// grid even when a frame overshoots.
					timerBorderCheck -= BORDER_CHECK_TTL;
					
					float px = enemyTransform.position.x;
					float nx = px;
					float py = enemyTransform.position.y;
					float ny = py;
					
					// si on est dans ou hors des limites du terrain
					if (nx > InGameHandler.X_LIMIT || px < -InGameHandler.X_LIMIT || ny > InGameHandler.Y_LIMIT || py < -InGameHandler.Y_LIMIT){
						if (hasBecameVisible){ 
							// This -1 value also stops the timer because isOut is now true, and it
							// selects the fastest fade rate.
							timerBorderCheck = -1;
							isOut = true;
						}
					}	else{
						if (!hasBecameVisible)	hasBecameVisible = true; 
					}
				}
			}
			
			
			
		} else if (state == DEAD){
			
			// DEAD is only reached through ClearEnemy, which then runs every frame until alpha
			// reaches 0.
			ClearEnemy();
			
		}
		
    }
	
	/// <summary>
	/// From LIVE or BORN, it sets DEAD, drops the collider and shows the white sprite. From ZOMBIE,
	/// DestroyEnemy has already done that, so it only sets DEAD. Every call then lowers alpha by
	/// one frame's worth of fade.
	/// </summary>
	public void ClearEnemy(){
		
		if (state != DEAD && state != ZOMBIE){ // la premiere fois
			
			state = DEAD;
			
			Destroy(enemyCollider);
			enemyRenderer.sprite = enemyWhiteSprite;
			
		} else if (state == ZOMBIE) state = DEAD; // collision avec le bouclier
		
		if (LoopHandler.gameGfxQuality > LoopHandler.MID_GFX && timerBorderCheck != -1) enemyRenderer.color = new Color(enemyRenderer.color.r, enemyRenderer.color.g, enemyRenderer.color.b, enemyRenderer.color.a - Time.deltaTime);
		else if (LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX && timerBorderCheck != -1) enemyRenderer.color = new Color(enemyRenderer.color.r, enemyRenderer.color.g, enemyRenderer.color.b, enemyRenderer.color.a - Time.deltaTime * 2);
		else enemyRenderer.color = new Color(enemyRenderer.color.r, enemyRenderer.color.g, enemyRenderer.color.b, enemyRenderer.color.a - Time.deltaTime * 4);
		
		// Starting from the ZOMBIE floor of 0.5, this takes half a second at rate 1.
		if (enemyRenderer.color.a <= 0) Destroy(this.gameObject);
	}
	
	
	/// <summary>
	/// Runs on each physics step while the colliders overlap, and only the first matching branch
	/// acts. Weapon hits kill any snake past BORN. A barrier kills only a LIVE snake, and only when
	/// the barrier itself is LIVE.
	/// </summary>
	public void OnTriggerStay2D(Collider2D other){
		
		// Seeker search zones only overlap the snake; they never count as hits.
		if (other.CompareTag(InGameHandler.SEEKER_SEARCH_TAG) || other.CompareTag(InGameHandler.ENEMY_SEEKER_SEARCH_TAG)) return;
		
		LaserBarrier lS = (LaserBarrier)other.GetComponent(typeof(LaserBarrier));
		
		if (lS != null && state == LIVE){ 
			 
			// If a LIVE snake touches a barrier that is not LIVE, nothing happens, because lS
			// being non-null skips every other branch.
			if (lS.state == LaserBarrier.LIVE){
				DestroyEnemy(true);
				// sound
				if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_LASER_EXPLODE);
			}
			
		} else if (other.CompareTag(InGameHandler.WEAPON_TAG) && state != BORN){
			
			DestroyEnemy(true);
			// sound
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
			
		} else if (other.CompareTag(InGameHandler.WEAPON_MGUN_TAG) && state != BORN){
			
			MachineGunFXHandler mgS = (MachineGunFXHandler) other.GetComponent(typeof(MachineGunFXHandler));
			// The bullet is used up by the hit, as well as killing the snake.
			mgS.DestroyBullet();
			DestroyEnemy(true);
			// sound
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
			
		} else if (other.CompareTag(InGameHandler.WEAPON_MISSLE_TAG) && state != BORN){
			
			SeekerMissleFXHandler smS = (SeekerMissleFXHandler) other.GetComponent(typeof(SeekerMissleFXHandler));
			smS.DestroyBullet();
			DestroyEnemy(true);
			// sound
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
			
		} else if (other.CompareTag(InGameHandler.WEAPON_VIRUS_TAG) && state != BORN){
			
			DestroyEnemy(true);
			// The virus is given the snake's position after the snake is marked destroyed.
			VirusFXHandler vS = (VirusFXHandler) other.GetComponent(typeof(VirusFXHandler));
			vS.DestroyVirus(enemyTransform.position);
			// sound
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
			
		} else {
			
			// For any other collider: while the player is hyper-light, in the MEGA sub-state, or
			// invincible after hyper-light, contact kills the snake.
			if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.subState == PlayerHandler.MEGA || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible)){
			
				if (state == LIVE){ // tue l'ennemi
					
					DestroyEnemy(true);
				
					// sound
					if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
				
					return;
				}
				
			}
			
			// Otherwise an active shield (BORN or LIVE) destroys the snake. The inner if has no
			// braces and forms the whole body of this condition.
			if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE)
				if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE){
					
				if (!PlayerHandler.isGhost) ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;	// le bouclier actif explose tout sauf le joueur
				
				DestroyEnemy(true);
				
				// sound
				if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
				
				return;
			}
			
			// With no shield or invincibility, a LIVE snake kills the player. In ghost mode with
			// no shield, neither the snake nor the player is harmed.
			if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE && !PlayerHandler.isGhost) { 
				PlayerHandler.state = PlayerHandler.DEAD; // perdu pour le joueur
			}
			
		}
		
	}
	
	/// <summary>
	/// Sets ZOMBIE so that Update starts the fade. The manager clears the snake once the head and
	/// every follower are ZOMBIE. Every call in this class passes true.
	/// </summary>
	private void DestroyEnemy(bool particles){
		
		state = ZOMBIE;
		Destroy(enemyCollider);
		enemyRenderer.sprite = enemyWhiteSprite;
		
		if (particles){
			
			// particles
			Transform sparkFX = (Transform) Instantiate((Object)explosionFXPrefab, enemyTransform.position,  explosionFXPrefab.rotation); 
			// Parenting to the head's parent instead of the head means destroying the head object
			// does not take the effect with it.
			sparkFX.parent = enemyTransform.parent;
			
			// On N3DS the explosion is fixed at 15 particles.
			if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS){
				ParticleEmitter particlePE = null;
				particlePE = (ParticleEmitter)sparkFX.GetComponent(typeof(ParticleEmitter));
				
				particlePE.minEmission = 15;
				particlePE.maxEmission = 15;
			}
			
		}
	}
	
	/// <summary>
	/// The head always moves forward along its local up. Its heading turns at
	/// sin(currentAngle)·k·sinVerse degrees per second, tracing a wave. For example, with
	/// angularSpeed 2 the phase reaches π/2 after 0.785 s, turning at 100°/s. At phase π the turn
	/// changes sign and k becomes 200. The phase never wraps.
	/// </summary>
	private void MoveSin(){
		
		float moveDelta = speed * Time.deltaTime;
		
		currentAngle += Time.deltaTime * angularSpeed;
		if (currentAngle >= Mathf.PI) k = 200;
		
		float sinVal = Mathf.Sin(currentAngle);
		
		// rotation du serpent suivant une tangente de courbe en sinusoide
		enemyTransform.Rotate(0.0f, 0.0f, sinVal * k * sinVerse * Time.deltaTime);
		
		enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
		
	}
	
	/// <summary>
	/// Steering for SNK_2. CHOOSE_POINT draws points until one is farther than MIN_DISTANCE.
	/// REACH_POINT turns toward it and moves until within one frame's step. Once MOVE_TTL is
	/// reached, GO_AWAY holds for good and the snake goes straight until it leaves the field.
	/// </summary>
	private void MovePath(){
		
		// moveTimer stops growing at the limit, so this check sets GO_AWAY again on every later
		// frame.
		if (moveTimer >= MOVE_TTL){ // on recherche un autre point a atteindre pour sortir
			moveState = GO_AWAY;
		} else {
			moveTimer += Time.deltaTime;
		}
		
		float moveDelta = 0.0f;
		float rotDelta = 0.0f;
		// This local hides the field that MoveSin uses.
		float currentAngle = 0.0f;
		
		if (moveState == CHOOSE_POINT) {
			
			nextPoint.x = Random.Range(-PlayerHandler.PLAYER_X_LIMIT + OFFSET, PlayerHandler.PLAYER_X_LIMIT - OFFSET);
			nextPoint.y = Random.Range(-PlayerHandler.PLAYER_Y_LIMIT + OFFSET, PlayerHandler.PLAYER_Y_LIMIT - OFFSET);
			
			// A rejected point keeps CHOOSE_POINT, but this frame still steers toward it.
			if (Vector3.Distance(enemyTransform.position, nextPoint) <= MIN_DISTANCE) { 
				// on le choisit pas un nouveau
			} else {
				// le point est ok pour atteindre
				moveState = REACH_POINT;
			}
			
			moveDelta = speed * Time.deltaTime;	
			
			// update de l'orientation pour regarder le point
			dirVector = nextPoint - enemyTransform.position;
			dirVector = dirVector.normalized;
			
			// The negated result is passed straight to Rotate, so it is compared in the same units
			// as rotSpeed.
			currentAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
			
			if (currentAngle != 0){
				
				rotDelta = rotSpeed * Time.deltaTime;
			
				// The turn is clamped. With rotSpeed 180 and dt 0.02, the limit is 3.6 per frame:
				// an error of 10 turns by 3.6, and an error of 2 turns by exactly 2 and lines up.
				if (Mathf.Abs(currentAngle) > rotDelta) enemyTransform.Rotate(0.0f, 0.0f, Mathf.Sign(currentAngle) * rotDelta);
				else enemyTransform.Rotate(0.0f, 0.0f, currentAngle);
			}
			
			enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
			
		} else if (moveState == REACH_POINT){
			
			moveDelta = speed * Time.deltaTime;	
			
			// update de l'orientation pour regarder le point
			dirVector = nextPoint - enemyTransform.position;
			dirVector = dirVector.normalized;
			
			currentAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
			
			if (currentAngle != 0){
				
				rotDelta = rotSpeed * Time.deltaTime;
			
				if (Mathf.Abs(currentAngle) > rotDelta) enemyTransform.Rotate(0.0f, 0.0f, Mathf.Sign(currentAngle) * rotDelta);
				else enemyTransform.Rotate(0.0f, 0.0f, currentAngle);
			}
			
			enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
			
			// The arrival tolerance is this frame's step. With speed 5 and dt 0.02, the point
			// counts as reached within 0.1.
			if (!(Vector3.Distance(enemyTransform.position, nextPoint) > moveDelta)) moveState = CHOOSE_POINT;
			
		} else if (moveState == GO_AWAY){
			
			moveDelta = speed * Time.deltaTime;	
			enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
			
		}
		
	}
	
	/// <summary>
	/// Steering for SNK_3. It uses the same waypoint loop as MovePath. After ATTACK_TTL seconds in
	/// REACH_POINT, it charges the player's position at that moment and then goes back to where the
	/// charge began.
	/// </summary>
	private void MoveTowards(){
		
		// Runs before the attack trigger on every frame. Once moveTimer reaches MOVE_TTL, this
		// forces GO_AWAY, abandoning any attack in progress.
		if (moveTimer >= MOVE_TTL){ // on recherche un autre point a atteindre pour sortir	
			moveState = GO_AWAY;
		} else {
			moveTimer += Time.deltaTime;
		}
		
		// attackTimer advances only in REACH_POINT, so time spent choosing points or attacking
		// does not count toward the next charge.
		if (attackTimer >= ATTACK_TTL){ // on recherche un autre point a atteindre pour attaquer le joueur
			
			moveState = ATTACK_PLAYER;
			moveSubState = ORIENTATION;
			attackTimer = 0;
			
			// point initial retour pendant l'attaque
			returnPoint.x = enemyTransform.position.x;
			returnPoint.y = enemyTransform.position.y;
			
			// point cible de l'attaque
			nextPoint.x = playerTransform.position.x;
			nextPoint.y = playerTransform.position.y;
		
			// oriente vers la cible
			dirVector = nextPoint - enemyTransform.position;
			dirVector = dirVector.normalized;
			
		}
		
		float moveDelta = 0.0f;
		float rotDelta = 0.0f;
		float currentAngle = 0.0f;
		
		if (moveState == CHOOSE_POINT) {
			
			nextPoint.x = Random.Range(-PlayerHandler.PLAYER_X_LIMIT + OFFSET, PlayerHandler.PLAYER_X_LIMIT - OFFSET);
			nextPoint.y = Random.Range(-PlayerHandler.PLAYER_Y_LIMIT + OFFSET, PlayerHandler.PLAYER_Y_LIMIT - OFFSET);
			
			if (Vector3.Distance(enemyTransform.position, nextPoint) <= MIN_DISTANCE) { 
				// on le choisit pas un nouveau
			} else {
				// le point est ok pour atteindre
				moveState = REACH_POINT;
			}
			
			moveDelta = speed * Time.deltaTime;	
			
			// update de l'orientation pour regarder le point
			dirVector = nextPoint - enemyTransform.position;
			dirVector = dirVector.normalized;
			
			currentAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
			
			if (currentAngle != 0){
				
				rotDelta = rotSpeed * Time.deltaTime;
			
				if (Mathf.Abs(currentAngle) > rotDelta) enemyTransform.Rotate(0.0f, 0.0f, Mathf.Sign(currentAngle) * rotDelta);
				else enemyTransform.Rotate(0.0f, 0.0f, currentAngle);
			}
			
			enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
			
		} else if (moveState == REACH_POINT){
			
			attackTimer += Time.deltaTime;
			
			moveDelta = speed * Time.deltaTime;	
			
			// update de l'orientation pour regarder le point
			dirVector = nextPoint - enemyTransform.position;
			dirVector = dirVector.normalized;
			
			currentAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
			
			if (currentAngle != 0){
				
				rotDelta = rotSpeed * Time.deltaTime;
			
				if (Mathf.Abs(currentAngle) > rotDelta) enemyTransform.Rotate(0.0f, 0.0f, Mathf.Sign(currentAngle) * rotDelta);
				else enemyTransform.Rotate(0.0f, 0.0f, currentAngle);
				
			}
			
			enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
			
			if (!(Vector3.Distance(enemyTransform.position, nextPoint) > moveDelta)) moveState = CHOOSE_POINT;
			
		} else if (moveState == ATTACK_PLAYER){
			
			if (moveSubState == ORIENTATION){
				
				// Turns at rotAttackSpeed (twice rotSpeed) without moving. MOVE begins only when
				// the heading lines up exactly.
				rotDelta = rotAttackSpeed * Time.deltaTime;
				
				currentAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
				
				if (Mathf.Abs(currentAngle) > rotDelta) enemyTransform.Rotate(0.0f, 0.0f, Mathf.Sign(currentAngle) * rotDelta);
				else {
					enemyTransform.Rotate(0.0f, 0.0f, currentAngle);
					moveSubState = MOVE;
				}
				
			} else if (moveSubState == MOVE){
				
				// Charges straight at attackSpeed (three times speed) with no steering.
				moveDelta = attackSpeed * Time.deltaTime;
				
				enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
				
				if (!(Vector3.Distance(enemyTransform.position, nextPoint) > moveDelta)) {
				
					moveSubState = ORIENTATION_BACK;
					
					// oriente vers la cible
					dirVector = returnPoint - enemyTransform.position;
					dirVector = dirVector.normalized;
					
				}
				
			} else if (moveSubState == ORIENTATION_BACK){
				
				// Turns back twice as fast as the first turn, which is four times rotSpeed.
				rotDelta = rotAttackSpeed * Time.deltaTime * 2;
				
				currentAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, enemyTransform.up);
				
				if (Mathf.Abs(currentAngle) > rotDelta) enemyTransform.Rotate(0.0f, 0.0f, Mathf.Sign(currentAngle) * rotDelta);
				else {
					enemyTransform.Rotate(0.0f, 0.0f, currentAngle);
					moveSubState = MOVE_BACK;
				}
				
			} else if (moveSubState == MOVE_BACK){
				
				moveDelta = attackSpeed * Time.deltaTime;
				
				enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
				
				// Back at the start point, waypoints resume. moveSubState stays MOVE_BACK until
				// the next attack sets it to ORIENTATION.
				if (!(Vector3.Distance(enemyTransform.position, returnPoint) > moveDelta)) moveState = CHOOSE_POINT;
				
			}
			
			
		} else if (moveState == GO_AWAY){
			
			moveDelta = speed * Time.deltaTime;	
			enemyTransform.position = enemyTransform.position + enemyTransform.up * moveDelta;
			
		}
	}
	
	/// <summary>
	/// For the first second, the x and y scale are finalScale + |cos(4πt + 3π/2)|·0.7·(1−t), and z
	/// stays at finalScale. For SNK_1 at t = 0.125 this gives 1 + 0.7·0.875 ≈ 1.61, and at t = 0.25
	/// it is back to 1.0. From t ≥ 1 the snake is LIVE.
	/// </summary>
	private void Bounce(){
		
		t += Time.deltaTime;
		
		float finalScale = 0.0f;
		
		if (enemyType != SNK_1) finalScale = 1.3f;
		else finalScale = 1.0f;
		
		// le bounce
		if (t < 1) {
			
			float p1 = P1_BOUNCE * t;
			float p2 = P2_BOUNCE;
			
			float scaleVal = Mathf.Cos(p1 + p2) * MAX_SCALE * (1-t);
			
			if (scaleVal < 0) scaleVal = -scaleVal;
			
			scaleVal = scaleVal + finalScale;
			
			tmpVec.x = scaleVal;
			tmpVec.y = scaleVal;
			tmpVec.z = finalScale;
			
			enemyTransform.localScale = tmpVec;
			
		} else {
			
			t = 0;
			state = LIVE;
			
			tmpVec.x = finalScale;
			tmpVec.y = finalScale;
			tmpVec.z = finalScale;
			
			enemyTransform.localScale = tmpVec;
			
		}
		
	}
	
}
