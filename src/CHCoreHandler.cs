/*
 * Drives the boss core's look and hit handling each frame from the boss handler's state and
 * subState. InitCore must run before Update or ClearCore, because it caches the transform, parent
 * and renderer that both rely on; it then resets alpha, position and shield scale. Update picks
 * the animation for the current state: an alpha pulse in phases 1 and 2, the shield growing in
 * phase 2 and shrinking in phase 3, a shake in phase 3 after a hit, and a fade when dead. The
 * trigger callbacks damage the boss while the player is in hyper light or post-hyper
 * invincibility. Otherwise contact pops the player's shield or kills the player.
 */
using UnityEngine;

[System.Serializable]
public class CHCoreHandler : MonoBehaviour
{
	/// <summary>
	/// ANIM_START means alpha is falling and ANIM_STOP means it is rising. NONE makes FlashAnim
	/// report done without touching alpha.
	/// </summary>
	private int flashAnimState;

	/// <summary>
	/// A value of -1 means no shake is running. It counts from 0 up to SHAKE_TTL after a phase 3
	/// hit.
	/// </summary>
	private float timerShake;
	public static float SHAKE_TTL = 0.5f;
	/// <summary>
	/// Local y position the core rests at; the shake offsets around it.
	/// </summary>
	public static float CORE_Y_POS = 0.124f;

	public CosmicHunterHandler scriptBossHandler;
	
	public Transform coreShieldTransform;
	private Transform coreTransform;
	/// <summary>
	/// Explosion effects are parented here, so they follow the core's parent rather than sitting at
	/// the scene root.
	/// </summary>
	private Transform coreParent;
	
	private SpriteRenderer coreRenderer;
	
	public Transform explosionFXPrefab;

	public void InitCore()
	{
		coreTransform = (Transform)GetComponent(typeof(Transform));
		coreParent = coreTransform.parent;

		coreRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		flashAnimState = BossCommon.ANIM_START;
		SetCoreAlpha(1.0f);
		timerShake = -1;
		coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0);
		
		coreShieldTransform.localScale = Vector3.zero;
	}

	public void Update()
	{
		if(LoopHandler.gameInPause) 
    		return;
		
		// Phase 1 pulses alpha between 0.5 and 1 at 2 per second: 0.25 s down and 0.25 s up, a 0.5
		// s cycle. Phase 2 uses speed 4, giving a 0.25 s cycle.
		if((scriptBossHandler.state == BossCommon.LIVE_PHASE_1) && (scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_1))
			FlashAnim(0.5f, 1.0f, 2.0f);
		
		else if((scriptBossHandler.state == BossCommon.LIVE_PHASE_1) && (scriptBossHandler.subState == BossCommon.DAMAGED_PHASE_1))
		{
			// While damaged, alpha is held at full and the pulse is reset, so it restarts by
			// fading down once the damage ends.
			flashAnimState = BossCommon.ANIM_START;
			SetCoreAlpha(1.0f);
		}
			
		else if(scriptBossHandler.state == BossCommon.LIVE_PHASE_2)
		{
			// The shield keeps growing even while damaged. Only the flash pauses, holding the
			// alpha of 1 set by the hit.
			ShieldAnim(true);
			
			if(scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2)
				FlashAnim(0.5f, 1.0f, 4.0f);
		}
		
		else if(scriptBossHandler.state == BossCommon.LIVE_PHASE_3)
		{
			ShieldAnim(false);
			
			// The shake runs only after OnTriggerEnter2D sets timerShake to 0.
			if(timerShake != -1)
				ShakeAnim();
		}
		
		else if((scriptBossHandler.state == BossCommon.DEAD) && (scriptBossHandler.subState != BossCommon.EXPLODE))
			FadeAnim();
	}
	
	/// <summary>
	/// Performs the same reset as InitCore but reuses the references cached there, so InitCore must
	/// already have run.
	/// </summary>
	public void ClearCore()
	{
		flashAnimState = BossCommon.ANIM_START;
		SetCoreAlpha(1.0f);
		timerShake = -1;
		coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0);
		
		coreShieldTransform.localScale = Vector3.zero;
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
			return;
		
		// Only a hyper light player, or a live player still post-hyper invincible, can damage the
		// core.
		if((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) || 
		   ((PlayerHandler.state == PlayerHandler.LIVE) && PlayerHandler.postHyperInvincible))
		{
			if((scriptBossHandler.state == BossCommon.LIVE_PHASE_3) && 
			   (scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_3))
			{
				// Hits are ignored during the first 0.25 s of a running shake, while timerShake <
				// 0.25. A later hit restarts the shake from 0.
				if((timerShake != -1) && (timerShake < (SHAKE_TTL - 0.25f)))
					return;
			
				scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_3;
				// Each phase 3 hit costs 6 HP, and the new total is mirrored into
				// EnemyGenerator.bossHP.
				scriptBossHandler.bossHP -= 6;
				EnemyGenerator.bossHP = scriptBossHandler.bossHP;
					
				timerShake = 0;
				coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0);
				
				Transform tempFX = (Transform)Instantiate(explosionFXPrefab,
	                                					  coreTransform.position,
	                                					  explosionFXPrefab.rotation);
				tempFX.parent = coreParent;
				
				// The explosion effect is already spawned; only the sound is skipped when sound
				// effects are off.
				if(LoopHandler.gameSoundsFXOn == 0)
					return;
				
				AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
			}
		}
	}
	
	/// <summary>
	/// This uses Stay rather than Enter, so a player still overlapping scores the next phase 2 hit
	/// as soon as subState leaves DAMAGED_PHASE_2.
	/// </summary>
	public void OnTriggerStay2D(Collider2D other)
	{
		if(other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
			return;

		if((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) || 
		   ((PlayerHandler.state == PlayerHandler.LIVE) && PlayerHandler.postHyperInvincible))
		{
			if((scriptBossHandler.state == BossCommon.LIVE_PHASE_2) && 
			   (scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2))
			{
				scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_2;
				scriptBossHandler.damagedAnimState = BossCommon.ANIM_START;
				--scriptBossHandler.phase2Res;
				
				flashAnimState = BossCommon.ANIM_START;
				SetCoreAlpha(1.0f);

				Transform tempFX = (Transform)Instantiate(explosionFXPrefab,
	                                					  coreTransform.position,
	                                					  explosionFXPrefab.rotation);
				tempFX.parent = coreParent;
				ParticleEmitter tempEmitter = null;
				
				// Above MID_GFX quality, the explosion emits a fixed 40 particles.
				if(LoopHandler.gameGfxQuality > LoopHandler.MID_GFX)
				{				
					tempEmitter = (ParticleEmitter)tempFX.GetComponent(typeof(ParticleEmitter));
					tempEmitter.minEmission = 40;
					tempEmitter.maxEmission = 40;
				}
				
				if(LoopHandler.gameSoundsFXOn == 0)
					return;
				
				AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
			}
		}
		
		else
		{
			// For any other player state, contact in an active boss state hurts a live,
			// non-invincible player. An existing shield explodes and absorbs the hit unless the
			// player is a ghost. Without a shield, the player dies unless a ghost.
			if((scriptBossHandler.state != BossCommon.BORN) &&
			   (scriptBossHandler.state != BossCommon.DEAD) &&                                                                                
			   (PlayerHandler.state == PlayerHandler.LIVE) &&
			   (!PlayerHandler.postHyperInvincible))
			{
				if((ShieldFXHandler.state == ShieldFXHandler.BORN) || (ShieldFXHandler.state == ShieldFXHandler.LIVE))	
				{
					if(!PlayerHandler.isGhost)
						ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
				
					return;
				}
				
				else
				{
					if((scriptBossHandler.state != BossCommon.BORN) && 
					   (scriptBossHandler.state != BossCommon.DEAD) &&                                                                                
					   (PlayerHandler.state == PlayerHandler.LIVE) &&
					   (!PlayerHandler.postHyperInvincible))
					{
						if(!PlayerHandler.isGhost)
							PlayerHandler.state = PlayerHandler.DEAD;
					}
				}
			}	
		}
	}

	private void SetCoreAlpha(float alpha)
	{
		Color tempColor = coreRenderer.color;
		tempColor.a = alpha;
		coreRenderer.color = tempColor;
	}

	/// <summary>
	/// Alpha moves by deltaTime*speed and is clamped to minA or maxA when the direction turns. For
	/// example, at speed 2 and 60 fps it moves about 0.033 per frame. Returns true once per
	/// completed cycle, when alpha returns to maxA, or whenever the state is NONE.
	/// </summary>
	private bool FlashAnim(float minA, float maxA, float speed)
	{	
		if(flashAnimState == BossCommon.ANIM_START)
		{
			SetCoreAlpha(coreRenderer.color.a - (Time.deltaTime * speed));
					
			if(coreRenderer.color.a <= minA)
			{
				flashAnimState = BossCommon.ANIM_STOP;
				SetCoreAlpha(minA);
			}
		}
							
		else if(flashAnimState == BossCommon.ANIM_STOP)
		{
			SetCoreAlpha(coreRenderer.color.a + (Time.deltaTime * speed));
						
			if(coreRenderer.color.a >= maxA)
			{
				flashAnimState = BossCommon.ANIM_START;
				SetCoreAlpha(maxA);
				return true;
			}
		}

		else if(flashAnimState == BossCommon.NONE)
			return true;
		
		return false;
	}

	/// <summary>
	/// Each frame the core jumps to a random offset within radius 0.05 of its rest position. Once
	/// SHAKE_TTL elapses, it recentres and marks the shake done with -1.
	/// </summary>
	private void ShakeAnim()
	{
		timerShake += Time.deltaTime;
		
		if(timerShake < SHAKE_TTL)
		{
			Vector2 tempLocalPos = Random.insideUnitCircle * 0.05f;
			coreTransform.localPosition = new Vector3(tempLocalPos.x, 
					                                  CORE_Y_POS + tempLocalPos.y, 
			                                          0);
		}
			
		else
		{
			timerShake = -1;
			coreTransform.localPosition = new Vector3(0, CORE_Y_POS, 0);
		}
	}
	
	/// <summary>
	/// Alpha drops 3 per second, so from 1 it reaches 0 in about 0.33 s, while the shield shrinks.
	/// </summary>
	private void FadeAnim()
	{
		SetCoreAlpha(coreRenderer.color.a - (Time.deltaTime * 3.0f));
		
		ShieldAnim(false);
	}

	/// <summary>
	/// The shield spins 100 degrees per second and scales by 2 per second, so it goes from 0 to 1
	/// in 0.5 s.
	/// </summary>
	private void ShieldAnim(bool expand)
	{		
		// rotate 100 degree in one second.
		coreShieldTransform.Rotate(0, 0, -Time.deltaTime * 100);
	
		// The last growth step can pass 1; the next frame snaps the scale to exactly 1, and
		// shrinking snaps to 0 the same way.
		if(expand)
			if(coreShieldTransform.localScale.x < 1)
				coreShieldTransform.localScale += new Vector3(Time.deltaTime * 2, Time.deltaTime * 2, Time.deltaTime * 2);
			//prevent from overflow
			else if(coreShieldTransform.localScale.x != 1)
				coreShieldTransform.localScale = new Vector3(1, 1, 1);
			
		if(!expand)
			if(coreShieldTransform.localScale.x > 0)
				coreShieldTransform.localScale -= new Vector3(Time.deltaTime * 2, Time.deltaTime * 2, Time.deltaTime * 2);
			//prevent from overflow
			else if(coreShieldTransform.localScale.x != 0)
				coreShieldTransform.localScale = Vector3.zero;	
	}
}
