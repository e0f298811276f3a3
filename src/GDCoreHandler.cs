/*
 * Animates the Galaxy Devourer core and handles contact between it and the player. Update reads
 * the boss handler's state and subState each frame. The core alpha pulses in phases 1 and 2, a
 * rotating shield grows in phase 2 and shrinks in phase 3, the core shakes after a phase 3 hit,
 * and it fades out on death. A hyper-light or post-hyper-invincible player damages the core: on
 * enter in phase 3 (6 HP plus a shake) and on stay in phase 2 (one phase2Res). Any other live
 * player who touches it loses an active shield or dies. InitCore must run before Update, because
 * it caches the transform, parent and renderer.
 */
using UnityEngine;

[System.Serializable]
public class GDCoreHandler : MonoBehaviour {
	
	[System.NonSerialized]
	public static float CORE_Y_POS;
	[System.NonSerialized]
	public static float SHAKE_TTL = 0.5f;
	
	public GalaxyDevourerHandler scriptBossHandler;
	
	public Transform coreShieldTransform;
	
	private Transform coreTransform;
	private Transform coreParent;
	
	private SpriteRenderer coreRenderer;
	private int flashAnimState;
	
	/// <summary>
	/// -1 means no shake is running. A value of 0 or more is the elapsed shake time that ShakeAnim
	/// advances.
	/// </summary>
	private float timerShake;
	
	public Transform explosionFXPrefab;
	
	
	public void InitCore () {
		coreTransform = GetComponent<Transform>();
		coreParent = coreTransform.parent;
		coreRenderer = GetComponent<SpriteRenderer>();
		
		flashAnimState = BossCommon.ANIM_START;
		SetCoreAlpha(1f);
		
		timerShake = -1;
		
		coreTransform.localPosition = new Vector3(0f, CORE_Y_POS, 0f);
		coreShieldTransform.localScale = Vector3.zero;
	}
	
	public void Update() {
		
		if (LoopHandler.gameInPause) {
			return;
		}
		
		// During a phase 1 hit the pulse is held at full alpha and restarted, so it resumes from 1
		// once the damaged subState ends.
		if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_1) {
			FlashAnim(0.5f, 1f, 2f);
		} else if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && scriptBossHandler.subState == BossCommon.DAMAGED_PHASE_1) {
			flashAnimState = BossCommon.ANIM_START;
			SetCoreAlpha(1f);
		} else if (scriptBossHandler.state == BossCommon.LIVE_PHASE_2) {
			ShieldAnim(true);
			if (scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2) {
				// A speed of 4 halves the phase 1 pulse: alpha moves from 1 to 0.5 in 0.125 s
				// instead of 0.25 s.
				FlashAnim(0.5f, 1f, 4f);
			}
		} else if (scriptBossHandler.state == BossCommon.LIVE_PHASE_3) {
			ShieldAnim(false);
			// The shake runs only after a hit sets timerShake to 0, and stops by itself when
			// ShakeAnim sets it back to -1.
			if (timerShake != -1) {
				ShakeAnim();
			}	
		} else if (scriptBossHandler.state == BossCommon.DEAD && scriptBossHandler.subState != BossCommon.EXPLODE) {
			FadeAnim();
		}
	}
	
	/// <summary>
	/// Restores the same visual state as InitCore but relies on the references InitCore cached.
	/// </summary>
	public void ClearCore () {
		flashAnimState = BossCommon.ANIM_START;
		SetCoreAlpha(1f);

		timerShake = -1;

		coreTransform.localPosition = new Vector3(0f, CORE_Y_POS, 0f);
		coreShieldTransform.localScale = Vector3.zero;
	}
	
	public void OnTriggerEnter2D(Collider2D other) {
		
		if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG)) {
		 	return;
		 }
		 
		// Only a hyper-light player, or a live one still invincible after hyper, can damage the
		// core.
		if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible)) {
			if (scriptBossHandler.state == BossCommon.LIVE_PHASE_3 && scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_3) {
				
				// This limits the rate of hits while a shake is running. For example, a contact
				// 0.1 s into a shake is ignored, while one at 0.3 s counts.
				if (timerShake != -1 && timerShake < SHAKE_TTL-0.25f) {
					return;
				}
				
				scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_3;
				// Boss HP is mirrored into EnemyGenerator.bossHP so the shared display updates in
				// the same frame.
				scriptBossHandler.bossHP = scriptBossHandler.bossHP - 6;
				EnemyGenerator.bossHP = scriptBossHandler.bossHP;
				
				timerShake = 0;
				
				// The core is recentred before the explosion is spawned, so the effect appears at
				// the rest position and not at a shaken offset.
				coreTransform.localPosition = new Vector3(0f, CORE_Y_POS, 0f);
				
				Transform aExplFX = (Transform)Instantiate(explosionFXPrefab, coreTransform.position, explosionFXPrefab.rotation);
				aExplFX.parent = coreParent;
				
				if (LoopHandler.gameSoundsFXOn != 0) {
					AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
				}
			}
		}
	} 
	
	public void OnTriggerStay2D(Collider2D other) {
		 if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG)) {
		 	return;
		 }
		 
		 if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible)) {
			
			//CoreSecond state
			if (scriptBossHandler.state == BossCommon.LIVE_PHASE_2 && scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2) {
				
				// Setting the damaged subState first stops any further phase 2 hit until the boss
				// handler leaves that subState, so a contact that stays only costs one phase2Res.
				scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_2;
				scriptBossHandler.damagedAnimState = BossCommon.ANIM_START;
				scriptBossHandler.phase2Res--;
				
				flashAnimState = BossCommon.ANIM_START;
				SetCoreAlpha(1f);
				
				Transform aExplFX = (Transform)Instantiate(explosionFXPrefab, coreTransform.position, explosionFXPrefab.rotation);
				aExplFX.parent = coreParent;
				
				if (LoopHandler.gameSoundsFXOn != 0) {
					AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
				}
			}
			
		} else {
			// An ordinary live player touching the core while the boss is neither BORN nor DEAD
			// first loses an active shield. A ghost player keeps the shield, but the early return
			// still spares them.
			if (scriptBossHandler.state != BossCommon.BORN && scriptBossHandler.state != BossCommon.DEAD 
			&& PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible) {
				if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE) {
					if (!PlayerHandler.isGhost) {
						ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
					}
					return;
				} 
			}
			
			// This is reached only when no shield was active. A non-ghost player is then killed.
			if (scriptBossHandler.state != BossCommon.BORN && scriptBossHandler.state != BossCommon.DEAD 
			&& PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible) {
				if (scriptBossHandler.state != BossCommon.BORN && scriptBossHandler.state != BossCommon.DEAD && !PlayerHandler.isGhost) {
					PlayerHandler.state = PlayerHandler.DEAD;
				}
			}				
		}
   }
	
	private void SetCoreAlpha(float alpha) {
		Color coreColor = coreRenderer.color;
		coreColor.a = alpha;
		coreRenderer.color = coreColor;
	}
	
	//Core flash anim
	private bool FlashAnim(float minA, float maxA, float speed) {
		
		// ANIM_START fades the alpha down to minA and ANIM_STOP fades it back up to maxA. Each
		// limit is clamped, and true is returned when a full cycle ends.
		if (flashAnimState == BossCommon.ANIM_START) {
			SetCoreAlpha(coreRenderer.color.a - Time.deltaTime*speed);
			if (coreRenderer.color.a <= minA) {
				flashAnimState = BossCommon.ANIM_STOP;
				SetCoreAlpha(minA);
			}
			
		} else if (flashAnimState == BossCommon.ANIM_STOP) {
			SetCoreAlpha(coreRenderer.color.a + Time.deltaTime*speed);
			if (coreRenderer.color.a >= maxA) {
				flashAnimState = BossCommon.ANIM_START;
				SetCoreAlpha(maxA);
				return true;
			}
			
		} else if (flashAnimState == BossCommon.NONE) {
			return true;
		}
		
		return false;
	}
	
	private void ShakeAnim() {
		
		timerShake += Time.deltaTime;
			
		if (timerShake < SHAKE_TTL) {
			// The offset is at most 0.05 units from the rest position on each frame.
			Vector2 newPos = Random.insideUnitCircle * 0.05f;
			coreTransform.localPosition = new Vector3(newPos.x, CORE_Y_POS+newPos.y, 0f);
			
		} else {
			timerShake = -1;
			coreTransform.localPosition = new Vector3(0f, CORE_Y_POS, 0f);
		}
		
	}
	
	private void FadeAnim() {
		
		// At 3 alpha per second a fully opaque core fades in about 0.33 s while the shield keeps
		// shrinking.
		SetCoreAlpha(coreRenderer.color.a - Time.deltaTime*3);
		ShieldAnim(false);
	}
	
	private void ShieldAnim(bool expand) {

		// The shield spins clockwise at 100 degrees per second whether it is growing or shrinking.
		coreShieldTransform.Rotate(0f, 0f, -Time.deltaTime*100f);
		
		// Scale changes by 2 per second, so the shield goes from 0 to 1 in about 0.5 s. An
		// overshoot such as 0.98+0.033 = 1.013 is snapped to 1 on the next frame, and shrinking
		// below 0 is snapped to zero the same way.
		if (expand && coreShieldTransform.localScale.x < 1f) {
			coreShieldTransform.localScale = coreShieldTransform.localScale+new Vector3(Time.deltaTime*2, Time.deltaTime*2, Time.deltaTime*2);

		} else if (expand && coreShieldTransform.localScale.x != 1f) {
			coreShieldTransform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		if (!expand && coreShieldTransform.localScale.x > 0f) {
			coreShieldTransform.localScale = coreShieldTransform.localScale-new Vector3(Time.deltaTime*2, Time.deltaTime*2, Time.deltaTime*2);

		} else if (!expand && coreShieldTransform.localScale.x != 0f) {
			coreShieldTransform.localScale = Vector3.zero;
		}
	}
}
