/*
 * Spawns and runs a timed group of numbered stationary enemies laid out in one of ten shapes:
 * circle, rectangle outline, V, X, diamond, Z, horizontal or vertical triple, C, or L. InitGroup
 * sets the shape's lifetime and enemy count, fills a coordinate array for a randomly chosen
 * variant and creates one enemy per point as a child of this object, numbering them 1 to eMaxCount
 * in array order. Each frame, Update checks any enemy that has entered LIMBO against
 * currentSeqNumber: the expected one scores ten times its value and advances the sequence, while
 * any other ends the group. When the sequence completes, a bonus score is requested; when it
 * breaks or the lifetime runs out, every remaining enemy explodes into eight outward-moving
 * enemies. The group destroys itself once currentLiveGenEnemies is zero or less, checked in Update
 * and in ClearGroup.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyGroupCustoms : MonoBehaviour {
	
	/// <summary>
	/// Lifetime in seconds, compared with the deltaTime total in timerExplode, and enemy count for
	/// the circle; the count also sets the circle radius, which is count + 2.
	/// </summary>
	[NonSerialized]
	public static float CIRCLE_TTL						= 13;
	[NonSerialized]
	public static int CIRCLE_TMP_COUNT					= 8;
	
	/// <summary>
	/// For each array-based shape, *_TMP_COUNT must equal half the length of the array its
	/// Create*Array method fills (quad: 16 floats, 8 points), or InitGroup reads past the end of
	/// the array.
	/// </summary>
	[NonSerialized]
	public static float QUAD_TTL						= 15;
	[NonSerialized]
	public static int QUAD_TMP_COUNT					= 8;
	
	[NonSerialized]
	public static float V_TTL							= 11;
	[NonSerialized]
	public static int V_TMP_COUNT						= 5;
	
	[NonSerialized]
	public static float X_TTL							= 11;
	[NonSerialized]
	public static int X_TMP_COUNT						= 5;
	
	[NonSerialized]
	public static float DIAMOND_TTL						= 11;
	[NonSerialized]
	public static int DIAMOND_TMP_COUNT					= 5;
	
	
	[NonSerialized]
	public static float Z_TTL							= 13;
	[NonSerialized]
	public static int Z_TMP_COUNT						= 7;
	
	
	/// <summary>
	/// The three-enemy shapes and L use offsets added to a random centre rather than absolute
	/// positions.
	/// </summary>
	[NonSerialized]
	public static float HORI3_TTL						= 7;
	[NonSerialized]
	public static int HORI3_TMP_COUNT					= 3;
	
	[NonSerialized]
	public static float VERT3_TTL						= 7;
	[NonSerialized]
	public static int VERT3_TMP_COUNT					= 3;
	
	
	[NonSerialized]
	public static float C_TTL							= 7;
	[NonSerialized]
	public static int C_TMP_COUNT						= 3;
	
	[NonSerialized]
	public static float L_TTL							= 9;
	[NonSerialized]
	public static int L_TMP_COUNT						= 4;
	
	
	/// <summary>
	/// One of the EnemyGenerator.EG_* shape codes; it selects the layout in InitGroup and the bonus
	/// in GenerateAnEntityScore, and is handed to every spawned enemy.
	/// </summary>
	public int groupType;
	/// <summary>
	/// Number of numbered enemies and also the last sequence number; reaching past it in order
	/// counts as a perfect run.
	/// </summary>
	public int eMaxCount;
	

	/// <summary>
	/// Seconds accumulated while unpaused; reaching timeToLive triggers the timeout explosion.
	/// </summary>
	public float timerExplode;
	public float timeToLive;
	/// <summary>
	/// Next sequence number the player must hit, starting at 1; held as a float but compared with
	/// each enemy's sequenceNumber.
	/// </summary>
	public float currentSeqNumber;
	/// <summary>
	/// Compared with zero at the end of each Update and in ClearGroup to decide teardown; it is
	/// public, and InitGroup resets it to zero.
	/// </summary>
	public int currentLiveGenEnemies;
	/// <summary>
	/// One-way latch: once set, neither the timeout stage nor the sequence stage of Update runs
	/// again, so the explosion and its sound happen a single time.
	/// </summary>
	public bool needTMPDestroy;
	
	/// <summary>
	/// Index k holds the enemy with sequence number k + 1; entries are checked for null before use.
	/// </summary>
	EnemyTemporal[] enemyList;
	
	Transform playerTransform;
	
	Transform groupTransform;
	Transform enemyTMPPrefab;       // Transform
	Transform enemySTPrefab;
	
	/// <summary>
	/// Either -π/4 or +π/4, chosen in InitGroup; eight steps make a full turn, both for the circle
	/// layout and for each explosion fan, so its sign sets the turning direction.
	/// </summary>
	float stepAngle;

	/// <summary>
	/// Scratch vectors reused by every spawn method; each call overwrites all three components
	/// before using them.
	/// </summary>
	Vector3 position;
	Vector3 dirVector;
	
	/// <summary>
	/// Shared by the circle layout and GenerateEnemyST6: each call advances it by stepAngle, and
	/// Update resets it to 0 before each explosion burst.
	/// </summary>
	float currentAngle;
	/// <summary>
	/// Circle radius in world units.
	/// </summary>
	float ray;
	
	/// <summary>
	/// Flat x,y pairs, one pair per enemy in sequence order, built by the matching Create*Array
	/// method just before the spawn loop reads them.
	/// </summary>
	float [] quadPosArray; float [] vPosArray; float [] xPosArray; float [] diamondPosArray;
	
	float [] zPosArray;
	
	float [] horizontal3PosArray; float [] vertical3PosArray;
	
	float [] cPosArray; float [] lPosArray;
	
	/// <summary>
	/// Must run once before the group's first Update, which reads enemyList and timeToLive set
	/// here. plt is passed to every enemy, ety1 is the prefab for the numbered enemies and ety2 the
	/// prefab for explosion spawns.
	/// </summary>
	public void InitGroup(Transform plt, Transform ety1, Transform ety2, int gty) {
		
		playerTransform = plt;
		enemyTMPPrefab = ety1;
		enemySTPrefab = ety2;
		groupType = gty;
		
		timerExplode = 0;
		currentSeqNumber = 1;
		currentLiveGenEnemies = 0;
		needTMPDestroy = false;
		
		groupTransform = (Transform) GetComponent(typeof(Transform));
		position = Vector3.zero;
		dirVector = Vector3.zero;	
		
		// Random.Range with int arguments excludes the maximum, so sa is 0 or 1, an even chance of
		// either turning direction.
		int sa = UnityEngine.Random.Range(0, 2);
		if(sa == 0) stepAngle = -(Mathf.PI/4); else stepAngle = (Mathf.PI/4);
		
		int i=0;
		int k = 0;
		
		// Circle centred on the world origin, starting at angle 0 or π. With the default count of
		// 8 the radius is 10: for currentAngle 0 and stepAngle +π/4, enemy 1 sits at (10, 0),
		// enemy 2 at about (7.07, 7.07) and enemy 3 at (0, 10).
		if(groupType == EnemyGenerator.EG_CIRCLE_TMP) {
			
			timeToLive = CIRCLE_TTL;
			eMaxCount = CIRCLE_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			int ga = UnityEngine.Random.Range(0, 2);
			if(ga == 0) currentAngle = 0; else currentAngle = Mathf.PI;
			
			ray = eMaxCount + 2;
			
			for(k=0; k<eMaxCount; k++) GenerateEnemyTMP1Circle(k);
			
		
		} else if(groupType == EnemyGenerator.EG_QUAD_TMP) {
			
			timeToLive = QUAD_TTL;
			eMaxCount = QUAD_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			// Range(0, 4) + 1 gives variant 1 to 4. The counter i moves two floats per enemy, so
			// enemy k reads indices 2k and 2k+1.
			CreateQuadsArray(UnityEngine.Random.Range(0, 4) + 1);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs1(k, quadPosArray[i], quadPosArray[i+1]);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_V_TMP) {
			
			timeToLive = V_TTL;
			eMaxCount = V_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			CreateVsArray(UnityEngine.Random.Range(0, 4) + 1);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs1(k, vPosArray[i], vPosArray[i+1]);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_X_TMP) {
			
			timeToLive = X_TTL;
			eMaxCount = X_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			CreateXsArray(UnityEngine.Random.Range(0, 4) + 1);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs1(k, xPosArray[i], xPosArray[i+1]);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_DIAMOND_TMP) {
			
			timeToLive = DIAMOND_TTL;
			eMaxCount = DIAMOND_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			CreateDiamondsArray(UnityEngine.Random.Range(0, 4) + 1);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs1(k, diamondPosArray[i], diamondPosArray[i+1]);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_Z_TMP) {
			
			timeToLive = Z_TTL;
			eMaxCount = Z_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			// Z and the shapes after it have two variants: Range(0, 2) + 1 gives 1 or 2.
			CreateZsArray(UnityEngine.Random.Range(0, 2) + 1);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs1(k, zPosArray[i], zPosArray[i+1]);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_HORI3_TMP) {
			
			timeToLive = HORI3_TTL;
			eMaxCount = HORI3_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			CreateHori3sArray(UnityEngine.Random.Range(0, 2) + 1);
			
			// Random centre for the triple, inset by 7 on x and 3 on y; since its offsets reach at
			// most 4 along x, every enemy stays within X_LIMIT - 3 horizontally.
			Vector3 v3 = new Vector3(UnityEngine.Random.Range(-(InGameHandler.X_LIMIT-7), InGameHandler.X_LIMIT-7), UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT-3), InGameHandler.Y_LIMIT-3), 0);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs2(k, horizontal3PosArray[i], horizontal3PosArray[i+1], v3.x, v3.y);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_VERT3_TMP) {
			
			timeToLive = VERT3_TTL;
			eMaxCount = VERT3_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			CreateVert3sArray(UnityEngine.Random.Range(0, 2) + 1);
			
			// The vertical triple swaps the insets, 3 on x and 7 on y, to match offsets that
			// spread along y.
			Vector3 v4 = new Vector3(UnityEngine.Random.Range(-(InGameHandler.X_LIMIT-3), InGameHandler.X_LIMIT-3), UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT-7), InGameHandler.Y_LIMIT-7), 0);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs2(k, vertical3PosArray[i], vertical3PosArray[i+1], v4.x, v4.y);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_C_TMP) {
			
			timeToLive = C_TTL;
			eMaxCount = C_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			CreateCsArray(UnityEngine.Random.Range(0, 2) + 1);
			
			// C and L spread up to 4 on both axes, so the centre is inset by 7 on both.
			Vector3 v5 = new Vector3(UnityEngine.Random.Range(-(InGameHandler.X_LIMIT-7), InGameHandler.X_LIMIT-7), UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT-7), InGameHandler.Y_LIMIT-7), 0);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs2(k, cPosArray[i], cPosArray[i+1], v5.x, v5.y);
				i = i + 2;
			}
		
		} else if(groupType == EnemyGenerator.EG_L_TMP) {
			
			timeToLive = L_TTL;
			eMaxCount = L_TMP_COUNT;
			enemyList = new EnemyTemporal[eMaxCount];
			
			CreateLsArray(UnityEngine.Random.Range(0, 2) + 1);
			
			Vector3 v6 = new Vector3(UnityEngine.Random.Range(-(InGameHandler.X_LIMIT-7), InGameHandler.X_LIMIT-7), UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT-7), InGameHandler.Y_LIMIT-7), 0);
			
			for(k=0; k<eMaxCount; k++) {
				
				GenerateEnemyTMP1Customs2(k, lPosArray[i], lPosArray[i+1], v6.x, v6.y);
				i = i + 2;
			}
		
		}
	}
	
	/// <summary>
	/// Each unpaused frame runs three stages in order: a one-time timeout explosion, the sequence
	/// check and number colouring while time remains, and the teardown test.
	/// </summary>
	public void Update() {
		
		// Pausing freezes the timer and also skips the teardown test.
		if (LoopHandler.gameInPause) return;
		
		timerExplode = timerExplode + Time.deltaTime;

		// Timeout stage: every enemy not already DEAD or EXPLODE becomes EXPLODE, loses its number
		// text and collider, turns red and releases eight ST6 enemies.
		if(timerExplode >= timeToLive && needTMPDestroy == false) {
		
			needTMPDestroy = true;

			foreach(EnemyTemporal eTMP1 in enemyList) { 

				if(eTMP1 != null && eTMP1.state != EnemyTemporal.DEAD && eTMP1.state != EnemyTemporal.EXPLODE) {

					eTMP1.state = EnemyTemporal.EXPLODE;
					
					if(eTMP1.textNumberRenderer != null) Destroy(eTMP1.textNumberRenderer.gameObject);
					if(eTMP1.enemyCollider != null) Destroy(eTMP1.enemyCollider);  
					
					eTMP1.enemyRenderer.color = Color.red;
					
					// Resetting the angle makes each burst start at angle 0, so eight steps of
					// ±π/4 cover the whole circle around that enemy.
					currentAngle = 0;
					// The int overload gives -1, 0, 1, 2 or 3, and all eight spawns from this
					// enemy share the same bonus.
					float speedBonus = UnityEngine.Random.Range(-1, 4);
					for(int gkc = 0; gkc < 8; gkc++) {
						Transform tst6 = eTMP1.enemyTransform;
						GenerateEnemyST6(tst6, speedBonus);
					} 
				} 
			}
			
			// The sound plays once, after all bursts.
			if(LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_TMP_TIMER_EXPLODE);
		} 
		
		// Sequence stage. At most one LIMBO enemy is handled per frame, because both branches
		// below leave the loop.
		if(timerExplode < timeToLive && needTMPDestroy == false) {
			
			foreach(EnemyTemporal eTMP2 in enemyList) { 
				if(eTMP2 != null) {
					
					if(eTMP2.state == EnemyTemporal.LIMBO) {
						// Correct order: with 5 enemies, hitting 1, 2, 3, 4 and 5 in turn leaves
						// currentSeqNumber at 6. That exceeds eMaxCount and ends the group as a
						// perfect run.
						if(eTMP2.sequenceNumber == currentSeqNumber) {

							currentSeqNumber = currentSeqNumber + 1;
							ScoreHandler.ComputeScore(eTMP2.score*10, true, true);
							
							eTMP2.state = EnemyTemporal.DEAD;
							eTMP2.enemyRenderer.color = Color.white;
							
							if(currentSeqNumber > eMaxCount) {
								
								needTMPDestroy = true;
								GenerateAnEntityScore();
								
								// By now every enemy is DEAD, so returning skips nothing that
								// needs exploding; it does skip this frame's teardown test.
								return;
							} 
							
							// Breaking after one match also skips the colour update for enemies
							// later in the list this frame.
							break;
							
						} else {
							
							// Wrong order: this enemy still scores its plain value, but the latch
							// is set so the block below explodes the rest.
							needTMPDestroy = true;
							ScoreHandler.ComputeScore(eTMP2.score, true, true);
							
							eTMP2.state = EnemyTemporal.DEAD;
							eTMP2.enemyRenderer.color = Color.white;
							
							break;
						}
					}
					
					if(eTMP2.state == EnemyTemporal.LIVE || eTMP2.state == EnemyTemporal.BORN) {
						
						// The enemy to hit next shows a green number; the others drift toward red.
						if(eTMP2.sequenceNumber == currentSeqNumber) {
							
							eTMP2.textNumberRenderer.material.color = Color.green; 
							
						} else {

							// Step sized so the shift adds up to about 1 over the whole lifetime:
							// with timeToLive 13 and a 1/60 s frame, each frame adds about 0.0013
							// to red and takes the same from green and blue.
							float colorRGB = (1/timeToLive)*Time.deltaTime;
							eTMP2.textNumberRenderer.material.color = new Color(eTMP2.textNumberRenderer.material.color.r + colorRGB, eTMP2.textNumberRenderer.material.color.g - colorRGB, eTMP2.textNumberRenderer.material.color.b - colorRGB, eTMP2.textNumberRenderer.material.color.a);
						} 
					}
				} 
			}
			
			// Reached only in the frame the wrong-order branch set the latch; it repeats the
			// timeout explosion for every enemy not yet DEAD or EXPLODE.
			if(needTMPDestroy == true) {

				foreach(EnemyTemporal eTMP3 in enemyList) {
					if(eTMP3 != null && eTMP3.state != EnemyTemporal.DEAD && eTMP3.state != EnemyTemporal.EXPLODE) {
						
						eTMP3.state = EnemyTemporal.EXPLODE;
						
						if(eTMP3.textNumberRenderer != null) Destroy(eTMP3.textNumberRenderer.gameObject);
						if(eTMP3.enemyCollider != null) Destroy(eTMP3.enemyCollider);  
						
						eTMP3.enemyRenderer.color = Color.red;
						
						currentAngle = 0;
						float speedBonus = UnityEngine.Random.Range(-1, 4);
						for(int gkc = 0; gkc < 8; gkc++) {
							Transform tst6 = eTMP3.enemyTransform;
							GenerateEnemyST6(tst6, speedBonus);
						} 
					}
				}
				
				if(LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_TMP_TIMER_EXPLODE);
			} 
		}
		
		// Destroying this object also destroys every enemy parented to it, including the explosion
		// spawns.
		if(currentLiveGenEnemies <= 0) {
			
			EnemyGenerator.numLiveGroupTMP = 0;
			Destroy(this.gameObject);
		}
	}
	
	// methods
	public void ClearGroup() {
		
		// Same teardown test as the end of Update, for callers outside the frame loop; it does
		// nothing while currentLiveGenEnemies is above zero.
		if(currentLiveGenEnemies <= 0) {
			
			EnemyGenerator.numLiveGroupTMP = 0;
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Places enemy k on the circle of radius ray around the world origin at currentAngle, then
	/// advances the angle for the next call. The position is in world space, and setting the parent
	/// afterwards keeps it.
	/// </summary>
	void GenerateEnemyTMP1Circle(int k) {
		
		position.x = Mathf.Cos(currentAngle)*ray;
		position.y = Mathf.Sin(currentAngle)*ray;
		position.z = enemyTMPPrefab.position.z;
		
		currentAngle = currentAngle + stepAngle;

		Transform enemyTMPObj = (Transform) Instantiate(enemyTMPPrefab, position, enemyTMPPrefab.rotation); 
		enemyTMPObj.parent = groupTransform;

		EnemyTemporal eTMP = (EnemyTemporal) enemyTMPObj.GetComponent(typeof(EnemyTemporal));		
		eTMP.InitEnemy(playerTransform, EnemyTemporal.TMP_1, EnemyTemporal.MOVE_STATIONARY, (k+1), true);
		// Passes the circle code directly rather than groupType; the two are equal, since only the
		// circle branch calls this.
		eTMP.SetGroupCounterRef(EnemyGenerator.EG_CIRCLE_TMP, this);

		enemyList[k] = eTMP;
	}
	
	/// <summary>
	/// Spawns enemy k at the absolute world point (x, y), keeping the prefab's z, with sequence
	/// number k + 1.
	/// </summary>
	void GenerateEnemyTMP1Customs1(int k, float x, float y) {
		
		position.x = x;
		position.y = y;
		position.z = enemyTMPPrefab.position.z;
		
		Transform enemyTMPObj = (Transform) Instantiate(enemyTMPPrefab, position, enemyTMPPrefab.rotation); 
		enemyTMPObj.parent = groupTransform;

		EnemyTemporal eTMP = (EnemyTemporal) enemyTMPObj.GetComponent(typeof(EnemyTemporal));		
		eTMP.InitEnemy(playerTransform, EnemyTemporal.TMP_1, EnemyTemporal.MOVE_STATIONARY, (k+1), true);
		eTMP.SetGroupCounterRef(groupType, this);

		enemyList[k] = eTMP;
	}
	
	/// <summary>
	/// Like GenerateEnemyTMP1Customs1, but (x, y) is an offset from the centre (px, py): offset
	/// (-4, 0) around centre (3, 2) gives (-1, 2).
	/// </summary>
	void GenerateEnemyTMP1Customs2(int k, float x, float y, float px, float py) {
		
		position.x = x + px;
		position.y = y + py;
		position.z = enemyTMPPrefab.position.z;
		
		Transform enemyTMPObj = (Transform) Instantiate(enemyTMPPrefab, position, enemyTMPPrefab.rotation); 
		enemyTMPObj.parent = groupTransform;

		EnemyTemporal eTMP = (EnemyTemporal) enemyTMPObj.GetComponent(typeof(EnemyTemporal));		
		eTMP.InitEnemy(playerTransform, EnemyTemporal.TMP_1, EnemyTemporal.MOVE_STATIONARY, (k+1), true);
		eTMP.SetGroupCounterRef(groupType, this);

		enemyList[k] = eTMP;
	}
	
	/// <summary>
	/// Spawns one outward-moving enemy one unit from enemyTransform in the direction currentAngle,
	/// then advances currentAngle. The direction is the new position minus the centre, which is
	/// (cos, sin, 0) and already of length 1, so Normalize changes it at most by rounding.
	/// </summary>
	void GenerateEnemyST6(Transform enemyTransform, float speedBonus) {

		position.x = Mathf.Cos(currentAngle) + enemyTransform.position.x;
		position.y = Mathf.Sin(currentAngle) + enemyTransform.position.y;
		position.z = enemyTransform.position.z;

		dirVector.x = position.x - enemyTransform.position.x;
		dirVector.y = position.y - enemyTransform.position.y;
		dirVector.z = position.z - enemyTransform.position.z;
		dirVector.Normalize();
		
		// The signed angle between that direction and the group's up axis becomes the negated z
		// rotation, applied together with a 180° turn about y.
		float angleDirection = GameUtility.ComputeOrientedAngleSlow2(dirVector, groupTransform.up); 

		currentAngle = currentAngle + stepAngle;
		
		Transform enemySTObj = (Transform) Instantiate(enemySTPrefab, position, Quaternion.Euler(0, 180, -angleDirection));
		enemySTObj.parent = groupTransform;

		EnemyStandard eSTD = (EnemyStandard) enemySTObj.GetComponent(typeof(EnemyStandard));
		eSTD.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, true);
		
		eSTD.SetGroupCounterRef(groupType, this);
		// The bonus is added after InitEnemy, so it shifts whatever base speed InitEnemy set.
		eSTD.speed = eSTD.speed + speedBonus;
	}
	
	/// <summary>
	/// Requests a bonus entity whose score depends on the shape, from 2000 for the rectangle
	/// outline down to 250 for the three-enemy shapes. An unmatched groupType sets nothing, but the
	/// sound still plays.
	/// </summary>
	void GenerateAnEntityScore() {
		
		if(groupType == EnemyGenerator.EG_QUAD_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 2000;
			
        } else if(groupType == EnemyGenerator.EG_CIRCLE_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 1500;
			
        } else if(groupType == EnemyGenerator.EG_Z_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 1500;
			
        } else if(groupType == EnemyGenerator.EG_DIAMOND_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 1000;
			
        } else if(groupType == EnemyGenerator.EG_X_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 1000;
			
        } else if(groupType == EnemyGenerator.EG_V_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 750;
			
        } else if(groupType == EnemyGenerator.EG_L_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 500;
			
        } else if(groupType == EnemyGenerator.EG_C_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 250;
			
        } else if(groupType == EnemyGenerator.EG_HORI3_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 250;
			
        } else if(groupType == EnemyGenerator.EG_VERT3_TMP) {
			
			EntityGenerator.needAnEntityBonusScoreOf = 250;
			
		}
		
		if(LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_TMP_PERFECT);		
	}
	
	/// <summary>
	/// Eight points around a rectangle with half-width a = X_LIMIT - 7.65 and half-height b =
	/// Y_LIMIT - 5.5. Variant 1 starts top-left and runs clockwise: (-a, b), (0, b), (a, b), (a,
	/// 0), (a, -b), (0, -b), (-a, -b), (-a, 0). Variant 2 mirrors it left-right and variant 3
	/// top-bottom, both reversing the direction; variant 4 mirrors both ways and stays clockwise.
	/// </summary>
	void CreateQuadsArray(int k) {
		
		quadPosArray = new float[16];
		
		float sx = 7.65f;
		float sy = 5.5f;

		if(k == 1) {
			
			quadPosArray[0]  =   -(InGameHandler.X_LIMIT-sx); 
			quadPosArray[1]  =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[2]  =    0;
			quadPosArray[3]  =    InGameHandler.Y_LIMIT-sy;
			
			quadPosArray[4]  =    InGameHandler.X_LIMIT-sx; 
			quadPosArray[5]  =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[6]  =    InGameHandler.X_LIMIT-sx;
			quadPosArray[7]  =    0;
			
			quadPosArray[8]  =    InGameHandler.X_LIMIT-sx; 
			quadPosArray[9]  =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[10] =    0;
			quadPosArray[11] =   -(InGameHandler.Y_LIMIT-sy);
			
			quadPosArray[12] =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[13] =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[14] =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[15] =    0;

		} else if(k == 2) {
			
			quadPosArray[0]  =    InGameHandler.X_LIMIT-sx;
			quadPosArray[1]  =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[2]  =    0;
			quadPosArray[3]  =    InGameHandler.Y_LIMIT-sy;
			
			quadPosArray[4]  =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[5]  =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[6]  =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[7]  =    0;
			
			quadPosArray[8]  =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[9]  =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[10] =    0;
			quadPosArray[11] =   -(InGameHandler.Y_LIMIT-sy);
			
			quadPosArray[12] =    InGameHandler.X_LIMIT-sx;
			quadPosArray[13] =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[14] =    InGameHandler.X_LIMIT-sx;
			quadPosArray[15] =    0;

		} else if(k == 3) {
			
			quadPosArray[0]  =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[1]  =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[2]  =    0;
			quadPosArray[3]  =   -(InGameHandler.Y_LIMIT-sy);
			
			quadPosArray[4]  =    InGameHandler.X_LIMIT-sx;
			quadPosArray[5]  =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[6]  =    InGameHandler.X_LIMIT-sx;
			quadPosArray[7]  =    0;
			
			quadPosArray[8]  =    InGameHandler.X_LIMIT-sx;
			quadPosArray[9]  =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[10] =    0;
			quadPosArray[11] =    InGameHandler.Y_LIMIT-sy;
			
			quadPosArray[12] =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[13] =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[14] =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[15] =    0;

		} else if(k == 4) {
			
			quadPosArray[0]  =    InGameHandler.X_LIMIT-sx;
			quadPosArray[1]  =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[2]  =    0;
			quadPosArray[3]  =   -(InGameHandler.Y_LIMIT-sy);
			
			quadPosArray[4]  =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[5]  =   -(InGameHandler.Y_LIMIT-sy);
			quadPosArray[6]  =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[7]  =    0;
			
			quadPosArray[8]  =   -(InGameHandler.X_LIMIT-sx);
			quadPosArray[9]  =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[10] =    0;
			quadPosArray[11] =    InGameHandler.Y_LIMIT-sy;
			
			quadPosArray[12] =    InGameHandler.X_LIMIT-sx;
			quadPosArray[13] =    InGameHandler.Y_LIMIT-sy;
			quadPosArray[14] =    InGameHandler.X_LIMIT-sx;
			quadPosArray[15] =    0;
		}
	}
	
	/// <summary>
	/// Five points tracing a V, with a and b as in CreateQuadsArray. Variant 1 is (-a/2, b), (-a/4,
	/// 0), (0, -b), (a/4, 0), (a/2, b); variant 2 walks it right to left, and variants 3 and 4 turn
	/// it upside down.
	/// </summary>
	void CreateVsArray(int k) {
		
		vPosArray = new float[10];
		
		float sx = 7.65f;
		float sy = 5.5f;

		if(k == 1) {
			
			vPosArray[0]  =   -(InGameHandler.X_LIMIT-sx)/2; 
			vPosArray[1]  =    InGameHandler.Y_LIMIT-sy;
			vPosArray[2]  =   -(InGameHandler.X_LIMIT-sx)/4;
			vPosArray[3]  =    0;
			
			vPosArray[4]  =    0; 
			vPosArray[5]  =   -(InGameHandler.Y_LIMIT-sy);
			vPosArray[6]  =    (InGameHandler.X_LIMIT-sx)/4;
			vPosArray[7]  =    0;
			
			vPosArray[8]  =    (InGameHandler.X_LIMIT-sx)/2; 
			vPosArray[9]  =    InGameHandler.Y_LIMIT-sy;

		} else if(k == 2) {
			
			vPosArray[0]  =    (InGameHandler.X_LIMIT-sx)/2;
			vPosArray[1]  =     InGameHandler.Y_LIMIT-sy;
			vPosArray[2]  =     (InGameHandler.X_LIMIT-sx)/4;
			vPosArray[3]  =     0;
			
			vPosArray[4]  =     0;
			vPosArray[5]  =    -(InGameHandler.Y_LIMIT-sy);
			vPosArray[6]  =    -(InGameHandler.X_LIMIT-sx)/4;
			vPosArray[7]  =     0;
			
			vPosArray[8]  =    -(InGameHandler.X_LIMIT-sx)/2;
			vPosArray[9]  =     InGameHandler.Y_LIMIT-sy;

		} else if(k == 3) {
			
			vPosArray[0]  =   -(InGameHandler.X_LIMIT-sx)/2;
			vPosArray[1]  =   -(InGameHandler.Y_LIMIT-sy);
			vPosArray[2]  =   -(InGameHandler.X_LIMIT-sx)/4;
			vPosArray[3]  =    0;
			
			vPosArray[4]  =    0;
			vPosArray[5]  =    InGameHandler.Y_LIMIT-sy;
			vPosArray[6]  =    (InGameHandler.X_LIMIT-sx)/4;
			vPosArray[7]  =    0;
			
			vPosArray[8]  =    (InGameHandler.X_LIMIT-sx)/2;
			vPosArray[9]  =   -(InGameHandler.Y_LIMIT-sy);
			
		} else if(k == 4) {
			
			vPosArray[0]  =    (InGameHandler.X_LIMIT-sx)/2;
			vPosArray[1]  =   -(InGameHandler.Y_LIMIT-sy);
			vPosArray[2]  =    (InGameHandler.X_LIMIT-sx)/4;
			vPosArray[3]  =    0;
			
			vPosArray[4]  =    0;
			vPosArray[5]  =    InGameHandler.Y_LIMIT-sy;
			vPosArray[6]  =   -(InGameHandler.X_LIMIT-sx)/4;
			vPosArray[7]  =    0;
			
			vPosArray[8]  =   -(InGameHandler.X_LIMIT-sx)/2;
			vPosArray[9]  =   -(InGameHandler.Y_LIMIT-sy);
		}
	}
	
	/// <summary>
	/// Five points: one diagonal end, the centre, the far end of that diagonal, then both ends of
	/// the other diagonal. Variant 1 is (-a/2, b), (0, 0), (a/2, -b), (a/2, b), (-a/2, -b), and the
	/// centre is second in every variant.
	/// </summary>
	void CreateXsArray(int k) {
		
		xPosArray = new float[10];
		
		float sx = 7.65f;
		float sy = 5.5f;

		if(k == 1) {
			
			xPosArray[0]  =   -(InGameHandler.X_LIMIT-sx)/2; 
			xPosArray[1]  =    InGameHandler.Y_LIMIT-sy;
			xPosArray[2]  =    0;
			xPosArray[3]  =    0;
			
			xPosArray[4]  =    (InGameHandler.X_LIMIT-sx)/2; 
			xPosArray[5]  =   -(InGameHandler.Y_LIMIT-sy);
			xPosArray[6]  =    (InGameHandler.X_LIMIT-sx)/2;
			xPosArray[7]  =    InGameHandler.Y_LIMIT-sy;
			
			xPosArray[8]  =   -(InGameHandler.X_LIMIT-sx)/2; 
			xPosArray[9]  =   -(InGameHandler.Y_LIMIT-sy);

		} else if(k == 2) {
			
			xPosArray[0]  =    (InGameHandler.X_LIMIT-sx)/2;
			xPosArray[1]  =     InGameHandler.Y_LIMIT-sy;
			xPosArray[2]  =     0;
			xPosArray[3]  =     0;
			
			xPosArray[4]  =    -(InGameHandler.X_LIMIT-sx)/2;
			xPosArray[5]  =    -(InGameHandler.Y_LIMIT-sy);
			xPosArray[6]  =    -(InGameHandler.X_LIMIT-sx)/2;
			xPosArray[7]  =     InGameHandler.Y_LIMIT-sy;
			
			xPosArray[8]  =    (InGameHandler.X_LIMIT-sx)/2;
			xPosArray[9]  =    -(InGameHandler.Y_LIMIT-sy);

		} else if(k == 3) {
			
			xPosArray[0]  =   -(InGameHandler.X_LIMIT-sx)/2;
			xPosArray[1]  =   -(InGameHandler.Y_LIMIT-sy);
			xPosArray[2]  =     0;
			xPosArray[3]  =     0;
			
			xPosArray[4]  =    (InGameHandler.X_LIMIT-sx)/2;
			xPosArray[5]  =    InGameHandler.Y_LIMIT-sy;
			xPosArray[6]  =    (InGameHandler.X_LIMIT-sx)/2;
			xPosArray[7]  =   -(InGameHandler.Y_LIMIT-sy);
			
			xPosArray[8]  =   -(InGameHandler.X_LIMIT-sx)/2;
			xPosArray[9]  =    InGameHandler.Y_LIMIT-sy;
			
		} else if(k == 4) {
			
			xPosArray[0]  =    (InGameHandler.X_LIMIT-sx)/2;
			xPosArray[1]  =   -(InGameHandler.Y_LIMIT-sy);
			xPosArray[2]  =    0;
			xPosArray[3]  =    0;
			
			xPosArray[4]  =   -(InGameHandler.X_LIMIT-sx)/2;
			xPosArray[5]  =    InGameHandler.Y_LIMIT-sy;
			xPosArray[6]  =   -(InGameHandler.X_LIMIT-sx)/2;
			xPosArray[7]  =   -(InGameHandler.Y_LIMIT-sy);
			
			xPosArray[8]  =    (InGameHandler.X_LIMIT-sx)/2;
			xPosArray[9]  =    InGameHandler.Y_LIMIT-sy;
		}
	}
	
	/// <summary>
	/// The four tips of a diamond in turn around it, with the centre (0, 0) always last as the
	/// fifth enemy. Variants 1 and 2 go clockwise from the top and right tips; variants 3 and 4 go
	/// counter-clockwise from the left and bottom tips.
	/// </summary>
	void CreateDiamondsArray(int k) {
		
		diamondPosArray = new float[10];
		
		float sx = 7.65f;
		float sy = 5.5f;

		if(k == 1) {
			
			diamondPosArray[0]  =    0; 
			diamondPosArray[1]  =    InGameHandler.Y_LIMIT-sy;
			diamondPosArray[2]  =    InGameHandler.X_LIMIT-sx;
			diamondPosArray[3]  =    0;
			
			diamondPosArray[4]  =    0; 
			diamondPosArray[5]  =   -(InGameHandler.Y_LIMIT-sy);
			diamondPosArray[6]  =   -(InGameHandler.X_LIMIT-sx);
			diamondPosArray[7]  =    0;
			
			diamondPosArray[8]  =    0; 
			diamondPosArray[9]  =    0;

		} else if(k == 2) {
			
			diamondPosArray[0]  =    InGameHandler.X_LIMIT-sx;
			diamondPosArray[1]  =    0;
			diamondPosArray[2]  =    0;
			diamondPosArray[3]  =    -(InGameHandler.Y_LIMIT-sy);
			
			diamondPosArray[4]  =   -(InGameHandler.X_LIMIT-sx);
			diamondPosArray[5]  =    0;
			diamondPosArray[6]  =    0;
			diamondPosArray[7]  =    InGameHandler.Y_LIMIT-sy;
			
			diamondPosArray[8]  =    0;
			diamondPosArray[9]  =    0;

		} else if(k == 3) {
			
			diamondPosArray[0]  =   -(InGameHandler.X_LIMIT-sx);
			diamondPosArray[1]  =    0;
			diamondPosArray[2]  =    0;
			diamondPosArray[3]  =   -(InGameHandler.Y_LIMIT-sy);
			
			diamondPosArray[4]  =    InGameHandler.X_LIMIT-sx;
			diamondPosArray[5]  =    0;
			diamondPosArray[6]  =    0;
			diamondPosArray[7]  =    InGameHandler.Y_LIMIT-sy;
			
			diamondPosArray[8]  =    0;
			diamondPosArray[9]  =    0;
			
		} else if(k == 4) {
			
			diamondPosArray[0]  =    0;
			diamondPosArray[1]  =   -(InGameHandler.Y_LIMIT-sy);
			diamondPosArray[2]  =    InGameHandler.X_LIMIT-sx;
			diamondPosArray[3]  =    0;
			
			diamondPosArray[4]  =    0;
			diamondPosArray[5]  =    InGameHandler.Y_LIMIT-sy;
			diamondPosArray[6]  =   -(InGameHandler.X_LIMIT-sx);
			diamondPosArray[7]  =    0;
			
			diamondPosArray[8]  =    0;
			diamondPosArray[9]  =    0;
		}
	}
	
	/// <summary>
	/// Seven points. Variant 1 runs the top row left to right, then the centre, then the bottom row
	/// left to right, the path of a Z. Variant 2 stores pair n of variant 1 as pair 6 - n, so the Z
	/// is traced backwards from bottom-right.
	/// </summary>
	void CreateZsArray(int k) {
		
		zPosArray = new float[14];
		
		float sx = 7.65f;
		float sy = 5.5f;

		if(k == 1) {
			
			zPosArray[0]   =   -(InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[1]   =    InGameHandler.Y_LIMIT-sy;
			zPosArray[2]   =    0;
			zPosArray[3]   =    InGameHandler.Y_LIMIT-sy;
			
			zPosArray[4]   =    (InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[5]   =    InGameHandler.Y_LIMIT-sy;
			zPosArray[6]   =    0;
			zPosArray[7]   =    0;
			
			zPosArray[8]   =   -(InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[9]   =   -(InGameHandler.Y_LIMIT-sy);
			zPosArray[10]  =    0;
			zPosArray[11]  =   -(InGameHandler.Y_LIMIT-sy);
			
			zPosArray[12]  =    (InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[13]  =   -(InGameHandler.Y_LIMIT-sy);

		} else if(k == 2) {
			
			zPosArray[12]  =   -(InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[13]  =    InGameHandler.Y_LIMIT-sy;
			zPosArray[10]  =    0;
			zPosArray[11]  =    InGameHandler.Y_LIMIT-sy;
			
			zPosArray[8]   =    (InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[9]   =    InGameHandler.Y_LIMIT-sy;
			zPosArray[6]   =    0;
			zPosArray[7]   =    0;
			
			zPosArray[4]   =   -(InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[5]   =   -(InGameHandler.Y_LIMIT-sy);
			zPosArray[2]   =    0;
			zPosArray[3]   =   -(InGameHandler.Y_LIMIT-sy);
			
			zPosArray[0]   =    (InGameHandler.X_LIMIT-sx)/2; 
			zPosArray[1]   =   -(InGameHandler.Y_LIMIT-sy);
		}
	}

	/// <summary>
	/// Offsets -4, 0 and 4 along x, reversed in variant 2; the middle enemy always sits on the
	/// random centre.
	/// </summary>
	void CreateHori3sArray(int k) {
		
		horizontal3PosArray = new float[6];
		
		if(k == 1) {
			
			horizontal3PosArray[0]  =   -4; 
			horizontal3PosArray[1]  =    0;
			
			horizontal3PosArray[2]  =    0; 
			horizontal3PosArray[3]  =    0;

			horizontal3PosArray[4]  =    4; 
			horizontal3PosArray[5]  =    0;

		} else if(k == 2) {
			
			horizontal3PosArray[0]  =    4;
			horizontal3PosArray[1]  =    0;
			
			horizontal3PosArray[2]  =    0;
			horizontal3PosArray[3]  =    0;
			
			horizontal3PosArray[4]  =   -4;
			horizontal3PosArray[5]  =    0;
		}
	}

	/// <summary>
	/// The horizontal triple turned onto y: top to bottom in variant 1, bottom to top in variant 2.
	/// </summary>
	void CreateVert3sArray(int k) {
		
		vertical3PosArray = new float[6];
		
		if(k == 1) {
			
			vertical3PosArray[0]  =    0; 
			vertical3PosArray[1]  =    4;
			
			vertical3PosArray[2]  =    0; 
			vertical3PosArray[3]  =    0;

			vertical3PosArray[4]  =    0; 
			vertical3PosArray[5]  =   -4;

		} else if(k == 2) {
			
			vertical3PosArray[0]  =    0;
			vertical3PosArray[1]  =   -4;
			
			vertical3PosArray[2]  =    0;
			vertical3PosArray[3]  =    0;
			
			vertical3PosArray[4]  =    0;
			vertical3PosArray[5]  =    4;
		}
	}
	
	/// <summary>
	/// Three offsets, above, to one side of and below the centre, leaving the centre point itself
	/// empty. Variant 1 goes top, left, bottom; variant 2 goes bottom, right, top.
	/// </summary>
	void CreateCsArray(int k) {
		
		cPosArray = new float[6];
		
		if(k == 1) {
			
			cPosArray[0]  =    0; 
			cPosArray[1]  =    4;
			
			cPosArray[2]  =   -4; 
			cPosArray[3]  =    0;

			cPosArray[4]  =    0; 
			cPosArray[5]  =   -4;

		} else if(k == 2) {
			
			cPosArray[0]  =    0;
			cPosArray[1]  =   -4;
			
			cPosArray[2]  =    4;
			cPosArray[3]  =    0;
			
			cPosArray[4]  =    0;
			cPosArray[5]  =    4;
		}
	}
	
	/// <summary>
	/// A vertical stroke of three through the centre plus a foot 4 to the side at one end. Variant
	/// 1 runs top to bottom, then to (4, -4); variant 2 is the same shape turned half a turn,
	/// ending at (-4, 4).
	/// </summary>
	void CreateLsArray(int k) {
		
		lPosArray = new float[8];
		
		if(k == 1) {
			
			lPosArray[0]  =    0; 
			lPosArray[1]  =    4;
			
			lPosArray[2]  =    0; 
			lPosArray[3]  =    0;

			lPosArray[4]  =    0; 
			lPosArray[5]  =   -4;
			
			lPosArray[6]  =    4; 
			lPosArray[7]  =   -4;

		} else if(k == 2) {
			
			lPosArray[0]  =    0;
			lPosArray[1]  =   -4;
			
			lPosArray[2]  =    0;
			lPosArray[3]  =    0;
			
			lPosArray[4]  =    0;
			lPosArray[5]  =    4;
			
			lPosArray[6]  =   -4;
			lPosArray[7]  =    4;
		}
	}
}
