/*
 * Runs a three-phase boss as a per-frame state machine driven from Update, publishing its phase
 * and HP to EnemyGenerator's static fields. After an entrance (fly in from depth, fade in,
 * bounce), phase 1 sweeps the boss across the screen until laser barrier hits, reported through
 * OnTriggerStay2D, use up phase1Res. Phase 2 spawns minions on timers until phase2Res is spent.
 * Phase 3 waits for core damage or a timeout; the timeout returns to phase 1 with stats scaled by
 * BossPowerUp. Bounce, JellyAnim and the fade helpers share tmpVec, t2 and the renderer alpha, and
 * return true when a cycle ends. ClearBoss runs the death sequence and destroys the object.
 */
using System;
using UnityEngine;

[Serializable]
public class QueenMedusaHandler : MonoBehaviour
{
	[NonSerialized]
	public static float START_SHOOT_SPEED = 20f;

	[NonSerialized]
	public static float START_SHOOT_TTL = 0.25f;

	[NonSerialized]
	public static int PHASE_1_RES = 3;

	[NonSerialized]
	public static int PHASE_2_RES = 3;

	[NonSerialized]
	public static float PHASE_3_TTL = 8;

	[NonSerialized]
	public static int BOSS_HP = 100;

	[NonSerialized]
	public static float START_SP_GEN_TTL = 2f;

	[NonSerialized]
	public static float START_ST1_GEN_TTL = 1.2f;

	[NonSerialized]
	public static float START_SP1_PGEN;

	[NonSerialized]
	public static float START_SP2_PGEN;

	[NonSerialized]
	public static float START_SP3_PGEN = 1f;

	[NonSerialized]
	public static float START_ST1_PGEN = 1f;

	[NonSerialized]
	public static int BOSS_SCORE = 1000;

	[NonSerialized]
	public static float START_SPEED = 1;

	[NonSerialized]
	public static float CHANGE_DIR_TTL = 1;

	[NonSerialized]
	public static float EXPLODE_TTL = 0.3f;

	[NonSerialized]
	public static float DEFAULT_SCALE = 4.5f;

	[NonSerialized]
	public static float MAX_SCALE = 0.7f;

	[NonSerialized]
	public static float BOUNCE = 4;

	/// <summary>
	/// Computed once at static initialisation from BOUNCE, so assigning BOUNCE later does not
	/// change it. With BOUNCE = 4 the cosine in Bounce completes two periods per second.
	/// </summary>
	[NonSerialized]
	public static float P1_BOUNCE = 3.1415927f * BOUNCE;

	/// <summary>
	/// Phase offset for the Bounce cosine: cos(4.712389) is about zero, so a bounce starts at
	/// exactly DEFAULT_SCALE.
	/// </summary>
	[NonSerialized]
	public static float P2_BOUNCE = 4.712389f;

	[NonSerialized]
	public static int SHOOT_STATE = 1;

	public Transform enemyST1Prefab;

	public Transform enemySP1Prefab;

	public Transform enemySP2Prefab;

	public Transform enemySP3Prefab;

	public Transform enemyShotPrefab;

	/// <summary>
	/// Holds BossCommon phase values; subState holds the damaged/explode sub-steps within a phase.
	/// </summary>
	public int state;

	public int subState;

	/// <summary>
	/// Laser hits left before phase 1 ends; decremented in OnTriggerStay2D and checked after each
	/// damage bounce.
	/// </summary>
	public int phase1Res;

	/// <summary>
	/// Phase 2 ends when this reads zero at the end of a damage bounce; it is reset to PHASE_2_RES
	/// at that point.
	/// </summary>
	public int phase2Res;

	public int bossHP;

	public float speed;

	public int score;

	private float timerWait;

	private float timerDir;

	/// <summary>
	/// Counts the phase 3 timeout and is reused by ClearBoss as the interval timer between death
	/// explosions.
	/// </summary>
	private float timerPhase3;

	private float timerSPGen;

	private float timerST1Gen;

	private float enemySP_TTL;

	private float enemyST1_TTL;

	private float pGenSP1;

	private float pGenSP2;

	private float pGenSP3;

	private float pGenST1;

	public int damagedAnimState;

	private int jellyAnimState;

	private int shieldAnimState;

	/// <summary>
	/// t1 and k drive the vertical easing in MoveWaves; t2 is the elapsed time of the current
	/// Bounce.
	/// </summary>
	private float t1;

	private float t2;

	private float k;

	private float yToReach;

	private float angleRot;

	private Vector3 dirVector;

	/// <summary>
	/// Shared scale buffer written by both Bounce and JellyAnim, so each continues from whatever
	/// the other left.
	/// </summary>
	private Vector3 tmpVec;

	public QMCoreHandler scriptBossCore;

	public QMCollider[] bossCollidersList;

	public QMShootHandler scriptQMSH1;

	public TrailRenderer[] visualTrailsFxList;

	private Transform bossCoreTransform;

	private Transform bossTransform;

	private Transform bossParent;

	private SpriteRenderer bossRenderer;

	private Transform playerTransform;

	public Transform explosionFXPrefab;

	/// <summary>
	/// Must run before Update, which relies on the cached transforms and renderer set here. It
	/// places the boss at z 300 with alpha 0 so the BORN state can fly it in and fade it up.
	/// angleRot starts where its cosine is about zero, so MoveWaves begins with x near the centre.
	/// </summary>
	public virtual void InitBoss(Transform plt)
	{
		state = BossCommon.BORN;
		subState = BossCommon.NONE;
		phase1Res = PHASE_1_RES;
		phase2Res = PHASE_2_RES;
		bossHP = BOSS_HP;
		speed = START_SPEED;
		score = BOSS_SCORE;
		enemySP_TTL = START_SP_GEN_TTL;
		enemyST1_TTL = START_ST1_GEN_TTL;
		pGenSP1 = START_SP1_PGEN;
		pGenSP2 = START_SP2_PGEN;
		pGenSP3 = START_SP3_PGEN;
		pGenST1 = START_ST1_PGEN;
		jellyAnimState = BossCommon.ANIM_START;
		damagedAnimState = BossCommon.ANIM_START;
		shieldAnimState = BossCommon.ANIM_START;
		angleRot = 1.5707964f;
		playerTransform = plt;
		bossCoreTransform = (Transform)scriptBossCore.GetComponent(typeof(Transform));
		bossTransform = (Transform)GetComponent(typeof(Transform));
		bossParent = bossTransform.parent;
		bossRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		scriptBossCore.InitCore();
		Vector3 position = bossTransform.localPosition;
		position.z = 300f;
		bossTransform.localPosition = position;
		Color color = bossRenderer.color;
		color.a = 0;
		bossRenderer.color = color;
		scriptQMSH1.InitSH(plt, START_SHOOT_TTL, START_SHOOT_SPEED);
		// Publishes phase and HP to EnemyGenerator's static fields for other code to read.
		EnemyGenerator.bossPhase = BossCommon.BORN;
		EnemyGenerator.bossHP = bossHP;
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		if (state == BossCommon.BORN)
		{
			timerWait += Time.deltaTime;
			// Nothing happens until BossCommon.STARTUP_TTL seconds have passed.
			if (!(timerWait < BossCommon.STARTUP_TTL))
			{
				if (!(bossTransform.localPosition.z <= 40f))
				{
					if (!(bossRenderer.color.a >= 1f))
					{
						float alpha = bossRenderer.color.a + Time.deltaTime;
						Color color = bossRenderer.color;
						color.a = alpha;
						bossRenderer.color = color;
					}
					// Subtracting 1.25·z·dt each frame gives an exponential approach. At 60 fps
					// from z 300 the first step is about 6.25, and the steps shrink as z nears 40.
					float z = bossTransform.localPosition.z - Time.deltaTime * bossTransform.localPosition.z * 1.25f;
					Vector3 position = bossTransform.localPosition;
					position.z = z;
					bossTransform.localPosition = position;
					// Clamps to exactly 40 so the else branch starts next frame. ClearBoss also
					// tests for exactly 40 before it runs the jelly animation.
					if (!(bossTransform.localPosition.z >= 40f))
					{
						position = bossTransform.localPosition;
						position.z = 40f;
						bossTransform.localPosition = position;
					}
				}
				else if (Bounce())
				{
					// The entrance ends only when a full one-second Bounce completes; alpha is
					// then forced to 1 in case the fade had not finished.
					state = (EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_1);
					Color color = bossRenderer.color;
					color.a = 1f;
					bossRenderer.color = color;
					scriptQMSH1.state = SHOOT_STATE;
					if (LoopHandler.gameSoundsFXOn != 0)
					{
						AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
					}
				}
			}
		}
		else if (state == BossCommon.LIVE_PHASE_1)
		{
			MoveWaves();
			if (subState == BossCommon.DAMAGED_PHASE_1)
			{
				// Shooting stays off for the whole damage reaction and is only restored when the
				// bounce completes.
				scriptQMSH1.state = BossCommon.NONE;
				if (DamageAnim(0.47f, 1f))
				{
					damagedAnimState = BossCommon.NONE;
				}
				if (JellyAnim())
				{
					jellyAnimState = BossCommon.NONE;
				}
				// Bounce runs after JellyAnim and rewrites tmpVec and localScale, so its scale is
				// what shows. Both the one-second bounce and the damage flash must have finished
				// before the phase can advance. The flash from 1 to 0.47 and back at 4 per second
				// takes about 0.27 s.
				if (Bounce() && damagedAnimState == BossCommon.NONE)
				{
					if (phase1Res == 0)
					{
						state = (EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_2);
						shieldAnimState = BossCommon.ANIM_START;
						phase1Res = PHASE_1_RES;
						foreach (TrailRenderer trailRenderer in visualTrailsFxList)
						{
							trailRenderer.gameObject.SetActive(false);
						}
						float delay = 0f;
						// Fires three shots from the core with delays of 0.35, 0.7 and 1.05
						// seconds.
						for (int i = 0; i < 3; i++)
						{
							delay += 0.35f;
							Transform shot = UnityEngine.Object.Instantiate(enemyShotPrefab, bossCoreTransform.position, enemyShotPrefab.rotation);
							shot.parent = bossParent;
							EnemyShot enemyShot = (EnemyShot)shot.GetComponent(typeof(EnemyShot));
							enemyShot.InitEnemyShotHandler(delay, playerTransform);
						}
					}
					else
					{
						scriptQMSH1.state = SHOOT_STATE;
					}
					subState = BossCommon.NONE;
					jellyAnimState = BossCommon.ANIM_START;
					// Undoes the ×0.1 slowdown applied when the laser hit was registered.
					speed *= 10f;
				}
			}
			else
			{
				JellyAnim();
			}
		}
		else if (state == BossCommon.LIVE_PHASE_2)
		{
			if (subState == BossCommon.DAMAGED_PHASE_2)
			{
				if (DamageAnim(0.15f, 0.35f))
				{
					damagedAnimState = BossCommon.NONE;
				}
				// Leaving phase 2 also resets both spawn timers, so phase 3 begins without
				// leftover spawn time.
				if (Bounce() && damagedAnimState == BossCommon.NONE)
				{
					if (phase2Res == 0)
					{
						state = (EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_3);
						shieldAnimState = BossCommon.ANIM_START;
						phase2Res = PHASE_2_RES;
						timerSPGen = 0f;
						timerST1Gen = 0f;
					}
					subState = BossCommon.NONE;
				}
			}
			else if (shieldAnimState != BossCommon.NONE)
			{
				ShieldWeakenedAnim(0.35f);
			}
			// Subtracting the period rather than zeroing keeps the remainder, so the spawn rate
			// holds steady under uneven frame times.
			timerSPGen += Time.deltaTime;
			if (!(timerSPGen < enemySP_TTL))
			{
				timerSPGen -= enemySP_TTL;
				GenerateSingleSP();
			}
			timerST1Gen += Time.deltaTime;
			if (!(timerST1Gen < enemyST1_TTL))
			{
				timerST1Gen -= enemyST1_TTL;
				GenerateSingleST();
			}
		}
		else if (state == BossCommon.LIVE_PHASE_3)
		{
			timerPhase3 += Time.deltaTime;
			// After PHASE_3_TTL seconds the shield fades back in at 0.5 alpha per second (from
			// 0.15 this takes about 1.7 s). Only then does the boss return to phase 1, with stats
			// chosen by BossPowerUp from the current bossHP.
			if (!(timerPhase3 < PHASE_3_TTL) && ShieldStrengthenAnim())
			{
				timerPhase3 = 0f;
				scriptBossCore.ClearCore();
				state = (EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_1);
				subState = BossCommon.NONE;
				BossPowerUp();
				scriptQMSH1.state = SHOOT_STATE;
				foreach (TrailRenderer trailRenderer in visualTrailsFxList)
				{
					trailRenderer.gameObject.SetActive(true);
				}
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
				}
			}
			if (subState == BossCommon.DAMAGED_PHASE_3)
			{
				// bossHP is lowered outside this method; a hit that leaves HP above zero only
				// clears the substate.
				if (bossHP <= 0)
				{
					bossHP = 0;
					EnemyGenerator.bossHP = bossHP;
					subState = BossCommon.EXPLODE;
					ClearBoss();
				}
				else
				{
					subState = BossCommon.NONE;
				}
			}
			else if (shieldAnimState != BossCommon.NONE)
			{
				ShieldWeakenedAnim(0.15f);
			}
		}
		else if (state == BossCommon.DEAD)
		{
			ClearBoss();
		}
	}

	/// <summary>
	/// Called every frame once dead. The first call switches to DEAD, stops shooting and destroys
	/// the boss, core and extra colliders, so the trigger code no longer fires. Later calls either
	/// run the explosion sequence (EXPLODE while InGameHandler is in NEED_UPDATE) or simply fade
	/// the boss out.
	/// </summary>
	public virtual void ClearBoss()
	{
		if (state != BossCommon.DEAD)
		{
			timerPhase3 = 0f;
			state = (EnemyGenerator.bossPhase = BossCommon.DEAD);
			scriptQMSH1.state = BossCommon.NONE;
			UnityEngine.Object.Destroy(GetComponent<Collider>());
			UnityEngine.Object.Destroy(scriptBossCore.GetComponent<Collider>());
			foreach (QMCollider bossCollider in bossCollidersList)
			{
				UnityEngine.Object.Destroy(bossCollider.GetComponent<Collider>());
			}
		}
		if (subState == BossCommon.EXPLODE && InGameHandler.state == InGameHandler.NEED_UPDATE)
		{
			timerPhase3 += Time.deltaTime;
			// A new explosion spawns every EXPLODE_TTL seconds for as long as the sequence runs.
			if (!(timerPhase3 < EXPLODE_TTL))
			{
				timerPhase3 = 0f;
				Transform explosion = UnityEngine.Object.Instantiate(explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
				explosion.parent = bossParent;
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					AudioManager.Play3DSoundFX(AudioManager.BOSS_EXPLODE, bossTransform.position - new Vector3(0f, 0f, 20f));
				}
			}
			// Up to z 50 the boss grows in depth by 0.4·z per second and its alpha returns to 1.
			// Beyond that it recedes at 0.2·z per second and fades until z reaches 200.
			if (!(bossTransform.localPosition.z >= 50f))
			{
				float z = bossTransform.localPosition.z + Time.deltaTime * bossTransform.localPosition.z * 0.4f;
				Vector3 position = bossTransform.localPosition;
				position.z = z;
				bossTransform.localPosition = position;
				if (!(bossRenderer.color.a >= 1f))
				{
					float alpha = bossRenderer.color.a + Time.deltaTime * 2f;
					Color color = bossRenderer.color;
					color.a = alpha;
					bossRenderer.color = color;
				}
			}
			else if (!(bossTransform.localPosition.z >= 200f))
			{
				float z = bossTransform.localPosition.z + Time.deltaTime * bossTransform.localPosition.z * 0.2f;
				Vector3 position = bossTransform.localPosition;
				position.z = z;
				bossTransform.localPosition = position;
				if (!(bossRenderer.color.a <= 0f))
				{
					float alpha = bossRenderer.color.a - Time.deltaTime;
					Color color = bossRenderer.color;
					color.a = alpha;
					bossRenderer.color = color;
				}
				// Reaching z 200 awards the score, ends the boss level flag and destroys the boss.
				if (!(bossTransform.localPosition.z < 200f))
				{
					ScoreHandler.ComputeScore(score, false, true);
					EnemyGenerator.isBossLevel = false;
					if (LoopHandler.gameSoundsFXOn != 0)
					{
						AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
					}
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
		else
		{
			// When the explosion sequence is not running, for example because InGameHandler left
			// NEED_UPDATE, EXPLODE is dropped. The boss then fades at 1 alpha per second and is
			// destroyed when alpha reaches 0.
			if (subState == BossCommon.EXPLODE)
			{
				subState = BossCommon.NONE;
			}
			if (bossTransform.localPosition.z == 40f && JellyAnim())
			{
				jellyAnimState = BossCommon.NONE;
			}
			float alpha = bossRenderer.color.a - Time.deltaTime;
			Color color = bossRenderer.color;
			color.a = alpha;
			bossRenderer.color = color;
			if (!(bossRenderer.color.a > 0f))
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Reacts only in phase 1. A live laser barrier damages the boss once per damage cycle, because
	/// the DAMAGED_PHASE_1 check blocks repeats while the reaction plays. Any other collider pops
	/// the player's shield if it is up, or otherwise kills the player, unless the player is a
	/// ghost.
	/// </summary>
	public virtual void OnTriggerStay2D(Collider2D other)
	{
		LaserBarrier laserBarrier = (LaserBarrier)other.GetComponent(typeof(LaserBarrier));
		if (laserBarrier != null)
		{
			if (laserBarrier.state == LaserBarrier.LIVE && state == BossCommon.LIVE_PHASE_1 && subState != BossCommon.DAMAGED_PHASE_1)
			{
				subState = BossCommon.DAMAGED_PHASE_1;
				damagedAnimState = BossCommon.ANIM_START;
				speed *= 0.1f;
				phase1Res--;
				// Clears the barrier group that hit, so the same barrier cannot count again.
				laserBarrier.scriptEBG.ClearEntityBarrierGroup();
				Transform explosion = UnityEngine.Object.Instantiate(explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
				explosion.parent = bossParent;
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					AudioManager.PlaySoundFX(AudioManager.BOSS_LASER_DAMAGE);
				}
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
				}
			}
		}
		else if (state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state != PlayerHandler.DEAD)
		{
			if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
			{
				if (!PlayerHandler.isGhost)
				{
					ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
				}
			}
			else if (state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state != PlayerHandler.DEAD && !PlayerHandler.isGhost)
			{
				PlayerHandler.state = PlayerHandler.DEAD;
			}
		}
	}

	private void MoveWaves()
	{
		// speed scales both the horizontal angle advance and the vertical easing step.
		float step = Time.deltaTime * speed;
		angleRot += step;
		timerDir += Time.deltaTime;
		// Every CHANGE_DIR_TTL seconds a new target y is picked within Y_LIMIT−5 of centre. k is
		// 0.1/distance, or 0.1 when closer than 1: a 10-unit move gives k = 0.01, so far targets
		// ease more slowly.
		if (!(timerDir < CHANGE_DIR_TTL))
		{
			timerDir -= CHANGE_DIR_TTL;
			t1 = 0f;
			yToReach = UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT - 5), InGameHandler.Y_LIMIT - 5);
			float distance = Mathf.Abs(yToReach - bossTransform.position.y);
			k = ((!(distance < 1f)) ? (1f / distance * 0.1f) : 0.1f);
		}
		// Horizontal motion is a cosine sweep between ±(X_LIMIT−3).
		dirVector.x = Mathf.Cos(angleRot) * (InGameHandler.X_LIMIT - 3);
		if (!(t1 >= 1f) && yToReach != bossTransform.position.y)
		{
			t1 += step * k;
			// Blends the current y toward the target. At 60 fps with speed 1, step·60 is about 1,
			// so the weight is roughly t1.
			dirVector.y = yToReach * t1 * (step * 60f) + bossTransform.position.y * (1f - t1 * (step * 60f));
		}
		else
		{
			t1 = 0f;
			k = 0f;
			dirVector.y = yToReach;
		}
		Vector3 position = bossTransform.position;
		position.x = dirVector.x;
		bossTransform.position = position;
		position = bossTransform.position;
		position.y = dirVector.y;
		bossTransform.position = position;
	}

	/// <summary>
	/// Sets fixed stats by HP band: ≤25, ≤50 or ≤75. For example, bossHP 60 gives speed 1.5,
	/// specials every 1.75 s, standards every 1 s, a shot interval of 0.23 and shot speed 22. Above
	/// 75 nothing changes.
	/// </summary>
	private void BossPowerUp()
	{
		if (bossHP <= 25)
		{
			speed = 1.7f;
			enemySP_TTL = 1.25f;
			enemyST1_TTL = 0.6f;
			pGenSP1 = START_SP1_PGEN;
			pGenSP2 = START_SP2_PGEN;
			pGenSP3 = START_SP3_PGEN;
			pGenST1 = START_ST1_PGEN;
			scriptQMSH1.attackTimerTTL = START_SHOOT_TTL - 0.06f;
			scriptQMSH1.shootSpeed = START_SHOOT_SPEED + 6f;
		}
		else if (bossHP <= 50)
		{
			speed = 1.6f;
			enemySP_TTL = 1.5f;
			enemyST1_TTL = 0.8f;
			pGenSP1 = START_SP1_PGEN;
			pGenSP2 = START_SP2_PGEN;
			pGenSP3 = START_SP3_PGEN;
			pGenST1 = START_ST1_PGEN;
			scriptQMSH1.attackTimerTTL = START_SHOOT_TTL - 0.04f;
			scriptQMSH1.shootSpeed = START_SHOOT_SPEED + 4f;
		}
		else if (bossHP <= 75)
		{
			speed = 1.5f;
			enemySP_TTL = 1.75f;
			enemyST1_TTL = 1f;
			pGenSP1 = START_SP1_PGEN;
			pGenSP2 = START_SP2_PGEN;
			pGenSP3 = START_SP3_PGEN;
			pGenST1 = START_ST1_PGEN;
			scriptQMSH1.attackTimerTTL = START_SHOOT_TTL - 0.02f;
			scriptQMSH1.shootSpeed = START_SHOOT_SPEED + 2f;
		}
	}

	private void GenerateSingleSP()
	{
		Transform prefab = null;
		int sPType = default(int);
		float roll = UnityEngine.Random.value;
		// Cumulative probability bands: SP1 takes (0, p1], SP2 takes (p1, p1+p2], SP3 takes the
		// next p3. With the defaults 0, 0, 1 every roll in (0, 1] gives SP3, and a roll of exactly
		// 0 spawns nothing.
		float limitSP1 = pGenSP1;
		float limitSP2 = limitSP1 + pGenSP2;
		float limitSP3 = limitSP2 + pGenSP3;
		if (pGenSP1 != 0f && !(roll <= 0f) && !(roll > limitSP1))
		{
			prefab = enemySP1Prefab;
			sPType = EnemySpecial.SP_1;
		}
		else if (pGenSP2 != 0f && !(roll <= limitSP1) && !(roll > limitSP2))
		{
			prefab = enemySP2Prefab;
			sPType = EnemySpecial.SP_2;
		}
		else
		{
			if (!(pGenSP3 != 0f) || roll <= limitSP2 || roll > limitSP3)
			{
				return;
			}
			prefab = enemySP3Prefab;
			sPType = EnemySpecial.SP_3;
		}
		// Specials spawn within radius 5 of the core, keeping the prefab's own z.
		Vector2 offset = UnityEngine.Random.insideUnitCircle * 5f;
		Vector3 localPosition = new Vector3(bossCoreTransform.position.x + offset.x, bossCoreTransform.position.y + offset.y, prefab.position.z);
		Transform enemy = UnityEngine.Object.Instantiate(prefab, localPosition, prefab.rotation);
		enemy.parent = bossParent;
		EnemySpecial enemySpecial = (EnemySpecial)enemy.GetComponent(typeof(EnemySpecial));
		enemySpecial.InitEnemy(playerTransform, sPType);
	}

	private void GenerateSingleST()
	{
		Transform prefab = null;
		int sTType = default(int);
		int moveType = default(int);
		float roll = UnityEngine.Random.value;
		// Spawns ST1 with probability pGenST1, within radius 9 of the core, moving linearly.
		if (pGenST1 != 0f && !(roll <= 0f) && !(roll > pGenST1))
		{
			prefab = enemyST1Prefab;
			sTType = EnemyStandard.ST_1;
			moveType = EnemyStandard.MOVE_LINEAR;
		}
		else
		{
			return;
		}
		Vector2 offset = UnityEngine.Random.insideUnitCircle * 9f;
		Vector3 localPosition = new Vector3(bossCoreTransform.position.x + offset.x, bossCoreTransform.position.y + offset.y, prefab.position.z);
		Transform enemy = UnityEngine.Object.Instantiate(prefab, localPosition, prefab.rotation);
		enemy.parent = bossParent;
		EnemyStandard enemyStandard = (EnemyStandard)enemy.GetComponent(typeof(EnemyStandard));
		enemyStandard.InitEnemy(playerTransform, sTType, moveType, false);
	}

	/// <summary>
	/// Each call advances t2 and returns true once a second has passed, then resets. Scale is
	/// DEFAULT_SCALE + |cos(P1_BOUNCE·t + P2_BOUNCE)|·MAX_SCALE·(1−t). That is four bumps that
	/// shrink linearly to zero, never below DEFAULT_SCALE, with z held at DEFAULT_SCALE.
	/// </summary>
	private bool Bounce()
	{
		t2 += Time.deltaTime;
		if (!(t2 >= 1f))
		{
			float scale = Mathf.Cos(P1_BOUNCE * t2 + P2_BOUNCE) * (MAX_SCALE * (1f - t2));
			if (!(scale >= 0f))
			{
				scale = 0f - scale;
			}
			scale += DEFAULT_SCALE;
			tmpVec.x = scale;
			tmpVec.y = scale;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			return false;
		}
		t2 = 0f;
		tmpVec.x = DEFAULT_SCALE;
		tmpVec.y = DEFAULT_SCALE;
		tmpVec.z = DEFAULT_SCALE;
		bossTransform.localScale = tmpVec;
		return true;
	}

	private bool JellyAnim()
	{
		// Rate uses the BOSS_HP constant, so it is always (200−100)·0.05 = 5 units per second with
		// the defaults.
		float rate = (200 - BOSS_HP) * 0.01f * 5f;
		// Stretches y up and x down until y reaches DEFAULT_SCALE+1, then reverses until y falls
		// to DEFAULT_SCALE−1. It returns true at the end of that return stroke: 0.2 s plus 0.4 s
		// at rate 5. It starts from whatever tmpVec already holds.
		if (jellyAnimState == BossCommon.ANIM_START)
		{
			tmpVec.x -= Time.deltaTime * rate;
			tmpVec.y += Time.deltaTime * rate;
			bossTransform.localScale = tmpVec;
			if (!(tmpVec.y < DEFAULT_SCALE + 1f))
			{
				jellyAnimState = BossCommon.ANIM_STOP;
				tmpVec.x = DEFAULT_SCALE - 1f;
				tmpVec.y = DEFAULT_SCALE + 1f;
				bossTransform.localScale = tmpVec;
			}
		}
		else
		{
			if (jellyAnimState != BossCommon.ANIM_STOP)
			{
				// Once a caller sets the state to NONE, every later call returns true without
				// animating.
				if (jellyAnimState == BossCommon.NONE)
				{
					return true;
				}
				return false;
			}
			tmpVec.x += Time.deltaTime * rate;
			tmpVec.y -= Time.deltaTime * rate;
			bossTransform.localScale = tmpVec;
			if (!(tmpVec.y > DEFAULT_SCALE - 1f))
			{
				jellyAnimState = BossCommon.ANIM_START;
				tmpVec.x = DEFAULT_SCALE + 1f;
				tmpVec.y = DEFAULT_SCALE - 1f;
				bossTransform.localScale = tmpVec;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Flash: alpha falls at 4 per second to minA, then rises to maxA, returning true once when
	/// maxA is reached. The caller then sets NONE so later calls return true immediately.
	/// </summary>
	private bool DamageAnim(float minA, float maxA)
	{
		if (damagedAnimState == BossCommon.ANIM_START)
		{
			float alpha = bossRenderer.color.a - Time.deltaTime * 4f;
			Color color = bossRenderer.color;
			color.a = alpha;
			bossRenderer.color = color;
			if (!(bossRenderer.color.a > minA))
			{
				damagedAnimState = BossCommon.ANIM_STOP;
				color = bossRenderer.color;
				color.a = minA;
				bossRenderer.color = color;
			}
		}
		else
		{
			if (damagedAnimState != BossCommon.ANIM_STOP)
			{
				if (damagedAnimState == BossCommon.NONE)
				{
					return true;
				}
				return false;
			}
			float alpha = bossRenderer.color.a + Time.deltaTime * 4f;
			Color color = bossRenderer.color;
			color.a = alpha;
			bossRenderer.color = color;
			if (!(bossRenderer.color.a < maxA))
			{
				damagedAnimState = BossCommon.ANIM_START;
				color = bossRenderer.color;
				color.a = maxA;
				bossRenderer.color = color;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fades alpha at 1 per second to minA and then stops for good by setting NONE. In phase 2,
	/// going from 1 to 0.35 takes 0.65 s. Callers ignore the return value.
	/// </summary>
	private bool ShieldWeakenedAnim(float minA)
	{
		if (shieldAnimState == BossCommon.ANIM_START)
		{
			float alpha = bossRenderer.color.a - Time.deltaTime;
			Color color = bossRenderer.color;
			color.a = alpha;
			bossRenderer.color = color;
			if (!(bossRenderer.color.a > minA))
			{
				shieldAnimState = BossCommon.NONE;
				color = bossRenderer.color;
				color.a = minA;
				bossRenderer.color = color;
				return true;
			}
		}
		else if (shieldAnimState == BossCommon.ANIM_STOP || shieldAnimState == BossCommon.NONE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// No state of its own: each call raises alpha by 0.5 per second and returns true once it is
	/// clamped to 1.
	/// </summary>
	private bool ShieldStrengthenAnim()
	{
		float alpha = bossRenderer.color.a + Time.deltaTime * 0.5f;
		Color color = bossRenderer.color;
		color.a = alpha;
		bossRenderer.color = color;
		if (!(bossRenderer.color.a < 1f))
		{
			color = bossRenderer.color;
			color.a = 1f;
			bossRenderer.color = color;
			return true;
		}
		return false;
	}
}
