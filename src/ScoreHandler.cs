/*
 * Keeps score, combo and kill statistics in static fields and shows two floating text popups near
 * the player. Other code calls the static ComputeScore and SetEntityScore to add points, chain
 * hits into combos and grant an extra life when a running tally passes a threshold that depends on
 * the game mode. Each unpaused frame, Update closes a combo once HIT_MIN_TIME passes without a new
 * hit. It arms the combo popup when that combo had more than one hit, and arms the entity-score
 * popup when SetEntityScore has raised its flag. Each popup then shrinks from START_SCALE to
 * END_SCALE and fades to transparent. InitScoreHandler must run before Update because it creates
 * the text objects that Update touches, and ClearScoreHandler destroys them.
 */
using UnityEngine;

[System.Serializable]
public class ScoreHandler : MonoBehaviour
{
	[System.NonSerialized]
	public static int COMBO_BONUS = 10;
	[System.NonSerialized]
	public static int KILLS_BONUS = 2;
	[System.NonSerialized]
	public static int HITS_BONUS = 20;
	[System.NonSerialized]
	public static int LEVELS_BONUS = 50;
	/// <summary>
	/// TO_SCALE and TO_FADE are the two phases of each popup's animation: first it shrinks, then it
	/// fades.
	/// </summary>
	[System.NonSerialized]
	public static int TO_SCALE = 0;
	[System.NonSerialized]
	public static int TO_FADE = 1;
	[System.NonSerialized]
	public static float START_SCALE = 0.65f;
	/// <summary>
	/// Scale drops by Time.deltaTime per frame, so going from 0.65 to 0.4 takes about 0.25 seconds
	/// of unpaused time.
	/// </summary>
	[System.NonSerialized]
	public static float END_SCALE = 0.4f;
	/// <summary>
	/// Window in seconds between hits. Every combo hit resets comboTimer, so a combo lasts as long
	/// as hits keep arriving less than 0.3 s apart.
	/// </summary>
	[System.NonSerialized]
	public static float HIT_MIN_TIME = 0.3f;
	[System.NonSerialized]
	public static  float comboTimer;
	[System.NonSerialized]
	public static int currentHit;
	[System.NonSerialized]
	public static  int comboScore;
	[System.NonSerialized]
	public static  int entityScore;
	[System.NonSerialized]
	public static  int totalScore;
	[System.NonSerialized]
	public static  int extraLifeScore;
	[System.NonSerialized]
	public static  float playTime;
	[System.NonSerialized]
	public static  int numCombos;
	[System.NonSerialized]
	public static  int numKills;
	[System.NonSerialized]
	public static  int maxHits;
	[System.NonSerialized]
	public static  bool showEntityScoreText;
	private bool showComboStat;
	private bool showEntityScoreStat;
	private int textComboState;
	private int textEntityScoreState;
	private Vector3 textComboPos;
	private Vector3 textEntityScorePos;
	private Vector3 adjustVec;
	private Vector3 tmpVector;
	public Transform playerTransform;
	private Transform scoreTransform;
	private Transform textComboTransform;
	private Renderer textComboRenderer;
	private Renderer textComboShadowRenderer;
	private TextMesh textComboMesh;
	private TextMesh textComboShadowMesh;
	private Transform textEntityScoreTransform;
	private Renderer textEntityScoreRenderer;
	private TextMesh textEntityScoreMesh;
	private Renderer textEntityScoreShadowRenderer;
	private TextMesh textEntityScoreShadowMesh;
	public Transform textComboPrefab;
/// <summary>
/// Zeroes the per-run counters except totalScore. It then makes two copies of textComboPrefab under
/// this object, one for combos and one for entity scores, and hides both.
/// </summary>
public virtual  void InitScoreHandler(){
		comboTimer = (0);
		currentHit = (0);
		comboScore = (0);
		entityScore = (0);
		extraLifeScore = (0);
		playTime = (0);
		numCombos = (0);
		numKills = (0);
		maxHits = (0);
		scoreTransform = ((Transform)(this.GetComponent(typeof(Transform))));
		textComboTransform = ((Transform)(UnityEngine.Object.Instantiate(textComboPrefab, scoreTransform.position, Quaternion.identity)));
		textComboTransform.parent = scoreTransform;
		textComboTransform.localScale = new Vector3(START_SCALE, START_SCALE, START_SCALE);
		textComboMesh = ((TextMesh)(textComboTransform.GetComponent(typeof(TextMesh))));
		textComboRenderer = ((Renderer)(textComboTransform.GetComponent(typeof(Renderer))));
		textComboRenderer.material.color = Color.white;
		textComboRenderer.enabled = false;
		// The prefab's first child carries the shadow copy of the text, which gets the same string
		// as the main mesh.
		textComboShadowRenderer = ((Renderer)(textComboTransform.GetChild(0)).GetComponent(typeof(Renderer)));
		textComboShadowMesh = ((TextMesh)(textComboShadowRenderer.GetComponent(typeof(TextMesh))));

		textEntityScoreTransform = ((Transform)(UnityEngine.Object.Instantiate(textComboPrefab, scoreTransform.position, Quaternion.identity)));
		textEntityScoreTransform.parent = scoreTransform;
		textEntityScoreTransform.localScale = new Vector3(START_SCALE, START_SCALE, START_SCALE);
		textEntityScoreMesh = ((TextMesh)(textEntityScoreTransform.GetComponent(typeof(TextMesh))));
		textEntityScoreRenderer = ((Renderer)(textEntityScoreTransform.GetComponent(typeof(Renderer))));
		textEntityScoreRenderer.material.color = Color.yellow;
		textEntityScoreRenderer.gameObject.name = "textEntityScore";
		textEntityScoreRenderer.enabled = false;
		textEntityScoreShadowRenderer = ((Renderer)(textEntityScoreTransform.GetChild(0)).GetComponent(typeof(Renderer)));
		textEntityScoreShadowMesh = ((TextMesh)(textEntityScoreShadowRenderer.GetComponent(typeof(TextMesh))));
		// Only the entity popup's shadow is forced to black. The combo shadow keeps the prefab's
		// colour.
		textEntityScoreShadowMesh.color = Color.black;
		textEntityScoreShadowRenderer.enabled = false;
		showEntityScoreText = false;
		showComboStat = false;
		showEntityScoreStat = false;
		textComboState = TO_SCALE;
		textEntityScoreState = TO_SCALE;
		textComboPos = new Vector3(0, 0, 0);
		// Popups appear 1 unit right of the player and 2 units above. The entity popup subtracts 2
		// on y, so it sits at the player's height.
		adjustVec = new Vector3(1f, 2f, 0);
		tmpVector = Vector3.zero;
	}
	public virtual  void Update(){
		// Returning here also skips the playTime update, so pausing freezes combos, popups and
		// play time alike.
		if (LoopHandler.gameInPause)
		{
			return;
		}
		if (currentHit >= 1)
		{
			comboTimer += Time.deltaTime;
			if (comboTimer <= HIT_MIN_TIME)
			{}
			else
			{
				// A single hit is not a combo: the counters below are still reset, but no popup
				// shows and numCombos stays the same.
				if (currentHit > 1)
				{
					showComboStat = true;
					textComboPos.x = playerTransform.position.x + adjustVec.x;
					textComboPos.y = playerTransform.position.y + adjustVec.y;
					textComboPos.z = playerTransform.position.z + adjustVec.z;
					// Restarts the animation at full size and full opacity, so a new combo
					// replaces a popup that is still shrinking or fading.
					tmpVector.x = tmpVector.y = tmpVector.z = START_SCALE;
					textComboTransform.localScale = tmpVector;
					textComboState = TO_SCALE;
					// For example, three hits on a base score of 10 give comboScore 10+20+30=60,
					// which shows as "3 hit", a blank line, then "+60 pts".
					textComboMesh.text = currentHit + " hit\n\n+" + comboScore + " pts";
					textComboShadowMesh.text = textComboMesh.text;
					UnityEngine.Color comboColor = textComboRenderer.material.color;
					comboColor.a = 1f;
					textComboRenderer.material.color = comboColor;
					textComboRenderer.enabled = true;
					UnityEngine.Color comboShadowColor = textComboShadowRenderer.material.color;
					comboShadowColor.a = 1f;
					textComboShadowRenderer.material.color = comboShadowColor;
					textComboShadowRenderer.enabled = true;
					numCombos++;
					if (currentHit > maxHits)
					{
						maxHits = currentHit;
					}
				}
				comboTimer = (0);
				currentHit = (0);
				comboScore = (0);
			}
		}
		// The flag is used up once here. If SetEntityScore runs twice in one frame, both scores
		// are added to the totals but only the later one is shown.
		if (showEntityScoreText)
		{
			showEntityScoreStat = true;
			textEntityScorePos.x = playerTransform.position.x + adjustVec.x;
			textEntityScorePos.y = playerTransform.position.y + adjustVec.y - 2;
			textEntityScorePos.z = playerTransform.position.z + adjustVec.z;
			tmpVector.x = tmpVector.y = tmpVector.z = START_SCALE;
			textEntityScoreTransform.localScale = tmpVector;
			textEntityScoreState = TO_SCALE;
			textEntityScoreMesh.text = "+" + entityScore + " pts";
			textEntityScoreShadowMesh.text = textEntityScoreMesh.text;
			UnityEngine.Color entityColor = textEntityScoreRenderer.material.color;
			entityColor.a = 1f;
			textEntityScoreRenderer.material.color = entityColor;
			textEntityScoreRenderer.enabled = true;
			// The entity shadow's alpha is set through TextMesh.color, whereas the combo shadow
			// uses its material colour.
			UnityEngine.Color entityShadowColor = textEntityScoreShadowMesh.color;
			entityShadowColor.a = 1f;
			textEntityScoreShadowMesh.color = entityShadowColor;
			textEntityScoreShadowRenderer.enabled = true;
			showEntityScoreText = false;
			entityScore = (0);
		}
		if (showComboStat)
		{
			ShowComboStat();
			// The position captured when the popup was armed is applied every frame, so the popup
			// stays where the player was rather than following them.
			textComboTransform.position = textComboPos;
		}
		if (showEntityScoreStat)
		{
			ShowEntityScoreStat();
			textEntityScoreTransform.position = textEntityScorePos;
		}
		playTime += Time.deltaTime;
	}
	/// <summary>
	/// The null checks skip objects that were never created, for example when InitScoreHandler has
	/// not run.
	/// </summary>
	public virtual  void ClearScoreHandler(){
		if (textComboTransform != null)
		{
			UnityEngine.Object.Destroy(textComboTransform.gameObject);
		}
		if (textEntityScoreTransform != null)
		{
			UnityEngine.Object.Destroy(textEntityScoreTransform.gameObject);
		}
	}
	/// <summary>
	/// Moves the combo popup one step per frame. While scaling, it shrinks by deltaTime until it is
	/// clamped at END_SCALE. While fading, alpha drops by deltaTime, from 1 to 0 in about a second.
	/// At zero, scale and alpha are restored, both renderers are hidden and showComboStat is
	/// cleared.
	/// </summary>
	private void ShowComboStat(){
		if (textComboState == TO_SCALE)
		{
			var _scale_ = Time.deltaTime;
			tmpVector.x = tmpVector.y = tmpVector.z = _scale_;
			textComboTransform.localScale -= tmpVector;
			if (textComboTransform.localScale.x <= END_SCALE)
			{
				tmpVector.x = tmpVector.y = tmpVector.z = END_SCALE;
				textComboTransform.localScale = tmpVector;
				textComboState = TO_FADE;
			}
		}
		else
		if (textComboState == TO_FADE)
		{
			var _alpha_ = textComboRenderer.material.color.a - Time.deltaTime;
			UnityEngine.Color fadeColor = textComboRenderer.material.color;
			fadeColor.a = _alpha_;
			textComboRenderer.material.color = fadeColor;
			// The shadow takes the main text's alpha, so the two fade together.
			var _alphaShadow_ = textComboRenderer.material.color.a;
			UnityEngine.Color fadeShadowColor = textComboShadowRenderer.material.color;
			fadeShadowColor.a = _alphaShadow_;
			textComboShadowRenderer.material.color = fadeShadowColor;
			if (textComboRenderer.material.color.a <= 0)
			{
				tmpVector.x = tmpVector.y = tmpVector.z = START_SCALE;
				textComboTransform.localScale = tmpVector;
				textComboState = TO_SCALE;
				showComboStat = false;
				UnityEngine.Color resetColor = textComboRenderer.material.color;
				resetColor.a = 1f;
				textComboRenderer.material.color = resetColor;
				textComboRenderer.enabled = false;
				UnityEngine.Color resetShadowColor = textComboShadowRenderer.material.color;
				resetShadowColor.a = 1f;
				textComboShadowRenderer.material.color = resetShadowColor;
				textComboShadowRenderer.enabled = false;
			}
		}
	}
	/// <summary>
	/// Does the same as ShowComboStat for the entity-score popup, except that the shadow's alpha
	/// lives on its TextMesh colour.
	/// </summary>
	private void ShowEntityScoreStat(){
		if (textEntityScoreState == TO_SCALE)
		{
			var _scale_ = Time.deltaTime;
			tmpVector.x = tmpVector.y = tmpVector.z = _scale_;
			textEntityScoreTransform.localScale -= tmpVector;
			if (textEntityScoreTransform.localScale.x <= END_SCALE)
			{
				tmpVector.x = tmpVector.y = tmpVector.z = END_SCALE;
				textEntityScoreTransform.localScale = tmpVector;
				textEntityScoreState = TO_FADE;
			}
		}
		else
		if (textEntityScoreState == TO_FADE)
		{
			var _alpha_ = textEntityScoreRenderer.material.color.a - Time.deltaTime;
			UnityEngine.Color fadeColor = textEntityScoreRenderer.material.color;
			fadeColor.a = _alpha_;
			textEntityScoreRenderer.material.color = fadeColor;
			var _alphaShadow_ = textEntityScoreRenderer.material.color.a;
			UnityEngine.Color fadeShadowColor = textEntityScoreShadowMesh.color;
			fadeShadowColor.a = _alphaShadow_;
			textEntityScoreShadowMesh.color = fadeShadowColor;
			if (textEntityScoreRenderer.material.color.a <= 0)
			{
				tmpVector.x = tmpVector.y = tmpVector.z = START_SCALE;
				textEntityScoreTransform.localScale = tmpVector;
				textEntityScoreState = TO_SCALE;
				showEntityScoreStat = false;
				UnityEngine.Color resetColor = textEntityScoreRenderer.material.color;
				resetColor.a = 1f;
				textEntityScoreRenderer.material.color = resetColor;
				textEntityScoreRenderer.enabled = false;
				UnityEngine.Color resetShadowColor = textEntityScoreShadowMesh.color;
				resetShadowColor.a = 1f;
				textEntityScoreShadowMesh.color = resetShadowColor;
				textEntityScoreShadowRenderer.enabled = false;
			}
		}
	}
	/// <summary>
	/// Adds the score as given, with no combo multiplier, and asks Update for a popup. Extra lives
	/// come at 10000 points in INFINITY_MODE and 2500 in PANIC_MODE. Subtracting the threshold
	/// keeps the remainder: a tally of 10300 in infinity mode gives one life and leaves 300. At
	/// most one life is granted per call.
	/// </summary>
	public static  void SetEntityScore(int score){
		showEntityScoreText = true;
		entityScore = score;
		totalScore += entityScore;
		extraLifeScore += entityScore;
		if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE && extraLifeScore >= 10000)
		{
			InGameHandler.playerLife++;
			extraLifeScore -= 10000;
			LoopHandler.needTextLifeUp = true;
		}
		else
		if (InGameHandler.gameMode == InGameHandler.PANIC_MODE && extraLifeScore >= 2500)
		{
			InGameHandler.playerLife++;
			extraLifeScore -= 2500;
			LoopHandler.needTextLifeUp = true;
		}
	}
	/// <summary>
	/// With generateCombo, the score is multiplied by the hit's position in the combo, so with
	/// score 10 the third hit adds 30. Resetting comboTimer extends the combo window. Without
	/// generateCombo, the score is added unchanged and the combo is left alone.
	/// </summary>
	public static  void ComputeScore(int score, bool generateCombo, bool isEnemy){
		if (generateCombo)
		{
			comboTimer = (0);
			currentHit++;
			int _tmpScore_ = currentHit * score;
			totalScore += _tmpScore_;
			extraLifeScore += _tmpScore_;
			comboScore += _tmpScore_;
		}
		else
		{
			totalScore += score;
			extraLifeScore += score;
		}
		// Kills are counted separately from combos, so a kill with no combo still increments
		// numKills.
		if (isEnemy)
		{
			numKills++;
		}
		// Uses the same extra-life rule as SetEntityScore and adds at most one life per call.
		if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE && extraLifeScore >= 10000)
		{
			InGameHandler.playerLife++;
			extraLifeScore -= 10000;
			LoopHandler.needTextLifeUp = true;
		}
		else
		if (InGameHandler.gameMode == InGameHandler.PANIC_MODE && extraLifeScore >= 2500)
		{
			InGameHandler.playerLife++;
			extraLifeScore -= 2500;
			LoopHandler.needTextLifeUp = true;
		}
	}
	/// <summary>
	/// Adds a combo that is still in progress to numCombos and maxHits without waiting for Update
	/// to close it. It leaves currentHit, comboTimer and comboScore as they are.
	/// </summary>
	public static  void FlushCombosStat(){
		if (currentHit > 1)
		{
			numCombos++;
			if (currentHit > maxHits)
			{
				maxHits = currentHit;
			}
		}
	}
	public virtual  void Main(){
	}
}
