/*
 * Handles contact with two parts of the Queen Medusa boss: a body collider that can only kill, and
 * a core whose look and hit handling follow the QueenMedusaHandler state and subState each frame.
 * The core flashes in phases 1 and 2, grows a spinning shield in phase 2, retracts it and shakes
 * on hits in phase 3, and fades when the boss dies. A hyper-light or post-hyper-invincible player
 * scores phase 2 hits by touching the core and phase 3 hits by entering it; any other live player
 * dies on contact unless a shield absorbs it. InitCore must run before the core's Update or
 * ClearCore, since it caches the components they use.
 */
using System;
using UnityEngine;

	/// <summary>
	/// Body collider whose every decision comes from the linked handler's state, so
	/// scriptBossHandler must be assigned.
	/// </summary>
	public class QMCollider : MonoBehaviour
	{
    	// external handler(s)
    	public QueenMedusaHandler	scriptBossHandler;
    	
    	public virtual void OnTriggerStay2D(Collider2D other)
    	{
			// Not for laser barrier
			if(other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
				return;

			// The body kills on contact only in phase 1 and only a live player without post-hyper
			// invincibility, and a live or forming shield takes the hit in its place.
			if(scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
			{
				if(ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
				{
					if(PlayerHandler.isGhost == false)
						ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;

					return;
				}
			}

    		// Reached only when no shield absorbed the contact; a ghost player survives.
    		if(scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
				if(PlayerHandler.isGhost == false)
            		PlayerHandler.state = PlayerHandler.DEAD;
    	}
    }

	//-----------------------------------
	public class QMCoreHandler : MonoBehaviour
	//-----------------------------------
	{
		/// <summary>
		/// Direction of FlashAnim: ANIM_START lowers alpha and ANIM_STOP raises it.
		/// </summary>
		int flashAnimState;
		
		public static float	SHAKE_TTL = 0.5f;
		/// <summary>
		/// Seconds into the current shake, or -1 when no shake is running.
		/// </summary>
		float				timerShake;
	/// <summary>
	/// Rest local y of the core, shared by every core because it is static; resets and shake
	/// offsets are measured from it.
	/// </summary>
	public static float		CORE_Y_POS;

    	// external handler(s)
    	public QueenMedusaHandler	scriptBossHandler;
		/// <summary>
		/// Ring scaled up from zero to 1.5 in phase 2 and back down to zero afterwards.
		/// </summary>
		public Transform 			coreShieldTransform;
		
		Transform coreTransform;
		Transform coreParent;
		// Sprite renderer
    	SpriteRenderer	coreRenderer;

		// FXE
			public Transform	explosionFXPrefab;
			
			// method(s)
		    public virtual void InitCore()
		    {
		    	// Caches the transform, parent and renderer, then clears the flash, shake and
		    	// shield, so the core starts opaque, centered and unshielded.
		    	coreTransform = GetComponent<Transform>();
		    	coreParent = coreTransform.parent;
		    
	    		coreRenderer = GetComponent<SpriteRenderer>();
				
				flashAnimState = BossCommon.ANIM_START;
				coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, 1);
				
				timerShake = -1; // reset
				coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0); // shake reset
				coreShieldTransform.localScale = Vector3.zero;
			}

		public virtual void Update()
		{
			if(LoopHandler.gameInPause)
				return;
				
		    // Phase 1 flashes alpha between 0.5 and 1 at speed 2; during DAMAGED_PHASE_1 the core
		    // is held opaque and the flash restarts from the top.
		    if(scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_1)
			{
				FlashAnim(0.5f, 1, 2);
			}
			else if(scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && scriptBossHandler.subState == BossCommon.DAMAGED_PHASE_1)
			{
				flashAnimState = BossCommon.ANIM_START;
				coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, 1);
			}
			else if(scriptBossHandler.state == BossCommon.LIVE_PHASE_2)
			{
				// Phase 2 keeps the shield expanding and flashes twice as fast, pausing the flash
				// during DAMAGED_PHASE_2.
				ShieldAnim(true);
			
				if(scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2)
				{
					FlashAnim(0.5f, 1, 4);
				}
			}
			else if(scriptBossHandler.state == BossCommon.LIVE_PHASE_3)
			{
				// Phase 3 retracts the shield and shakes only after a hit has set timerShake to 0;
				// in DEAD the core fades unless subState is EXPLODE.
				ShieldAnim(false);
				
				if(timerShake != -1)
					ShakeAnim();
			}
			else if(scriptBossHandler.state == BossCommon.DEAD && scriptBossHandler.subState != BossCommon.EXPLODE)
				FadeAnim();
		}

			// method(s)
			public virtual void ClearCore()
			{
				// Same reset as InitCore, without fetching the components again.
				flashAnimState = BossCommon.ANIM_START;
				coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, 1);

				timerShake = -1; // reset
				coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0); // shake reset
				coreShieldTransform.localScale = Vector3.zero;
			}
			
			public virtual void OnTriggerEnter2D(Collider2D other)
			{
				// Not for laser barrier
				if(other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
					return;

				// Player reversed
				if(PlayerHandler.state == PlayerHandler.HYPER_LIGHT || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible))
			    {
			    	// Create explosion
				    if(scriptBossHandler.state == BossCommon.LIVE_PHASE_3 && scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_3) // Attention subState en cours d'anim
			   	    {
					    // Ignores new hits during the first 0.25 s of a running shake (SHAKE_TTL
					    // minus 0.25); a later hit restarts the shake from zero.
					    if(timerShake != -1 && timerShake < SHAKE_TTL - 0.25f)
						    return;
					    
			    		scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_3;
			    		// Each phase 3 hit removes 8 HP and copies the new total to
			    		// EnemyGenerator.bossHP.
			    		scriptBossHandler.bossHP = scriptBossHandler.bossHP - 8;
						EnemyGenerator.bossHP = scriptBossHandler.bossHP;
						
						timerShake = 0; // reset
						coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0); // shake reset
						
						Transform tr = (Transform) Instantiate(explosionFXPrefab, coreTransform.position, explosionFXPrefab.rotation);
						tr.parent = coreParent;

						if(LoopHandler.gameSoundsFXOn != 0)
							AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);

			   	    }
			   	}
			}
			
			public virtual void OnTriggerStay2D(Collider2D other)
			{
				// Not for laser barrier
				if(other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
					return;

				// For HYPER_LIGHT
				if(PlayerHandler.state == PlayerHandler.HYPER_LIGHT || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible))
			    {
			    	// Create explosion
				    if(scriptBossHandler.state == BossCommon.LIVE_PHASE_2 && scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2) // Attention subState en cours d'anim
				   	{
			    		// With the subState guard, each damage animation takes only one phase 2
			    		// hit; phase2Res counts down, and the flash restarts at full alpha.
			    		scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_2;
						scriptBossHandler.damagedAnimState = BossCommon.ANIM_START;
			    		scriptBossHandler.phase2Res--;

				    	// reset
						flashAnimState = BossCommon.ANIM_START;
						coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, 1);
						
						Transform tr = (Transform) Instantiate(explosionFXPrefab, coreTransform.position, explosionFXPrefab.rotation);
						tr.parent = coreParent;

						if(LoopHandler.gameSoundsFXOn != 0)
							AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
			   	    }
			   	}
			   	else
			   	{
					// In any boss state except BORN and DEAD, a vulnerable live player who touches
					// the core loses a forming or live shield instead of dying; otherwise the
					// player dies unless a ghost.
					if(scriptBossHandler.state != BossCommon.BORN && scriptBossHandler.state != BossCommon.DEAD && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
					{
						if(ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
						{
							if(PlayerHandler.isGhost == false)
								ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
							
							return;
						}
					}
			   	
					// collision avec le boss impossible si shield X
					if(scriptBossHandler.state != BossCommon.BORN && scriptBossHandler.state != BossCommon.DEAD && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
					{
						if(scriptBossHandler.state != BossCommon.BORN && scriptBossHandler.state != BossCommon.DEAD)
							if(PlayerHandler.isGhost == false)
								PlayerHandler.state = PlayerHandler.DEAD;
					}
			   	}
			}
			
			/// <summary>
			/// Moves alpha toward minA, then back to maxA, at speed per second, clamping at each
			/// end. With 0.5, 1 and 2, each half takes 0.25 s, so a full flash lasts 0.5 s; at
			/// speed 4 it lasts 0.25 s. Returns true on the frame alpha reaches maxA, or when the
			/// state is NONE.
			/// </summary>
			bool FlashAnim(float minA, float maxA, float speed)
			{
				bool anim;

				if(flashAnimState == BossCommon.ANIM_START)
				{
					float a = coreRenderer.color.a - Time.deltaTime * speed;
					coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, a);

					if(coreRenderer.color.a <= minA)
					{
						flashAnimState = BossCommon.ANIM_STOP;

						float newA = minA;
						coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, newA);
					}

					anim = false;
				}
				else if(flashAnimState == BossCommon.ANIM_STOP)
				{
					float a = coreRenderer.color.a + Time.deltaTime * speed;
					coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, a);

					if(coreRenderer.color.a >= maxA)
					{
						flashAnimState = BossCommon.ANIM_START;
						
						float newA = maxA;
						coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, newA);

						anim = true;
					}
					else
						anim = false;
				}
				else if(flashAnimState == BossCommon.NONE)
					anim = true;
				else
					anim = false;

				return anim;
			}

			void ShakeAnim()
			{
				// Each frame moves the core to a random point within 0.05 units of its rest
				// position for SHAKE_TTL seconds, then recenters it and marks the shake idle.
				timerShake += Time.deltaTime;
				if(timerShake < SHAKE_TTL)
				{
					Vector2 shake = UnityEngine.Random.insideUnitCircle * 0.05f;
					coreTransform.localPosition = new Vector3(shake.x, CORE_Y_POS + shake.y, 0);
				}
				else
				{
					timerShake = -1;
					coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0);
				}
			}

			void FadeAnim()
			{
				// Alpha falls by 3 per second, so an opaque core vanishes in about a third of a
				// second while the shield retracts with it.
				float a = coreRenderer.color.a - Time.deltaTime * 3.0f;
				coreRenderer.color = new Color(coreRenderer.color.r, coreRenderer.color.g, coreRenderer.color.b, a);

				ShieldAnim(false);
			}
			
			void ShieldAnim(bool expand)
			{
				// Spins the shield at 100 degrees per second and scales it by 2 per second,
				// checking only x since all axes change together. Overshoot is snapped on the next
				// frame: growing from 1.49 by 0.033 gives 1.523, which is then set to 1.5, and
				// shrinking from 0.02 to -0.013 is then set to zero.
				coreShieldTransform.Rotate(0, 0, -Time.deltaTime * 100.0f);
				
				if(expand == true && coreShieldTransform.localScale.x < 1.5f)
					coreShieldTransform.localScale = coreShieldTransform.localScale + new Vector3(Time.deltaTime * 2.0f, Time.deltaTime * 2.0f, Time.deltaTime * 2.0f);
				else if(expand == true && coreShieldTransform.localScale.x != 1.5f)
					coreShieldTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					
				if(expand == false && coreShieldTransform.localScale.x > 0.0f)
					coreShieldTransform.localScale = coreShieldTransform.localScale - new Vector3(Time.deltaTime * 2.0f, Time.deltaTime * 2.0f, Time.deltaTime * 2.0f);
				else if(expand == false && coreShieldTransform.localScale.x != 0.0f)
					coreShieldTransform.localScale = Vector3.zero;
			}
	}
