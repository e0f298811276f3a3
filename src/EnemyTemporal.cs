/*
 * Drives one numbered enemy that belongs to a custom group: it bounces in on spawn, spins while
 * alive and dies by fading out. InitEnemy must run first to cache components and create the
 * floating sequence label. SetGroupCounterRef then links the enemy to its EnemyGroupCustoms,
 * raising that group's live count and fixing the spin scale. Update steps a state machine from
 * BORN to LIVE through Bounce, then fades through ExplodeEnemy or ClearEnemy. Collisions in
 * OnTriggerStay2D call DestroyEnemy, and the fade paths lower the group's live count when the
 * enemy is destroyed.
 */
using UnityEngine;

public class EnemyTemporal : MonoBehaviour
{	
	public static int TMP_1 = 1;
	
	// specific for enemies of the group
	public static int SCORE_TMP_1 = 1;
	
	// enemy state
	[System.NonSerialized]
	public static int MOVE_STATIONARY;
	public int state;
	
	// common for all types
	public int enemyType;
	public int moveType;
	public bool isInGroup;
	public float speed;
	public int score;
	public bool hasBecameVisible;
	
	public float liveRadius;
	public float hyperlightRadius;
		
	/// <summary>
	/// Used both as the bounce amplitude in Bounce and as the alpha at which ExplodeEnemy switches
	/// from growing to shrinking.
	/// </summary>
	public static float MAX_SCALE = 0.7f;
	public static float BOUNCE = 4;
	/// <summary>
	/// Bounce evaluates cos(4πt + 3π/2), which equals sin(4πt), so the scale pulse reaches zero at
	/// t 0, 0.25, 0.5, 0.75 and 1.
	/// </summary>
	public static float P1_BOUNCE = Mathf.PI * BOUNCE;
	public static float P2_BOUNCE = ((3 * Mathf.PI) / 2);
	
	/// <summary>
	/// Update acts on BORN, LIVE, EXPLODE and DEAD and does nothing in LIMBO, the state
	/// DestroyEnemy sets.
	/// </summary>
	public static int BORN = 0;
	public static int LIVE = 1;
	public static int LIMBO = 2;
	public static int EXPLODE = 3;
	public static int DEAD = 4;
		
	// runtime vars
	private float t;
	/// <summary>
	/// Scale buffer shared by Bounce and ExplodeEnemy; ExplodeEnemy adds to whatever Bounce left,
	/// normally 1.
	/// </summary>
	private Vector3 tmpVec;
	
	private Vector3 textPos;
	/// <summary>
	/// Reciprocal of the group's timeToLive, so multiplying by timerExplode gives that timer as a
	/// fraction of timeToLive.
	/// </summary>
	private float rotLerpMaxValue;
	
	// text update ttl
	public static float TEXT_UPDATE_TTL = 0.0167f;
	private float timerText;
	
	// sequence number
	public int sequenceNumber;
	public Transform textTransform;
	public Renderer textNumberRenderer;
	public TextMesh textNumberMesh;
	public TextMesh textNumberShadowMesh;
	
	// Define modules for unity precessing
	public Sprite enemyWhiteSprite;
	public Transform enemyTransform;
	public SpriteRenderer enemyRenderer;
	public CircleCollider2D enemyCollider;	
	private Transform playerTransform;
	
	private Camera mainCamera;
	
	private EnemyGroupCustoms scriptEGCustoms;
	
	public Transform textTMPPrefab;
	public Transform explosionFXPrefab;
		
	public void InitEnemy(Transform plt, int ety, int mty, int sq, bool iig)
	{
		state = BORN;
		playerTransform = plt;
		
		enemyType = ety;
		moveType = mty;
		isInGroup = iig;
		sequenceNumber = sq;
		hasBecameVisible = true;
		
		timerText = TEXT_UPDATE_TTL;
		
		enemyTransform = (Transform)GetComponent(typeof(Transform));
		enemyRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		enemyCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		
		mainCamera = Camera.main;
		
		// init number text
		textPos = new Vector3(enemyTransform.position.x - 2, enemyTransform.position.y, enemyTransform.position.z);
		textTransform = (Transform)Instantiate(textTMPPrefab, mainCamera.WorldToViewportPoint(textPos), Quaternion.identity);
		// Parented to the enemy's parent rather than the enemy, so the bounce scale and spin do
		// not carry onto the label.
		textTransform.parent = enemyTransform.parent;
		
		textNumberRenderer = (Renderer)textTransform.GetComponent (typeof(Renderer));
		textNumberMesh = (TextMesh)textTransform.GetComponent(typeof(TextMesh));
		textNumberMesh.text = string.Empty + sequenceNumber;
		textNumberRenderer.material.color = Color.white;
		textTransform.position = textPos;
		
		// The first child of the label prefab holds the shadow text, kept equal to the main text.
		textNumberShadowMesh = (TextMesh)textTransform.GetChild(0).GetComponent(typeof(TextMesh));
		textNumberShadowMesh.text = textNumberMesh.text;
		
		// Only TMP_1 sets speed, radii and score; any other type keeps the values already on the
		// component.
		if (enemyType == TMP_1)
		{
			speed = 0;
			
			liveRadius = 0.5f;
			hyperlightRadius = 1f;
			
			score = SCORE_TMP_1;
		}
		
	}
	
	public void SetGroupCounterRef(int gty, MonoBehaviour eg)
	{		
		// Every listed group type casts eg to EnemyGroupCustoms and adds one to its live count.
		// ClearEnemy or ExplodeEnemy take that one back when this enemy is destroyed.
		if (gty == EnemyGenerator.EG_CIRCLE_TMP)
		{
			scriptEGCustoms = (EnemyGroupCustoms) eg;
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_QUAD_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_V_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_X_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_DIAMOND_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_Z_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_HORI3_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_VERT3_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_C_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		} else if (gty == EnemyGenerator.EG_L_TMP) {
			scriptEGCustoms = (EnemyGroupCustoms) eg;		
			scriptEGCustoms.currentLiveGenEnemies += 1;
		}
		
		// Needs scriptEGCustoms, so gty must be one of the types above. For example, a timeToLive
		// of 5 gives 0.2.
		rotLerpMaxValue = 1 / scriptEGCustoms.timeToLive;
	}

	public void Update()
	{
		if (LoopHandler.gameInPause) return;
		
		if (state == BORN)
		{
			Bounce();
						
			timerText += Time.deltaTime;
			if (timerText >= TEXT_UPDATE_TTL) timerText -= TEXT_UPDATE_TTL;
		}
		else if (state == LIVE)
		{
			AnimateEnemyType();
			
			// For TMP_1 the hit circle widens from 0.5 to 1 while the player is in hyper light; in
			// other player states the last radius stays.
			if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT) enemyCollider.radius = hyperlightRadius;
			else if (PlayerHandler.state == PlayerHandler.LIVE) enemyCollider.radius = liveRadius;
			
			timerText += Time.deltaTime;
			if (timerText >= TEXT_UPDATE_TTL) timerText -= TEXT_UPDATE_TTL;
		}
		else if (state == EXPLODE) ExplodeEnemy();
		else if (state == DEAD) ClearEnemy();
	}
	
	public void ClearEnemy()
	{
		// Only the first call switches to DEAD and strips the label and collider. Update then
		// calls this every frame, so the fade continues.
		if (state != DEAD)
		{
			state = DEAD;
			
			if (textNumberRenderer != null) Destroy(textNumberRenderer.gameObject);
			
			if (enemyCollider != null) Destroy(enemyCollider);
			enemyRenderer.sprite = enemyWhiteSprite;
		}
		
		// Alpha falls by 1 per second above MID_GFX and by 2 per second otherwise, so from full
		// alpha the fade takes about 1 s or 0.5 s.
		if (LoopHandler.gameGfxQuality > LoopHandler.MID_GFX)
		{
			float alpha = enemyRenderer.color.a - Time.deltaTime;
			Color tmpColor = enemyRenderer.color;
			tmpColor.a = alpha;
			enemyRenderer.color = tmpColor;
		} else if (LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) {
			float alpha = enemyRenderer.color.a - (Time.deltaTime * 2);
			Color tmpColor = enemyRenderer.color;
			tmpColor.a = alpha;
			enemyRenderer.color = tmpColor;
		} else {
			float alpha = enemyRenderer.color.a - (Time.deltaTime * 4);
			Color tmpColor = enemyRenderer.color;
			tmpColor.a = alpha;
			enemyRenderer.color = tmpColor;
		}
		
		if (enemyRenderer.color.a <= 0)
		{
			// Gives back the count added in SetGroupCounterRef.
			if (isInGroup) scriptEGCustoms.currentLiveGenEnemies -= 1;
			Destroy(this.gameObject);
		}
	}
	
	private void ExplodeEnemy()
	{
		if (LoopHandler.gameGfxQuality > LoopHandler.MID_GFX)
		{
			float alpha = enemyRenderer.color.a - Time.deltaTime;
			Color tmpColor = enemyRenderer.color;
			tmpColor.a = alpha;
			enemyRenderer.color = tmpColor;
		} else if (LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) {
			float alpha = enemyRenderer.color.a - (Time.deltaTime * 2);
			Color tmpColor = enemyRenderer.color;
			tmpColor.a = alpha;
			enemyRenderer.color = tmpColor;
		} else {
			float alpha = enemyRenderer.color.a - (Time.deltaTime * 4);
			Color tmpColor = enemyRenderer.color;
			tmpColor.a = alpha;
			enemyRenderer.color = tmpColor;
		}
		
		// This local t is the current alpha, not the field t. At 1 alpha per second from alpha 1
		// and scale 1, the scale grows to about 1.6 by alpha 0.7, then shrinks by about 1.4 to
		// roughly 0.2 as alpha reaches 0.
		float t = enemyRenderer.color.a;
		float scl = 2 * Time.deltaTime;
		
		if (t > MAX_SCALE)
		{
			tmpVec.x += scl;
			tmpVec.y += scl;
			enemyTransform.localScale = tmpVec;
		}
		else
		{
			tmpVec.x -= scl;
			tmpVec.y -= scl;
			enemyTransform.localScale = tmpVec;
		}
		
		if (enemyRenderer.color.a <= 0)
		{
			if (isInGroup) scriptEGCustoms.currentLiveGenEnemies -= 1;
			Destroy(this.gameObject);
		}
	}
	public void OnTriggerStay2D(Collider2D other)
	{
		// Prevent weapon search sensors collider
		if (other.CompareTag(InGameHandler.SEEKER_SEARCH_TAG) || other.CompareTag(InGameHandler.ENEMY_SEEKER_SEARCH_TAG)) return;
		
		// First check if colliding with laser barriers, kill enemy
		LaserBarrier scriptLaser = (LaserBarrier) other.GetComponent(typeof(LaserBarrier));
		// A laser barrier kills only while both it and this enemy are LIVE; otherwise the tag
		// checks below still run.
		if (scriptLaser != null && state == LIVE)
		{
			if (scriptLaser.state == LaserBarrier.LIVE)
			{
				DestroyEnemy();
				
				if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_LASER_EXPLODE);
			}
		}
		// Check colliding with player weapon, kill enemy
		else if (other.CompareTag(InGameHandler.WEAPON_TAG) && state == LIVE)
		{
			DestroyEnemy();
			
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
		}
		// Check colliding with player machine gun, kill enemy, then destroy bullet
		else if (other.CompareTag(InGameHandler.WEAPON_MGUN_TAG) && state == LIVE)
		{
			// The bullet is destroyed along with the enemy; the missile branch below does the
			// same.
			MachineGunFXHandler scriptMGunFX = (MachineGunFXHandler) other.GetComponent(typeof(MachineGunFXHandler));
			scriptMGunFX.DestroyBullet();
			
			DestroyEnemy();
			
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
		}
		// Check collding with player seeker missles, kill enemy, then destroy missle
		else if (other.CompareTag(InGameHandler.WEAPON_MISSLE_TAG) && state == LIVE)
		{
			SeekerMissleFXHandler scriptSeekerMissleFX = (SeekerMissleFXHandler) other.GetComponent(typeof(SeekerMissleFXHandler));
			scriptSeekerMissleFX.DestroyBullet();
			
			DestroyEnemy();
			
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
		}
		// Check colliding with player virus bomb, kill enemy
		else if (other.CompareTag(InGameHandler.WEAPON_VIRUS_TAG) && state == LIVE)
		{
			DestroyEnemy();
			
			VirusFXHandler scriptVirusFX = (VirusFXHandler) other.GetComponent(typeof(VirusFXHandler));
			scriptVirusFX.DestroyVirus(enemyTransform.position);
			
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
		}
		else
		{
			// Check if colliding with player hyper light weapon, destroy enemy
			if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || 
				(PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible))
			{
				if (state == LIVE)
				{
					DestroyEnemy();
					
					if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
				}
				
				// Returning here keeps the shield and death checks below from running while the
				// player is hyper lit or invincible after it.
				return;
			}
			
			// Check if colliding with player ship, kill enemy
			if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE)
			{
				// An active shield absorbs the hit: the enemy dies and the shield is set to
				// explode, unless the player is a ghost.
				if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
				{
					if (!PlayerHandler.isGhost) ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
					
					DestroyEnemy();
					
					if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
					
					return;
				} 
	
				// Without a shield the player dies, unless the player is a ghost.
				if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE && !PlayerHandler.isGhost) PlayerHandler.state = PlayerHandler.DEAD;
			}
		}
	}
	
	private void DestroyEnemy()
	{
		// LIMBO blocks further hits, since every kill branch needs LIVE, and removing the collider
		// ends trigger calls. Update does nothing in LIMBO, so the fade starts only once state is
		// later set to EXPLODE or DEAD.
		state = LIMBO;
		
		if (textNumberRenderer != null) Destroy(textNumberRenderer.gameObject);
		
		if (enemyCollider != null) Destroy(enemyCollider);
		enemyRenderer.sprite = enemyWhiteSprite;
		
		Transform tplosionFXPrefab = (Transform)Instantiate(explosionFXPrefab, enemyTransform.position, explosionFXPrefab.rotation);
		tplosionFXPrefab.parent = enemyTransform.parent;
		
		// On the N3DS platform the explosion emits a fixed 15 particles.
		if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
		{
			ParticleEmitter scriptEmitter = (ParticleEmitter) tplosionFXPrefab.GetComponent(typeof(ParticleEmitter));
			scriptEmitter.minEmission = 15;
			scriptEmitter.maxEmission = 15;
		}
	}
	
	private void Bounce()
	{
		t += Time.deltaTime;
		
		// Over the first second the scale is 1 plus |sin(4πt)| times an amplitude that drops from
		// 0.7 to 0. At t 0.125 that is 1 + 1 × 0.6125 = 1.6125.
		if (t < 1)
		{
			float x = P1_BOUNCE * t;
			float y = P2_BOUNCE;
			float v = Mathf.Cos(x + y) * (MAX_SCALE * (1 - t));
			if (v < 0) v = -v;
			v += 1;
			tmpVec.x = v;
			tmpVec.y = v;
			tmpVec.z = 1;
			enemyTransform.localScale = tmpVec;
		}
		else
		{
			// t is reset because AnimateEnemyType reuses it as its own timer.
			t = 0;
			state = LIVE;
			tmpVec.x = 1;
			tmpVec.y = 1;
			tmpVec.z = 1;
			enemyTransform.localScale = tmpVec;
		}
	}
	
	private void AnimateEnemyType()
	{
		// The group's timerExplode as a fraction of timeToLive; see SetGroupCounterRef.
		float rV = (scriptEGCustoms.timerExplode * rotLerpMaxValue);
		
		// t climbs from 0 and is then held at HORI3_TTL - 3.
		if (t < EnemyGroupCustoms.HORI3_TTL - 3) t += Time.deltaTime;
		else t = EnemyGroupCustoms.HORI3_TTL - 3;
		// The angle is added each frame, not scaled per second, so the spin speeds up as t, rV or
		// the frame rate rises.
		float zAngle = enemyTransform.localEulerAngles.z + (rV * t);
		Vector3 angles = enemyTransform.localEulerAngles;
		angles.z = zAngle;
		enemyTransform.localEulerAngles = angles;
	}
}
