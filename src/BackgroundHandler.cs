/*
 * Drives the layered in-game background: a deformable grid, a laser border with four corner
 * junctions, a scrolling and rotating cylinder, a bouncing galaxy and a tinted, rotating universe
 * backdrop. LoadInGameAssets picks textures by game mode and arcade start level, InitHandler
 * resets every layer to its starting position, scale and colour, and Update then steps a state
 * machine from APPEARING through ON_SCREEN to DISAPPEARING. Each layer reports its progress
 * through its own *AppearingOk flag, which Update polls to decide when to move to the next state.
 * While ON_SCREEN, the grid mesh dips around the player and the backdrop cycles through a fixed
 * palette; DISAPPEARING fades every layer out and then disables the component through
 * ClearHandler.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundHandler : MonoBehaviour
{
	/// <summary>
	/// state holds one of NONE, APPEARING, ON_SCREEN or DISAPPEARING. animStateBorderBG holds
	/// TO_OPAQUE or TO_TRANSPARENT for the laser pulse. animStateUniverseBG holds NONE, COLOR_LERP
	/// or FINAL_COLOR_LERP for the backdrop tint.
	/// </summary>
	public int state, animStateBorderBG, animStateUniverseBG;
	public Transform gridDynamicBG, borderBG, cylinderBG, galaxyBG, universeBG;
	public Transform playerTransform;
	public Renderer universeBGRender, borderBGLaserTopRender, borderBGLaserBottomRender, borderBGLaserLeftRender, borderBGLaserRightRender;
	public Renderer borderBGJuncTopLXRender, borderBGJuncTopRXRender, borderBGJuncBottomLXRender, borderBGJuncBottomRXRender;
	public MeshFilter gridDynamicMeshFilter;
	/// <summary>
	/// Only assigned in InitHandler, and only on HI_GFX quality, so Update reads it only behind the
	/// same quality check.
	/// </summary>
	Mesh gridDynamicMesh;
	Renderer gridDynamicBGRender, cylinderBGRender, galaxyBGRender;
	SinusCurveModifier universeBGFxScript;
	Texture2D universeArcadeTex, universeInfinityTex, universePanicTex;
	Texture2D galaxyArcadeTex, galaxyInfinityTex, galaxyPanicTex;
	/// <summary>
	/// Per-layer progress flags. While appearing, true means the layer has finished arriving. While
	/// disappearing, true means the layer is still fading out, and false means it is done.
	/// </summary>
	public bool gridAppearingOk, borderAppearingOk, cylinderAppearingOk, galaxyAppearingOk, universeAppearingOk;
	/// <summary>
	/// offset scrolls the cylinder texture in v, offset2 scrolls the universe texture in v, and
	/// offset3 scrolls the laser textures in u. Each is wrapped back into [0,1). t is the galaxy
	/// bounce clock.
	/// </summary>
	float offset, offset2, offset3, t;
	/// <summary>
	/// Scratch vector used by GalaxyBounce; its z is overwritten on every call, so no state carries
	/// between frames.
	/// </summary>
	Vector3 tmpVec;
	
	/// <summary>
	/// The switch in Update uses the literals 0, 1 and 2, so these values must stay equal to
	/// APPEARING, ON_SCREEN and DISAPPEARING.
	/// </summary>
	static public int NONE = -1, APPEARING = 0, ON_SCREEN = 1, DISAPPEARING = 2;
	/// <summary>
	/// The first two values drive the border pulse and the last two drive the universe tint. Both
	/// sets are stored in int fields that start at NONE (-1).
	/// </summary>
	static public int TO_OPAQUE = 0, TO_TRANSPARENT = 1, COLOR_LERP = 2, FINAL_COLOR_LERP = 3;
	
	static public float CYLINDER_TEX_SCROLL_SPEED = 1;
	static public float CYLINDER_ROT_SPEED = 10;
	static public float GALAXY_ROT_SPEED = 14;
	
	static public float MAX_SCALE = 25;
	static public float BOUNCE = 2;
	/// <summary>
	/// Together with P2_BOUNCE, the phase is 2π·t + 1.5π, which starts the galaxy bounce at cos =
	/// 0, so the scale begins exactly at its rest value of 50.
	/// </summary>
	static public float P1_BOUNCE = Mathf.PI * BOUNCE;
	static public float P2_BOUNCE = Mathf.PI * (1.5f);
	
	static public float GRID_MAX_ALPHA = 0.75f;
	static public float BORDER_MAX_ALPHA = 1.0f;
	static public float BORDER_MIN_ALPHA = 0.6f;
	static public float GALAXY_1_MAX_ALPHA = 1.0f;
	static public float CYLINDER_MAX_ALPHA = 0.19f;
	
	// UNIVERSE ANIMATION
	float universeTimer;
	/// <summary>
	/// Index into colors of the last tint picked, which GetRandomColor uses to avoid choosing the
	/// same colour twice in a row.
	/// </summary>
	int lastUniverseColor;
	Color universeCurrentColor, universeNewColor;
	/// <summary>
	/// Static flag that is set to request a new random backdrop tint. Update consumes it only when
	/// no colour lerp is running.
	/// </summary>
	static public bool needUniverseRefresh;
	
	// GRID ANIMATION
	float minGridVertX, maxGridVertX, minGridVertY, maxGridVertY;
	
	// COLOR STACK
	Color[] colors;
	
	//------------------------------------------------------------------------//	
	
	public virtual void Awake (){
		// Awake only resets state and caches components. Textures arrive later in
		// LoadInGameAssets, and the layers start animating only after InitHandler.
		state = NONE;
		animStateBorderBG = NONE;
		animStateUniverseBG = NONE;
		gridAppearingOk = borderAppearingOk = cylinderAppearingOk = galaxyAppearingOk = universeAppearingOk = false;
		offset = offset2 = offset3 = 0;
		t = 0;
		
		colors = new Color[10];
		colors[0] = new Color(1.0f, 0.1f, 0.1f, 0);
		colors[1] = new Color(0.1f, 1.0f, 0.1f, 0);
		colors[2] = new Color(0.3f, 0.3f, 1.0f, 0);
		colors[3] = new Color(1.0f, 1.0f, 0.1f, 0);
		colors[4] = new Color(0.1f, 1.0f, 1.0f, 0);
		colors[5] = new Color(1.0f, 0.1f, 1.0f, 0);
		colors[6] = new Color(1.0f, 0.6f, 0.6f, 0);
		colors[7] = new Color(1.0f, 0.7f, 0.3f, 0);
		colors[8] = new Color(0.3f, 1.0f, 0.7f, 0);
		colors[9] = new Color(1.0f, 1.0f, 1.0f, 0);
		
		universeTimer = 0;
		// Starting on index 9 means the first random pick can never be skipped as a repeat,
		// because GetRandomColor never draws 9.
		lastUniverseColor = 9;
		universeCurrentColor = colors[9];
		universeNewColor = colors[9];
		needUniverseRefresh = false;
		
		// These lookups require the serialized transforms to be assigned in the inspector. The
		// universe renderer reference is overwritten here from its transform.
		gridDynamicBGRender = gridDynamicBG.GetComponent(typeof(Renderer)) as Renderer;
		cylinderBGRender = cylinderBG.GetComponent(typeof(Renderer)) as Renderer;
		galaxyBGRender = galaxyBG.GetComponent(typeof(Renderer)) as Renderer;
		universeBGRender = universeBG.GetComponent(typeof(Renderer)) as Renderer;
		// May be null, in which case the enable and disable calls elsewhere are skipped.
		universeBGFxScript = universeBG.GetComponent(typeof(SinusCurveModifier)) as SinusCurveModifier;
	}
	
	//------------------------------------------------------------------------//	
	
	public virtual void UnloadUnusedGameAssets (){
	}
	
	//------------------------------------------------------------------------//	
	
	public virtual void LoadInGameAssets (){
		// The universe texture is chosen by mode alone. A mode outside the three listed leaves all
		// three universe fields untouched.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
			universeArcadeTex = Resources.Load("Textures/BG/BG_arcade_1024") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
			universeInfinityTex = Resources.Load("Textures/BG/BG_infinity_1024") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.PANIC_MODE)
			universePanicTex = Resources.Load("Textures/BG/BG_panic_1024") as Texture2D;
		
		// The arcade galaxy is chosen in bands of 14 start levels: 1–14, 15–28, 29–42 and 43–56.
		// For example, start level 20 loads galaxy_02. A level outside 1–56 leaves galaxyArcadeTex
		// unchanged, and galaxyPanicTex is never loaded here.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && (InGameHandler.arcadeStartLevel >= 1 && InGameHandler.arcadeStartLevel <= 14))
			galaxyArcadeTex = Resources.Load("Textures/BG/galaxy_01_512") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && (InGameHandler.arcadeStartLevel >= 15 && InGameHandler.arcadeStartLevel <= 28))
			galaxyArcadeTex = Resources.Load("Textures/BG/galaxy_02_512") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && (InGameHandler.arcadeStartLevel >= 29 && InGameHandler.arcadeStartLevel <= 42))
			galaxyArcadeTex = Resources.Load("Textures/BG/galaxy_03_512") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && (InGameHandler.arcadeStartLevel >= 43 && InGameHandler.arcadeStartLevel <= 56))
			galaxyArcadeTex = Resources.Load("Textures/BG/galaxy_04_512") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
			galaxyInfinityTex = Resources.Load("Textures/BG/supernova_512") as Texture2D;
		
		// The cylinder and grid textures are set straight onto the materials, independent of mode.
		cylinderBGRender.material.mainTexture = Resources.Load("Textures/BG/BGFX_256") as Texture2D;
		gridDynamicBGRender.material.mainTexture = Resources.Load("Textures/BG/grid_128_2") as Texture2D;
		
		// The laser colour follows the same 14-level arcade bands, except that band 1–14 and every
		// non-arcade mode fall through to the default Border_Laser.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && (InGameHandler.arcadeStartLevel >= 15 && InGameHandler.arcadeStartLevel <= 28))
			borderBGLaserTopRender.material.mainTexture = Resources.Load("Textures/BG/Border_Laser_yellow") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && (InGameHandler.arcadeStartLevel >= 29 && InGameHandler.arcadeStartLevel <= 42))
			borderBGLaserTopRender.material.mainTexture = Resources.Load("Textures/BG/Border_Laser_violet") as Texture2D;
		else if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE && (InGameHandler.arcadeStartLevel >= 43 && InGameHandler.arcadeStartLevel <= 56))
			borderBGLaserTopRender.material.mainTexture = Resources.Load("Textures/BG/Border_Laser_green") as Texture2D;
		else
			borderBGLaserTopRender.material.mainTexture = Resources.Load("Textures/BG/Border_Laser") as Texture2D;
		
		// All four laser sides share the single texture loaded for the top. Likewise, all four
		// junctions below share the top-left junction's texture.
		borderBGLaserBottomRender.material.mainTexture = borderBGLaserTopRender.material.mainTexture;
		borderBGLaserLeftRender.material.mainTexture = borderBGLaserTopRender.material.mainTexture;
		borderBGLaserRightRender.material.mainTexture = borderBGLaserTopRender.material.mainTexture;
		
		borderBGJuncTopLXRender.material.mainTexture = Resources.Load("Textures/BG/borderJunction") as Texture2D;
		borderBGJuncTopRXRender.material.mainTexture = borderBGJuncTopLXRender.material.mainTexture;
		borderBGJuncBottomLXRender.material.mainTexture = borderBGJuncTopLXRender.material.mainTexture;
		borderBGJuncBottomRXRender.material.mainTexture = borderBGJuncTopLXRender.material.mainTexture;
	}
	
	//------------------------------------------------------------------------//	
	
	public virtual void UnloadInGameAssets (){
		// Drops the cached texture references and clears each material's texture, so nothing on
		// the background still points at the loaded assets.
		universeArcadeTex = null;
		universeInfinityTex = null;
		universePanicTex = null;
		universeBGRender.material.mainTexture = null;
		galaxyArcadeTex = null;
		galaxyInfinityTex = null;
		galaxyPanicTex = null;
		galaxyBGRender.material.mainTexture = null;
		cylinderBGRender.material.mainTexture = null;
		gridDynamicBGRender.material.mainTexture = null;
		borderBGLaserTopRender.material.mainTexture = null;
		borderBGLaserBottomRender.material.mainTexture = null;
		borderBGLaserLeftRender.material.mainTexture = null;
		borderBGLaserRightRender.material.mainTexture = null;
		borderBGJuncTopLXRender.material.mainTexture = null;
		borderBGJuncTopRXRender.material.mainTexture = null;
		borderBGJuncBottomLXRender.material.mainTexture = null;
		borderBGJuncBottomRXRender.material.mainTexture = null;
	}
	
	//------------------------------------------------------------------------//	
	
	public virtual void InitHandler(){
		// Must run after LoadInGameAssets, because it copies the cached universe and galaxy
		// textures onto the materials. It puts every layer into its starting state and sets state
		// to APPEARING, which Update then picks up.
		BackgroundHandler bkghandler = this;
		
		state = APPEARING;
		animStateBorderBG = NONE;
		animStateUniverseBG = NONE;
		gridAppearingOk = borderAppearingOk = cylinderAppearingOk = galaxyAppearingOk = universeAppearingOk = false;
		offset = offset2 = offset3 = 0;
		t = 0;
		
		// GET VALIDTY FOR GRID MESH NOT TO BE DRAWED BASED ON CURVE INTERSECTS
		if(LoopHandler.gameGfxQuality >= LoopHandler.HI_GFX){
			// Reading MeshFilter.mesh gives this renderer its own mesh instance, so the per-frame
			// vertex edits in Update affect only this grid.
			gridDynamicMesh = gridDynamicMeshFilter.mesh;
			Vector3[] verticesMesh = gridDynamicMesh.vertices;
			Color[] meshColors = new Color[verticesMesh.Length];
			
			// Bounds start at 0 rather than at the first vertex, so the recorded range always
			// includes the origin.
			minGridVertX = 0;
			maxGridVertX = 0;
			minGridVertY = 0;
			maxGridVertY = 0;
			
			for(int i=0; i<verticesMesh.Length; i++){
				// Flattening y to 0 undoes any dip left over from a previous session before the
				// bounds are measured.
				verticesMesh[i].y = 0;
				if(verticesMesh[i].x < minGridVertX)
					minGridVertX = verticesMesh[i].x;
				if(verticesMesh[i].x > maxGridVertX)
					maxGridVertX = verticesMesh[i].x;
				if(verticesMesh[i].z < minGridVertY)
					minGridVertY = verticesMesh[i].z;
				if(verticesMesh[i].z > maxGridVertY)
					maxGridVertY = verticesMesh[i].z;
			}
			
			// Every vertex gets the same blue at full alpha. Update later lowers and raises this
			// alpha per vertex as the vertex dips and recovers.
			for(int i=0; i<verticesMesh.Length; i++)
				meshColors[i] = new Color(0.28f, 0.6f, 1.0f, 1.0f);
			
			gridDynamicMesh.vertices = verticesMesh;
			gridDynamicMesh.colors = meshColors;
		}
		
		// SOMETIMES, CORNER VERTEXS DON'T SHOW UP, FIX FOR N3DS
		if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS){
			// On this platform only, the grid switches to an additive particle shader.
			gridDynamicBGRender.material.shader = Shader.Find("Mobile/Particles/Additive3000");
		}
		
		// SCALE UNIVERSE BG
		universeBG.parent.localEulerAngles = Vector3.zero;
		
		// Resets the universe scroll to v = 0 to match offset2, which InitHandler sets back to 0
		// above.
		Vector2 universeOffset = universeBGRender.material.mainTextureOffset;
		universeOffset.y = 0;
		universeBGRender.material.mainTextureOffset = universeOffset;
		
		// In arcade mode the texture tiles 2×2. In the other modes Update keeps animating the
		// scale each frame, so 1×1 is only the starting value.
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
			universeBGRender.material.mainTextureScale = new Vector2(2,2);
		else
			universeBGRender.material.mainTextureScale = new Vector2(1,1);
		
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
			universeBGRender.material.mainTexture = universeArcadeTex;
		else if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
			universeBGRender.material.mainTexture = universeInfinityTex;
		else if(InGameHandler.gameMode == InGameHandler.PANIC_MODE)
			universeBGRender.material.mainTexture = universePanicTex;
		
		// Ratio of the live screen size divided by the aspect-ratio bucket the device was matched
		// to. It stretches the backdrop when the two differ.
		float deviceAR = LoopHandler.xWidth / LoopHandler.yHeight; // AR OF CURRENT DEVICE

		// For example, if xWidth/yHeight equals deviceScreenAR exactly, scaleFactor is 1, and the
		// 16:9 branch gives a uniform scale of 58.15 + 12 = 70.15.
		float scaleFactor = deviceAR / LoopHandler.deviceScreenAR;
		
		// Extra scale added on every axis in every branch, on top of the per-ratio base size. An
		// aspect ratio matching none of the branches leaves the current scale unchanged.
		float slack = 12;
		if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2) // iPad 3.2
			universeBG.localScale = new Vector3(52+slack, 52+slack, 52+slack) * scaleFactor;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3) // iPhone 4.3 / 5.0
			universeBG.localScale = new Vector3(52+slack, 52+slack, 52+slack) * scaleFactor;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10) // iPhone 16:10
			universeBG.localScale = new Vector3(52.5f+slack, 52.5f+slack, 52.5f+slack) * scaleFactor;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3) // MB Xoom
			universeBG.localScale = new Vector3(54.5f+slack, 54.5f+slack, 54.5f+slack) * scaleFactor;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B) // Asus Infinity
			universeBG.localScale = new Vector3(55+slack, 55+slack, 55+slack) * scaleFactor;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9) // A5 / MB Droid
			universeBG.localScale = new Vector3(58.15f+slack, 58.15f+slack, 58.15f+slack) * scaleFactor;
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_9_5) // iPhone 5 or 16:9 screen resolutions!!!
			universeBG.localScale = new Vector3(58.15f+slack, 58.15f+slack, 58.15f+slack) * scaleFactor;
		
		// In panic mode this assigns galaxyPanicTex, which the load step never fills. The galaxy
		// renderer is left disabled in that mode anyway (see the enable block below).
		if(InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
			galaxyBGRender.material.mainTexture = galaxyArcadeTex;
		else if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
			galaxyBGRender.material.mainTexture = galaxyInfinityTex;
		else if(InGameHandler.gameMode == InGameHandler.PANIC_MODE)
			galaxyBGRender.material.mainTexture = galaxyPanicTex;

		// SETUP BG EFFECTS POSITION
		int BG_Z_DEPTH_GRID = 250;
		// The grid and border both start 250 units deep. GridBorderTowardsCam then pulls them in
		// to 42 during APPEARING.
		Vector3 gridPos = gridDynamicBG.localPosition;
		gridPos.z = BG_Z_DEPTH_GRID;
		gridDynamicBG.localPosition = gridPos;
		// The grid's material exposes its tint as _TintColor rather than color. Its alpha is the
		// value FadeOutScreen later counts down from.
		Color tintColorGridBG = gridDynamicBGRender.material.GetColor("_TintColor");
		if(LoopHandler.devicePlatform != LoopHandler.PLATFORM_N3DS){
			// Elsewhere the grid starts at 0.75 alpha. On N3DS the tint gets green 0.9 and full
			// alpha instead.
			tintColorGridBG.a = GRID_MAX_ALPHA;
		} else {
			tintColorGridBG.g = 0.9f;
			tintColorGridBG.a = 1;
		}
		gridDynamicBGRender.material.SetColor("_TintColor", tintColorGridBG);
		
		int BG_Z_DEPTH_BORDER = 250;
		Vector3 borderPos = borderBG.localPosition;
		borderPos.z = BG_Z_DEPTH_BORDER;
		borderBG.localPosition = borderPos;
		
		// Each laser side and junction starts at full alpha, so the first BorderNeonFlash step in
		// ON_SCREEN lowers the alpha from 1.0.
		Color tintColorTopBorderBG = borderBGLaserTopRender.material.color;
		tintColorTopBorderBG.a = BORDER_MAX_ALPHA;
		borderBGLaserTopRender.material.color = tintColorTopBorderBG;
		Color tintColorBottomBorderBG = borderBGLaserBottomRender.material.color;
		tintColorBottomBorderBG.a = BORDER_MAX_ALPHA;
		borderBGLaserBottomRender.material.color = tintColorBottomBorderBG;
		Color tintColorLeftBorderBG = borderBGLaserLeftRender.material.color;
		tintColorLeftBorderBG.a = BORDER_MAX_ALPHA;
		borderBGLaserLeftRender.material.color = tintColorLeftBorderBG;
		Color tintColorRightBorderBG = borderBGLaserRightRender.material.color;
		tintColorRightBorderBG.a = BORDER_MAX_ALPHA;
		borderBGLaserRightRender.material.color = tintColorRightBorderBG;
		Color tintColorBorderJuncTopLXBG = borderBGJuncTopLXRender.material.color;
		tintColorBorderJuncTopLXBG.a = BORDER_MAX_ALPHA;
		borderBGJuncTopLXRender.material.color = tintColorBorderJuncTopLXBG;
		Color tintColorBorderJuncTopRXBG = borderBGJuncTopRXRender.material.color;
		tintColorBorderJuncTopRXBG.a = BORDER_MAX_ALPHA;
		borderBGJuncTopRXRender.material.color = tintColorBorderJuncTopRXBG;
		Color tintColorBorderJuncBottomLXBG = borderBGJuncBottomLXRender.material.color;
		tintColorBorderJuncBottomLXBG.a = BORDER_MAX_ALPHA;
		borderBGJuncBottomLXRender.material.color = tintColorBorderJuncBottomLXBG;
		Color tintColorBorderJuncBottomRXBG = borderBGJuncBottomRXRender.material.color;
		tintColorBorderJuncBottomRXBG.a = BORDER_MAX_ALPHA;
		borderBGJuncBottomRXRender.material.color = tintColorBorderJuncBottomRXBG;
		
		
		cylinderBG.localEulerAngles = new Vector3(0,0,0);
		// The cylinder starts invisible. CylinderFadeIn raises it to 0.19 only after the state
		// reaches ON_SCREEN.
		int tintColorCylinderBG = 0; // SET TO ZERO FOR SMOOTH TRANSITION TO STATION
		Color cylinderColor = cylinderBGRender.material.color;
		cylinderColor.a = tintColorCylinderBG;
		cylinderBGRender.material.color = cylinderColor;
		
		// The galaxy is fully opaque immediately. Its arrival is shown by scale (GalaxyBounce),
		// not by alpha.
		float tintColorGalaxyBG = GALAXY_1_MAX_ALPHA;
		Color galaxyColor = galaxyBGRender.material.color;
		galaxyColor.a = tintColorGalaxyBG;
		galaxyBGRender.material.color = galaxyColor;

		// The backdrop starts black and UniverseFadeIn brightens it to colors[9] over one second.
		universeBGRender.material.color = Color.black;
		
		// UNIVERSE ANIMATION
		universeTimer = 0;
		// This sets universeNewColor and raises the refresh flag. The first ON_SCREEN frame then
		// picks another random colour over this one and starts a 0.15-speed lerp from white.
		lastUniverseColor = 9;
		universeCurrentColor = colors[9];
		universeNewColor = bkghandler.GetRandomColor();
		needUniverseRefresh = true;
		
		// ALTER TEXTURE OFFSETS
		cylinderBGRender.material.mainTextureScale = new Vector2(4,3);
		gridDynamicBGRender.material.mainTextureScale = new Vector2(20,15);
		
		// ENABLE GO COMPONENTS
		gridDynamicBGRender.enabled = true;
		borderBGLaserTopRender.enabled = true;
		borderBGLaserBottomRender.enabled = true;
		borderBGLaserLeftRender.enabled = true;
		borderBGLaserRightRender.enabled = true;
		borderBGJuncTopLXRender.enabled = true;
		borderBGJuncTopRXRender.enabled = true;
		borderBGJuncBottomLXRender.enabled = true;
		borderBGJuncBottomRXRender.enabled = true;
		cylinderBGRender.enabled = true;
		// The galaxy is not shown in panic mode, but GalaxyBounce still runs and sets
		// galaxyAppearingOk there.
		if(InGameHandler.gameMode != InGameHandler.PANIC_MODE) galaxyBGRender.enabled = true;
		if(universeBGFxScript != null){
			// The SinusCurveModifier effect on the backdrop is enabled only on high-quality
			// graphics, matching the grid deformation.
			if(LoopHandler.gameGfxQuality >= LoopHandler.HI_GFX)
				universeBGFxScript.enabled = true;
		}
		universeBGRender.enabled = true;
	}
	
	//------------------------------------------------------------------------//	
	
	public virtual void Update (){
		
		BackgroundHandler bkghandler = this;
		
		float timeStep = Time.deltaTime;
		
		switch(state){
		
				// Runs each arrival animation until its flag turns true. The cylinder is not part
				// of this state; it fades in later, during ON_SCREEN.
				case 0: // APPEARING //
					if(!this.gridAppearingOk || !this.borderAppearingOk) bkghandler.GridBorderTowardsCam ();
					if(!galaxyAppearingOk) bkghandler.GalaxyBounce();
					if(!universeAppearingOk) bkghandler.UniverseFadeIn();
					
					// Moving on needs the grid, border, galaxy and universe all finished. Starting
					// the border pulse at TO_OPAQUE makes the lasers dim from full alpha first.
					if(gridAppearingOk && borderAppearingOk && galaxyAppearingOk && universeAppearingOk){
						animStateBorderBG = TO_OPAQUE;
						state = ON_SCREEN;
					}
					
					// NON-STOP ROTATING BG'S
					universeBG.parent.Rotate(0,0,timeStep);
					
					// NON-STOP TEXTURE UPDATING BG'S
					offset2 = offset2 + (timeStep*0.075f);
					Vector2 texOffset = universeBGRender.material.mainTextureOffset;
					texOffset.y = offset2;
					universeBGRender.material.mainTextureOffset = texOffset;
					
					if(!(offset2 < 1.0f)) offset2--;
					
					// ADD A COOL SCALLING BACK FROUND EFFECT TO UNIVERSE BG!
					if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE){ // Does not work with arcade mode
						// xScale and yScale stay within [0.5, 1.5] and complete one cycle every 2π
						// seconds. Infinity mode shifts the range to [1.5, 2.5] by adding 1.
						float xScale = (Mathf.Cos(Time.time) * 0.5f) + 1.0f;
						float yScale = (Mathf.Sin(Time.time) * 0.5f) + 1.0f;
						if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE){
							universeBGRender.material.mainTextureScale = new Vector2(xScale + 1.0f, yScale + 1.0f);
						} else if(InGameHandler.gameMode == InGameHandler.PANIC_MODE){
							universeBGRender.material.mainTextureScale = new Vector2(xScale, yScale);
						}
					}
				break;
				
				case 1: // ON_SCREEN //
					
					// GRID VERTEX DISTORTION
					if(LoopHandler.gameGfxQuality >= LoopHandler.HI_GFX){
						// Works on copies of the vertex and colour arrays and writes both back
						// after the loop. Editing the arrays alone would not change the mesh.
						Vector3[] verticesMesh = gridDynamicMesh.vertices;
						Color[] colorMesh = gridDynamicMesh.colors;
						
						// The player's world position is scaled by 0.2 in x and 0.4 in y and then
						// compared against mesh x and z, mapping screen space onto the flat grid.
						// The Vector3 is implicitly narrowed to a Vector2.
						Vector2 playerCoord = new Vector3(playerTransform.position.x * 0.2f, playerTransform.position.y * 0.4f);
						
						for(int i=0; i<verticesMesh.Length; i++){
							
							// Edge vertices are matched by exact float equality with the bounds
							// from InitHandler. This works because x and z are never modified
							// after those bounds are measured.
							if(verticesMesh[i].x == minGridVertX || verticesMesh[i].x == maxGridVertX || verticesMesh[i].z == minGridVertY || verticesMesh[i].z == maxGridVertY){
								continue;
							}
				
							// Squared distance avoids a square root. The radius test below
							// compares it with 2.2² = 4.84.
							float distSqr = (playerCoord.x - verticesMesh[i].x) * (playerCoord.x - verticesMesh[i].x) + (playerCoord.y - verticesMesh[i].z) * (playerCoord.y - verticesMesh[i].z);
							float warpSpeed = 6;
							if(distSqr <= (2.2f * 2.2f)){ // 2.2ft distance too close to player
								
								// Vertices that sink are clamped at exactly -2, which still passes
								// this test, so they can rise again once the player leaves the
								// hyper states.
								if(!(verticesMesh[i].y < -2)){
									// In HYPER_LIGHT or PANIC_MEGA, nearby vertices sink 6 units
									// per second and lose alpha 4 per second. At 60 fps a vertex
									// drops about 0.1 per frame, reaching the -2 floor in about 20
									// frames, where its alpha is forced to 0.
									if(PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA){
										verticesMesh[i].y = verticesMesh[i].y - (Time.deltaTime * warpSpeed);
										colorMesh[i].a = colorMesh[i].a - (Time.deltaTime * (warpSpeed-2));
										if(!(verticesMesh[i].y > -2)){
											verticesMesh[i].y = -2; colorMesh[i].a = 0;
										}
									} else if(PlayerHandler.state != PlayerHandler.HYPER_LIGHT || PlayerHandler.state != PlayerHandler.PANIC_MEGA){
										// Outside those states, nearby dipped vertices rise at 6
										// per second and regain alpha at the same rate, clamped at
										// y = 0 with alpha 1.
										verticesMesh[i].y = verticesMesh[i].y + (Time.deltaTime * warpSpeed);
										colorMesh[i].a = colorMesh[i].a + (Time.deltaTime * warpSpeed);
										if(!(verticesMesh[i].y < 0)){
											verticesMesh[i].y = 0; colorMesh[i].a = 1;
										}
									}
								}
								
							} else if(verticesMesh[i].y != 0) {
								verticesMesh[i].y = verticesMesh[i].y + (Time.deltaTime * warpSpeed);
								colorMesh[i].a = colorMesh[i].a + (Time.deltaTime * warpSpeed);
								if(!(verticesMesh[i].y < 0)){
										verticesMesh[i].y = 0; colorMesh[i].a = 1;
								}
							}
							
						}
						
						gridDynamicMesh.vertices = verticesMesh;
						gridDynamicMesh.colors = colorMesh;
					}
					
					
					// STAND ON SCREEN CORE UPDATE ANIMATION
					bkghandler.BorderNeonFlash();
					if(!this.cylinderAppearingOk) bkghandler.CylinderFadeIn();
					
					// NON-STOP ROTATING BG'S
					cylinderBG.Rotate(0,0,CYLINDER_ROT_SPEED*timeStep);
					
					// The cylinder texture scrolls at 1 unit per second normally, and at 2.5 in
					// HYPER_LIGHT, PANIC_MEGA or the MEGA sub-state.
					if(PlayerHandler.state != PlayerHandler.HYPER_LIGHT && PlayerHandler.state != PlayerHandler.PANIC_MEGA && PlayerHandler.subState != PlayerHandler.MEGA)
						offset = offset + timeStep * CYLINDER_TEX_SCROLL_SPEED;
					else
						offset = offset + timeStep * (CYLINDER_TEX_SCROLL_SPEED * 2.5f); // 2.5x faster for hyperlight mode
						
					if(!(offset < 1.0f)) offset--;
					
					Vector2 cylinderOffset = cylinderBGRender.material.mainTextureOffset;
					cylinderOffset.y = offset;
					cylinderBGRender.material.mainTextureOffset = cylinderOffset;
				
					// The galaxy turns at -14 degrees per second, and five times faster (-70)
					// while a boss phase is active on a boss level.
					if(EnemyGenerator.isBossLevel && EnemyGenerator.bossPhase != BossCommon.NONE)
						galaxyBG.Rotate(0,0,-GALAXY_ROT_SPEED*timeStep * 5);
					else
						galaxyBG.Rotate(0,0,-GALAXY_ROT_SPEED*timeStep);
					
					// UNIVERSE BG TO RANDOM PRE-FIXED COLOR ANIMATION
					if(animStateUniverseBG == NONE && needUniverseRefresh){
						needUniverseRefresh = false;
						animStateUniverseBG = COLOR_LERP;
						universeNewColor = bkghandler.GetRandomColor();
					} else if(animStateUniverseBG == COLOR_LERP){
						// At speed 0.15, the timer reaches 1 after about 6.7 seconds, at which
						// point Color.Lerp has clamped to the target colour.
						bkghandler.UniverseColorLerp(0.15f);
					}
					
					// NON-STOP TEXTURE UPDATING BG'S
					universeBG.parent.Rotate(0,0,timeStep);
					
					offset2 = offset2 + (timeStep*0.075f);
					Vector2 universeOffset = universeBGRender.material.mainTextureOffset;
					universeOffset.y = offset2;
					universeBGRender.material.mainTextureOffset = universeOffset;
					
					if(!(offset2 < 1.0f)) offset2--;
					
					// ADD A COOL SCALLING BACK FROUND EFFECT TO UNIVERSE BG!
					if(InGameHandler.gameMode != InGameHandler.ARCADE_MODE){ // Does not work with arcade mode
						float xScale = (Mathf.Cos(Time.time) * 0.5f) + 1.0f;
						float yScale = (Mathf.Sin(Time.time) * 0.5f) + 1.0f;
						if(InGameHandler.gameMode == InGameHandler.INFINITY_MODE){
							universeBGRender.material.mainTextureScale = new Vector2(xScale + 1.0f, yScale + 1.0f);
						} else if(InGameHandler.gameMode == InGameHandler.PANIC_MODE){
							universeBGRender.material.mainTextureScale = new Vector2(xScale, yScale);
						}
					}
				break;
				
				case 2: // DISAPPEARING //
					// The layer turns itself off only when every flag has been cleared. Until
					// then, each frame fades the remaining layers.
					if(!gridAppearingOk && !borderAppearingOk && !cylinderAppearingOk && !galaxyAppearingOk && !universeAppearingOk){
						this.enabled = false;
						ClearHandler();
						return;
					} else {
						bkghandler.FadeOutScreen();
					}
					
					// On the first DISAPPEARING frame, every flag is forced true so that each
					// layer fades out, including a cylinder still mid-fade-in. The backdrop then
					// lerps back to white at speed 1, taking one second.
					if(animStateUniverseBG != FINAL_COLOR_LERP && universeAppearingOk){
						gridAppearingOk = borderAppearingOk = cylinderAppearingOk = galaxyAppearingOk = universeAppearingOk = true;
						universeTimer = 0;
						animStateUniverseBG = FINAL_COLOR_LERP;
						universeNewColor = colors[9];
					} else if(animStateUniverseBG == FINAL_COLOR_LERP){
						// The universe counts as gone only when its lerp reaches white. The other
						// flags are cleared by FadeOutScreen.
						if(bkghandler.UniverseColorLerp(1)) universeAppearingOk = false;
					}
				break;
		}
	}
	
	//------------------------------------------------------------------------//	
	// NONE, APPEARING, ON_SCREEN, DISAPPEARING	
	
	public virtual void ClearHandler (){
		// Disables the renderers and the optional effect script, and returns all state machines to
		// NONE. Textures stay assigned; UnloadInGameAssets is the method that clears them.
		state = NONE;
		animStateBorderBG = NONE;
		animStateUniverseBG = NONE;
		
		gridDynamicBGRender.enabled = false;
		borderBGLaserTopRender.enabled = false;
		borderBGLaserBottomRender.enabled = false;
		borderBGLaserLeftRender.enabled = false;
		borderBGLaserRightRender.enabled = false;
		borderBGJuncTopLXRender.enabled = false;
		borderBGJuncTopRXRender.enabled = false;
		borderBGJuncBottomLXRender.enabled = false;
		borderBGJuncBottomRXRender.enabled = false;
		cylinderBGRender.enabled = false;
		galaxyBGRender.enabled = false;
		if(universeBGFxScript != null){
			if(LoopHandler.gameGfxQuality >= LoopHandler.HI_GFX)
				universeBGFxScript.enabled = false;
		}
	}
	
	//------------------------------------------------------------------------//	
	
	void FadeOutScreen(){
		
		// FADE OUT BG LAYERS
		Color color;
		
		// Each layer loses alpha at 1 per second. The grid starts from 0.75 and needs about 0.75
		// seconds, while the galaxy starts from 1 and needs about 1 second.
		if(gridAppearingOk){
			color = gridDynamicBGRender.material.GetColor("_TintColor");
			color.a -= Time.deltaTime;
			gridDynamicBGRender.material.SetColor("_TintColor", color);
			if(color.a <= 0) gridAppearingOk = false;
		}
		
		// All eight border pieces fade together. Only the top laser is checked for done, and it
		// starts from wherever the pulse left it, between 0.6 and 1.0.
		if(borderAppearingOk){
			float colorAlpha;
			colorAlpha = borderBGLaserTopRender.material.color.a - Time.deltaTime;
			color = borderBGLaserTopRender.material.color;
			color.a = colorAlpha;
			borderBGLaserTopRender.material.color = color;
			colorAlpha = borderBGLaserBottomRender.material.color.a - Time.deltaTime;
			color = borderBGLaserBottomRender.material.color;
			color.a = colorAlpha;
			borderBGLaserBottomRender.material.color = color;
			colorAlpha = borderBGLaserLeftRender.material.color.a - Time.deltaTime;
			color = borderBGLaserLeftRender.material.color;
			color.a = colorAlpha;
			borderBGLaserLeftRender.material.color = color;
			colorAlpha = borderBGLaserRightRender.material.color.a - Time.deltaTime;
			color = borderBGLaserRightRender.material.color;
			color.a = colorAlpha;
			borderBGLaserRightRender.material.color = color;
			colorAlpha = borderBGJuncTopLXRender.material.color.a - Time.deltaTime;
			color = borderBGJuncTopLXRender.material.color;
			color.a = colorAlpha;
			borderBGJuncTopLXRender.material.color = color;
			colorAlpha = borderBGJuncTopRXRender.material.color.a - Time.deltaTime;
			color = borderBGJuncTopRXRender.material.color;
			color.a = colorAlpha;
			borderBGJuncTopRXRender.material.color = color;
			colorAlpha = borderBGJuncBottomLXRender.material.color.a - Time.deltaTime;
			color = borderBGJuncBottomLXRender.material.color;
			color.a = colorAlpha;
			borderBGJuncBottomLXRender.material.color = color;
			colorAlpha = borderBGJuncBottomRXRender.material.color.a - Time.deltaTime;
			color = borderBGJuncBottomRXRender.material.color;
			color.a = colorAlpha;
			borderBGJuncBottomRXRender.material.color = color;
			if(borderBGLaserTopRender.material.color.a <= 0) borderAppearingOk = false;
		}
		
		// The cylinder starts at or below 0.19, so it usually finishes within about 0.2 seconds.
		if(cylinderAppearingOk){
			float colorAlpha;
			colorAlpha = cylinderBGRender.material.color.a - Time.deltaTime;
			color = cylinderBGRender.material.color;
			color.a = colorAlpha;
			cylinderBGRender.material.color = color;
			if(cylinderBGRender.material.color.a <= 0) cylinderAppearingOk = false;
		}
		
		if(galaxyAppearingOk){
			float colorAlpha;
			colorAlpha = galaxyBGRender.material.color.a - Time.deltaTime;
			color = galaxyBGRender.material.color;
			color.a = colorAlpha;
			galaxyBGRender.material.color = color;
			if(galaxyBGRender.material.color.a <= 0) galaxyAppearingOk = false;
		} else {
			cylinderAppearingOk = false; // in case theres no galaxy to fade, cylinder can claim its done
			galaxyAppearingOk = false; // in case theres no galaxy to fade, galaxy yet can claim its done
		}
	}
	
	//------------------------------------------------------------------------//	
	
	void BorderNeonFlash(){
		// In TO_OPAQUE the four lasers lose alpha at 2 per second until the top one reaches 0.6.
		// In TO_TRANSPARENT they regain it up to 1.0. Each leg of the pulse takes about 0.2
		// seconds, so one full cycle takes about 0.4 seconds. The junctions are not pulsed.
		if(animStateBorderBG == TO_OPAQUE){
			float colorAlpha;
			colorAlpha = borderBGLaserTopRender.material.color.a - (Time.deltaTime * 2);
			Color color = borderBGLaserTopRender.material.color;
			color.a = colorAlpha;
			borderBGLaserTopRender.material.color = color;
			colorAlpha = borderBGLaserBottomRender.material.color.a - (Time.deltaTime * 2);
			color = borderBGLaserBottomRender.material.color;
			color.a = colorAlpha;
			borderBGLaserBottomRender.material.color = color;
			colorAlpha = borderBGLaserLeftRender.material.color.a - (Time.deltaTime * 2);
			color = borderBGLaserLeftRender.material.color;
			color.a = colorAlpha;
			borderBGLaserLeftRender.material.color = color;
			colorAlpha = borderBGLaserRightRender.material.color.a - (Time.deltaTime * 2);
			color = borderBGLaserRightRender.material.color;
			color.a = colorAlpha;
			borderBGLaserRightRender.material.color = color;
			
			// Only the top laser is tested, and all four are snapped to the limit together so they
			// stay in step.
			if(borderBGLaserTopRender.material.color.a <= BORDER_MIN_ALPHA){
				colorAlpha = BORDER_MIN_ALPHA;
				color = borderBGLaserTopRender.material.color;
				color.a = colorAlpha;
				borderBGLaserTopRender.material.color = color;
				colorAlpha = BORDER_MIN_ALPHA;
				color = borderBGLaserBottomRender.material.color;
				color.a = colorAlpha;
				borderBGLaserBottomRender.material.color = color;
				colorAlpha = BORDER_MIN_ALPHA;
				color = borderBGLaserLeftRender.material.color;
				color.a = colorAlpha;
				borderBGLaserLeftRender.material.color = color;
				colorAlpha = BORDER_MIN_ALPHA;
				color = borderBGLaserRightRender.material.color;
				color.a = colorAlpha;
				borderBGLaserRightRender.material.color = color;
				animStateBorderBG = TO_TRANSPARENT;
			}
		} else if(animStateBorderBG == TO_TRANSPARENT){
			float colorAlpha;
			colorAlpha = borderBGLaserTopRender.material.color.a + (Time.deltaTime * 2);
			Color color = borderBGLaserTopRender.material.color;
			color.a = colorAlpha;
			borderBGLaserTopRender.material.color = color;
			colorAlpha = borderBGLaserBottomRender.material.color.a + (Time.deltaTime * 2);
			color = borderBGLaserBottomRender.material.color;
			color.a = colorAlpha;
			borderBGLaserBottomRender.material.color = color;
			colorAlpha = borderBGLaserLeftRender.material.color.a + (Time.deltaTime * 2);
			color = borderBGLaserLeftRender.material.color;
			color.a = colorAlpha;
			borderBGLaserLeftRender.material.color = color;
			colorAlpha = borderBGLaserRightRender.material.color.a + (Time.deltaTime * 2);
			color = borderBGLaserRightRender.material.color;
			color.a = colorAlpha;
			borderBGLaserRightRender.material.color = color;
			
			if(borderBGLaserTopRender.material.color.a >= BORDER_MAX_ALPHA){
				colorAlpha = BORDER_MAX_ALPHA;
				color = borderBGLaserTopRender.material.color;
				color.a = colorAlpha;
				borderBGLaserTopRender.material.color = color;
				colorAlpha = BORDER_MAX_ALPHA;
				color = borderBGLaserBottomRender.material.color;
				color.a = colorAlpha;
				borderBGLaserBottomRender.material.color = color;
				colorAlpha = BORDER_MAX_ALPHA;
				color = borderBGLaserLeftRender.material.color;
				color.a = colorAlpha;
				borderBGLaserLeftRender.material.color = color;
				colorAlpha = BORDER_MAX_ALPHA;
				color = borderBGLaserRightRender.material.color;
				color.a = colorAlpha;
				borderBGLaserRightRender.material.color = color;
				animStateBorderBG = TO_OPAQUE;
			}
		}
		
		// The laser scroll uses LaserBarrier.SCROLL_SPEED and wraps into [0,1) like the other
		// offsets.
		offset3 = offset3 + Time.deltaTime * (LaserBarrier.SCROLL_SPEED);
		
		if(!(offset3 < 1.0f)) offset3--;
		
		// This local hides the cylinder's offset field, so the field is left untouched here.
		float offset;
		Vector2 texOffset;
		// The top and right lasers scroll in negative u, while the bottom and left scroll in
		// positive u.
		offset = -offset3;
		texOffset = borderBGLaserTopRender.material.mainTextureOffset;
		texOffset.x = offset;
		borderBGLaserTopRender.material.mainTextureOffset = texOffset;
		offset = offset3;
		texOffset = borderBGLaserBottomRender.material.mainTextureOffset;
		texOffset.x = offset;
		borderBGLaserBottomRender.material.mainTextureOffset = texOffset;
		offset = offset3;
		texOffset = borderBGLaserLeftRender.material.mainTextureOffset;
		texOffset.x = offset;
		borderBGLaserLeftRender.material.mainTextureOffset = texOffset;
		offset = -offset3;
		texOffset = borderBGLaserRightRender.material.mainTextureOffset;
		texOffset.x = offset;
		borderBGLaserRightRender.material.mainTextureOffset = texOffset;
	}
	
	//------------------------------------------------------------------------//	
	
	bool UniverseColorLerp(float speed){
		// The timer is shared with UniverseFadeIn. Each routine zeroes it when it finishes, so the
		// next one starts from 0.
		universeTimer = universeTimer + Time.deltaTime * speed;
		// Color.Lerp clamps its factor to [0,1], so once the timer reaches 1 the result equals
		// universeNewColor and the lerp ends. The start point is universeCurrentColor, which
		// changes only when a lerp completes.
		Color newColor = Color.Lerp(universeCurrentColor, universeNewColor, universeTimer);
		universeBGRender.material.color = newColor;
		// Returns true on the frame the target is reached, after storing it as the new current
		// colour and resetting animStateUniverseBG to NONE.
		if(newColor == universeNewColor) {
			universeTimer = 0;
			animStateUniverseBG = NONE;
			universeCurrentColor = universeNewColor;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns one of colors[0..8] and records its index. If the drawn index equals the last one,
	/// the next index is used instead, wrapping 8 to 0. For example, drawing 3 right after 3 yields
	/// colors[4].
	/// </summary>
	Color GetRandomColor(){
	
		// With int arguments, Unity's Random.Range excludes the upper bound, so this draws 0 to 8.
		int randColorIndex = Random.Range(0,9); // 10th color NOT considered!
		
		// Every branch of the chain below assigns newColor. The default value is never returned,
		// because the draw is always 0 to 8.
		Color newColor = new Color();
		if(randColorIndex == 0 && lastUniverseColor != 0){ newColor = colors[0]; lastUniverseColor = 0; }
		else if(randColorIndex == 0 && lastUniverseColor == 0){ newColor = colors[1]; lastUniverseColor = 1; }
		
		else if(randColorIndex == 1 && lastUniverseColor != 1){ newColor = colors[1]; lastUniverseColor = 1; }
		else if(randColorIndex == 1 && lastUniverseColor == 1){ newColor = colors[2]; lastUniverseColor = 2; }
		
		else if(randColorIndex == 2 && lastUniverseColor != 2){ newColor = colors[2]; lastUniverseColor = 2; }
		else if(randColorIndex == 2 && lastUniverseColor == 2){ newColor = colors[3]; lastUniverseColor = 3; }
		
		else if(randColorIndex == 3 && lastUniverseColor != 3){ newColor = colors[3]; lastUniverseColor = 3; }
		else if(randColorIndex == 3 && lastUniverseColor == 3){ newColor = colors[4]; lastUniverseColor = 4; }
		
		else if(randColorIndex == 4 && lastUniverseColor != 4){ newColor = colors[4]; lastUniverseColor = 4; }
		else if(randColorIndex == 4 && lastUniverseColor == 4){ newColor = colors[5]; lastUniverseColor = 5; }
		
		else if(randColorIndex == 5 && lastUniverseColor != 5){ newColor = colors[5]; lastUniverseColor = 5; }
		else if(randColorIndex == 5 && lastUniverseColor == 5){ newColor = colors[6]; lastUniverseColor = 6; }
		
		else if(randColorIndex == 6 && lastUniverseColor != 6){ newColor = colors[6]; lastUniverseColor = 6; }
		else if(randColorIndex == 6 && lastUniverseColor == 6){ newColor = colors[7]; lastUniverseColor = 7; }
		
		else if(randColorIndex == 7 && lastUniverseColor != 7){ newColor = colors[7]; lastUniverseColor = 7; }
		else if(randColorIndex == 7 && lastUniverseColor == 7){ newColor = colors[8]; lastUniverseColor = 8; }
		
		else if(randColorIndex == 8 && lastUniverseColor != 8){ newColor = colors[8]; lastUniverseColor = 8; }
		else if(randColorIndex == 8 && lastUniverseColor == 8){ newColor = colors[0]; lastUniverseColor = 0; }
		
		return newColor;
	
	}
	
	//------------------------------------------------------------------------//	
	
	void GridBorderTowardsCam(){
		// Each frame removes 1.25·z·deltaTime, an exponential approach toward the camera. Starting
		// from 250, z reaches 42 after about ln(250/42)/1.25 ≈ 1.4 seconds.
		float gridBG_Z_POS = gridDynamicBG.localPosition.z - (Time.deltaTime * (gridDynamicBG.localPosition.z*1.25f));
		Vector3 tmpVec = gridDynamicBG.localPosition;
		tmpVec.z = gridBG_Z_POS;
		gridDynamicBG.localPosition = tmpVec;
		float borderBG_Z_POS = borderBG.localPosition.z - (Time.deltaTime * (borderBG.localPosition.z*1.25f));
		tmpVec = borderBG.localPosition;
		tmpVec.z = borderBG_Z_POS;
		borderBG.localPosition = tmpVec;
		
		// Both layers must reach 42 before both are snapped there and marked arrived. They start
		// at the same depth, so they reach it together.
		if(gridDynamicBG.localPosition.z <= 42.000f && borderBG.localPosition.z <= 42.000f){ 
			gridBG_Z_POS = 42.000f;
			tmpVec = gridDynamicBG.localPosition;
			tmpVec.z = gridBG_Z_POS;
			gridDynamicBG.localPosition = tmpVec;
			borderBG_Z_POS = 42.000f;
			tmpVec = borderBG.localPosition;
			tmpVec.z = borderBG_Z_POS;
			borderBG.localPosition = tmpVec;
			gridAppearingOk = true;
			borderAppearingOk = true;
			return;
		}
	}
	
	//------------------------------------------------------------------------//	
	
	void CylinderFadeIn(){
		// Alpha rises at 0.075 per second, so going from 0 to 0.19 takes about 2.5 seconds.
		float alpha = cylinderBGRender.material.color.a + (Time.deltaTime*0.075f);
		Color color = cylinderBGRender.material.color;
		color.a = alpha;
		cylinderBGRender.material.color = color;
		if(cylinderBGRender.material.color.a >= CYLINDER_MAX_ALPHA){
			alpha = CYLINDER_MAX_ALPHA;
			color = cylinderBGRender.material.color;
			color.a = alpha;
			cylinderBGRender.material.color = color;
			cylinderAppearingOk = true;
		}
	}
	
	//------------------------------------------------------------------------//	

	void GalaxyBounce(){
		// Uses the shared t, which is reset to 0 once the bounce ends. InitHandler also resets it
		// to 0 before each appearance.
		t = t + Time.deltaTime;
		if(t < 1){
			// The cosine is scaled by an amplitude that shrinks from 25 to 0 as t goes from 0 to
			// 1. Taking the absolute value turns each swing into an outward bump above 50. At t =
			// 0.25 the scale is 50 + 25·0.75 = 68.75; at 0.5 it is back to 50; at 0.75 it is 50 +
			// 6.25 = 56.25.
			float zPlusScale = Mathf.Cos(P1_BOUNCE*t + P2_BOUNCE) * (MAX_SCALE*(1-t));
			if(zPlusScale < 0) zPlusScale = -zPlusScale;
			zPlusScale += 50.0f;
			tmpVec.x = zPlusScale;
			tmpVec.y = zPlusScale;
			// During the bounce the z scale is 1. The final rest pose below sets all three axes to
			// 50.
			tmpVec.z = 1;
			galaxyBG.localScale = tmpVec;
		} else {
			t = 0;
			tmpVec.x = 50;
			tmpVec.y = 50;
			tmpVec.z = 50;
			galaxyBG.localScale = tmpVec;
			galaxyAppearingOk = true;
		}
	}
	
	//------------------------------------------------------------------------//	
	
	void UniverseFadeIn(){
		// Lerps from black to colors[9] over one second. Both RGB and alpha move, since black has
		// alpha 1 and colors[9] has alpha 0.
		universeTimer = universeTimer + Time.deltaTime;

		Color newColor = Color.Lerp(Color.black, colors[9], universeTimer);
		universeBGRender.material.color = newColor;
		// Exact equality is reached once the timer passes 1, because Color.Lerp clamps its factor.
		// The timer is then zeroed for the next tint lerp.
		if(newColor == colors[9]) {
			universeTimer = 0;
			universeAppearingOk = true;
		}
	}
	
	//------------------------------------------------------------------------//	
	
	public virtual void Main (){
	
	}
}
