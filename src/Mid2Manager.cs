/*
 * Drives a mid-level boss head that chases the player toward a random offset, flies past, and
 * repeats, while the FollowPrevious body parts in fpScripts trail it. InitManager must run first:
 * it caches the components, places the boss root off-screen and resets the HP, speeds and timers
 * that Update relies on. Each Update moves the state through BORN, MID_BOSS_LIVE, the local ZOMBIE
 * fade and DEAD, moving the head with MoveChase and playing Bounce after a hit. OnTriggerStay2D
 * applies hits from a hyper-light player or kills a vulnerable one, and ClearBoss fades everything
 * out and destroys the boss root.
 */
using System;
using UnityEngine;

    //-----------------------------------
    public class Mid2Manager : MonoBehaviour
    //-----------------------------------
    {
		public int state;

		/// <summary>
		/// Offset added to the player's position to form the chase target; it is zeroed whenever
		/// the head leaves the play bounds, so the head then aims straight at the player.
		/// </summary>
		private Vector3 deltaPos = Vector3.zero;

		/// <summary>
		/// Values for moveState: REACH_PLAYER turns and accelerates toward the target, while
		/// PLAYER_REACHED flies straight on and slows down.
		/// </summary>
		public static int REACH_PLAYER = 0;
		public static int PLAYER_REACHED = 1;

	    public static int			BOSS_SCORE = 200;
		private int					score;

		private int					bossHP;
		public static int			BOSS_HP = 5;
		/// <summary>
		/// Static, so every instance shares it; it is set true on each frame the head is in
		/// PLAYER_REACHED and reset to false only by InitManager.
		/// </summary>
		public static bool			shootNow;
		private float				shootTimer;
		private float				shootTimerTTL;

	/// <summary>
	/// Local state value used in place of a BossCommon state while the killed head fades to half
	/// alpha and waits for its body parts.
	/// </summary>
	public static int			ZOMBIE = 10;

		// member attribute(s) from Unity Editor
		public float moveState;
		public int subState;
		public float speed;
		public float liveRadius;
		public float hyperlightRadius;
		public float delayTimer;
	public float rotateSpeed;
		public static float MAX_SCALE = 0.7f;
		public static float BOUNCE = 4;
		/// <summary>
		/// 4π, the phase rate of Bounce, which gives four humps over one second of t.
		/// </summary>
		public static float P1_BOUNCE = (float) Math.PI * BOUNCE;
		/// <summary>
		/// 1.5π offset; cos(x + 1.5π) equals sin(x), so each Bounce hump starts and ends at the
		/// resting scale.
		/// </summary>
		public static float P2_BOUNCE = (float) Math.PI + ((float) Math.PI / 2);
		public static float DEFAULT_SCALE = 1.5f;
		
		/// <summary>
		/// Seconds elapsed in the current Bounce; it is reset to zero when a bounce ends.
		/// </summary>
		float t;
		
		/// <summary>
		/// Scratch vector shared by MoveChase for the bounds checks and by Bounce for the scale.
		/// </summary>
		private Vector3 tmpVec = Vector3.zero;	

	    // member attribute(s)
	    private Transform bossTransform;
		/// <summary>
		/// Grandparent of the head; spawned explosion effects are parented here, so they are not
		/// children of the root that ClearBoss destroys.
		/// </summary>
		private Transform bossParent;
		private SpriteRenderer bossRenderer;
		private CircleCollider2D bossCollider;
		private Transform playerTransform;

		/// <summary>
		/// Trailing body parts; ZOMBIE waits for each part to reach FollowPrevious.ZOMBIE, and
		/// ClearBoss waits for every entry to be null or destroyed.
		/// </summary>
		public FollowPrevious[] fpScripts;

		public SpriteRenderer strokeRenderer;

		// FXE
		public Transform	explosionFX01Prefab;
		public Transform	explosionFX02Prefab;

		// public method(s)
		public Mid2Manager() : base()
		{
			shootTimerTTL = 0.6f;
		}

		//----------------------------------
		// public methods
		//----------------------------------
		public virtual void InitManager(Transform plt, int numBodyParts, float spd, float atkFreq, float shootSpeed, Color color)
		{
			state = BossCommon.BORN;

		    playerTransform = plt;

		    score = BOSS_SCORE;
		    bossHP = BOSS_HP;

		    shootNow = false;

			foreach(FollowPrevious ua in fpScripts)
				ua.InitBoss(plt);

		    bossTransform = GetComponent<Transform>();
			bossRenderer = GetComponent<SpriteRenderer>();
			bossCollider = GetComponent<CircleCollider2D>();

			// Assumes the head sits two levels below the boss root; bossTransform.parent is the
			// root that is positioned below and destroyed by ClearBoss.
			bossParent = bossTransform.parent.parent;
		    
		    subState = BossCommon.NONE;

		    moveState = REACH_PLAYER;
		    speed = 5.0f;
		    liveRadius = 0.7f;
		    hyperlightRadius = 1.0f;
		    rotateSpeed = 20.0f;			
			delayTimer = 0.0f;

		    shootTimerTTL = 0.6f;
		    shootTimer = shootTimerTTL;

			bossRenderer.color = color;

			// init position (on the platform)
			int randSide = UnityEngine.Random.Range(0, 4);
			// First chase offset: randSide (0 to 3) picks the player's right, left, up or down
			// axis, deltaX of 1 to 4 sets the distance along it, and deltaY of -4 to 4 sets the
			// sideways shift. For side 2 with 3 and -1, the target is 3 units along the player's
			// up and 1 unit to its left.
			float deltaX = UnityEngine.Random.Range(1.0f, 4.0f);
			float deltaY = UnityEngine.Random.Range(-4.0f, 4.0f);

			if(randSide == 0)
				deltaPos = playerTransform.right * deltaX + playerTransform.up * deltaY;
			else if(randSide == 1)
				deltaPos = -playerTransform.right * deltaX + playerTransform.up * deltaY;
			else if(randSide == 2)
				deltaPos = playerTransform.up * deltaX + playerTransform.right * deltaY;
			else if(randSide == 3)
				deltaPos = -playerTransform.up * deltaX + playerTransform.right * deltaY;

			// The root spawns 10 units past the right, left, top or bottom play limit, centered on
			// the other axis at depth Z_START_POS, so the head enters from off-screen.
			randSide = UnityEngine.Random.Range(0, 4);
			
			if(randSide == 0)
				bossTransform.parent.position = new Vector3(InGameHandler.X_LIMIT + 10.0f, 0, InGameHandler.Z_START_POS);
			else if(randSide == 1)
				bossTransform.parent.position = new Vector3(-InGameHandler.X_LIMIT - 10.0f, 0, InGameHandler.Z_START_POS);
			else if(randSide == 2)
				bossTransform.parent.position = new Vector3(0, InGameHandler.Y_LIMIT + 10.0f, InGameHandler.Z_START_POS);
			else if(randSide == 3)
				bossTransform.parent.position = new Vector3(0, -InGameHandler.Y_LIMIT - 10.0f, InGameHandler.Z_START_POS);

			EnemyGenerator.bossPhase = BossCommon.MID_BOSS_LIVE;
		}

		//-----
		public virtual void Update()
		{
			if(LoopHandler.gameInPause)
				return;

			// The hit circle widens from 0.7 to 1.0 while the player is in hyper light; in other
			// player states the last radius is kept. The null check skips resizing once the
			// collider has been destroyed.
			if(bossCollider != null)
			{
				if(PlayerHandler.state == PlayerHandler.HYPER_LIGHT)
					bossCollider.radius = hyperlightRadius;
				else if(PlayerHandler.state == PlayerHandler.LIVE)
					bossCollider.radius = liveRadius;
			}

			// BORN lasts exactly one frame.
			if(state == BossCommon.BORN)
			{
				state = BossCommon.MID_BOSS_LIVE;
			}
			else if(state == BossCommon.MID_BOSS_LIVE || state == ZOMBIE)
			{
				// In ZOMBIE both sprites fade to a floor of 0.5 alpha, at 1 per second above
				// MID_GFX quality and 2 per second otherwise, so from full alpha this takes 0.5 s
				// or 0.25 s.
				if(state == ZOMBIE)
				{
					// alpha anim
					if(bossRenderer.color.a > 0.5f)
					{
						if(LoopHandler.gameGfxQuality > LoopHandler.MID_GFX)
						{
							bossRenderer.color = new Color(bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a - Time.deltaTime);
						}
						else if(LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX)
						{
							bossRenderer.color = new Color(bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a - Time.deltaTime * 2.0f);
						}
						else
						{
							bossRenderer.color = new Color(bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a - Time.deltaTime * 4.0f);
						}
						
						// min 0.5
						if(bossRenderer.color.a < 0.5f)
						{
							bossRenderer.color = new Color(bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, 0.5f);
						}
					}
					
					if(strokeRenderer.color.a > 0.5f)
					{
						if(LoopHandler.gameGfxQuality > LoopHandler.MID_GFX)
						{
							strokeRenderer.color = new Color(strokeRenderer.color.r, strokeRenderer.color.g, strokeRenderer.color.b, strokeRenderer.color.a - Time.deltaTime);
						}
						else if(LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX)
						{
							strokeRenderer.color = new Color(strokeRenderer.color.r, strokeRenderer.color.g, strokeRenderer.color.b, strokeRenderer.color.a - Time.deltaTime * 2.0f);
						}
						else
						{
							strokeRenderer.color = new Color(strokeRenderer.color.r, strokeRenderer.color.g, strokeRenderer.color.b, strokeRenderer.color.a - Time.deltaTime * 4.0f);
						}
						// min 0.5
						if(strokeRenderer.color.a < 0.5f)
						{
							strokeRenderer.color = new Color(strokeRenderer.color.r, strokeRenderer.color.g, strokeRenderer.color.b, 0.5f);
						}
					}
					
					// Destruction waits until every body part reports FollowPrevious.ZOMBIE; with
					// an empty fpScripts it happens on the first ZOMBIE frame.
					bool canDestroy = true;
					for(int i = 0; i < fpScripts.Length; i++)
					{
						if(fpScripts[i].state != FollowPrevious.ZOMBIE)
						{
							canDestroy = false;
							break;
						}
					}
					
					if(canDestroy)
					{
						state = BossCommon.DEAD;
						foreach(FollowPrevious ua in fpScripts)
							ua.state = FollowPrevious.DEAD;
					}
				}
				
				// The head keeps moving while dying; MoveChase pulses the alpha only in
				// MID_BOSS_LIVE, so it does not overwrite the ZOMBIE fade.
				MoveChase();
				
				if(subState == BossCommon.DAMAGED_PHASE_1)
				{
					if(Bounce() == true)
					{
						subState = BossCommon.NONE;
						// Reverses the 0.1 slowdown applied by the hit in OnTriggerStay2D once the
						// bounce ends; MoveChase then clamps speed back into its 5–15 or 5–10
						// range.
						speed *= 10.0f;
					}
				}
			}
			else if(state == BossCommon.DEAD)
			{
				ClearBoss();
			}
		}

		//-----
		public virtual void ClearBoss()
		{
			// Deactivate collider
			if(state != BossCommon.DEAD)
			{
				// On the first call from a state other than DEAD, this does the one-time teardown.
				// A ZOMBIE head has already lost its collider and turned white, so only other
				// states do that here. Body parts are cleared, and DEAD makes later frames skip
				// this block.
				if(state != ZOMBIE)
				{
					Destroy(bossCollider);
					
					// rendu
					bossRenderer.color = Color.white;
					strokeRenderer.color = Color.white;
				}

				foreach(FollowPrevious ua in fpScripts)
					ua.Clear();

				state = BossCommon.DEAD;
			}

			// alpha anim
			if(LoopHandler.gameGfxQuality > LoopHandler.MID_GFX)
			{
				// Alpha drops by 1 per second above MID_GFX and by 2 per second otherwise, so a
				// full-alpha sprite fades out in one second or half a second.
				bossRenderer.color = new Color(bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a - Time.deltaTime);
				strokeRenderer.color = new Color(strokeRenderer.color.r, strokeRenderer.color.g, strokeRenderer.color.b, strokeRenderer.color.a - Time.deltaTime);
			}
			else if(LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX)
			{
				bossRenderer.color = new Color(bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a - Time.deltaTime * 2.0f);
				strokeRenderer.color = new Color(strokeRenderer.color.r, strokeRenderer.color.g, strokeRenderer.color.b, strokeRenderer.color.a - Time.deltaTime * 2.0f);
			}

			// destroy
			if(bossRenderer.color.a <= 0 && strokeRenderer.color.a <= 0)
			{
				// The root is destroyed only once every fpScripts entry is null (which for Unity
				// objects includes destroyed ones) and while isBossLevel is still set; until then
				// this method keeps running on every DEAD frame.
				bool allFpClear = true;
				foreach(FollowPrevious ua in fpScripts)
				{
					if(ua != null)
					{
						allFpClear = false;
						break;
					}
				}

				if(allFpClear && EnemyGenerator.isBossLevel == true)
				{
					EnemyGenerator.isBossLevel = false;
					EnemyGenerator.bossPhase = BossCommon.DEAD;

					// Destroying the root also removes this head and everything under it.
					Destroy(bossTransform.parent.gameObject);

					// The roar plays only if the level is not being cleared, the player is not
					// dead and sound effects are on.
					if(InGameHandler.state != InGameHandler.NEED_CLEAR && PlayerHandler.state != PlayerHandler.DEAD && LoopHandler.gameSoundsFXOn != 0)
						AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
				}
			}
		}

		//----
		public virtual void OnTriggerStay2D(Collider2D other)
		{
			// Not for laser barrier
			if(other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
				return;

			if(other.CompareTag(InGameHandler.PLAYER_TAG))
			{
				// A player in hyper light, or live with post-hyper invincibility, damages the
				// head; any other player state takes the shield or kill path below.
				if(PlayerHandler.state == PlayerHandler.HYPER_LIGHT || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible))
				{
					if(state == BossCommon.MID_BOSS_LIVE && subState != BossCommon.DAMAGED_PHASE_1) // Attention subState en cours d'anim
					{					
						// DAMAGED_PHASE_1 starts Bounce in Update and cuts speed to a tenth until
						// it ends; with BOSS_HP at 5, the head needs five separate hits.
						subState = BossCommon.DAMAGED_PHASE_1;
						speed *= 0.1f;
						bossHP--;

						Transform tr = null;
						if(bossHP == 0)
						{
							// Score
							ScoreHandler.ComputeScore(score, false, true);

							// ZOMBIE blocks further damage, because the branch above requires
							// MID_BOSS_LIVE, and destroying the collider ends trigger contact.
							state = ZOMBIE;
							
							Destroy(bossCollider);
							bossRenderer.color = Color.white;
							strokeRenderer.color = Color.white;
							
							tr = (Transform) Instantiate(explosionFX01Prefab, bossTransform.position, explosionFX01Prefab.rotation);
							tr.parent = bossParent;

							if(LoopHandler.gameSoundsFXOn != 0)
								AudioManager.PlaySoundFX(AudioManager.BOSS_MID_EXPLODE);
						}
						else
						{
							tr = (Transform) Instantiate(explosionFX02Prefab, bossTransform.position, explosionFX02Prefab.rotation);
							tr.parent = bossParent;
							
							if(LoopHandler.gameSoundsFXOn != 0)
								AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
						}
					}
				}
				else
				{
					// collision avec le boss impossible si shield X
					if(state == BossCommon.MID_BOSS_LIVE && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
					{
						// If the shield is forming or up, a vulnerable live player who touches the
						// live head loses the shield instead of dying. A ghost player neither pops
						// the shield nor dies, and the return skips the kill below.
						if(ShieldFXHandler.state == ShieldFXHandler.BORN || (ShieldFXHandler.state == ShieldFXHandler.LIVE && state == BossCommon.MID_BOSS_LIVE))
						{
							if(PlayerHandler.isGhost == false)
								ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;

							return;
						}
					}
					
					if(state == BossCommon.MID_BOSS_LIVE && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
					{
						if(state == BossCommon.MID_BOSS_LIVE)
						{
							if(PlayerHandler.isGhost == false)
								PlayerHandler.state = PlayerHandler.DEAD;
						}
					}
				}
			}
		}

		/// <summary>
		/// Two-phase flight. REACH_PLAYER steers toward the player plus deltaPos with a limited
		/// turn rate while accelerating; PLAYER_REACHED flies straight along the current heading
		/// while slowing, then picks a new offset. In both phases the head moves along its -up
		/// axis.
		/// </summary>
		void MoveChase()
		{
			float deltaTime;
			// Frame time is capped at 1/16 s, so a 0.1 s frame counts as 0.0625 s; at speed 15
			// that moves the head about 0.94 units.
			float elapsed = Time.deltaTime;
			if(elapsed <= 1.0f / 16.0f)
				deltaTime = elapsed;
			else
				deltaTime = 1.0f / 16.0f;

			if(state == BossCommon.MID_BOSS_LIVE)
			{
				// PingPong over a 0.6 range plus 0.4 pulses the alpha between 0.4 and 1.0, with
				// each sweep taking 0.3 s of game time.
				float palpitate = 0.4f + Mathf.PingPong(Time.time * 2.0f, (1.0f - 0.4f));
				bossRenderer.color = new Color(bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, palpitate);
			}

			if(moveState == REACH_PLAYER)
			{
				// Speed gains 3 per second within 5 to 15, so from 5 it reaches 15 after about 3.3
				// s.
				speed = Mathf.Clamp(speed + deltaTime * 3.0f, 5.0f, 15.0f);
				
				// stop deltapos if outside of the bounds
				tmpVec = bossTransform.position;
				// Outside the player bounds, the turn rate rises 40 per second with no cap and the
				// offset is dropped, so the head curls back toward the player. Inside, the rate
				// climbs 20 per second up to 70, and any excess is cut back to 70.
				if(tmpVec.x > PlayerHandler.PLAYER_X_LIMIT || tmpVec.x < -PlayerHandler.PLAYER_X_LIMIT || tmpVec.y > PlayerHandler.PLAYER_Y_LIMIT || tmpVec.y < -PlayerHandler.PLAYER_Y_LIMIT)
				{
					rotateSpeed += deltaTime * 40.0f;
					deltaPos = Vector3.zero;
				}
				else if(rotateSpeed < 70.0f)
				{
					rotateSpeed += deltaTime * 20.0f;
					if(rotateSpeed > 70.0f)
						rotateSpeed = 70.0f;
				}
				else
					rotateSpeed = 70.0f;
				
				Vector3 dir = (playerTransform.position + deltaPos) - bossTransform.position;
				
				float angle = -GameUtility.ComputeOrientedAngleSlow2(dir.normalized, -bossTransform.up);
				
				// Each frame's turn is limited to rotateSpeed degrees per second, and a smaller
				// remaining angle is applied exactly; at 70 with a 1/60 s frame, the limit is
				// about 1.17 degrees.
				float rotationStrength = rotateSpeed * deltaTime;
				
				// on tourne
				if(Mathf.Abs(angle) < rotationStrength)
				{
					bossTransform.Rotate(0, 0, angle);
				}
				else
				{
					bossTransform.Rotate(0, 0, Mathf.Sign(angle) * rotationStrength);
				}
				
				// Move towards target
				bossTransform.position -= bossTransform.up * speed * deltaTime;
				
				// on compare la distance au player
				delayTimer += deltaTime;
				// Switches to PLAYER_REACHED when the target is within one frame's step or after 4
				// s of chasing, whichever comes first.
				if(dir.magnitude <= speed * deltaTime || delayTimer >= 4.0f)
				{
					delayTimer = 0.0f;
					moveState = PLAYER_REACHED;
				}
			}
			else if(moveState == PLAYER_REACHED)
			{
				// The turn rate drops back to 20, and speed decays 1 per second within 5 to 10, so
				// a head leaving at 15 is clamped straight down to 10.
				shootNow = true;
				
				rotateSpeed = 20.0f;
				
				speed = Mathf.Clamp(speed - deltaTime * 1.0f, 5.0f, 10.0f);
				
				// Move away from target
				bossTransform.position -= bossTransform.up * speed * deltaTime;
				
				tmpVec = bossTransform.position;
				
				// on compare la distance au player
				delayTimer += deltaTime;
				// Leaving the bounds ends the pass at once with a zero offset. Otherwise, after 2
				// s a new offset is chosen, 1 to 3 along a random player axis and -3 to 3
				// sideways, which is tighter than the spawn offset.
				if(tmpVec.x > PlayerHandler.PLAYER_X_LIMIT || tmpVec.x < -PlayerHandler.PLAYER_X_LIMIT || tmpVec.y > PlayerHandler.PLAYER_Y_LIMIT || tmpVec.y < -PlayerHandler.PLAYER_Y_LIMIT)
				{
					delayTimer = 0.0f;
					moveState = REACH_PLAYER;
					deltaPos = Vector3.zero;
				}
				else if(delayTimer >= 2.0f)
				{
					delayTimer = 0.0f;
					moveState = REACH_PLAYER;
					
					int randSide = UnityEngine.Random.Range(0, 4);
					float deltaX = UnityEngine.Random.Range(1.0f, 3.0f);
					float deltaY = UnityEngine.Random.Range(-3.0f, 3.0f);
					
					if(randSide == 0)
						deltaPos = playerTransform.right * deltaX + playerTransform.up * deltaY;
					else if(randSide == 1)
						deltaPos = -playerTransform.right * deltaX + playerTransform.up * deltaY;
					else if(randSide == 2)
						deltaPos = playerTransform.up * deltaX + playerTransform.right * deltaY;
					else if(randSide == 3)
						deltaPos = -playerTransform.up * deltaX + playerTransform.right * deltaY;
				}
			}
		}

		//----
		bool Bounce()
		{
			bool ok;
		
			// Scale is 1.5 + |sin(4πt)| · 0.7 · (1 − t): four humps that shrink over one second,
			// so at t = 0.125 the scale is about 2.11. Returns false while running and true on the
			// frame it restores 1.5 and resets t.
			t += Time.deltaTime;
			
			if(t < 1.0f)
			{
				float val = P1_BOUNCE * t;
				float val2 = P2_BOUNCE;
				
				float scale = Mathf.Cos(val + val2) * (MAX_SCALE * (1.0f - t));
			
				if(scale < 0)
					scale = -scale;
			
				scale += 1.5f;
			
				tmpVec.x = scale;
				tmpVec.y = scale;
				tmpVec.z = 1.5f;
				
				bossTransform.localScale = tmpVec;
				ok = false;
			}
			else
			{
				t = 0.0f;
				
				tmpVec.x = 1.5f;
				tmpVec.y = 1.5f;
				tmpVec.z = 1.5f;
				
				bossTransform.localScale = tmpVec;
				
				ok = true;
			}
			
			return ok;
		}
    };
