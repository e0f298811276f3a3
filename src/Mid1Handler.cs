/*
 * Runs one mid-boss unit through its life as a state machine, and a manager sets it up through
 * InitBoss. The unit starts deep at z 300 and invisible. After BossCommon.STARTUP_TTL it fades in
 * and slides to z 40, then plays a one-second scale bounce. Only after that does it go live, which
 * also starts its cannon. While live, it pulses its alpha and steers between random points of a
 * 3×3 grid. Player contact either damages it or kills or de-shields the player. At zero HP it
 * fades out through ClearMid and destroys itself. Its HP loss is mirrored in the shared
 * Mid1Manager.totalHP.
 */
using UnityEngine;

[System.Serializable]
public class Mid1Handler : MonoBehaviour
{
	[System.NonSerialized]
	public static float OFFSET = 4.25f;

	/// <summary>
	/// These nine grid points are inset by OFFSET from the player's movement limits, and all of
	/// them sit at z 40, where the unit ends its entry.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 UP_LEFT = new Vector3(-PlayerHandler.PLAYER_X_LIMIT + OFFSET,
												 PlayerHandler.PLAYER_Y_LIMIT - OFFSET, 40);
	[System.NonSerialized]
	public static Vector3 UP_MID = new Vector3(0,
												PlayerHandler.PLAYER_Y_LIMIT - OFFSET, 40); 
	[System.NonSerialized]
	public static Vector3 UP_RIGHT = new Vector3(PlayerHandler.PLAYER_X_LIMIT - OFFSET,
												  PlayerHandler.PLAYER_Y_LIMIT - OFFSET, 40); 
	[System.NonSerialized]
	public static Vector3 MID_LEFT = new Vector3(-PlayerHandler.PLAYER_X_LIMIT + OFFSET,
												  0, 40); 
	[System.NonSerialized]
	public static Vector3 MID_MID = new Vector3(0,
												 0, 40); 
	[System.NonSerialized]
	public static Vector3 MID_RIGHT = new Vector3(PlayerHandler.PLAYER_X_LIMIT - OFFSET,
												   0, 40); 
	[System.NonSerialized]
	public static Vector3 DOWN_LEFT = new Vector3(-PlayerHandler.PLAYER_X_LIMIT + OFFSET,
												   -PlayerHandler.PLAYER_Y_LIMIT + OFFSET, 40);
	[System.NonSerialized]
	public static Vector3 DOWN_MID = new Vector3(0,
												  -PlayerHandler.PLAYER_Y_LIMIT + OFFSET, 40);
	[System.NonSerialized]
	public static Vector3 DOWN_RIGHT = new Vector3(PlayerHandler.PLAYER_X_LIMIT - OFFSET,
													-PlayerHandler.PLAYER_Y_LIMIT + OFFSET, 40);

	[System.NonSerialized]
	public static int BOSS_HP = 5;
	[System.NonSerialized]
	public static int BOSS_SCORE = 150;

	[System.NonSerialized]
	public static float START_ROTATION_SPEED = 100;
	[System.NonSerialized]
	public static float REF_SPEED = 5.0f;

	[System.NonSerialized]
	public static float DEFAULT_SCALE = 1.82f;
	[System.NonSerialized]
	public static float MAX_DISTANCE = 4.0f;
	[System.NonSerialized]
	public static float MAX_SCALE = 0.7f;
	[System.NonSerialized]
	public static float BOUNCE = 4;
	/// <summary>
	/// With BOUNCE 4, the bounce phase runs 4π over one second, which gives four scale bumps.
	/// </summary>
	[System.NonSerialized]
	public static float P1_BOUNCE = Mathf.PI * BOUNCE;
	/// <summary>
	/// Adding 1.5π turns the cosine into a sine, so the bounce starts and ends at DEFAULT_SCALE.
	/// </summary>
	[System.NonSerialized]
	public static float P2_BOUNCE = 1.5f * Mathf.PI;

	public int state;
	public int subState;
	public int bossHP;
	public float speed;
	public float rotationSpeed;
	public int score;

	private float timerWait;
	private float t;
	/// <summary>
	/// Running clock for the live alpha pulse, which starts at 1.
	/// </summary>
	private float p;

	private bool targetChoosen;

	private Vector3 targetPos;
	private Vector3 dirVector;
	private Vector3 tmpVec;

	public CannonHandler scriptCH;

	private Transform bossTransform;
	private Transform bossParent;

	private SpriteRenderer bossRenderer;
	private SpriteRenderer bossStrokeRenderer;

	private CircleCollider2D bossCollider;

	private SpriteRenderer cannonRenderer;

	public Transform explosionFX01Prefab;
	public Transform explosionFX02Prefab;

	public virtual void InitBoss(Transform plt, float spd, float atkFreq, float shootSpeed, Color color)
	{
		state = BossCommon.BORN;
		subState = BossCommon.NONE;
		bossHP = BOSS_HP;
		speed = spd;
		// The turn rate scales with movement speed: a spd of 5 gives 100 degrees per second, and a
		// spd of 10 gives 200.
		rotationSpeed = (float)(spd * START_ROTATION_SPEED / REF_SPEED);
		score = BOSS_SCORE;
		targetChoosen = false;
		p = 1;
		scriptCH.InitCannon(plt, atkFreq, shootSpeed);
		bossTransform = (Transform)GetComponent(typeof(Transform));
		bossParent = bossTransform.parent;
		bossRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		bossStrokeRenderer = (SpriteRenderer)bossTransform.GetChild(0).GetComponent(typeof(SpriteRenderer));
		bossCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		cannonRenderer = (SpriteRenderer)scriptCH.GetComponent(typeof(SpriteRenderer));
		// The unit starts far back at z 300 with its body, stroke and cannon fully transparent,
		// and Update later brings it in to z 40.
		float z = 300.0f;
		Vector3 temp = bossTransform.localPosition;
		temp.z = z;
		bossTransform.localPosition = temp;
		bossRenderer.color = color;
		float temp2 = 0;
		Color c = bossRenderer.color;
		c.a = temp2;
		bossRenderer.color = c;
		temp2 = 0;
		Color c1 = bossStrokeRenderer.color;
		c1.a = temp2;
		bossStrokeRenderer.color = c1;
		temp2 = 0;
		Color c2 = cannonRenderer.color;
		c2.a = temp2;
		cannonRenderer.color = c2;
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		float deltaTime = Time.deltaTime;
		// Long frames are capped at 1/16 s. This cap applies to the startup wait, the fade-in and
		// the pulse, while the z slide and Bounce read Time.deltaTime directly.
		if (deltaTime > 0.0625f)
		{
			deltaTime = 0.0625f;
		}
		if (state == BossCommon.BORN)
		{
			timerWait += deltaTime;
			if (timerWait >= BossCommon.STARTUP_TTL)
			{
				if ((bossTransform.localPosition.z > 40))
				{
					if (bossRenderer.color.a < 1)
					{
						float temp = bossRenderer.color.a + deltaTime;
						Color s = bossRenderer.color;
						s.a = temp;
						bossRenderer.color = s;
						float temp2 = bossStrokeRenderer.color.a + deltaTime;
						Color s2 = bossStrokeRenderer.color;
						s2.a = temp2;
						bossStrokeRenderer.color = s2;
						float temp3 = cannonRenderer.color.a + deltaTime;
						Color s3 = cannonRenderer.color;
						s3.a = temp3;
						cannonRenderer.color = s3;
					}
					// Each frame z shrinks by a fraction 1.25·dt of itself: at dt 0.02, 300
					// becomes 292.5. The approach slows as it goes, and the clamp below pins z to
					// 40 once it passes.
					float temp7 = bossTransform.localPosition.z - Time.deltaTime * bossTransform.localPosition.z * 1.25f;
					Vector3 s7 = bossTransform.localPosition;
					s7.z = temp7;
					bossTransform.localPosition = s7;
					if (bossTransform.localPosition.z < 40)
					{
						float temp8 = 40;
						Vector3 s8 = bossTransform.localPosition;
						s8.z = temp8;
						bossTransform.localPosition = s8;
					}
				}
				else
				{
					// The else branch runs once z has reached 40. The unit only turns live, and
					// unlocks its cannon, when the bounce finishes, and the alphas are then forced
					// to exactly 1.
					if (Bounce())
					{
						state = BossCommon.MID_BOSS_LIVE;
						scriptCH.state = BossCommon.MID_BOSS_LIVE;
						float temp19 = 1;
						Color s19 = bossRenderer.color;
						s19.a = temp19;
						bossRenderer.color = s19;
						float temp20 = 1;
						Color s20 = bossStrokeRenderer.color;
						s20.a = temp20;
						bossStrokeRenderer.color = s20;
						float temp21 = 1;
						Color s21 = cannonRenderer.color;
						s21.a = temp21;
						cannonRenderer.color = s21;
					}
				}
			}
		}
		else
		{
			if (state == BossCommon.MID_BOSS_LIVE)
			{
				p += deltaTime;
				// PingPong over 0.6 keeps the body alpha between 0.4 and 1.0, so a full cycle
				// lasts 0.6 s of p.
				float val = 0.4f + Mathf.PingPong(p * 2.0f, 0.6f);
				Color c = bossRenderer.color;
				c.a = val;
				bossRenderer.color = c;
				MidRace();
				// A hit cuts speed to a tenth. When the bounce ends, multiplying by 10 restores it
				// and clears the damaged flag, so the next hit can land.
				if (subState == BossCommon.DAMAGED_PHASE_1)
				{
					if (Bounce())
					{
						subState = BossCommon.NONE;
						speed *= 10;
					}
				}
			}
			else
			{
				if (state == BossCommon.DEAD)
				{
					ClearMid();
				}
			}
		}
	}

	public virtual void ClearMid()
	{
		// The first call switches the unit and its cannon to DEAD. It removes the collider so no
		// further contact registers, and it resets the colours to opaque white so the fade starts
		// from 1. Later calls skip straight to fading.
		if (state != BossCommon.DEAD)
		{
			state = BossCommon.DEAD;
			scriptCH.state = BossCommon.DEAD;

			Destroy((Component)bossCollider);
			bossRenderer.color = Color.white;
			cannonRenderer.color = Color.white;
		}
		// Above MID_GFX the fade takes about one second; at or below it, the fade takes about half
		// a second.
		if (LoopHandler.gameGfxQuality > LoopHandler.MID_GFX)
		{
			float temp = bossRenderer.color.a - Time.deltaTime;
			Color s = bossRenderer.color;
			s.a = temp;
			bossRenderer.color = s;
			float temp2 = bossStrokeRenderer.color.a - Time.deltaTime;
			Color s2 = bossStrokeRenderer.color;
			s2.a = temp2;
			bossStrokeRenderer.color = s2;
			float temp3 = cannonRenderer.color.a - Time.deltaTime;
			Color s3 = cannonRenderer.color;
			s3.a = temp3;
			cannonRenderer.color = s3;
		}
		else
		{
			if (LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX)
			{
				float temp4 = bossRenderer.color.a - Time.deltaTime * 2;
				Color s4 = bossRenderer.color;
				s4.a = temp4;
				bossRenderer.color = s4;
				float temp5 = bossStrokeRenderer.color.a - Time.deltaTime * 2;
				Color s5 = bossStrokeRenderer.color;
				s5.a = temp5;
				bossStrokeRenderer.color = s5;
				float temp6 = cannonRenderer.color.a - Time.deltaTime * 2;
				Color s6 = cannonRenderer.color;
				s6.a = temp6;
				cannonRenderer.color = s6;
			}
		}
		// The object is destroyed once both body and stroke are transparent; the cannon alpha is
		// not checked. After the destroy, Unity's null comparison reports this handler as null to
		// the manager.
		if (!(bossRenderer.color.a > 0))
		{
			if (!(bossStrokeRenderer.color.a > 0))
			{
				Destroy(gameObject);
			}
		}
	}

	public virtual void OnTriggerStay2D(Collider2D other)
	{
		// Contact with the laser barrier is ignored entirely.
		if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
		{
			return;
		}
		if (other.CompareTag(InGameHandler.PLAYER_TAG))
		{
			// A hyper or post-hyper-invincible player damages the unit instead of being hurt, and
			// the return means such a player is never harmed here.
			if ((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) || 
			    ((PlayerHandler.state == PlayerHandler.LIVE) && (PlayerHandler.postHyperInvincible)))
			{
				// The subState guard makes a continuous overlap count as one hit, since
				// OnTriggerStay2D fires every frame. The next hit can only land after the damage
				// bounce ends.
				if ((state == BossCommon.MID_BOSS_LIVE) && (subState != BossCommon.DAMAGED_PHASE_1))
				{
					subState = BossCommon.DAMAGED_PHASE_1;
					speed *= 0.1f;
					bossHP--;
					Mid1Manager.totalHP--;
					Transform tr = null;
					// At zero HP the unit awards its score and goes DEAD, so Update hands it to
					// ClearMid. A non-fatal hit only spawns the smaller explosion.
					if (bossHP == 0)
					{
						ScoreHandler.ComputeScore(score, false, true);
						state = BossCommon.DEAD;
						scriptCH.state = BossCommon.DEAD;
						Destroy((Component)bossCollider);
						bossRenderer.color = Color.white;
						cannonRenderer.color = Color.white;
						tr = (Transform)Instantiate(explosionFX01Prefab, bossTransform.position, explosionFX01Prefab.rotation);
						tr.parent = (Transform)bossParent;
						if (LoopHandler.gameSoundsFXOn != 0)
						{
							AudioManager.PlaySoundFX(AudioManager.BOSS_MID_EXPLODE);
						}
					}
					else
					{
						tr = (Transform)Instantiate(explosionFX02Prefab, bossTransform.position, explosionFX02Prefab.rotation);
						tr.parent = (Transform)bossParent;
						if (LoopHandler.gameSoundsFXOn != 0)
						{
							AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
						}
					}
				}
				return;
			}
			if (state == BossCommon.MID_BOSS_LIVE)
			{
				if ((PlayerHandler.state == PlayerHandler.LIVE) && (PlayerHandler.postHyperInvincible == false))
				{
					// && binds tighter than ||, but the outer check already requires
					// MID_BOSS_LIVE, so this tests whether the shield is BORN or LIVE. An active
					// shield is set to explode instead of the player dying, and a ghost player is
					// spared both outcomes.
					if ((ShieldFXHandler.state == ShieldFXHandler.BORN) || (ShieldFXHandler.state == ShieldFXHandler.LIVE) && (state == BossCommon.MID_BOSS_LIVE))
					{
						if (PlayerHandler.isGhost == false)
						{
							ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
						}
						return;
					}
					if ((state == BossCommon.MID_BOSS_LIVE) && (PlayerHandler.state == PlayerHandler.LIVE) &&
					    (PlayerHandler.postHyperInvincible == false))
					{
						if ((state == BossCommon.MID_BOSS_LIVE) && (PlayerHandler.isGhost == false))
						{
							PlayerHandler.state = PlayerHandler.DEAD;
						}
					}
				}
			}
		}
	}

	private void MidRace()
	{
		if (!targetChoosen)
		{
			// Random.Range with int bounds excludes 9, so cases 0 to 8 cover every grid point.
			int tmp = Random.Range(0, 9);
			switch (tmp)
			{
			case 0:
				// If the unit already lies within MAX_DISTANCE (4 units) of the drawn point, each
				// case swaps in a fixed alternative, mostly on the opposite row, so the unit
				// always has a real distance to travel.
				if (Vector3.Distance(bossTransform.position, UP_LEFT) < MAX_DISTANCE)
				{
					targetPos = DOWN_LEFT;
				}
				else
				{
					targetPos = UP_LEFT;
				}
				break;
			case 1:
				if (Vector3.Distance(bossTransform.position, UP_MID) < MAX_DISTANCE)
				{
					targetPos = DOWN_MID;
				}
				else
				{
					targetPos = UP_MID;
				}
				break;
			case 2:
				if (Vector3.Distance(bossTransform.position, UP_RIGHT) < MAX_DISTANCE)
				{
					targetPos = DOWN_RIGHT;
				}
				else
				{
					targetPos = UP_RIGHT;
				}
				break;
			case 3:
				if (Vector3.Distance(bossTransform.position, MID_LEFT) < MAX_DISTANCE)
				{
					targetPos = DOWN_RIGHT;
				}
				else
				{
					targetPos = MID_LEFT;
				}
				break;
			case 4:
				if (Vector3.Distance(bossTransform.position, MID_MID) < MAX_DISTANCE)
				{
					targetPos = UP_LEFT;
				}
				else
				{
					targetPos = MID_MID;
				}
				break;
			case 5:
				if (Vector3.Distance(bossTransform.position, MID_RIGHT) < MAX_DISTANCE)
				{
					targetPos = MID_LEFT;
				}
				else
				{
					targetPos = MID_RIGHT;
				}
				break;
			case 6:
				if (Vector3.Distance(bossTransform.position, DOWN_LEFT) < MAX_DISTANCE)
				{
					targetPos = UP_LEFT;
				}
				else
				{
					targetPos = DOWN_LEFT;
				}
				break;
			case 7:
				if (Vector3.Distance(bossTransform.position, DOWN_MID) < MAX_DISTANCE)
				{
					targetPos = UP_MID;
				}
				else
				{
					targetPos = DOWN_MID;
				}
				break;
			case 8:
				if (Vector3.Distance(bossTransform.position, DOWN_RIGHT) < MAX_DISTANCE)
				{
					targetPos = UP_RIGHT;
				}
				else
				{
					targetPos = DOWN_RIGHT;
				}
				break;
			}
			targetChoosen = true;
		}
		dirVector = (targetPos - bossTransform.position).normalized;
		// The unit moves along its up axis, so that axis is turned toward the target at no more
		// than rotationSpeed degrees per second before the forward step.
		float angularDistance = (-GameUtility.ComputeOrientedAngleSlow2(dirVector, bossTransform.up));
		float angleStep = rotationSpeed * Time.deltaTime;
		if (Mathf.Abs(angularDistance) >= angleStep)
		{
			bossTransform.Rotate(0f, 0f, Mathf.Sign(angularDistance) * angleStep);
		}
		else
		{
			bossTransform.Rotate(0f, 0f, angularDistance);
		}
		float step = speed * Time.deltaTime;
		bossTransform.position += bossTransform.up * step;
		// Arrival is judged against one frame's step, so a fast unit cannot skip past the target;
		// a new point is then drawn next frame.
		if (Vector3.Distance(bossTransform.position, targetPos) <= step)
		{
			targetChoosen = false;
		}
	}

	private bool Bounce()
	{ 
		t += Time.deltaTime;
		// t persists between calls and resets only here. Each bounce therefore lasts about one
		// second of Time.deltaTime, and the next bounce starts from zero.
		if (t >= 1)
		{
			t = 0;
			tmpVec.x = DEFAULT_SCALE;
			tmpVec.y = DEFAULT_SCALE;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			return true;
		}
		else{
			float p = P1_BOUNCE * t;
			float pp = P2_BOUNCE;
			// This gives |sin(4πt)|·0.7·(1−t) added to 1.82. At t 0.125 the scale peaks at 1.82 +
			// 0.6125 = 2.4325, and later bumps shrink. Only x and y bounce.
			float sc = Mathf.Cos(p + pp) * MAX_SCALE * (1 - t);
			if (sc < 0)
			{
				sc *= -1;
			}
			sc += DEFAULT_SCALE;
			tmpVec.x = sc;
			tmpVec.y = sc;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			return false;
		}
	}

	public virtual void Main(){}
	
}
