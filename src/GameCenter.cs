/*
 * Runs a 3×3×3 cube puzzle as one Unity component. Awake builds 27 piece objects, a 6×9
 * sticker-color table and every button group; Update animates quarter turns and forwards pointer
 * input; OnGUI draws the screen for the current gameState. A turn is a code axis*4+layer. Update
 * rotates it over nine 10° frames, then applyTurn reorders the cubes array and turnFaces permutes
 * the sticker table, so pieces and stickers stay in step. Free mode scrambles the cube and records
 * turns in a ring history for undo and redo. Teach mode lets nextTeachStep read piece ids and
 * stickers to queue hint steps stage by stage, and show mode turns a typed move list into the same
 * step queue. Ad display is gated by click counters kept per year, month and day; they are saved
 * through the Android activity and reset when a fetched or local date changes.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

/// <summary>
/// Implements Button.ButtonListener; each ButtonManager in Awake is built with this instance, and
/// call_TchBUTTON is the listener method that receives button IDs and events.
/// </summary>
public class GameCenter : MonoBehaviour, Button.ButtonListener {

	public const int BxPPxx = 640;
	public const int DA5AC8 = 1136;
	/// <summary>
	/// Equals 1136 / 640, the ratio of the two reference sizes declared just above.
	/// </summary>
	public const float eBUv5p = 1.775f;

	/// <summary>
	/// When showFps is set, Update takes a DateTime tick sample every fpsSampleFrames frames and
	/// OnGUI prints fps. An fpsStartTicks of 0 means no first sample has been taken yet.
	/// </summary>
	private bool showFps = false;	// fps calculate.
	private int fpsFrameCount = 0;
	private int fpsSampleFrames = 30;
	private int fps;
	private long fpsStartTicks;
	private long fpsEndTicks;

	public const int DTLkGB = 9;		// Game state.
	public const int QP8Msg = 0;		// not Loaded.
	public const int wJ8iiVb = 1;		// main menu.
	public const int iBHXHkb = 2;		// free play  (empty).
	public const int DuHpOzb = 3;		// introduce (empty).
	public const int hAEQdp = 4;		// select free, teaching mode.
	public const int b5C9Vmb = 5;		// free mode.
	public const int cuwgFwb = 0;		// free mode's state.
	public const int yaBgti = 1;
	public const int i5Dbcs = 2;
	public const int E29i2d = 3;
	public const int in_oMj = 4;
	public const int cGB7umb = 5;
	public const int NGE7t1b = 0;		// cue string. 
	public const int fpK038 = 1;
	public const int kmK5ggb = 2;
	public const int py8CgZb = 3;
	public const int PD4I5wb = 4;
	public const int xmPckVb = 5;
	public const int ivzEYS = 6;
	public const int MhUo8lb = 7;
	public const int Xtkuth = 8;
	public const int hoc6BF = 9;
	public const int qj3bXhb = 10;		// demonstrate mode.
	public const int MewVZTb = 0;		// demonstrate mode's state.
	public const int AJ8PUqb = 1;
	public const int dKIeRFb = 2;
	public const int Xs8MQac = 3;
	public const int xr9NJZ = 4;
	public const int o4nbGbb = 5;
	public const int QEyp_N = 0;		// demonstrate show mode's state.
	public const int poL0FYb = 1;
	public const int tJMyKV = 2;

	/// <summary>
	/// Values used by OnGUI, wzHRKZb and setGameState: 0 loading, 1 main menu, 4 mode select, 5
	/// free mode, 6 teach begin page, 7 teach step, 8 teach replay, 9 teach finished, 10 show mode;
	/// 2 and 3 draw nothing. It starts at -1, which matches none of the analytics cases
	/// setGameState runs when Awake enters the menu.
	/// </summary>
	private int gameState = -1;
	/// <summary>
	/// Static, so shared by every instance. 0 means no dialog. Values from 100 to 149 show
	/// GameData.dialog[dialogState-100] with the done button, and 150 or more show entry 8 with the
	/// notOpen button. While it is non-zero, Update skips turning and dragging, and touches reach
	/// only the dialog buttons.
	/// </summary>
	private static int dialogState = 0;

	/// <summary>
	/// Width and height factors against a 640×1136 layout; Awake recomputes both from the current
	/// Screen size.
	/// </summary>
	[HideInInspector]public static float niCf_Vb = Screen.width / 640f;
	[HideInInspector]public static float IoDDOf = Screen.height / 1136f;
	/// <summary>
	/// Chosen in Awake from one of the two factors above, depending on GameCamera.h_h_ratio, and
	/// multiplied into font sizes and pixel offsets throughout the layout.
	/// </summary>
	public static float kkU34wb;
	/// <summary>
	/// Frame counter that only advances while no dialog is open. Outside states 4 and 5, a turn
	/// animation only steps on even values, so it plays at half speed there.
	/// </summary>
	public static int Q5T6yg = 0;

	/// <summary>
	/// Frame index of the running turn. Frames 0 to 8 each rotate the layer by rotateStep degrees
	/// (9 × 10 = 90), and frame 9 commits the turn to the data.
	/// </summary>
	private int rotateFrame = 0;
	public GameObject rubikCube;
	public Material mat_white, mat_yellow, mat_green, mat_blue, mat_orange, mat_red, mat_black;
	public Material mat_p_white, mat_p_yellow, mat_p_green, mat_p_blue, mat_p_orange, mat_p_red;
	public Material mat_mark, mat_vanish, mat_choose, mat_target;

	/// <summary>
	/// The GameData component on the same object supplies every texture and text drawn here. The
	/// AudioSource below is played at the start of each turn when sound is on.
	/// </summary>
	public static GameData nfvFYw;
	public static AudioSource wdO7Rac;

	private static bool isVanish = false;
	/// <summary>
	/// Teaching stage, 0 to 5, read by nextTeachStep, setCue, markHintCubes and drawTeachTitle.
	/// setGameState(4) resets it to 0, and nextTeachStep raises it one stage at a time.
	/// </summary>
	public static int VKEWm8 = 0;
	private bool isFreeMode = false;
	private int showState = 0;

	/// <summary>
	/// Sticker colors: six faces of nine entries each, indexed row*3+column. Faces 0 and 1 are the
	/// end faces of axes 0/1, faces 2 and 3 of axes 2/3, and faces 4 and 5 of axes 4/5, as
	/// turnFaces shows. A fresh cube holds the face index in every entry of that face.
	/// </summary>
	public static int[][] r0hzyT = null;
	private int[] edgeBuffer = null;
	private int[] faceBuffer = null;
	/// <summary>
	/// Pieces indexed by the slot they occupy. Slot i sits at (-1 + i%9/3, 1 - i/9, -1 + i%3), so
	/// slots 0-8 form the top layer. Each piece's getID() is the slot it started in, and applyTurn
	/// permutes this array.
	/// </summary>
	private GameCube[] cubes = null;
	private GameCube[] cubesBuffer = null;
	/// <summary>
	/// For each slot, the id of the piece that should end up there, or -1. It is filled from the
	/// chosen top orientation and is permuted together with whole-cube turns.
	/// </summary>
	private int[] targetIds = null;
	private int[] targetIdsBuffer = null;
	/// <summary>
	/// Set once targetIds has been filled for the current teaching run. While it is set, whole-cube
	/// turns also permute targetIds, and nextTeachStep skips the orientation search.
	/// </summary>
	public static bool j06YF_b = false;

	private Vector3[] cubePositions = null;
	/// <summary>
	/// -1 when idle, otherwise the turn code being animated. Turn buttons, dragging, undo, redo and
	/// most step buttons do nothing while it is non-negative.
	/// </summary>
	private int currentTurn = -1;

	private float rotateStep = 10;
	private int turnAxis;
	private int turnLayer;
	private int indexA;
	private int indexB;

	private int finishedCount = 0;

	/// <summary>
	/// Queue of turn codes for the current hint or show sequence, 15 entries long. stepCount is its
	/// length and stepIndex the last step played, -1 before the first; show-mode codes can carry
	/// +100 for a double turn.
	/// </summary>
	private int[] steps;
	private int stepCount = 0;
	private int stepIndex = 0;

	/// <summary>
	/// How many top positions match for each of the four quarter-turn orientations;
	/// findTopOrientation fills it and button 41 cycles through the angles that reach maxMatches.
	/// </summary>
	private int[] orientationMatches;
	private int maxMatches = 0;
	private int maxMatchCount;
	private int orientation;
	private GameCube selectedCube = null;
	private int targetId = -1;

	/// <summary>
	/// dragStartFace and dragCurrentFace are 0 for the +x surface, 1 for +y and 2 for +z, depending
	/// on which hit coordinate reaches 1.499. dragIndex is the slot of the piece first touched.
	/// </summary>
	private GameCube dragCube = null;
	private Vector3 dragStart;
	private Vector3 dragDelta;
	private int dragStartFace;
	private int dragCurrentFace;
	private int dragIndex;
	
	/// <summary>
	/// Set by locateTarget: targetSlot is where targetId should end up, and currentSlot is where
	/// that piece is now.
	/// </summary>
	private int targetSlot;
	private int currentSlot;

	private int matchCount;
	/// <summary>
	/// Four flags that nextTeachStep fills per stage, each paired with one face-0 sticker or corner
	/// slot, with matchCount holding how many are true.
	/// </summary>
	private bool[] matches;
	private bool cornerFlag = false;

	private int[] fontSize;
	private int fpsFontSize;
	private Rect screenRect;
	private Rect updateRect;
	private Rect teachTitleRect;
	private Rect modeTitleRect;
	private Rect introduceRect;
	private Rect dialogRect;
	private Rect dialogTextRect;
	private Rect stepRect;
	private Rect timerRect;
	private Rect secondRect;
	private float elapsedTime = 0f;

	private Sprite nameSprite;
	private Sprite nameDownSprite;
	private Sprite paperSprite;
	private Sprite dialogSprite;

	private ButtonManager menuButtons;
	private ButtonManager startButtons;
	private ButtonManager turnButtons;
	private ButtonManager freeButtons;
	private ButtonManager teachButtons;
	private ButtonManager commonButtons;
	private ButtonManager restartButtons;
	private ButtonManager notOpenButtons;
	private ButtonManager doneButtons;

	private ButtonManager showButtons;

	/// <summary>
	/// Ring of 1000 turn codes. historyIndex is the last applied entry (-1 for none), historyEnd is
	/// one past the newest, and historyCount is how many of the newest entries are still kept;
	/// positions are taken modulo 1000.
	/// </summary>
	private bool isPressed = false;	// show state.
	private byte[] history;
	private int historyEnd = 0;
	private int historyCount = 0;
	private int historyIndex = -1;
	private int cueId;
	private int cueContent;

	private bool hasReplayed = false;
	private bool keepTarget = false;

	private int blinkFrame = 0;
	private bool isSolved = false;
	private int vanishLevel = 0;

	public GUISkin gSkin;

	private Font defaultFont = null;

	/// <summary>
	/// One-shot flags for the stage dialogs 101 to 104, so each one shows only once until the menu
	/// or a teach restart clears them.
	/// </summary>
	private bool[] dialogShown;
	private int dialogIndex = 0;
	/// <summary>
	/// Position in GameData.instruction during the middle-layer stage; -1 until the first entry is
	/// shown.
	/// </summary>
	private int instructionIndex = -1;

	/// <summary>
	/// Move indexes into moveNames typed on the show screen, at most 15 entries, counted by
	/// showMoveCount.
	/// </summary>
	private int[] showMoves = null;
	private int showMoveCount = 0;
	/// <summary>
	/// Set when the current show-mode move is a double turn, so Update plays the same code a second
	/// time before clearing currentTurn.
	/// </summary>
	private bool recordTurn = false;
	private bool isAutoPlaying = false;
	private string showInputText;
	private string showPlayText;

	/// <summary>
	/// selectTopTarget raises dialog 107 only while this is 0. A purchase, a restore, or pressing
	/// button 44 in states 7 or 8 sets it to 10.
	/// </summary>
	private int vanishCueState = 0;
	
	/// <summary>
	/// Turns made since the last start or restart; only reported to analytics.
	/// </summary>
	private int turnCount = 0;
	/// <summary>
	/// showNotNet raises the no-network overlay when button 46 is pressed offline.
	/// payNotShowNetCue, set after a purchase or restore, skips that check.
	/// </summary>
	private bool showNotNet = false;
	private bool payNotShowNetCue = false;

	/// <summary>
	/// Each holds 17 + 19 × count and is only read or written through the set, get and add methods
	/// of its family. isHasNetTime says whether GetNetTime got a date from a server, which decides
	/// whether showAds and clickAD use the net or the local counters.
	/// </summary>
	private int netYearNum;
	private int netMonthNum;
	private int netDayNum;
	private int localYearNum;
	private int localMonthNum;
	private int localDayNum;
	private bool isHasNetTime;

	/// <summary>
	/// Each row holds a step count followed by that many turn codes, padded with 0;
	/// loadCornerFormula copies one row into steps. Row 2, {4, 14, 6, 6, 10}, queues the codes 14,
	/// 6, 6 and 10.
	/// </summary>
	private int[,] cornerFormulas = new int[,]{{3, 14, 2, 10, 0}, {3, 14, 6, 10, 0}, {4, 14, 6, 6, 10}, {3, 18, 2, 22, 0}, {4, 18, 2, 2, 22}, {3, 13, 6, 9, 0}, {3, 13, 2, 9, 0}, 
	                                        {4, 13, 6, 6, 9}, {4, 13, 2, 2, 9}, {3, 18, 1, 22, 0}, {3, 22, 5, 18, 0}, {4, 18, 1, 1, 22}, {4, 22, 1, 1, 18}};
	/// <summary>
	/// Same layout with up to ten codes per row; loadLayerFormula copies one row. Row 0 queues 8
	/// codes: 0, 10, 4, 14, 4, 22, 0, 18.
	/// </summary>
	private int[,] layerFormulas = new int[,]{{8, 0, 10, 4, 14, 4, 22, 0, 18, 0, 0}, {8, 4, 22, 0, 18, 0, 10, 4, 14, 0, 0}, {6, 10, 20, 0, 16, 4, 14, 0, 0, 0, 0}, {10, 8, 10, 0, 14, 4, 12, 0, 10, 4, 14}, {10, 14, 4, 10, 4, 14, 4, 4, 10, 4, 4}, {10, 18, 0, 22, 0, 18, 0, 0, 22, 0, 0}};

	/// <summary>
	/// Indexed by use: 0 menu background, 4 instruction text, 5 to 8 cue colors, 9 loading
	/// background, 10 the translucent overlay behind dialogs (alpha 180/255), 11 the show input
	/// background.
	/// </summary>
	private Color[] colors = {new Color(70f / 255f, 204f / 255f, 244f / 255f), new Color(100f / 255f, 1f, 100f / 255f), new Color(0f, 0f, 1f), new Color(200f / 255f, 70f / 255f, 70f / 255f), new Color(1f, 0f, 0f), new Color(0f, 200f / 255f, 0f), new Color(0f, 0f, 1f), new Color(1f, 0f, 1f), new Color(1f, 20f / 255f, 140f / 255f), new Color(3f / 255f, 170f / 255f, 3f / 255f), new Color(0f, 0f, 0f, 180f / 255f), new Color(100f / 255f, 170f / 255f, 100f / 255f)};
	private Color markBlinkColor = new Color(230f / 255f, 230f / 255f, 0f);
	private int pressX = -1;
	private int pressY = -1;
	private bool blinkButtons = true;
	private bool markBlinking = true;
	/// <summary>
	/// Indexed by move index, which is a show button ID minus 60. toTurnCode and toMoveIndex
	/// translate between these indexes and turn codes, and each name ends in a space so the names
	/// can be joined into text.
	/// </summary>
	private string[] moveNames = { 	"F ",	"F' ",	"F2 ",
"B ",	"B' ",	"B2 ",
"L ",	"L' ",	"L2 ",
"R ",	"R' ",	"R2 ",
"U ",	"U' ",	"U2 ",
"D ",	"D' ",	"D2 ",
"x ",	"x' ",
 		"y ",	"y' ",
 		"z ",	"z' "};

	private bool isSoundOn = true;

	private bool isFirstTouch = true;

	/// <summary>
	/// Default caps for the year, month and day click counters; GetNetMaxNum may replace them with
	/// values from the server.
	/// </summary>
	private int yearMaxNum = 150;
	private int monthMaxNum = 40;
	private int dayMaxNum = 12;
	/// <summary>
	/// Last seen period keys: the year, (year%100)*100+month, and month*100+day. They stay -1 until
	/// Start or a date check sets them, and a counter is reset whenever its key changes.
	/// </summary>
	private int netYear = -1;
	private int netMonth = -1;
	private int netDay = -1;
	private int localYear = -1;
	private int localMonth = -1;
	private int localDay = -1;
	/// <summary>
	/// isFirtEnter lets GetNetMaxNum run only once per instance; isFirtEnter2 lets Start load the
	/// stored counters only once.
	/// </summary>
	private bool isFirtEnter = true;
	private bool isFirtEnter2 = true;

	/// <summary>
	/// Reports the purchase and sets vanishCueState to 10 so dialog 107 is not raised again. It
	/// then closes any dialog, puts button 88 in state 3, lets button 46 skip its network check,
	/// and closes the banner. onRestoreSuccess does the same after its own events.
	/// </summary>
	private void onPurchaseSuccess(string message) {
		Umeng.GA.Pay(6.0, Umeng.GA.PaySource.AppStore, 1.0);
		Umeng.Analytics.Event("purchaseSuccess");
		Umeng.Analytics.Event("purchaseSuccess_user", Umeng.Analytics.GetDeviceInfo());
		vanishCueState = 10;
		setDialog(0);
		menuButtons.setButtonState(88, 3);
		payNotShowNetCue = true;
		showAds(1);
	}
	private void onPurchaseFailed(string message){
		Umeng.Analytics.Event("purchaseFaile");
	}
	private void onRestoreSuccess(string message){
		Umeng.Analytics.Event("restoreSuccess");
		Umeng.Analytics.Event("restoreSuccess_user", Umeng.Analytics.GetDeviceInfo());
		vanishCueState = 10;
		setDialog(0);
		menuButtons.setButtonState(88, 3);
		payNotShowNetCue = true;
		showAds(1);
	}
	private void onRestoreFailed(string message){
		Umeng.Analytics.Event("restoreFaile");
	}
	/// <summary>
	/// Counts one ad click into all six counters. It then reports year, month and day each once the
	/// count reaches its cap (AD_E_*) or otherwise half the cap (AD_H_*), using the net counters
	/// when a server date was obtained. With dayMaxNum 12, a day count of 6 to 11 reports AD_H_D
	/// and 12 or more reports AD_E_D. The message argument is not read.
	/// </summary>
	private void clickAD(string message){
		addNetNum(0);
		addNetNum(1);
		addNetNum(2);
		addLocalNum(0);
		addLocalNum(1);
		addLocalNum(2);
		if(isHasNetTime){
			if(getNetNum(0)>=yearMaxNum){
				Umeng.Analytics.Event("AD_E_Y", getNetNum(0)+string.Empty);
			}
			else if(getNetNum(0)>=yearMaxNum/2){
				Umeng.Analytics.Event("AD_H_Y", getNetNum(0)+string.Empty);
			}
			if(getNetNum(1)>=monthMaxNum){
				Umeng.Analytics.Event("AD_E_M", getNetNum(1)+string.Empty);
			}
			else if(getNetNum(1)>=monthMaxNum/2){
				Umeng.Analytics.Event("AD_H_M", getNetNum(1)+string.Empty);
			}
			if(getNetNum(2)>=dayMaxNum){
				Umeng.Analytics.Event("AD_E_D", getNetNum(2)+string.Empty);
			}
			else if(getNetNum(2)>=dayMaxNum/2){
				Umeng.Analytics.Event("AD_H_D", getNetNum(2)+string.Empty);
			}
		}
		else{
			if(getLocalNum(0)>=yearMaxNum){
				Umeng.Analytics.Event("AD_E_Y", getLocalNum(0)+string.Empty);
			}
			else if(getLocalNum(0)>=yearMaxNum/2){
				Umeng.Analytics.Event("AD_H_Y", getLocalNum(0)+string.Empty);
			}
			if(getLocalNum(1)>=monthMaxNum){
				Umeng.Analytics.Event("AD_E_M", getLocalNum(1)+string.Empty);
			}
			else if(getLocalNum(1)>=monthMaxNum/2){
				Umeng.Analytics.Event("AD_H_M", getLocalNum(1)+string.Empty);
			}
			if(getLocalNum(2)>=dayMaxNum){
				Umeng.Analytics.Event("AD_E_D", getLocalNum(2)+string.Empty);
			}
			else if(getLocalNum(2)>=dayMaxNum/2){
				Umeng.Analytics.Event("AD_H_D", getLocalNum(2)+string.Empty);
			}
		}
	}

	/* init param: */
	void Awake() 
	{
		// Publishes this instance through GameCube.instance and clears any dialog before building
		// the scene.
		Application.targetFrameRate = 60;
		GameCube.instance = this;
		setDialog(0);
		nfvFYw = this.GetComponent<GameData>();
		wdO7Rac = this.GetComponent<AudioSource>();

		niCf_Vb = Screen.width / 640f;
		IoDDOf = Screen.height / 1136f;
		// kkU34wb takes the width factor when GameCamera.h_h_ratio exceeds 1 and the height factor
		// otherwise. On a 1080×1920 screen these are 1.6875 and about 1.690.
		if (GameCamera.h_h_ratio > 1f)
		{
			kkU34wb = niCf_Vb;
		}
		else
		{
			kkU34wb = IoDDOf;
		}

		Sprite.Initialize();
		Button.Initialize();
		isFreeMode = false;
		isVanish = false;
		selectedCube = null;
		targetId = -1;

		dragCube = null;

		Q5T6yg = 0;
		rotateFrame = 0;
		rotateStep = 10;
		currentTurn = -1;
		j06YF_b = false;
		finishedCount = 0;
		VKEWm8 = 0;
		steps = new int[15];
		stepCount = 0;
		stepIndex = 0;

		orientationMatches = new int[4];
		maxMatches = 0;

		matches = new bool[4];
		// The pieces and the sticker table are only built when rubikCube is assigned.
		if (rubikCube != null) 
		{
			// Each face starts filled with its own index, the layout resetCube restores.
			r0hzyT = new int[6][];
			for (int face = 0; face < r0hzyT.Length; face++) 
			{
				r0hzyT[face] = new int[9];
				for (int i = 0; i < r0hzyT[0].Length; i++) 
				{
					r0hzyT[face][i] = face;
				}
			}
			edgeBuffer = new int[3];
			faceBuffer = new int[9];
			cubes = new GameCube[27];
			cubesBuffer = new GameCube[27];
			targetIds = new int[27];
			targetIdsBuffer = new int[27];

			cubePositions = new Vector3[27];
			for (int i = 0; i < cubes.Length; i++) 
            {
                // Slot 0 lands at (-1, 1, -1), slot 4 at (0, 1, 0) and slot 26 at (1, -1, 1). i/9
                // picks the y layer counting from the top, i%9/3 the x column and i%3 the z row.
                cubePositions[i] = new Vector3(-1 + i % 9 / 3, 1 - i / 9, -1 + i % 3);
                cubes[i] = (Instantiate(Resources.Load("cube")) as GameObject).GetComponent<GameCube>();
                cubes[i].transform.parent = rubikCube.transform;
                cubes[i].setID(i);
                cubes[i].resetTransform(cubePositions[i]);
			}
			// Paints only outward faces. Top slots 0-8 get mat_u, bottom slots 18-26 get mat_d,
			// slots with i%3==0 (z=-1) get mat_l and with i%3==2 get mat_r, and slots with x=-1
			// get mat_f while x=+1 gets mat_b.
			for (int i = 0; i < 9; i++) 
			{
				cubes[i].mat_u = mat_white;
				cubes[18 + i].mat_d = mat_yellow;
				cubes[i * 3].mat_l = mat_green;
				cubes[i * 3 + 2].mat_r = mat_blue;
				cubes[i / 3 * 9 + i % 3].mat_f = mat_orange;
				cubes[i / 3 * 9 + i % 3 + 6].mat_b = mat_red;
			}
			for (int i = 0; i < cubes.Length; i++)
			{
				cubes[i].setState(0);
			}
		}

		showMoves = new int[15];
		showMoveCount = 0;

		// Index 0 is for titles, 1 for body and dialog text, 2 for step and timer text, and 3 for
		// the dialogTextRect size; all scale with kkU34wb.
		fontSize = new int[10];
		fontSize[0] = (int)(50 * kkU34wb);
		fontSize[1] = (int)(33.5f * kkU34wb);
		fontSize[2] = (int)(50 * kkU34wb);
		fontSize[3] = (int)(24 * kkU34wb);
		fpsFontSize = (int)(50 * kkU34wb);

		screenRect = new Rect(0, 0, Screen.width, Screen.height);
		// Rect positions come from the screen centre plus layout offsets scaled by kkU34wb, so
		// they fit any resolution measured against the 640×1136 reference.
		updateRect = new Rect(Screen.width / 2 - fontSize[0] * 6 / 2, Screen.height / 2 - fontSize[0], fontSize[0] * 7, 2 * fontSize[0]);
		teachTitleRect = new Rect(Screen.width / 2 - fontSize[0] * 7 / 2, -2 * kkU34wb, fontSize[0] * 8, 2 * fontSize[0]);
		modeTitleRect = new Rect(Screen.width / 2 - fontSize[0] * 4 / 2, -2 * kkU34wb, fontSize[0] * 5, 2 * fontSize[0]);
		introduceRect = new Rect(Screen.width / 2 - (nfvFYw.img_paper.width - 30) * kkU34wb / 2f, 68 * kkU34wb, (nfvFYw.img_paper.width - 30) * kkU34wb, (nfvFYw.img_paper.height - 20) * kkU34wb);
		dialogRect = new Rect(Screen.width / 2 - (nfvFYw.img_dialog.width - 30) * kkU34wb / 2f, Screen.height/2-(nfvFYw.img_dialog.height-25)*kkU34wb/2f, (nfvFYw.img_dialog.width-30)*kkU34wb, (nfvFYw.img_dialog.height-30)*kkU34wb);
		dialogTextRect = new Rect(Screen.width / 2 - (nfvFYw.img_dialog.width - 70) * kkU34wb / 2f, Screen.height / 2 + 0 * kkU34wb, fontSize[3] * 20, fontSize[3] * 2);
		stepRect = new Rect(Screen.width / 2 - 40 * kkU34wb, Screen.height - 230 * kkU34wb, fontSize[2] * 10, fontSize[2] * 2);
		timerRect = new Rect(Screen.width / 2 - fontSize[2] * 3.6f, 100 * kkU34wb, fontSize[2] * 7, fontSize[2] * 2);
		secondRect = new Rect(Screen.width / 2 + fontSize[2] * 2.4f, 100 * kkU34wb, fontSize[2] * 2, fontSize[2] * 2);
		nameSprite = new Sprite(Screen.width / 2, nfvFYw.img_name.height / 2 * niCf_Vb, nfvFYw.img_name, niCf_Vb / kkU34wb);
		nameDownSprite = new Sprite(Screen.width / 2, Screen.height - nfvFYw.img_nameDown.height / 2 * niCf_Vb, nfvFYw.img_nameDown, niCf_Vb / kkU34wb);
		paperSprite = new Sprite(Screen.width/2, (60 + nfvFYw.img_paper.height/2) * kkU34wb, nfvFYw.img_paper, 1f);
		dialogSprite = new Sprite(Screen.width/2, Screen.height/2-0*kkU34wb/2f, nfvFYw.img_dialog, 1f);
		float offset = 60;
		float scale = 0.7f;

		// Menu button spacing is based on the free-mode image height at the menu scale of 0.7.
		int buttonHeight = (int) (nfvFYw.img_free.height * scale);

		menuButtons = new ButtonManager(this);
		// Menu buttons: 30 enters free mode, 31 teach mode and 32 show mode, as handled in
		// call_TchBUTTON.
		menuButtons.addButton(30, Screen.width / 2, Screen.height * 0.57f - (buttonHeight * 0f + 35)*kkU34wb, nfvFYw.img_free	 , 0, scale);
		menuButtons.addButton(31, Screen.width / 2, Screen.height * 0.57f - (buttonHeight * 1.5f + offset + 35)*kkU34wb, nfvFYw.img_teach, 0, scale);
		menuButtons.addButton(32, Screen.width / 2, Screen.height * 0.57f + (buttonHeight * 1.5f + offset - 35)*kkU34wb, nfvFYw.img_show, 0, scale);

		startButtons = new ButtonManager(this);
		startButtons.addButton(34, Screen.width/2, Screen.height-220*kkU34wb, nfvFYw.img_start, 0, 0.8f);

		offset = 61;
		// IDs 0-23 are turn codes, so pressing one starts that turn directly in call_TchBUTTON.
		// offset, stepX and stepY place four groups of four around the cube on top of the eight
		// side buttons.
		turnButtons = new ButtonManager(this);
		turnButtons.addButton(0, Screen.width / 2 - 215 * kkU34wb, Screen.height / 2 - (10 + offset) * kkU34wb, nfvFYw.img_change5, 0, 0.11f);
		turnButtons.addButton(1, Screen.width/2-215*kkU34wb, Screen.height/2-(10)*kkU34wb, nfvFYw.img_change5, 0, 0.11f);
		turnButtons.addButton(2, Screen.width/2-215*kkU34wb, Screen.height/2-(10-offset)*kkU34wb, nfvFYw.img_change5, 0, 0.11f);
		turnButtons.addButton(3, Screen.width/2-(215+offset)*kkU34wb, Screen.height/2-(10)*kkU34wb, nfvFYw.img_change5, 0, 0.11f);
		turnButtons.addButton(4, Screen.width/2+220*kkU34wb, Screen.height/2-(10+offset)*kkU34wb, nfvFYw.img_change2, 0, 0.11f);
		turnButtons.addButton(5, Screen.width/2+220*kkU34wb, Screen.height/2-(10)*kkU34wb, nfvFYw.img_change2, 0, 0.11f);
		turnButtons.addButton(6, Screen.width/2+220*kkU34wb, Screen.height/2-(10-offset)*kkU34wb, nfvFYw.img_change2, 0, 0.11f);
		turnButtons.addButton(7, Screen.width/2+(220+offset)*kkU34wb, Screen.height/2-(10)*kkU34wb, nfvFYw.img_change2, 0, 0.11f);
		int stepY = 40;
		int stepX = 58;
		turnButtons.addButton(10, Screen.width/2+(229-stepX)*kkU34wb, Screen.height/2-(12+offset+44+stepY)*kkU34wb, nfvFYw.img_change, 0, 0.11f);
		turnButtons.addButton(9, Screen.width/2+(229-stepX*2)*kkU34wb, Screen.height/2-(12+offset+44+stepY*2)*kkU34wb, nfvFYw.img_change, 0, 0.11f);
		turnButtons.addButton(8, Screen.width/2+(229-stepX*3)*kkU34wb, Screen.height/2-(12+offset+44+stepY*3)*kkU34wb, nfvFYw.img_change, 0, 0.11f);
		turnButtons.addButton(11, Screen.width/2+(229-stepX*1.1f)*kkU34wb, Screen.height/2-(12+offset+44+stepY*3.2f)*kkU34wb, nfvFYw.img_change, 0, 0.11f);
		turnButtons.addButton(22, Screen.width/2-(229-stepX)*kkU34wb, Screen.height/2-(10+offset+44+stepY)*kkU34wb, nfvFYw.img_change4, 0, 0.11f);
		turnButtons.addButton(21, Screen.width/2-(229-stepX*2)*kkU34wb, Screen.height/2-(10+offset+44+stepY*2)*kkU34wb, nfvFYw.img_change4, 0, 0.11f);
		turnButtons.addButton(20, Screen.width/2-(229-stepX*3)*kkU34wb, Screen.height/2-(10+offset+44+stepY*3)*kkU34wb, nfvFYw.img_change4, 0, 0.11f);
		turnButtons.addButton(23, Screen.width/2-(229-stepX*1.1f)*kkU34wb, Screen.height/2-(10+offset+44+stepY*3.2f)*kkU34wb, nfvFYw.img_change4, 0, 0.11f);
		turnButtons.addButton(16, Screen.width/2+(229-stepX)*kkU34wb, Screen.height/2+(-10+offset+44+stepY)*kkU34wb, nfvFYw.img_change3, 0, 0.11f);
		turnButtons.addButton(17, Screen.width/2+(227-stepX*2)*kkU34wb, Screen.height/2+(-12+offset+44+stepY*2)*kkU34wb, nfvFYw.img_change3, 0, 0.11f);
		turnButtons.addButton(18, Screen.width/2+(225-stepX*3)*kkU34wb, Screen.height/2+(-14+offset+44+stepY*3)*kkU34wb, nfvFYw.img_change3, 0, 0.11f);
		turnButtons.addButton(19, Screen.width/2+(229-stepX*1.1f)*kkU34wb, Screen.height/2+(-10+offset+44+stepY*3.2f)*kkU34wb, nfvFYw.img_change3, 0, 0.11f);
		turnButtons.addButton(12, Screen.width/2-(229-stepX)*kkU34wb, Screen.height/2+(-12+offset+44+stepY)*kkU34wb, nfvFYw.img_change6, 0, 0.11f);
		turnButtons.addButton(13, Screen.width/2-(227-stepX*2)*kkU34wb, Screen.height/2+(-14+offset+44+stepY*2)*kkU34wb, nfvFYw.img_change6, 0, 0.11f);
		turnButtons.addButton(14, Screen.width/2-(225-stepX*3)*kkU34wb, Screen.height/2+(-16+offset+44+stepY*3)*kkU34wb, nfvFYw.img_change6, 0, 0.11f);
		turnButtons.addButton(15, Screen.width/2-(229-stepX*1.1f)*kkU34wb, Screen.height/2+(-10+offset+44+stepY*3.2f)*kkU34wb, nfvFYw.img_change6, 0, 0.11f);

		freeButtons = new ButtonManager(this);
		// Free-mode buttons: 35 undoes and 36 redoes through the history ring, and 47 restarts
		// with a fresh scramble.
		freeButtons.addButton(35, Screen.width/3, Screen.height-210*kkU34wb, nfvFYw.img_freeBack, 0, 0.7f);
		freeButtons.addButton(36, Screen.width*2/3, Screen.height-210*kkU34wb, nfvFYw.img_freeNext, 0, 0.7f);
		freeButtons.addButton(47, Screen.width/2, Screen.height-450*kkU34wb, nfvFYw.img_freeRestart, 0, 0.8f);

		scale = 0.8f;
		// Puts buttons 37 and 39 a quarter of the leftover width in from each edge, with 38 in the
		// centre.
		offset = (int)(Screen.width-nfvFYw.img_restore.width*kkU34wb*scale) / 4 + 2;
		teachButtons = new ButtonManager(this);
		teachButtons.addButton(37, offset, Screen.height-70*kkU34wb, nfvFYw.img_restore, 0, scale);
		teachButtons.addButton(38, Screen.width/2, Screen.height-70*kkU34wb, nfvFYw.img_continuation, 0, scale);
		teachButtons.addButton(39, Screen.width-offset, Screen.height-70*kkU34wb, nfvFYw.img_next, 0, scale);
		// Buttons 41, 43 and 46 share 39's spot and start in state 3. setOkButtons,
		// setReplayButtons, setFinishButtons and setGameState switch the states of these four.
		teachButtons.addButton(41, Screen.width-offset, Screen.height-70*kkU34wb, nfvFYw.img_pass, 3, scale);
		teachButtons.addButton(43, Screen.width-offset, Screen.height-70*kkU34wb, nfvFYw.img_ok, 3, scale);
		teachButtons.addButton(46, Screen.width-offset, Screen.height-70*kkU34wb, nfvFYw.img_continue, 3, scale);
		teachButtons.setButtonsBlink(blinkButtons);

		commonButtons = new ButtonManager(this);
		commonButtons.addButton(40, (10 + nfvFYw.img_exit.width / 2)*kkU34wb, (7 + nfvFYw.img_exit.height / 2)*kkU34wb, nfvFYw.img_exit, 0, 1f);
		// Button 44 and button 90 each get two images; on press call_TchBUTTON handles IDs 44/45
		// as vanish on/off and 90/91 as sound off/on.
		commonButtons.addButton(44, Screen.width/4, Screen.height-200*kkU34wb, nfvFYw.img_openVanish, nfvFYw.img_closeVanish, 0, 0.8f);
		commonButtons.addButton(90, Screen.width-(5 + nfvFYw.img_soundOff.width / 2)*kkU34wb, (3 + nfvFYw.img_soundOff.height / 2)*kkU34wb, nfvFYw.img_soundOff, nfvFYw.img_soundOn, 0, 0.8f);
		isSoundOn = true;

		restartButtons = new ButtonManager(this);
		restartButtons.addButton(42, Screen.width/2, Screen.height-220*kkU34wb, nfvFYw.img_restart, 0, 0.8f);

		doneButtons = new ButtonManager(this);
		doneButtons.addButton(49, Screen.width/2, Screen.height-450*kkU34wb, nfvFYw.img_done, 0, 0.8f);

		// Uses the same image as the done button but ID 87, which closes the dialog and returns to
		// the menu.
		notOpenButtons = new ButtonManager(this);
		notOpenButtons.addButton(87, Screen.width/2, Screen.height-450*kkU34wb, nfvFYw.img_done, 0, 0.8f);

		offset = 100;
		scale = 0.36f;
		showButtons = new ButtonManager(this);
		// Show-mode move buttons use ID 60 + move index in a six-column, four-row grid that
		// follows the order of moveNames; 84 clears the input and 85 starts playback.
		showButtons.addButton(60, Screen.width/6*0.5f, Screen.height/2-offset*1.5f*kkU34wb, nfvFYw.img_F, 0, scale);
		showButtons.addButton(61, Screen.width/6*1.5f, Screen.height/2-offset*1.5f*kkU34wb, nfvFYw.img_Fi, 0, scale);
		showButtons.addButton(62, Screen.width/6*2.5f, Screen.height/2-offset*1.5f*kkU34wb, nfvFYw.img_F2, 0, scale);
		showButtons.addButton(63, Screen.width/6*3.5f, Screen.height/2-offset*1.5f*kkU34wb, nfvFYw.img_B, 0, scale);
		showButtons.addButton(64, Screen.width/6*4.5f, Screen.height/2-offset*1.5f*kkU34wb, nfvFYw.img_Bi, 0, scale);
		showButtons.addButton(65, Screen.width/6*5.5f, Screen.height/2-offset*1.5f*kkU34wb, nfvFYw.img_B2, 0, scale);
		showButtons.addButton(66, Screen.width/6*0.5f, Screen.height/2-offset*0.5f*kkU34wb, nfvFYw.img_L, 0, scale);
		showButtons.addButton(67, Screen.width/6*1.5f, Screen.height/2-offset*0.5f*kkU34wb, nfvFYw.img_Li, 0, scale);
		showButtons.addButton(68, Screen.width/6*2.5f, Screen.height/2-offset*0.5f*kkU34wb, nfvFYw.img_L2, 0, scale);
		showButtons.addButton(69, Screen.width/6*3.5f, Screen.height/2-offset*0.5f*kkU34wb, nfvFYw.img_R, 0, scale);
		showButtons.addButton(70, Screen.width/6*4.5f, Screen.height/2-offset*0.5f*kkU34wb, nfvFYw.img_Ri, 0, scale);
		showButtons.addButton(71, Screen.width/6*5.5f, Screen.height/2-offset*0.5f*kkU34wb, nfvFYw.img_R2, 0, scale);
		showButtons.addButton(72, Screen.width/6*0.5f, Screen.height/2+offset*0.5f*kkU34wb, nfvFYw.img_U, 0, scale);
		showButtons.addButton(73, Screen.width/6*1.5f, Screen.height/2+offset*0.5f*kkU34wb, nfvFYw.img_Ui, 0, scale);
		showButtons.addButton(74, Screen.width/6*2.5f, Screen.height/2+offset*0.5f*kkU34wb, nfvFYw.img_U2, 0, scale);
		showButtons.addButton(75, Screen.width/6*3.5f, Screen.height/2+offset*0.5f*kkU34wb, nfvFYw.img_D, 0, scale);
		showButtons.addButton(76, Screen.width/6*4.5f, Screen.height/2+offset*0.5f*kkU34wb, nfvFYw.img_Di, 0, scale);
		showButtons.addButton(77, Screen.width/6*5.5f, Screen.height/2+offset*0.5f*kkU34wb, nfvFYw.img_D2, 0, scale);
		showButtons.addButton(78, Screen.width/6*0.5f, Screen.height/2+offset*1.5f*kkU34wb, nfvFYw.img_x, 0, scale);
		showButtons.addButton(79, Screen.width/6*1.5f, Screen.height/2+offset*1.5f*kkU34wb, nfvFYw.img_xi, 0, scale);
		showButtons.addButton(80, Screen.width/6*2.5f, Screen.height/2+offset*1.5f*kkU34wb, nfvFYw.img_y, 0, scale);
		showButtons.addButton(81, Screen.width/6*3.5f, Screen.height/2+offset*1.5f*kkU34wb, nfvFYw.img_yi, 0, scale);
		showButtons.addButton(82, Screen.width/6*4.5f, Screen.height/2+offset*1.5f*kkU34wb, nfvFYw.img_z, 0, scale);
		showButtons.addButton(83, Screen.width/6*5.5f, Screen.height/2+offset*1.5f*kkU34wb, nfvFYw.img_zi, 0, scale);
		showButtons.addButton(84, Screen.width/2*0.5f, Screen.height/2+offset*3.5f*kkU34wb, nfvFYw.img_showClear, 0, 0.6f);
		showButtons.addButton(85, Screen.width/2*1.5f, Screen.height/2+offset*3.5f*kkU34wb, nfvFYw.img_showOk, 0, 0.6f);

		isPressed = false;

		pressX = -1;
		pressY = -1;

		// 1000 entries, matching the modulo used by recordHistory, undo, redo and restoreAll.
		history = new byte[1000];
		clearHistory ();
		dialogShown = new bool[4];
		dialogShown[0] = false;
		dialogShown[1] = false;
		dialogShown[2] = false;
		dialogShown[3] = false;
		dialogIndex = 0;
		instructionIndex = -1;
		gameState = -1;
		// Enters the main menu, which resets the cube; no analytics event is sent because
		// gameState is still -1.
		setGameState(1);
		isFirstTouch = true;
		turnCount = 0;
		showNotNet = false;
		payNotShowNetCue = false;
		netYear = -1;
		netMonth = -1;
		netDay = -1;
		localYear = -1;
		localMonth = -1;
		localDay = -1;
		// All counters start at zero here; Start replaces them with the stored values.
		setNetNum (0, 0);
		setNetNum (1, 0);
		setNetNum (2, 0);
		setLocalNum (0, 0);
		setLocalNum (1, 0);
		setLocalNum (2, 0);
		isFirtEnter = true;
		isFirtEnter2 = true;
		isHasNetTime = false;
	}

	/* init AD_local num and AD_net num, update net time and net max num.
	 */
	void Start()
	{
		// Loads the stored click counters once per instance, then requests a date and the server
		// caps.
		GameCube.instance = this;
		vanishCueState = 0;
		Umeng.Analytics.StartWithAppKeyAndChannelId ("UMENG_APP_KEY", "X_01");
		Umeng.Analytics.SetLogEnabled (false);
		if(isFirtEnter2){
			int adNum = getADNum(0);
			// A stored value v is accepted when v-79 is a multiple of 19 with a quotient above 3.
			// The quotient minus 4 packs count*10000 plus the period key. Example: 577983 gives
			// 30416, then 30412, so the key is 412 and the count 3. Any value that fails the check
			// gives key 0 and count 0.
			if((adNum-79)%19==0 && (adNum-79)/19>3){
				adNum=(adNum-79)/19-4;
			}
			else{
				adNum=0;
			}
			// The same key seeds both the net and the local period, so the first date check only
			// resets counters whose period has changed.
			netYear=localYear=adNum%10000;
			setNetNum(0, adNum / 10000);
			setLocalNum(0, adNum / 10000);
			adNum = getADNum(1);
			if((adNum-79)%19==0 && (adNum-79)/19>3){
				adNum=(adNum-79)/19-4;
			}
			else{
				adNum=0;
			}
			netMonth=localMonth=adNum%10000;
			setNetNum(1, adNum / 10000);
			setLocalNum(1, adNum / 10000);
			adNum = getADNum(2);
			if((adNum-79)%19==0 && (adNum-79)/19>3){
				adNum=(adNum-79)/19-4;
			}
			else{
				adNum=0;
			}
			netDay=localDay=adNum%10000;
			setNetNum(2, adNum / 10000);
			setLocalNum(2, adNum / 10000);
			isFirtEnter2 = false;
		}
		// Date first, then the caps; both go through coroutines when the network is reachable.
		updateNetTime ();
		updateNetNum ();
	}

	void Update()
	{
		if (showFps)
		{
			// Counts frames up to fpsSampleFrames; on the wrapping frame it takes a tick sample.
			if (fpsFrameCount < fpsSampleFrames - 1)
			{
				fpsFrameCount++;
			}
			else
			{
				fpsFrameCount = 0;
				if (fpsStartTicks == 0)
				{
					fpsStartTicks = DateTime.Now.Ticks;
				}
				else
				{
					fpsEndTicks = DateTime.Now.Ticks;
					// Ticks are 100 ns, so dividing by 10000 gives milliseconds. For 30 frames in
					// 500 ms, fps = 30 × 1000 / 500 = 60.
					fps = fpsSampleFrames * 1000 / (int)((fpsEndTicks - fpsStartTicks) / 10000);
					fpsStartTicks = fpsEndTicks;
				}
			}
		}

		// Turn animation, replay and cube picking only run while no dialog and no network notice
		// is open.
		if (dialogState == 0 && !showNotNet)
		{
			if (blinkButtons)
			{
				// Advances the shared blink timer of Button while blinking is on.
				Button.g_iBlinkTime++;
			}
			// States 4 and 5 step the animation every frame; every other state only steps on even
			// Q5T6yg frames.
			if (giZRxx(5) || giZRxx(4) || Q5T6yg % 2 == 0)
			{
				if (currentTurn >= 0)
				{
					// Splits the code into axis (code/4, 0-5) and layer (code%4, where 3 is the
					// whole cube). For example, 19 gives axis 4, layer 3.
					turnAxis = currentTurn / 4;
					turnLayer = currentTurn % 4;
					if (rotateFrame < 9)
					{
						if (rotateFrame == 0)
						{
							if (isSoundOn)
							{
								wdO7Rac.Play();
							}
							// In the teach and show states, the turn button for the running code
							// is put in state 1 while it plays and in state 2 when it ends.
							if (giZRxx(7) || giZRxx(8) || giZRxx(10))
							{
								turnButtons.setButtonState(currentTurn, 1);
							}
						}
						// Layer 3 rotates slabs 0 to 2 together; any other layer rotates only its
						// own slab.
						int firstLayer = turnLayer == 3 ? 0 : turnLayer;
						int lastLayer = turnLayer == 3 ? 2 : turnLayer;
						for (int i = 0; i < 9; i++)
						{
							for (int layer = firstLayer; layer <= lastLayer; layer++)
							{
								// Each frame spins the slab rotateStep degrees around the cube's
								// centre, about the axis direction of turnAxis.
								cubes[getLayerCubeIndex(turnAxis, i, layer)].transform.RotateAround(rubikCube.transform.position, getAxisDirection(turnAxis), rotateStep);
							}
						}
					}
					else
					{
						// By frame 9 the pieces have already turned 90° on screen, so the
						// non-silent applyTurn only reorders cubes, snaps positions and updates
						// the sticker table.
						applyTurn(turnAxis, turnLayer);
						if (giZRxx(7) || giZRxx(8) || giZRxx(10))
						{
							turnButtons.setButtonState(currentTurn, 2);
						}
						if (giZRxx(10) && recordTurn)
						{	// double turn: run the same turn once more.
							recordTurn = false;
							// Keeping currentTurn makes the next frames animate the same code
							// again. The second quarter is also written to history, so restoreAll
							// undoes both quarters.
							recordHistory(currentTurn);
						}
						else
						{
							currentTurn = -1;
						}
						// -1 plus the increment below restarts the next turn at frame 0.
						rotateFrame = -1;
						// After each free-mode turn, a solved cube stops the timer and changes the
						// button set; otherwise the vanish level is rechecked while vanish is on.
						if (giZRxx(5) && !isSolved)
						{
							if (isSolvedCube())
							{
								isSolved = true;
								showExtra(2);
								showAds(0);
								showAds(2);
								setVanishState(false);
								freeButtons.setButtonState(35, 3);
								freeButtons.setButtonState(36, 3);
								freeButtons.setButtonState(47, 0);
								freeButtons.setButtonState(48, 0);
								turnButtons.setButtonsState(3);
								commonButtons.setButtonState(44, 3);
							}
							else if (AfQzvbc())
							{
								updateVanishLevel();
							}
						}
					}
					rotateFrame++;
				}
				else if (giZRxx(8))
				{	// replay steps.
					// Replays the queued steps one after another. When they run out, stepIndex
					// goes back to the last step and gameState is written directly as 7, so
					// setGameState does not reset stepIndex to -1.
					stepIndex++;
					if (stepIndex < stepCount)
					{
						currentTurn = steps[stepIndex];
						recordHistory(currentTurn);
					}
					else
					{
						setFinishButtons(false);
						stepIndex--;
						gameState = 7;
					}
				}
				else if (giZRxx(10) && isAutoPlaying)
				{
					// Show-mode playback: each step adds its move name to showPlayText. A code of
					// 100 or more is a double turn, played as code%100 with recordTurn set.
					stepIndex++;
					if (stepIndex < stepCount)
					{
						currentTurn = steps[stepIndex];
						showPlayText += moveNames[toMoveIndex(currentTurn)];
						if (currentTurn >= 100)
						{
							currentTurn %= 100;
							recordTurn = true;
						}
						else
						{
							recordTurn = false;
						}
						recordHistory(currentTurn);
					}
					else
					{
						isAutoPlaying = false;
						setFinishButtons(false);
						stepIndex--;
					}
				}
			}
			Q5T6yg++;
			// State 6 lets the player tap a marked piece to choose the next piece to work on.
			if (giZRxx(6))
			{
				if (Input.GetMouseButtonDown(0))
				{
					Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, 10f))
					{
						selectedCube = hit.collider.gameObject.GetComponent<GameCube>();
						// Only pieces marked state 1 by markTopCubes or countFinished can be
						// picked.
						if (selectedCube != null && selectedCube.isState(1))
						{
							markBlinking = false;
							mat_mark.color = Color.yellow;
							// Stage 0 picks among the top layer; later stages pick among the
							// middle layer.
							if (VKEWm8 == 0)
							{
								selectTopTarget();
							}
							else
							{
								selectMiddleTarget();
							}
							// If vanish was on, the selection re-applies it and marks button 44 as
							// active; otherwise 44 goes back to state 0.
							if (AfQzvbc())
							{
								setVanishState(true);
								commonButtons.setButtonState(44, 1);
							}
							else
							{
								commonButtons.setButtonState(44, 0);
							}
						}
					}
				}
				if (markBlinking)
				{
					// Each 41-frame cycle shows yellow from frame 0 and the blink color from frame
					// 20.
					if (blinkFrame % 41 == 0)
					{
						mat_mark.color = Color.yellow;
					}
					else if (blinkFrame % 41 == 20)
					{
						mat_mark.color = markBlinkColor;
					}
				}
				blinkFrame++;
			}
			else if (giZRxx(5))
			{
				if (!isSolved)
				{
					// The timer only runs until the cube is solved, and dragging only works before
					// that.
					addTime(Time.deltaTime);
					handleDrag();
					if (dragCube != null)
					{
						// Returning here skips the button input below while a drag is live, so
						// buttons receive no events during a drag.
						return;
					}
				}
			}
			else if (giZRxx(4) && !isFreeMode)
			{
				handleDrag();
				if (dragCube != null)
				{
					return;
				}
			}
		}

		if (dialogState < 200)
		{
			// Input is forwarded while dialogState is below 200, including while a dialog is open.
			if (Input.GetMouseButtonDown(0))
			{
				isPressed = true;
				pressX = (int)Input.mousePosition.x;
				pressY = (int)Input.mousePosition.y;
				// Unity's mouse y counts from the bottom; the buttons use a top-left origin, hence
				// Screen.height - y.
				wzHRKZb(0, Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			}
			if (Input.GetMouseButtonUp(0))
			{
				isPressed = false;
				wzHRKZb(2, Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			}
			if (isPressed)
			{
				// A move event fires every frame the pointer differs from where it was pressed,
				// not from where it was on the previous frame.
				if (pressX != (int)Input.mousePosition.x || pressY != (int)Input.mousePosition.y)
				{
					wzHRKZb(1, Input.mousePosition.x, Screen.height - Input.mousePosition.y);
				}
			}
		}
	}

	// index of the i-th cube of a layer on the given axis.
	private int getLayerCubeIndex(int axis, int i, int layer)
	{
		// Axes 0/1 take the y slab i + layer*9, axes 2/3 the z slab i*3 + layer, and axes 4/5 the
		// x slab. Example: axis 4, i 4, layer 2 gives 1*9 + 1 + 6 = 16, the slot at x=+1, y=0,
		// z=0.
		if (axis <= 1)
		{
			return i + layer * 9;
		}
		if (axis <= 3)
		{
			return i * 3 + layer;
		}
		return i / 3 * 9 + i % 3 + layer * 3;
	}

	private Vector3 getAxisDirection(int axis)
	{
		// Axes pair up as 0/1, 2/3 and 4/5, each pair sharing a line with opposite directions;
		// inverseTurn relies on this pairing.
		switch (axis)
		{
		case 0:
			return Vector3.up;
		case 1:
			return Vector3.down;
		case 2:
			return Vector3.forward;
		case 3:
			return Vector3.back;
		case 4:
			return Vector3.right;
		case 5:
			return Vector3.left;
		default:
			return Vector3.zero;
		}
	}

	/// <summary>
	/// Routes a pointer event (0 press, 1 move, 2 release, in top-left coordinates) to the button
	/// groups of the current screen. The network notice or an open dialog takes all input first.
	/// The first call of a run logs launch events and clears isFirstTouch, which showAds waits for.
	/// </summary>
	public void wzHRKZb(int oqlG2ec, float pointer_x, float pointer_y) {
		if (isFirstTouch) {
			isFirstTouch = false;
			Umeng.Analytics.Event ("launch");
			Umeng.Analytics.Event ("launch_user", Umeng.Analytics.GetDeviceInfo ());
		}

		if (showNotNet) {
			doneButtons.Touch(oqlG2ec, pointer_x, pointer_y);
		} else if (dialogState > 0) {
			if(dialogState < 150){
				doneButtons.Touch(oqlG2ec, pointer_x, pointer_y);
			}
			else{
				notOpenButtons.Touch(oqlG2ec, pointer_x, pointer_y);
			}
		} else {
			switch (gameState) {
			case 0:
				break;
			case 1:
				menuButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				break;
			case 2:	// 2.
				break;
			case 3:	// 3.
				break;
			case 4:	// select free, teach, demonstrate mode.
				commonButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				startButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				if (!isFreeMode) {
					turnButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				}
				break;
			case 5:	// free mode.
				commonButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				turnButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				freeButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				break;
			case 6:	// teach mode begin page.
				commonButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				teachButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				break;
			case 7:	// teach mode.
				commonButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				teachButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				break;
			case 8:	// teach mode over page.
				commonButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				break;
			case 9:	// demonstrate mode.
				commonButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				restartButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				break;
			case 10:	// demonstrate show mode.
				commonButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				// showState 1 is the move-input screen; any other non-zero value is playback,
				// where the teach buttons are used.
				if(showState==1){
					showButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				}
				else if(showState!=0){
					teachButtons.Touch(oqlG2ec, pointer_x, pointer_y);
				}
				break;
			}
		}
	}

	/* ID : button ID.
	 * button_event : 0 press, 1 move, 2 release.
	 */
	public void call_TchBUTTON(int ID, int button_event) {

		// Release events carry most actions; press events start turns and switch vanish and sound.
		if (button_event == 2) 
		{
			switch (ID)
			{
			case 30:
				isFreeMode = true;
				isSolved = false;
				
				// Free mode: turn buttons and free buttons go to state 0, and the scramble happens
				// later when setGameState(5) runs.
				turnButtons.setButtonsState(0);
				freeButtons.setButtonsState(0);
				setGameState(4);
				updateNetTime();
				break;
			case 31:	// 教学模式.
				turnButtons.setButtonsState(0);
				// Teach mode scrambles immediately with 300 silent random turns, before the
				// mode-select screen.
				scramble(300);
				setGameState(4);
				updateNetTime();
				break;
			case 32:
				showAds(0);
				showAds(2);
				showState = 1;
				setGameState(10);
				setDialog(106);
				updateNetTime();
				break;
			case 33:
				showExtra(1);
				updateNetTime();
				break;
			case 34:	// 开始按钮.
				// Start only acts when no turn is running. In teach mode nextTeachStep decides the
				// first hint.
				if(currentTurn < 0) {
					turnCount=0;
					showAds(1);
					if (isFreeMode) {
						setGameState(5);
					} else {
						commonButtons.setButtonState(44, 0);
						nextTeachStep();
						turnButtons.setButtonsState(2);
						commonButtons.setButtonPosition(44, Screen.width / 4, Screen.height - 200 * kkU34wb);
					}
				}
				break;
			case 35:	// up.
				if (currentTurn < 0) {
					// Undo and redo only start a turn when none is running; the turn itself is
					// animated by Update.
					undo();
				}
				break;
			case 36:	// down.
				if (currentTurn < 0) {
					redo();
				}
				break;
			case 37:
				if (currentTurn < 0) {
					if (isSoundOn) {
						wdO7Rac.Play ();
					}
					// Silently unwinds every recorded step back to the position where the current
					// hint started, and resets the step display.
					restoreAll ();
					isAutoPlaying = false;
					showPlayText = "演示：";
					teachButtons.setButtonState (37, 2);
					teachButtons.setButtonState (38, 0);
					teachButtons.setButtonState (39, 0);
					teachButtons.setButtonState (46, 3);
				}
				break;
			case 38:
				if (currentTurn < 0) {
					hasReplayed= true;
					// In show mode this replays the whole sequence automatically from step 0. In
					// teach mode it clears hints and enters state 8, where Update plays the steps.
					if(giZRxx(10)){
						isAutoPlaying = true;
						teachButtons.setButtonsState (2);
						teachButtons.setButtonState (41, 3);
						teachButtons.setButtonState (43, 3);
						teachButtons.setButtonState (46, 3);
						// -1 so that Update's first increment plays step 0.
						stepIndex = -1;
					}
					else{
						clearHints ();
						setGameState (8);
					}
				}
				break;
			case 39:
				if (currentTurn < 0) {
					clearHints ();
					// Plays the next queued step by hand. The step is recorded so that button 37
					// can undo it later.
					stepIndex++;
					if (stepIndex < stepCount) {
						currentTurn = steps [stepIndex];
						if(giZRxx(10)){
							showPlayText += moveNames[toMoveIndex(currentTurn)];
							if (currentTurn >= 100) {
								currentTurn %= 100;
								recordTurn = true;
							} else {
								recordTurn = false;
							}
						}
						recordHistory(currentTurn);
						teachButtons.setButtonState (37, 0);
						teachButtons.setButtonState (38, 2);
						// Once the last step has started, the finish buttons replace the step
						// buttons.
						if (stepIndex >= stepCount - 1) {
							setFinishButtons (false);
						}
					}
				}
				break;
			case 40:
				// From show playback, exit returns to the input screen; from the input screen or
				// any other state it returns to the main menu.
				if(gameState == 10){
					if(showState == 1){
						setGameState(1);
					}
					else{
						showAds(0);
						showAds(2);
						showState = 1;
						setGameState(10);
					}
				}
				else{
					setGameState(1);
				}
				break;
			case 41:
				// Moves to the next angle that reached maxMatches. One always exists, because
				// maxMatches came from orientationMatches, so the loop ends. The top pieces are
				// then re-marked with clear set.
				do{
					orientation++;
					if (orientation > 3)
					{
						orientation = 0;
					}
				}
				while(orientationMatches[orientation]!=maxMatches);
				markTopCubes (true);
				break;
			case 42:
				// Restarts teaching from a new scramble, clearing the one-shot dialogs and
				// instructions. It also reports the turns used.
				if (currentTurn < 0) {
					Umeng.Analytics.Event("onTeachRestartButton");
					Umeng.Analytics.Event("TeachOverReTurnNum", turnCount+string.Empty);
					showAds(0);
					showAds(2);
					turnCount=0;
					resetCube ();
					dialogShown[0] = false;
					dialogShown[1] = false;
					dialogShown[2] = false;
					dialogShown[3] = false;
					dialogIndex = 0;
					instructionIndex = -1;
					scramble (300);
					setGameState (4);
					turnButtons.setButtonsState(0);
				}
				break;
			case 43:
				clearHints ();
				setGameState (8);
				break;
			case 46:
				if (currentTurn < 0) {
					// Without network, and without a purchase or restore, the player gets the
					// network notice instead of the next hint.
					if(!payNotShowNetCue && Application.internetReachability == NetworkReachability.NotReachable) {
						showNotNet = true;
						return;
					}
					// Random.Range(0, 100) gives 0-99, so 25 of the 100 values show an
					// interstitial.
					if (UnityEngine.Random.Range (0, 100) % 4 == 0) {
						showAds (2);
					}
					keepTarget = false;
					clearHints ();
					nextTeachStep ();
				}
				break;
			case 47:
				// Reports the turns and seconds of the abandoned game, then setGameState(5)
				// scrambles anew and resets timer and history.
				Umeng.Analytics.Event ("FreeOverReTurnNum", turnCount + "_" + getSeconds ());
				Umeng.Analytics.Event ("onFreeRestartButton");
				showAds (1);
				turnCount = 0;
				setGameState (5);
				break;
			case 48:
				showExtra (1);
				break;
			case 49:
				// When the network notice is showing, done only closes the notice. Closing dialog
				// 107 also switches vanish on.
				if(showNotNet) {
					showNotNet=false;
					break;
				}
				if(dialogState == 107){
					setVanishState(true);
					commonButtons.setButtonState(44, 1);
				}
				setDialog (0);
				break;
			case 50:
				showExtra (0);
				break;
			case 51:
				Umeng.Analytics.Event("onPayBackButton");
				setDialog (0);
				if(!giZRxx(10)){
					setGameState(1);
				}
				break;
			case 52:
				showExtra (3);
				break;
			case 84:	// clear.
				// Empties the typed move list and puts button 85 in state 2 until a move is
				// entered again.
				showMoveCount = 0;
				showButtons.setButtonState(85, 2);
				showInputText="演示：";
				break;
			case 85:	// ok.
				Umeng.Analytics.Event("onShowOkButton_n", string.Empty+showMoveCount);
				showAds(1);
				// Resets the cube and turns it to the show view silently. Each typed move then
				// becomes a step through toTurnCode, and a double move keeps its +100 marker until
				// it is played.
				showState=2;
				isAutoPlaying = false;
				resetCube();
				turnToShowView();
				stepIndex = -1;
				
				commonButtons.setButtonState(44, 1);
				commonButtons.setButtonPosition(44, Screen.width/4, Screen.height-200*kkU34wb);
				turnButtons.setButtonsState(2);
				setReplayButtons();
				setVanishState(true);
				stepCount = 0;
				for(int i=0; i<showMoveCount; i++){
					addStep(toTurnCode(showMoves[i]));
				}
				showPlayText="演示：";
				break;
			case 86:	// done.
				break;
			case 87:
				Umeng.Analytics.Event("onNotOpenButton");
				setDialog(0);
				setGameState(1);
				break;
			case 88:
				setDialog(159);
				break;
			}

			// IDs 60-83 map to move index ID-60. Input stops at 15 moves, the size of showMoves
			// and steps; the first move puts button 85 in state 0.
			if (ID >= 60 && ID < 84) {
				if (showMoveCount < 15){
					if(showMoveCount == 0){
						showButtons.setButtonState(85, 0);
					}
					showMoves [showMoveCount] = ID - 60;
					showMoveCount++;
					showInputText+=moveNames[ID - 60];
				}
			}
		} else if (button_event == 0) 
		{
			if (ID >= 0 && ID < 24) 
			{
				// A turn button starts its turn only when none is running. Only free mode records
				// it in history, so undo and redo cover free play.
				if (currentTurn < 0) {
					turnCount++;
					currentTurn = ID;
					if (giZRxx (5))
					{
						recordHistory (ID);
					}
				}
			} else if (ID == 44) {
				// In teach steps and replay, switching vanish on also sets vanishCueState to 10,
				// so dialog 107 is no longer raised.
				setVanishState(true);
				if(giZRxx(7) || giZRxx(8)){
					vanishCueState=10;
				}
			} else if (ID == 45) {
				setVanishState(false);
			}else if(ID == 90){
				isSoundOn=false;
			}
			else if(ID == 91){
				isSoundOn=true;
			}
		}
	}

	void setGameState(int state) {
		// Returning to the menu first reports turn counts for the state being left; free mode also
		// sends the seconds when the cube was solved.
		if(state == 1){
			switch (this.gameState) {
			case 5:
				if(isSolved){
					Umeng.Analytics.Event("FreeOverTurnNum", turnCount+"_" + getSeconds());
				}
				else{
					Umeng.Analytics.Event("FreeTurnNum", turnCount+string.Empty);
				}
				break;
			case 6:
			case 7:
			case 8:
				Umeng.Analytics.Event("TeachTurnNum", turnCount+string.Empty);
				break;
			case 9:
				Umeng.Analytics.Event("TeachOverTurnNum", turnCount+string.Empty);
				break;
			}
		}
		this.gameState = state;
		// The menu resets the cube and the teaching one-shot flags, so each new mode starts from a
		// fresh cube.
		if (state == 1) {
			showAds(0);
			showAds(2);
			isFreeMode = false;

			resetCube ();
			dialogShown[0] = false;
			dialogShown[1] = false;
			dialogShown[2] = false;
			dialogShown[3] = false;
			dialogIndex = 0;
			instructionIndex = -1;

			isVanish = false;

			dragCube = null;
		} else if (state == 4) {
			j06YF_b = false;
			VKEWm8 = 0;
			targetId = -1;
			currentTurn = -1;
			finishedCount = 0;
			commonButtons.setButtonState(44, 3);

			dragCube = null;
		} else if (state == 5) {
			isSolved=false;
			resetTimer ();
			clearHistory ();
			scramble (300);
			commonButtons.setButtonState (44, 0);
			commonButtons.setButtonPosition (44, Screen.width / 2, Screen.height - 70 * kkU34wb);
			freeButtons.setButtonState (47, 3);
			freeButtons.setButtonState (48, 3);
			turnButtons.setButtonsState(0);

			dragCube = null;
		} else if (state == 7) {
			stepIndex = -1;
		} else if (state == 8) {
			teachButtons.setButtonsState (2);
			teachButtons.setButtonState (41, 3);
			teachButtons.setButtonState (46, 3);
			if (hasReplayed){
				teachButtons.setButtonState (43, 3);
			}
			else{
				teachButtons.setButtonState (39, 3);
			}
			stepIndex = -1;
		} else if (state == 6) {
			mat_mark.color = Color.yellow;
			blinkFrame = 0;
			markBlinking = true;
			commonButtons.setButtonState (44, 2);
			teachButtons.setButtonsState (2);
			if (!j06YF_b) {
				teachButtons.setButtonState (39, 3);
				teachButtons.setButtonState (43, 3);
				teachButtons.setButtonState (46, 3);
				if (maxMatchCount > 1) {
					teachButtons.setButtonState (41, 0);
				} else {
					teachButtons.setButtonState (41, 2);
				}
			}
			// While choosing, every piece is shown fully without changing isVanish.
			if (AfQzvbc ()) {
				for (int i = 0; i < 27; i++) {
					cubes [i].setVanish (false);
				}
			}
		} else if(state == 9){
			commonButtons.setButtonState(44, 3);
		}
		else if (state == 10) {
			commonButtons.setButtonState(44, 3);
			showButtons.setButtonState(85, 2);
			showMoveCount=0;
			showInputText="演示：";
			showPlayText="演示：";
			
			recordTurn = false;
			isAutoPlaying = false;
		}
	}

	/* EbA1ld : target state.
	 * return : whether the current state is EbA1ld.
	 */
	public bool giZRxx(int EbA1ld) {
		return this.gameState == EbA1ld;
	}

	private void setDialog(int state)
	{
		dialogState = state;
	}

	private void setVanishState(bool vanishState)
	{
		// In free mode, switching vanish on restarts vanishLevel at 0 and recomputes it from the
		// current stickers. Every piece is then told the new vanish setting.
		isVanish = vanishState;
		if (giZRxx(5) && vanishState)
		{
			vanishLevel = 0;
			updateVanishLevel ();
		}
		for (int i = 0; i < 27; i++)
		{
			cubes[i].setVanish (vanishState);
		}
	}

	/// <summary>
	/// Reports whether vanish is on.
	/// </summary>
	public bool AfQzvbc()
	{
		return isVanish;
	}

	private int getLineColor(int face, int line, bool isHorizontal) 
	{
		// Returns the common color of one row (isHorizontal) or column of a face, or -1 if its
		// three stickers differ. Row 0 of [3,3,3, 3,0,3, ...] gives 3; row 1 gives -1.
		int color = -1;
		if (isHorizontal) {
			color = r0hzyT [face] [line * 3];
			if (color == r0hzyT [face] [line * 3 + 1] && color == r0hzyT [face] [line * 3 + 2]) {
				return color;
			}
			return -1;
		}
		color = r0hzyT [face] [line];
		if (color == r0hzyT [face] [line + 3] && color == r0hzyT [face] [line + 6]) {
			return color;
		}
		return -1;
	}

	/// <summary>
	/// Scores free-mode progress for vanish. It finds the face whose centre is color 0 and returns
	/// 0 unless that whole face is color 0. It returns 1 when the adjacent row or column of each of
	/// the four side faces is uniform, and 2 when the next ring matches those colors too.
	/// </summary>
	private int getVanishLevel() 
	{
		int color0 = -1;
		int color1 = -1;
		int color2 = -1;
		int color3 = -1;
		for (int face = 0; face < 6; face++) 
		{
			if (r0hzyT [face] [4] == 0) 
			{
				for (int i = 0; i < 9; i++) 
				{
					if(r0hzyT [face] [i] != 0)
					{
						return 0;
					}
				}
				switch (face)
				{
				case 0:
					// For face 0 the first ring is row 0 of faces 2-5 and the second ring is row
					// 1; the other cases pick the rows or columns that border their face.
					if ((color0 = getLineColor (2, 0, true)) < 0 || (color1 = getLineColor (3, 0, true)) < 0 || (color2 = getLineColor (4, 0, true)) < 0 || (color3 = getLineColor (5, 0, true)) < 0) 
					{
						return 0;
					}
					if (color0 != getLineColor (2, 1, true) || color1 != getLineColor (3, 1, true) || color2 != getLineColor (4, 1, true) || color3 != getLineColor (5, 1, true)) 
					{
						return 1;
					}
					return 2;
				case 1:
					if ((color0 = getLineColor (2, 2, true)) < 0 || (color1 = getLineColor (3, 2, true)) < 0 || (color2 = getLineColor (4, 2, true)) < 0 || (color3 = getLineColor (5, 2, true)) < 0) 
					{
						return 0;
					}
					if (color0 != getLineColor (2, 1, true) || color1 != getLineColor (3, 1, true) || color2 != getLineColor (4, 1, true) || color3 != getLineColor (5, 1, true)) 
					{
						return 1;
					}
					return 2;
				case 2:
					if ((color0 = getLineColor (0, 0, false)) < 0 || (color1 = getLineColor (1, 0, false)) < 0 || (color2 = getLineColor (4, 2, false)) < 0 || (color3 = getLineColor (5, 0, false)) < 0) 
					{
						return 0;
					}
					if (color0 != getLineColor (0, 1, false) || color1 != getLineColor (1, 1, false) || color2 != getLineColor (4, 1, false) || color3 != getLineColor (5, 1, false)) 
					{
						return 1;
					}
					return 2;
				case 3:
					if ((color0 = getLineColor (0, 2, false)) < 0 || (color1 = getLineColor (1, 2, false)) < 0 || (color2 = getLineColor (4, 0, false)) < 0 || (color3 = getLineColor (5, 2, false)) < 0) 
					{
						return 0;
					}
					if (color0 != getLineColor (0, 1, false) || color1 != getLineColor (1, 1, false) || color2 != getLineColor (4, 1, false) || color3 != getLineColor (5, 1, false)) 
					{
						return 1;
					}
					return 2;
				case 4:
					if ((color0 = getLineColor (0, 0, true)) < 0 || (color1 = getLineColor (1, 0, true)) < 0 || (color2 = getLineColor (2, 0, false)) < 0 || (color3 = getLineColor (3, 2, false)) < 0)	{
						return 0;
					}
					if (color0 != getLineColor (0, 1, true) || color1 != getLineColor (1, 1, true) || color2 != getLineColor (2, 1, false) || color3 != getLineColor (3, 1, false)) 
					{
						return 1;
					}
					return 2;
				case 5:
					if ((color0 = getLineColor (0, 2, true)) < 0 || (color1 = getLineColor (1, 2, true)) < 0 || (color2 = getLineColor (2, 2, false)) < 0 || (color3 = getLineColor (3, 0, false)) < 0)	{
						return 0;
					}
					if (color0 != getLineColor (0, 1, true) || color1 != getLineColor (1, 1, true) || color2 != getLineColor (2, 1, false) || color3 != getLineColor (3, 1, false)) 
					{
						return 1;
					}
					return 2;
				}
			}
		}
		// Reached only if no face centre holds color 0.
		return 0;
	}

	// update vanish level after turn.
	private void updateVanishLevel() {
		// The level only ever rises during a game; each rise re-applies vanish to every piece.
		int level = getVanishLevel ();
		if (level > vanishLevel) {
			vanishLevel = level;
			for (int i = 0; i < 27; i++) {
				cubes [i].setVanish (true);
			}
		}
	}

	/// <summary>
	/// Exposes vanishLevel to callers outside this class.
	/// </summary>
	public int Or51Fib() {
		return vanishLevel;
	}

	// init targetIds to Redundance ID.
	private void resetTargetIds() 
	{
		// Clears every target and the j06YF_b flag.
		for(int i = 0; i < cubes.Length; i++)
		{
			targetIds[i] = -1;
		} 
		j06YF_b = false;
	}

	private int randomTurn(int pre) 
	{
		// Random.Range with ints excludes the maximum, so turn is one of 0, 1, 4, 5, 8, 9, 12, 13,
		// 16 or 17. If turn is the other direction of pre's axis pair on the same layer, it moves
		// 4 codes along, so a scramble never undoes its previous turn. With pre 0 and turn 4, the
		// result is 8.
		int turn = UnityEngine.Random.Range (0, 2) + UnityEngine.Random.Range (0, 5) * 4;
		if (pre < 0 || pre == turn || turn % 4 != pre % 4 || turn / 8 != pre / 8) {
			return turn;
		}
		if (turn < 12) {
			return turn + 4;
		} else {
			return turn - 4;
		}
	}

	private int rotateIndex(int index, bool isPositive)
	{
		// A quarter rotation of a 3×3 grid index. Positive maps corners 0→6, 6→8, 8→2, 2→0 and
		// edges 1→3, 3→7, 7→5, 5→1; negative is its inverse, and centre 4 stays. Any value outside
		// 0-8 gives 0.
		if (isPositive) 
		{
			switch (index) 
			{
			case 0:
				return 6;
			case 1:
				return 3;
			case 2:
				return 0;
			case 3:
				return 7;
			case 4:
				return 4;
			case 5:
				return 1;
			case 6:
				return 8;
			case 7:
				return 5;
			case 8:
				return 2;
			default:
				return 0;
			}
		}
		switch (index) 
		{
		case 0:
			return 2;
		case 1:
			return 5;
		case 2:
			return 8;
		case 3:
			return 1;
		case 4:
			return 4;
		case 5:
			return 7;
		case 6:
			return 0;
		case 7:
			return 3;
		case 8:
			return 6;
		default:
			return 0;
		}
	}

	private int rotateIndexTimes(int index, int angle)
	{
		// Applies the positive rotation angle times, so 0 or 4 return the index unchanged; index 0
		// with angle 2 goes 0 → 6 → 8.
		while (angle > 0) 
		{
			index = rotateIndex (index, true);
			angle--;
		}
		return index;
	}

	/* axis : 0.u, 1.d, 2.l, 3.r, 4.f, 5.b.
	 * layer : 0, 1, 2, 3.whole cube.
	 */
	private void applyTurn(int axis, int layer, bool isSilent) 
	{
		// Two passes. The first copies the turning pieces into cubesBuffer. The second writes them
		// back so slot i of the slab receives the piece from slot rotateIndex(i) and snaps it to
		// its new position. Silent calls also spin each piece 90° at once, as scramble, restoreAll
		// and turnToShowView need; animated calls rely on Update having rotated them already.
		for(int i = 0; i < 9; i++) 
		{
			if(axis == 0) 
			{	// u.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						// Axes 0/1 already number a slab as i + j*9, so the whole cube is copied
						// in place.
						indexA = i+j*9;
						cubesBuffer[indexA] = cubes[indexA];
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIdsBuffer[indexA] = targetIds[indexA];
						}
					}
				}
				else
				{
					indexA = i+layer*9;
					// A single slab is packed into buffer entries 0-8 in slab order.
					cubesBuffer[i] = cubes[indexA];
				}
			}
			else if(axis == 1) 
			{	// d.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i+j*9;
						cubesBuffer[indexA] = cubes[indexA];
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIdsBuffer[indexA] = targetIds[indexA];
						}
					}
				}
				else
				{
					indexA = i+layer*9;
					cubesBuffer[i] = cubes[indexA];
				}
			}
			else if(axis == 2) 
			{	// l.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						// For axes 2-5, the whole-cube copy regroups the pieces so buffer entry i
						// + j*9 holds the i-th piece of slab j. The second pass can then read
						// rotateIndex(i) + j*9 the same way for every axis.
						indexA = i*3+j;
						indexB = i+j*9;
						cubesBuffer[indexB] = cubes[indexA];
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIdsBuffer[indexB] = targetIds[indexA];
						}
					}
				}
				else
				{
					indexA = i*3+layer;
					cubesBuffer[i] = cubes[indexA];
				}
			}
			else if(axis == 3) 
			{	// r.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i*3+j;
						indexB = i+j*9;
						cubesBuffer[indexB] = cubes[indexA];
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIdsBuffer[indexB] = targetIds[indexA];
						}
					}
				}
				else
				{
					indexA = i*3+layer;
					cubesBuffer[i] = cubes[indexA];
				}
			}
			else if(axis == 4) 
			{	// f.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i/3*9+i%3+j*3;
						indexB = i+j*9;
						cubesBuffer[indexB] = cubes[indexA];
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIdsBuffer[indexB] = targetIds[indexA];
						}
					}
				}
				else
				{
					indexA = i/3*9+i%3+layer*3;
					cubesBuffer[i] = cubes[indexA];
				}
			}
			else if(axis == 5) 
			{	// b.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i/3*9+i%3+j*3;
						indexB = i+j*9;
						cubesBuffer[indexB] = cubes[indexA];
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIdsBuffer[indexB] = targetIds[indexA];
						}
					}
				}
				else
				{
					indexA = i/3*9+i%3+layer*3;
					cubesBuffer[i] = cubes[indexA];
				}
			}
		}

		for(int i = 0; i < 9; i++)
		{
			if(axis == 0) 
			{	// u.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i+j*9;
						// With axis 0, slot 2 receives the piece from slot 0 and slot 8 the piece
						// from slot 2, so a piece at 2 reaches 8 in one code-3 turn.
						indexB = rotateIndex(i,true)+j*9;
						cubes[indexA] = cubesBuffer[indexB];
						if(isSilent) 
						{
							cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.up, 90f);
						}
						cubes[indexA].resetTransform(cubePositions[indexA]);
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							// targetIds only follows whole-cube turns, and only while j06YF_b is
							// set; slab turns leave the target slots where they are.
							targetIds[indexA] = targetIdsBuffer[indexB];
						}
					}
				}
				else
				{
					indexA = i+layer*9;
					indexB = rotateIndex(i,true);
					cubes[indexA] = cubesBuffer[indexB];
					if(isSilent) 
					{
						cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.up, 90f);
					}
					cubes[indexA].resetTransform(cubePositions[indexA]);
				}
			}
			else if(axis == 1) 
			{	// d.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i+j*9;
						indexB = rotateIndex(i,false)+j*9;
						cubes[indexA] = cubesBuffer[indexB];
						if(isSilent) 
						{
							cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.down, 90f);
						}
						cubes[indexA].resetTransform(cubePositions[indexA]);
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIds[indexA] = targetIdsBuffer[indexB];
						}
					}
				}
				else
				{
					indexA = i+layer*9;
					indexB = rotateIndex(i,false);
					cubes[indexA] = cubesBuffer[indexB];
					if(isSilent) 
					{
						cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.down, 90f);
					}
					cubes[indexA].resetTransform(cubePositions[indexA]);
				}
			}
			else if(axis == 2) 
			{	// l.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i*3+j;
						indexB = rotateIndex(i,false)+j*9;
						cubes[indexA] = cubesBuffer[indexB];
						if(isSilent) 
						{
							cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.forward, 90f);
						}
						cubes[indexA].resetTransform(cubePositions[indexA]);
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIds[indexA] = targetIdsBuffer[indexB];
						}
					}
				}
				else
				{
					indexA = i*3+layer;
					indexB = rotateIndex(i,false);
					cubes[indexA] = cubesBuffer[indexB];
					if(isSilent) 
					{
						cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.forward, 90f);
					}
					cubes[indexA].resetTransform(cubePositions[indexA]);
				}
			}
			else if(axis == 3) 
			{	// r.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i*3+j;
						indexB = rotateIndex(i,true)+j*9;
						cubes[indexA] = cubesBuffer[indexB];
						if(isSilent) 
						{
							cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.back, 90f);
						}
						cubes[indexA].resetTransform(cubePositions[indexA]);
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIds[indexA] = targetIdsBuffer[indexB];
						}
					}
				}
				else
				{
					indexA = i*3+layer;
					indexB = rotateIndex(i,true);
					cubes[indexA] = cubesBuffer[indexB];
					if(isSilent) 
					{
						cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.back, 90f);
					}
					cubes[indexA].resetTransform(cubePositions[indexA]);
				}
			}
			else if(axis == 4) 
			{	// f.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i/3*9+i%3+j*3;
						indexB = rotateIndex(i,true)+j*9;
						cubes[indexA] = cubesBuffer[indexB];
						if(isSilent) 
						{
							cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.right, 90f);
						}
						cubes[indexA].resetTransform(cubePositions[indexA]);
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIds[indexA] = targetIdsBuffer[indexB];
						}
					}
				}
				else
				{
					indexA = i/3*9+i%3+layer*3;
					indexB = rotateIndex(i,true);
					cubes[indexA] = cubesBuffer[indexB];
					if(isSilent) 
					{
						cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.right, 90f);
					}
					cubes[indexA].resetTransform(cubePositions[indexA]);
				}
			}
			else if(axis == 5) 
			{	// b.
				if(layer == 3) 
				{
					for(int j = 0; j < 3; j++)
					{
						indexA = i/3*9+i%3+j*3;
						indexB = rotateIndex(i,false)+j*9;
						cubes[indexA] = cubesBuffer[indexB];
						if(isSilent) 
						{
							cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.left, 90f);
						}
						cubes[indexA].resetTransform(cubePositions[indexA]);
						if(j06YF_b)
						{	// for group calcInHand Redundance ID.
							targetIds[indexA] = targetIdsBuffer[indexB];
						}
					}
				}
				else
				{
					indexA = i/3*9+i%3+layer*3;
					indexB = rotateIndex(i,false);
					cubes[indexA] = cubesBuffer[indexB];
					if(isSilent) 
					{
						cubes[indexA].transform.RotateAround(rubikCube.transform.position, Vector3.left, 90f);
					}
					cubes[indexA].resetTransform(cubePositions[indexA]);
				}
			}
		}
		
		// Keeps the sticker table in step with the pieces just moved.
		turnFaces (axis, layer);
	}

	private void applyTurn(int axis, int layer)
	{
		// Non-silent form used when an animated turn finishes.
		applyTurn (axis, layer, false);
	}

	private void turnFaces(int axis, int layer) 
	{
		// A whole-cube turn is the three slab turns of its axis applied in order.
		if (layer == 3) 
		{
			for (int i = 0; i < 3; i++) 
			{
				turnFaces (axis, i);
			}
		} 
		else 
		{
			int row;
			if (axis == 0) 
			{	// u.
				// Axis 0 moves row `layer` of the four side faces one place: 3 to 5, 4 to 3, 2 to
				// 4, and 5 (saved in edgeBuffer) to 2. Axis 1 runs the same cycle backwards.
				row = layer*3;
				edgeBuffer[0] = r0hzyT [5] [row];
				edgeBuffer[1] = r0hzyT [5] [row+1];
				edgeBuffer[2] = r0hzyT [5] [row+2];
				r0hzyT [5] [row] = r0hzyT [3] [row];
				r0hzyT [5] [row+1] = r0hzyT [3] [row+1];
				r0hzyT [5] [row+2] = r0hzyT [3] [row+2];
				r0hzyT [3] [row] = r0hzyT [4] [row];
				r0hzyT [3] [row+1] = r0hzyT [4] [row+1];
				r0hzyT [3] [row+2] = r0hzyT [4] [row+2];
				r0hzyT [4] [row] = r0hzyT [2] [row];
				r0hzyT [4] [row+1] = r0hzyT [2] [row+1];
				r0hzyT [4] [row+2] = r0hzyT [2] [row+2];
				r0hzyT [2] [row] = edgeBuffer[0];
				r0hzyT [2] [row+1] = edgeBuffer[1];
				r0hzyT [2] [row+2] = edgeBuffer[2];
				// Only an outer slab also turns the end face it carries; the middle slab just
				// cycles the side rows.
				if (layer == 0) 
				{
					rotateFace (0, true);
				} 
				else if (layer == 2) 
				{
					rotateFace (1, true);
				}
			} 
			else if (axis == 1) 
			{	// d.
				row = layer*3;
				edgeBuffer[0] = r0hzyT [5] [row];
				edgeBuffer[1] = r0hzyT [5] [row+1];
				edgeBuffer[2] = r0hzyT [5] [row+2];
				r0hzyT [5] [row] = r0hzyT [2] [row];
				r0hzyT [5] [row+1] = r0hzyT [2] [row+1];
				r0hzyT [5] [row+2] = r0hzyT [2] [row+2];
				r0hzyT [2] [row] = r0hzyT [4] [row];
				r0hzyT [2] [row+1] = r0hzyT [4] [row+1];
				r0hzyT [2] [row+2] = r0hzyT [4] [row+2];
				r0hzyT [4] [row] = r0hzyT [3] [row];
				r0hzyT [4] [row+1] = r0hzyT [3] [row+1];
				r0hzyT [4] [row+2] = r0hzyT [3] [row+2];
				r0hzyT [3] [row] = edgeBuffer[0];
				r0hzyT [3] [row+1] = edgeBuffer[1];
				r0hzyT [3] [row+2] = edgeBuffer[2];
				if (layer == 0) 
				{
					rotateFace (0, false);
				} 
				else if (layer == 2) 
				{
					rotateFace (1, false);
				}
			} 
			else if (axis == 2) 
			{	// l.
				edgeBuffer[0] = r0hzyT [5] [layer];
				edgeBuffer[1] = r0hzyT [5] [layer+3];
				edgeBuffer[2] = r0hzyT [5] [layer+6];
				// On this axis, face 1's column is read in reverse order and face 4 is read at
				// column 2-layer as the cycle wraps from the back of the cube.
				r0hzyT [5] [layer] = r0hzyT [1] [layer+6];
				r0hzyT [5] [layer+3] = r0hzyT [1] [layer+3];
				r0hzyT [5] [layer+6] = r0hzyT [1] [layer];
				r0hzyT [1] [layer+6] = r0hzyT [4] [2-layer+6];
				r0hzyT [1] [layer+3] = r0hzyT [4] [2-layer+3];
				r0hzyT [1] [layer] = r0hzyT [4] [2-layer];
				r0hzyT [4] [2-layer+6] = r0hzyT [0] [layer];
				r0hzyT [4] [2-layer+3] = r0hzyT [0] [layer+3];
				r0hzyT [4] [2-layer] = r0hzyT [0] [layer+6];
				r0hzyT [0] [layer] = edgeBuffer[0];
				r0hzyT [0] [layer+3] = edgeBuffer[1];
				r0hzyT [0] [layer+6] = edgeBuffer[2];
				if (layer == 0) 
				{
					rotateFace (2, false);
				} 
				else if (layer == 2) 
				{
					rotateFace (3, true);
				}
			} 
			else if (axis == 3) 
			{	// r.
				edgeBuffer[0] = r0hzyT [5] [layer];
				edgeBuffer[1] = r0hzyT [5] [layer+3];
				edgeBuffer[2] = r0hzyT [5] [layer+6];
				r0hzyT [5] [layer] = r0hzyT [0] [layer];
				r0hzyT [5] [layer+3] = r0hzyT [0] [layer+3];
				r0hzyT [5] [layer+6] = r0hzyT [0] [layer+6];
				r0hzyT [0] [layer] = r0hzyT [4] [2-layer+6];
				r0hzyT [0] [layer+3] = r0hzyT [4] [2-layer+3];
				r0hzyT [0] [layer+6] = r0hzyT [4] [2-layer];
				r0hzyT [4] [2-layer+6] = r0hzyT [1] [layer+6];
				r0hzyT [4] [2-layer+3] = r0hzyT [1] [layer+3];
				r0hzyT [4] [2-layer] = r0hzyT [1] [layer];
				r0hzyT [1] [layer+6] = edgeBuffer[0];
				r0hzyT [1] [layer+3] = edgeBuffer[1];
				r0hzyT [1] [layer] = edgeBuffer[2];
				if (layer == 0) 
				{
					rotateFace (2, true);
				} 
				else if (layer == 2) 
				{
					rotateFace (3, false);
				}
			} 
			else if (axis == 4) 
			{	// f.
				row = layer*3;
				// Axis 4 cycles column `layer` of face 2, row `layer` of faces 1 and 0, and column
				// 2-layer of face 3, with some of them walked in reverse.
				edgeBuffer[0] = r0hzyT [2] [layer];
				edgeBuffer[1] = r0hzyT [2] [layer+3];
				edgeBuffer[2] = r0hzyT [2] [layer+6];
				r0hzyT [2] [layer] = r0hzyT [1] [row];
				r0hzyT [2] [layer+3] = r0hzyT [1] [row+1];
				r0hzyT [2] [layer+6] = r0hzyT [1] [row+2];
				r0hzyT [1] [row] = r0hzyT [3] [2-layer+6];
				r0hzyT [1] [row+1] = r0hzyT [3] [2-layer+3];
				r0hzyT [1] [row+2] = r0hzyT [3] [2-layer];
				r0hzyT [3] [2-layer+6] = r0hzyT [0] [row+2];
				r0hzyT [3] [2-layer+3] = r0hzyT [0] [row+1];
				r0hzyT [3] [2-layer] = r0hzyT [0] [row];
				r0hzyT [0] [row+2] = edgeBuffer[0];
				r0hzyT [0] [row+1] = edgeBuffer[1];
				r0hzyT [0] [row] = edgeBuffer[2];
				if (layer == 0) 
				{
					rotateFace (4, false);
				} 
				else if (layer == 2) 
				{
					rotateFace (5, true);
				}
			} 
			else if (axis == 5) 
			{	// b.
				row = layer*3;
				edgeBuffer[0] = r0hzyT [2] [layer];
				edgeBuffer[1] = r0hzyT [2] [layer+3];
				edgeBuffer[2] = r0hzyT [2] [layer+6];
				r0hzyT [2] [layer] = r0hzyT [0] [row+2];
				r0hzyT [2] [layer+3] = r0hzyT [0] [row+1];
				r0hzyT [2] [layer+6] = r0hzyT [0] [row];
				r0hzyT [0] [row+2] = r0hzyT [3] [2-layer+6];
				r0hzyT [0] [row+1] = r0hzyT [3] [2-layer+3];
				r0hzyT [0] [row] = r0hzyT [3] [2-layer];
				r0hzyT [3] [2-layer+6] = r0hzyT [1] [row];
				r0hzyT [3] [2-layer+3] = r0hzyT [1] [row+1];
				r0hzyT [3] [2-layer] = r0hzyT [1] [row+2];
				r0hzyT [1] [row] = edgeBuffer[0];
				r0hzyT [1] [row+1] = edgeBuffer[1];
				r0hzyT [1] [row+2] = edgeBuffer[2];
				if (layer == 0) 
				{
					rotateFace (4, true);
				}
				else if (layer == 2) 
				{
					rotateFace (5, false);
				}
			}
		}
	}

	private void rotateFace(int face, bool isPositive) 
	{
		// Copies the face first so every entry is read before any is overwritten.
		for(int i = 0; i < 9; i++)
		{
			faceBuffer [i] = r0hzyT [face] [i];
		}
		for(int i = 0; i < 9; i++)
		{
			r0hzyT [face] [i] = faceBuffer [rotateIndex (i, isPositive)];
		}
	}

	private void resetCube() 
	{
		// Each piece goes back to the slot matching its id with zero rotation and cleared states.
		// Stickers are refilled, and any running turn is cancelled. Copying into cubesBuffer first
		// keeps the loop from reading slots it has already overwritten.
		for(int i = 0; i < 27; i++)
		{
			cubesBuffer [i] = cubes [i];
		}
		for(int i = 0; i < 27; i++)
		{
			int id = cubesBuffer [i].getID ();
			cubes [id] = cubesBuffer [i];
			cubes [id].transform.localEulerAngles = new Vector3(0, 0, 0);
			cubes [id].resetTransform (cubePositions [id]);
			cubes [id].setState (0);
			cubes [id].setFinishState (false);
		}

		for (int face = 0; face < r0hzyT.Length; face++) 
		{
			for (int i = 0; i < r0hzyT[0].Length; i++) 
			{
				r0hzyT [face][i] = face;
			}
		}
		currentTurn = -1;
	}

	private void scramble(int num)
	{
		// Each turn is drawn with the previous one as pre, so no turn immediately undoes the one
		// before.
		for (int i = 0; i < num; i++)
		{
			currentTurn = randomTurn (currentTurn);
			turnAxis = currentTurn/4;
			turnLayer = currentTurn%4;
			applyTurn (turnAxis, turnLayer, true);
		}
		currentTurn = -1;

	}

	private void turnToShowView()
	{
		// Two silent whole-cube turns on axis 4 (code 19) make a half turn, then code 7 adds a
		// whole-cube quarter turn on axis 1.
		currentTurn = 19;
		turnAxis = currentTurn/4;
		turnLayer = currentTurn%4;
		applyTurn (turnAxis, turnLayer, true);

		currentTurn = 19;
		turnAxis = currentTurn/4;
		turnLayer = currentTurn%4;
		applyTurn (turnAxis, turnLayer, true);

		currentTurn = 7;
		turnAxis = currentTurn/4;
		turnLayer = currentTurn%4;
		applyTurn (turnAxis, turnLayer, true);

		currentTurn = -1;
	}

	private void handleDrag() 
	{
		// Dragging can only begin or finish a turn while no turn is running.
		if (currentTurn < 0) 
		{
			if (Input.GetMouseButtonDown(0))
			{
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 10f))
				{
					dragCube = hit.collider.gameObject.GetComponent<GameCube>();
					dragStart = hit.point;

					// A hit coordinate of 1.499 or more marks the +x, +y or +z outer surface. If
					// none does, dragStartFace keeps its earlier value.
					if (dragStart.x >= 1.499f)
					{
						dragStartFace = 0;
					}
					else if (dragStart.y >= 1.499f)
					{
						dragStartFace = 1;
					}
					else if (dragStart.z >= 1.499f) 
					{
						dragStartFace = 2;
					}

					// Looks up which slot the touched piece occupies, since pieces move between
					// slots.
					for (int i = 0; i < 27; i++) 
					{
						if (dragCube == cubes [i])
						{
							dragIndex = i;
							break;
						}
					}
				}
			}
			if (Input.GetMouseButtonUp(0)) 
			{
				dragCube = null;
			} 
			else if(dragCube != null) 
			{
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 10f)) 
				{
					if (hit.point.x >= 1.499f)
					{
						dragCurrentFace=0;
					} 
					else if(hit.point.y >= 1.499f)
					{
						dragCurrentFace=1;
					}
					else if(hit.point.z >= 1.499f)
					{
						dragCurrentFace=2;
					}

					// Sliding onto another surface turns at once, passing the start surface's
					// index as the direction.
					if (dragStartFace != dragCurrentFace) {
						turnByDrag (dragCurrentFace, dragStartFace, false);
						return;
					}

					dragDelta=hit.point-dragStart;
					// A move of more than about 0.39 units (0.15 squared) along one axis triggers
					// the turn. x is tested first, then y, then z.
					if (dragDelta.x*dragDelta.x > 0.15f) 
					{
						turnByDrag(dragStartFace, 0, (dragDelta.x > 0));
					}
					else if(dragDelta.y*dragDelta.y > 0.15f)
					{	
						turnByDrag(dragStartFace, 1,   (dragDelta.y > 0));
					}
					else if(dragDelta.z*dragDelta.z > 0.15f)
					{
						turnByDrag(dragStartFace, 2,   (dragDelta.z > 0));
					}
				} 
				else 
				{
					dragCube = null;
				}
			}
		} 
	}

	private void turnByDrag(int face, int direction, bool isPositive) 
	{
		// Each drag turn counts toward turnCount. Dropping dragCube at the end means a new press
		// is needed for the next turn.
		turnCount++;
		int layer = 0;
		if (face == 0) 
		{
			// On the +x surface, a y drag turns the z slab (codes 8-14), and any other drag turns
			// the y slab (codes 0-6). For example, an upward drag on slot 20 gives layer 20%3 = 2,
			// so code 10.
			if (direction == 1) 
			{
				layer = dragIndex%3;
				if(isPositive) 
				{
					currentTurn = 8+layer;
				}
				else 
				{
					currentTurn = 12+layer;
				}
			} 
			else 
			{
				layer = dragIndex/9;
				if(isPositive) 
				{
					currentTurn = 4+layer;
				}
				else 
				{
					currentTurn = 0+layer;
				}
			}
		} 
		else if (face == 1) 
		{
			// On the +y surface, an x drag turns the z slab, and a z drag turns the x slab, taken
			// as dragIndex/3, which for a top slot 0-8 is its x column.
			if (direction == 0) 
			{
				layer = dragIndex%3;
				if(isPositive) 
				{
					currentTurn = 12+layer;
				}
				else 
				{
					currentTurn = 8+layer;
				}
			} 
			else 
			{
				layer = dragIndex/3;
				if(isPositive) 
				{
					currentTurn = 16+layer;
				}
				else 
				{
					currentTurn = 20+layer;
				}
			}
		} 
		else 
		{
			if (direction == 0) 
			{
				layer = dragIndex/9;
				if(isPositive) 
				{
					currentTurn = 0+layer;
				}
				else 
				{
					currentTurn = 4+layer;
				}
			} 
			else 
			{
				// A +z slot always has i%3 == 2, so (dragIndex-2)/3%3 is its x column. Slot 26
				// gives 24/3%3 = 2, and slot 5 gives 1.
				layer = (dragIndex-2)/3%3;
				if(isPositive) 
				{
					currentTurn = 20+layer;
				}
				else 
				{
					currentTurn = 16+layer;
				}
			}
		}
		dragCube = null;
		if(giZRxx(5)) 
		{
			recordHistory (currentTurn);
		}
	}

	/// <summary>
	/// Picks the next teaching hint from piece ids and stickers. It either queues steps (state 7)
	/// or asks the player to pick a piece (state 6). Stage 0 builds the top layer piece by piece,
	/// stage 1 flips the cube and fixes the middle edges, and stages 2-5 finish face 0 in color 1.
	/// A finished stage raises VKEWm8 and calls this method again, so one press can pass several
	/// stages.
	/// </summary>
	private void nextTeachStep()
	{
		keepTarget = false;

		hasReplayed = false;
		if (!j06YF_b) 
		{
			// Only with the original top centre back in slot 4 can the top orientations be scored.
			if (cubes [4].getID () == 4) 
			{	// to calcInHand.
				findTopOrientation ();
				if (j06YF_b) 
				{
					VKEWm8 = 1;
					showAds(2);

					setVanishState (false);
					commonButtons.setButtonState (44, 0);
					nextTeachStep ();
				} 
				else 
				{
					setGameState (6);
				}
			} 
			else 
			{
				stepCount = 0;
				// Otherwise a single whole-cube turn lifts it from a side centre slot (10, 12, 14
				// or 16), and two code-11 turns are used from anywhere else.
				if (cubes [10].getID () == 4) {
					addStep (15);
				} else if (cubes [12].getID () == 4) {
					addStep (19);
				} else if (cubes [14].getID () == 4) {
					addStep (23);
				} else if (cubes [16].getID () == 4) {
					addStep (11);
				} else {
					addStep (11);
					addStep (11);
				}

				setGameState (7);
				setOkButtons ();
				setCue (0, 0);
			}
		} 
		else if (VKEWm8 == 0) 
		{	// done 1/4 layer.
			if (targetId >= 0) 
			{	// to show hint.
				locateTarget ();
				// In the top layer an even id is a corner and an odd id an edge; centre 4 never
				// becomes a target because it is not marked.
				if (targetId % 2 == 0) 
				{
					// Piece still in the top layer but in the wrong place: whole-cube turns bring
					// its slot to 8. Slot 2 needs one code 3, slot 0 two, and slot 6 one code 7;
					// at slot 8, corner formula 0 takes it out of the layer.
					if (currentSlot < 9) 
					{
						stepCount = 0;
						if (currentSlot == 6) 
						{
							addStep (7);
							setGameState (7);
							setOkButtons ();
							setCue (0, 1);
						}
						else if (currentSlot == 0) 
						{
							addStep (3);
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0, 1);
						} 
						else if(currentSlot == 2) 
						{
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0,1);
						} 
						else if(currentSlot == 8) 
						{
							loadCornerFormula (0);
							setGameState (7);
							setReplayButtons ();
							setCue (2,0);
						}
					} 
					else 
					{
						// Piece below the top: first the cube is turned until the target slot
						// becomes 8. keepTarget keeps that slot highlighted across the step. Once
						// the target is at 8, the branch depends on where the piece sits and which
						// of its stickers shows color 0.
						stepCount = 0;
						if (targetSlot == 6) 
						{
							addStep (7);
							setGameState (7);
							setOkButtons ();
							setCue (0, 2);
							keepTarget = true;
							cubes [targetSlot].setState (3);
						} 
						else if(targetSlot == 0) 
						{
							addStep (3);
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0, 2);
							keepTarget = true;
							cubes [targetSlot].setState (3);
						} 
						else if(targetSlot == 2) 
						{
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0, 2);
							keepTarget = true;
							cubes [targetSlot].setState (3);
						} 
						else if (targetSlot == 8) 
						{
							if (currentSlot == 26) 
							{	// when 8' position have correct cube, then Turn+ u+ Turn'.
								if (r0hzyT [1] [8] == 0) 
								{
									loadCornerFormula (1);
									setCue (1,1);
								} 
								else if (r0hzyT [5] [8] == 0) 
								{
									addStep (2);
									setCue (1,0);
								} 
								else 
								{
									addStep (6);
									setCue (1,0);
								}
							} 
							else if(currentSlot == 24) 
							{	// when 8' swap 6, then L+ u+ L'.
								if (r0hzyT [1] [6] == 0) 
								{
									addStep (6);
									// addStep(6) leaves stepCount at 1, so the three codes of
									// formula 1 go behind it, giving 4 steps.
									loadCornerFormula (1, stepCount);
									setCue (1,1);
								} 
								else if (r0hzyT [2] [8] == 0) 
								{
									loadCornerFormula (1);
									// A formula that seats the piece clears targetId, so the next
									// press goes to the counting branch and back to piece
									// selection.
									targetId = -1;
									setCue (4,0);
								}
								else 
								{
									addStep (6);
									addStep (6);
									setCue (1,0);
								}
							} 
							else if(currentSlot == 18) {
								if (r0hzyT [1] [0] == 0) 
								{
									addStep (6);
									addStep (6);
									loadCornerFormula (1, stepCount);
									setCue (1,1);
								}
								else if (r0hzyT [2] [6] == 0) 
								{
									loadCornerFormula (4);
									targetId = -1;
									setCue (4,0);
								}
								else 
								{
									loadCornerFormula(2);
									targetId = -1;
									setCue(4,0);
								}
							} 
							else if(r0hzyT[3][8] == 0) 
							{
								addStep(2);
								addStep(2);
								setCue(1,0);
							}
							else if(r0hzyT[4][6] == 0) 
							{
								loadCornerFormula(3);
								targetId = -1;
								setCue(4,0);
							} 
							else 
							{
								addStep(2);
								loadCornerFormula(1, stepCount);
								setCue(1,1);
							}
							setGameState(7);
							setReplayButtons();
						}
					}
				} 
				else 
				{
					// Edges follow the same plan with slot 7: slot 3 needs one code 7, slot 5 one
					// code 3, and slot 1 two code 3s.
					if (currentSlot < 9) 
					{
						stepCount = 0;
						if (currentSlot == 3) 
						{
							addStep (7);
							setGameState (7);
							setOkButtons ();
							setCue (0, 1);
						} 
						else if(currentSlot == 1) 
						{
							addStep (3);
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0, 1);
						} 
						else if(currentSlot == 5) 
						{
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0, 1);
						} 
						else if(currentSlot == 7) 
						{
							if (r0hzyT [0] [7] == 0) 
							{
								loadCornerFormula (5);
							} 
							else 
							{
								loadCornerFormula (7);
							}
							setGameState (7);
							setReplayButtons ();
							setCue (2,0);
						}
					} 
					else 
					{
						stepCount = 0;
						if (targetSlot == 3) 
						{
							addStep (7);
							setGameState (7);
							setOkButtons ();
							setCue (0, 2);
							keepTarget = true;
							cubes [targetSlot].setState (3);
						} 
						else if(targetSlot == 1) 
						{
							addStep (3);
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0, 2);
							keepTarget = true;
							cubes [targetSlot].setState (3);
						} 
						else if(targetSlot == 5) 
						{
							addStep (3);
							setGameState (7);
							setOkButtons ();
							setCue (0, 2);
							keepTarget = true;
							cubes [targetSlot].setState (3);
						} 
						else if(targetSlot == 7) 
						{
							if (currentSlot < 18) 
							{
								if (currentSlot == 9) 
								{
									if (r0hzyT [2] [3] == 0) 
									{
										loadCornerFormula (11);
									} 
									else 
									{
										loadCornerFormula (10);
									}
									targetId = -1;
									setCue (4,0);
								} 
								else if(currentSlot == 11) 
								{
									if (r0hzyT [3] [5] == 0) 
									{
										loadCornerFormula (12);
									} 
									else 
									{
										loadCornerFormula (9);
									}
									targetId = -1;
									setCue (4,0);
								} 
								else if(currentSlot == 15) 
								{
									addStep (5);
									addStep (5);
									setCue (1, 0);
								} 
								else 
								{
									addStep (5);
									setCue (1, 0);
								}
							} 
							else 
							{
								if (currentSlot == 21) 
								{
									if (r0hzyT [2] [7] == 0) 
									{
										loadCornerFormula (5);
										targetId = -1;
										setCue (4,0);
									} 
									else 
									{
										addStep (6);
										setCue (1,0);
									}
								} 
								else if(currentSlot == 19) 
								{
									if (r0hzyT [4] [7] == 0) 
									{
										addStep (2);
									} 
									else 
									{
										addStep (2);
										addStep (2);
									}
									setCue (1, 0);
								} 
								else if(currentSlot == 23) 
								{
									if (r0hzyT [3] [7] == 0) 
									{
										loadCornerFormula (6);
										targetId = -1;
										setCue (4,0);
									} 
									else 
									{
										addStep (2);
										setCue (1,0);
									}
								} 
								else if(r0hzyT [5] [7] == 0) 
								{
									addStep (6);
									setCue (1, 0);
								}
								else 
								{
									loadCornerFormula (8);
									targetId = -1;
									setCue (4,0);
								}
							}
							setGameState (7);
							setReplayButtons ();
						}
					}
				}
			} 
			else 
			{
				// No target left: located marks are cleared, the top layer is recounted, and the
				// stage ends when all 9 top slots are finished.
				for (int i = 0; i < 27; i++) 
				{
					if (cubes [i].isState (4)) 
					{
						cubes [i].setState (0);
						if (AfQzvbc ()) 
						{
							cubes [i].setVanish (true);
						}
					}
				}
				finishedCount = countFinished (1);
				if (finishedCount >= 9) 
				{
					VKEWm8 = 1;
					showAds(2);

					setVanishState (false);
					commonButtons.setButtonState (44, 0);
					nextTeachStep ();
				} 
				else
				{
					setGameState (6);
				}
			}
		} 
		else if (VKEWm8 == 1) 
		{
			// While face 0 still shows color 0 in its centre, two code-15 whole-cube turns flip
			// the finished layer to the bottom first.
			if (r0hzyT [0] [4] == 0) 
			{
				stepCount = 0;
				addStep (15);
				addStep (15);
				setGameState (7);
				setOkButtons ();
				setCue (0, 3);
			} 
			else if (targetId >= 0) 
			{
				locateTarget ();
				if (currentSlot > 8) 
				{
					stepCount = 0;
					if (currentSlot == 9) 
					{
						addStep (3);
						addStep (3);
						setGameState (7);
						setOkButtons ();
						setCue (0, 4);
					} 
					else if(currentSlot == 11) 
					{
						addStep (3);
						setGameState (7);
						setOkButtons ();
						setCue (0, 4);
					} 
					else if(currentSlot == 15) 
					{
						addStep (7);
						setGameState (7);
						setOkButtons ();
						setCue (0, 4);
					}
					else if(currentSlot == 17) 
					{
						loadLayerFormula (0);
						setGameState (7);
						setReplayButtons();
						setCue (2, 1);
					}
				} 
				else 
				{
					stepCount = 0;
					if (targetSlot == 9) 
					{
						addStep (3);
						addStep (3);
						setGameState (7);
						setOkButtons ();
						setCue (0, 2);
						keepTarget = true;
						cubes [targetSlot].setState (3);
					}
					else if(targetSlot == 11) 
					{
						addStep (3);
						setGameState (7);
						setOkButtons ();
						setCue (0, 2);
						keepTarget = true;
						cubes [targetSlot].setState (3);
					} 
					else if(targetSlot == 15) 
					{
						addStep (7);
						setGameState (7);
						setOkButtons ();
						setCue (0, 2);
						keepTarget = true;
						cubes [targetSlot].setState (3);
					} 
					else 
					{
						// The face-0 sticker of the piece is compared with face 3's centre to
						// choose between lining it up with top turns (codes 0 and 4) and a layer
						// formula.
						if (r0hzyT [0] [currentSlot] == r0hzyT [3] [4]) 
						{
							if (currentSlot == 7) 
							{
								loadLayerFormula (0);
								targetId = -1;
								setCue (4,0);
							}
							else if(currentSlot == 1) 
							{
								addStep (0);
								addStep (0);
								setCue (3,0);
							} 
							else if(currentSlot == 3) 
							{
								addStep (4);
								setCue (3,0);
							} 
							else if(currentSlot == 5) 
							{
								addStep (0);
								setCue (3,0);
							}
						} 
						else if(currentSlot == 5) 
						{
							loadLayerFormula (1);
							targetId = -1;
							setCue (4,1);
						} 
						else if(currentSlot == 1) 
						{
							addStep (0);
							setCue (3,0);
						} 
						else if(currentSlot == 3) 
						{
							addStep (4);
							addStep (4);
							setCue (3,0);
						} 
						else if(currentSlot == 7) 
						{
							addStep (4);
							setCue (3,0);
						}
						setGameState (7);
						setReplayButtons ();
					}
				}
			} 
			else 
			{
				for (int i = 0; i < 27; i++) 
				{
					if (cubes [i].isState (4)) 
					{
						cubes [i].setState (0);
						if (AfQzvbc ()) 
						{
							cubes [i].setVanish (true);
						}
					}
				}
				// countFinished(2) returns 9, plus 5 when face 5's centre matches its sticker 7,
				// plus 1 per finished middle edge, so 14 to 18.
				finishedCount = countFinished (2);
				if (finishedCount < 14) 
				{
					stepCount = 0;
					// Below 14 the middle slab is turned (codes 5 or 1) until face 5's centre
					// lines up with the layer below.
					if (r0hzyT [2] [4] == r0hzyT [5] [7]) 
					{
						addStep (5);
					} 
					else if (r0hzyT [3] [4] == r0hzyT [5] [7]) 
					{
						addStep (1);
					}
					else 
					{
						addStep (1);
						addStep (1);
					}
					setGameState (7);
					setReplayButtons();
					setCue (5,0);
				}
				else if(finishedCount < 18) 
				{
					// Each press shows the next GameData.instruction entry. After the last one,
					// the player picks middle pieces in state 6.
					if (instructionIndex < GameData.instruction.Length) 
					{
						instructionIndex++;
						if (instructionIndex < GameData.instruction.Length) 
						{
							teachButtons.setButtonsState (2);
							teachButtons.setButtonState (39, 3);
							teachButtons.setButtonState (41, 3);
							teachButtons.setButtonState (43, 3);
							teachButtons.setButtonState(46, 0);
						} 
						else 
						{
							nextTeachStep ();
						}
					} 
					else 
					{
						setGameState (6);
					}
				}
				else 
				{
					VKEWm8 = 2;
					showAds(2);

					setVanishState (false);
					commonButtons.setButtonState (44, 0);
					nextTeachStep ();
				}
			}
		} 
		else if (VKEWm8 == 2) 
		{
			stepCount = 0;
			matchCount = 0;

			for (int i = 0; i < 4; i++) 
			{
				// matches[k] says whether face-0 edge sticker 2k+1 (1, 3, 5 or 7) shows color 1;
				// the assignment inside the if both stores and tests.
				if (matches [i] = (r0hzyT [0] [i * 2 + 1] == 1)) 
				{
					matchCount++;
				}
			}
			if (matchCount >= 4) {	// complete.
				VKEWm8 = 3;
				showAds(2);

				setVanishState (false);
				commonButtons.setButtonState (44, 0);
				nextTeachStep ();
			} 
			else if (matchCount == 0) {
				loadLayerFormula (2);
				setGameState (7);
				setReplayButtons ();
				setCue (4,2);
			} 
			else if (matches [0] == matches [3]) {
				if (matches [0]) {
					loadLayerFormula (2);
					setCue (4,3);
				} else {
					addStep (0);
					setCue (3,1);
				}
				setGameState (7);
				setReplayButtons ();
			} else {
				if (matches [1] && matches [3]) {
					loadLayerFormula (2);
					setCue (4,4);
				} 
				else if (matches [0] && matches [1]) {
					addStep (4);
					setCue (3,2);
				} 
				else if (matches [0] && matches [2]) {
					addStep (0);
					addStep (0);
					setCue (3,2);
				} 
				else {
					addStep (0);
					setCue (3,2);
				}
				setGameState (7);
				setReplayButtons ();
			}
		} 
		else if (VKEWm8 == 3) 
		{
			stepCount = 0;
			matchCount = 0;

			// Stage 3 checks corner positions only: each corner slot must hold the piece targetIds
			// names for it.
			if (matches [0] = (cubes [0].getID () == targetIds [0])) 
			{
				matchCount++;
			}
			if (matches [1] = (cubes [2].getID () == targetIds [2])) 
			{
				matchCount++;
			}
			if (matches [2] = (cubes [6].getID () == targetIds [6])) 
			{
				matchCount++;
			}
			if (matches [3] = (cubes [8].getID () == targetIds [8]))
			{
				matchCount++;
			}

			if (matchCount >= 4) {	// complete.
				VKEWm8 = 4;
				showAds(2);
				cornerFlag = false;

				setVanishState (false);
				commonButtons.setButtonState(44, 0);
				nextTeachStep ();
			} else if (matchCount == 2) 
			{
				if (matches [0] != matches [3]) 
				{	// to swap.
					addStep (0);
					setCue (3,3);
					setGameState (7);
					setReplayButtons ();
				} 
				else if (matches [0]) 
				{
					loadLayerFormula (3);
					setCue (4,6);
					setGameState (7);
					setReplayButtons ();
				} 
				else 
				{
					addStep (3);
					setCue (0,6);
					setGameState (7);
					setOkButtons ();
				}
			} 
			else if (matchCount == 1) 
			{
				if (matches [3]) {
					loadLayerFormula (3);
					setCue (4,5);
					setGameState (7);
					setReplayButtons ();
				} else if (matches [1]) {
					addStep (3);
					setCue (0,5);
					setGameState (7);
					setOkButtons ();
				} else if (matches [0]) {
					addStep (3);
					addStep (3);
					setCue (0,5);
					setGameState (7);
					setOkButtons ();
				} else {
					addStep (7);
					setCue (0,5);
					setGameState (7);
					setOkButtons ();
				}
			} 
			else 
			{
				addStep (0);
				setCue (3,4);
				setGameState (7);
				setReplayButtons ();
			}
		} 
		else if (VKEWm8 == 4) 
		{
			stepCount = 0;
			matchCount = 0;
			
			// Stage 4 checks that each corner's face-0 sticker shows color 1.
			if (matches [0] = (r0hzyT [0] [0] == 1)) 
			{
				matchCount++;
			}
			if (matches [1] = (r0hzyT [0] [2] == 1)) 
			{
				matchCount++;
			}
			if (matches [2] = (r0hzyT [0] [6] == 1)) 
			{
				matchCount++;
			}
			if (matches [3] = (r0hzyT [0] [8] == 1)) 
			{
				matchCount++;
			}

			if (matchCount >= 4) 
			{	// complete.
				VKEWm8 = 5;
				showAds(2);

				setVanishState (false);
				commonButtons.setButtonState (44, 0);
				nextTeachStep ();
			} else if (matchCount == 3) 
			{
				if (matches [0]) 
				{
					loadLayerFormula (4);
					setCue (4,7);
					setGameState (7);
					setReplayButtons ();
				} 
				else 
				{
					addStep (3);
					setCue (0,7);
					setGameState (7);
					setOkButtons ();
				}
			} 
			else if (matchCount == 2) 
			{
				if (!matches [0]) 
				{
					loadLayerFormula (4);
					cornerFlag = true;
					setCue (4,8);
					setGameState (7);
					setReplayButtons ();
				} 
				else if (matches [1]) 
				{
					addStep (3);
					setCue (0,8);
					setGameState (7);
					setOkButtons ();
				}
				else 
				{
					addStep (7);
					setCue (0,8);
					setGameState (7);
					setOkButtons ();
				}
			} 
			else if (matchCount == 1) 
			{
				if (matches [0]) 
				{
					loadLayerFormula (4);
					setCue (4,9);
					setGameState (7);
					setReplayButtons ();
				} 
				else if (matches [2]) 
				{
					addStep (3);
					setCue (0,9);
					setGameState (7);
					setOkButtons ();
				} 
				else if (matches [3]) 
				{
					addStep (3);
					addStep (3);
					setCue (0,9);
					setGameState (7);
					setOkButtons ();
				} 
				else 
				{
					addStep (7);
					setCue (0,9);
					setGameState (7);
					setOkButtons ();
				}
			} 
			else 
			{
				loadLayerFormula (4);
				setCue (4,10);
				setGameState (7);
				setReplayButtons ();
			}
		} 
		else if (VKEWm8 == 5) 
		{
			stepCount = 0;
			for (int i = 0; i < 9; i++) 
			{
				// Stage 5 first requires all of face 0 in color 1, then compares sticker 1 of each
				// side face with its centre.
				if (r0hzyT [0] [i] != 1) 
				{
					loadLayerFormula (5);
					setGameState (7);
					setReplayButtons ();
					setCue (4,13);
					return;
				}
			}
			matchCount = 0;

			if (matches [0] = (r0hzyT [2] [1] == r0hzyT [2] [4])) 
			{
				matchCount++;
			}
			if (matches [1] = (r0hzyT [3] [1] == r0hzyT [3] [4])) 
			{
				matchCount++;
			}
			if (matches [2] = (r0hzyT [4] [1] == r0hzyT [4] [4])) 
			{
				matchCount++;
			}
			if (matches [3] = (r0hzyT [5] [1] == r0hzyT [5] [4])) 
			{
				matchCount++;
			}
			// All four side edges in place ends teaching: state 9 shows the finished screen.
			if (matchCount >= 4) {	// complete.
				Umeng.Analytics.Event("FinishTeach");
				showAds(0);
				showAds(2);

				setGameState (9);
				setVanishState (false);
			} 
			else if (matches [3]) 
			{
				loadLayerFormula (4);
				setCue (4,11);
				setGameState (7);
				setReplayButtons ();
			} 
			else if (matches [0]) 
			{
				addStep (7);
				setCue (0,10);
				setGameState (7);
				setOkButtons ();
			} 
			else if (matches [1]) 
			{
				addStep (3);
				setCue (0,10);
				setGameState (7);
				setOkButtons ();
			} 
			else if (matches [2]) 
			{
				addStep (3);
				addStep (3);
				setCue (0,10);
				setGameState (7);
				setOkButtons ();
			} 
			else 
			{
				loadLayerFormula (4);
				setCue (4,12);
				setGameState (7);
				setReplayButtons ();
			}
		}
	}

	private void findTopOrientation()
	{
		// Scores each quarter orientation by how many top slots hold the matching piece with color
		// 0 on face 0. The centre counts for every angle, so a score of 1 means only the centre
		// fits, and maxMatchCount is forced to 1. orientation ends as the last angle with the best
		// score.
		maxMatches=0;
		for(int angle=0; angle<4; angle++)
		{	// 0~3.
			orientationMatches[angle]=0;
			for(int i=0; i< 9; i++)
			{	// 0~8.
				int index = rotateIndexTimes(i,angle);
				if(cubes[index].getID()==i && r0hzyT[0][index]==0)
				{
					orientationMatches[angle]++;
				}
			}
			if(orientationMatches[angle]>maxMatches)
			{
				maxMatches=orientationMatches[angle];
			}
		}
		maxMatchCount=0;
		for(int angle=0; angle<4; angle++)
		{
			if(orientationMatches[angle]==maxMatches)
			{
				maxMatchCount++;
				orientation=angle;
			}
		}
		if(maxMatches==1)
		{
			maxMatchCount=1;
		}
		if(maxMatches==9)
		{
			for(int i=0; i<27; i++)
			{
				// With all 9 matching, every one of the 27 slots gets its target at once. For
				// example, with orientation 1, piece 0 targets slot rotateIndexTimes(0, 1) = 6.
				targetIds[rotateIndexTimes(i%9,orientation)+i/9*9]=i;
			}
			j06YF_b=true;
		}
		markTopCubes(false);
	}

	private void markTopCubes(bool clear)
	{
		// Marks each top position whose piece or sticker is wrong with state 1. With clear set,
		// correct ones go back to state 0, as needed after button 41 changes the orientation.
		for(int i=0; i< 9; i++)
		{
			int id=rotateIndexTimes(i,orientation);
			if(cubes[id].getID()!=i || r0hzyT[0][id]!=0)
			{
				cubes[id].setState(1);
			}
			else if(clear){
				cubes[id].setState(0);
			}
		}
	}

	private void selectTopTarget()
	{
		// Repair targetIds,after restore item.
		if(!j06YF_b)
		{
			for(int i=0; i<27; i++)
			{
				targetIds[rotateIndexTimes(i%9,orientation)+i/9*9]=i;
			}
		}
		// The tapped piece becomes the target (state 3), the other marked pieces are unmarked, and
		// unmarked pieces are flagged finished. finishedCount only grows on the first selection of
		// a run.
		for(int i=0; i<9; i++)
		{
			if(cubes[i].isState(1))
			{
				if(selectedCube==cubes[i])
				{
					targetId=targetIds[i];
					cubes[i].setState(3);
				}
				else{
					cubes[i].setState(0);
				}
			}
			else
			{ // item position is correct.
				cubes[i].setFinishState(true);
				if(!j06YF_b)
				{
					finishedCount++;
				}
			}
		}
		if(!j06YF_b)
		{
			j06YF_b=true;
		}
		// Dialog 107 is raised at most once, on the first selection made with vanish off.
		if(vanishCueState == 0 && !AfQzvbc()){
			vanishCueState = 10;
			setDialog(107);
		}
		nextTeachStep();
	}

	private void selectMiddleTarget() {
		// Clears every top mark, then handles slots 9-17 as selectTopTarget does for the top,
		// without counting finished pieces.
		for(int i=0;i<18;i++)
		{
			if(i<9){
				cubes[i].setState(0);
			}
			else if(cubes[i].isState(1))
			{
				if(selectedCube==cubes[i])
				{
					targetId=targetIds[i];
					cubes[i].setState(3);
				}
				else{
					cubes[i].setState(0);
				}
			}
		}
		nextTeachStep();
	}

	private int countFinished(int plane_i)
	{
		int count=0;
		// Plane 1 flags each correct top slot finished and marks the rest with state 1; the result
		// is 0 to 9.
		if(plane_i==1)
		{
			for(int i=0; i<9; i++)
			{
				if(cubes[i].getID()==targetIds[i] && r0hzyT[0][i]==0)
				{
					cubes[i].setFinishState(true);
					count++;
				}
				else
				{
					cubes[i].setState(1);
				}
			}
		}
		else if(plane_i==2)
		{
			count=9;
			if(r0hzyT[5][4]==r0hzyT[5][7])
			{
				count += 5;
				if(r0hzyT[5][3]==r0hzyT[5][4] && r0hzyT[2][5]==r0hzyT[2][4])
				{
					count++;
				}
				else if(instructionIndex>=GameData.instruction.Length)
				{
					cubes[15].setState(1);
				}
				if(r0hzyT[5][5]==r0hzyT[5][4] && r0hzyT[3][3]==r0hzyT[3][4])
				{
					count++;
				}
				else if(instructionIndex>=GameData.instruction.Length)
				{
					cubes[17].setState(1);
				}
				if(r0hzyT[2][3]==r0hzyT[2][4] && r0hzyT[4][5]==r0hzyT[4][4])
				{
					count++;
				}
				else if(instructionIndex>=GameData.instruction.Length)
				{
					cubes[9].setState(1);
				}
				if(r0hzyT[4][3]==r0hzyT[4][4] && r0hzyT[3][5]==r0hzyT[3][4])
				{
					count++;
				}
				else if(instructionIndex>=GameData.instruction.Length)
				{
					cubes[11].setState(1);
				}
				// Once the instructions are done and the layer is incomplete, the top pieces go to
				// state 2 and the unfinished middle edges to state 1 for picking.
				if(count<18 && instructionIndex>=GameData.instruction.Length)
				{
					for(int i=0; i<9; i++)
					{
						cubes[i].setState(2);
					}
				}
			}
		}
		return count;
	}

	private void addStep(int turn) {
		// Appends one code and grows stepCount.
		steps [stepCount] = turn;
		stepCount++;
	}

	private void loadCornerFormula(int formula, int offset) {
		// Copies a row behind offset entries already queued; stepCount ends as offset plus the
		// row's count.
		stepCount = cornerFormulas [formula, 0];
		for (int i = 0; i < stepCount; i++)
		{
			steps [offset + i] = cornerFormulas [formula, i+1];
		}
		stepCount += offset;
	}

	private void loadCornerFormula(int formula)
	{
		loadCornerFormula (formula, 0);
	}

	private void loadLayerFormula(int formula) {
		// Always starts at index 0, replacing the queue.
		stepCount = layerFormulas [formula, 0];
		for (int i = 0; i < stepCount; i++) 
		{
			steps [i] = layerFormulas [formula, i+1];
		}
	}

	private void locateTarget() 
	{
		// Scans all 27 slots: targetSlot is where targetIds equals targetId, and currentSlot is
		// where that piece sits, which is marked state 4. With no match, both keep their earlier
		// values.
		for (int i = 0; i < 27; i++) 
		{
			if (targetId == targetIds [i]) 
			{
				targetSlot = i;
			}
			if (cubes [i].getID () == targetId) 
			{

				currentSlot = i;
				if (!cubes [i].isState (4)) 
				{
					cubes [i].setState (4);
				}
			}
		}
	}

	private bool isSolvedCube() 
	{
		// Requires each face to be one color, not its own index, so a cube that is solved but
		// turned as a whole still counts.
		for (int face = 0; face < r0hzyT.Length; face++) 
		{
			for (int i = 1; i < r0hzyT[0].Length; i++) 
			{
				if (r0hzyT [face] [0] != r0hzyT [face] [i]) {
					return false;
				}
			}
		}
		return true;
	}

	private void clearHistory() 
	{
		// Resets all three history markers; undo and redo both go to state 2.
		historyEnd=0;
		historyCount=0;
		historyIndex = -1;
		freeButtons.setButtonsState (2);
	}

	// inverse turn.
	private int inverseTurn(int ID)
	{
		// Swaps a code with its partner on the paired axis and same layer: 0 ↔ 4, 8 ↔ 12, 19 ↔ 23.
		if (ID % 8 < 4) 
		{
			return ID+4;
		}
		else
		{
			return ID-4;
		}
	}

	private void recordHistory(int ID)
	{
		// Appends after historyIndex. When earlier moves were undone, the redo tail is dropped
		// first. Example: with 3 turns, undoing 2 leaves index 0; a new turn makes index 1, count
		// 3 - 2 + 1 = 2, end 2. Past 1000 entries the count stays at 1000 while the oldest slots
		// are overwritten.
		historyIndex++;
		if(historyEnd == historyIndex)
		{
			if(historyCount < 1000)
			{
				historyCount++;
			}
		}
		else
		{
			historyCount -= historyEnd - historyIndex;
			historyCount++;
		}
		historyEnd = historyIndex+1;
		history [historyIndex%1000] = (byte) ID;
		freeButtons.setButtonState (35, 0);
		freeButtons.setButtonState (36, 2);
	}

	private void undo()
	{
		// Stops at the oldest entry still kept. The inverse code is animated by Update.
		if (historyIndex >= 0 && historyIndex >= historyEnd - historyCount)
		{
			currentTurn = inverseTurn (history [historyIndex%1000]);
			historyIndex--;
			freeButtons.setButtonState(36,0);
			if(historyIndex < 0 || historyIndex < historyEnd - historyCount)
			{
				freeButtons.setButtonState(35,2);
			}
		}
	}

	private void redo ()
	{
		// Replays the entry after historyIndex while one exists.
		if (historyIndex < historyEnd - 1) 
		{
			historyIndex++;
			currentTurn = history [historyIndex % 1000];
			freeButtons.setButtonState(35, 0);
			if(historyIndex >= historyEnd - 1)
			{
				freeButtons.setButtonState(36, 2);
			}
		}
	}

	private void restoreAll()
	{
		// Unwinds every entry silently, newest first, so the cube returns to where the current
		// hint's steps began.
		while (historyIndex >= 0) 
		{
			currentTurn = inverseTurn (history [historyIndex % 1000]);
			turnAxis = currentTurn/4;
			turnLayer = currentTurn%4;
			applyTurn (turnAxis, turnLayer, true);
			historyIndex--;
		}
		currentTurn = -1;
		stepIndex = -1;
	}

	private void setReplayButtons() 
	{
		// Replay layout: step buttons 38 and 39 in state 0, the restore and shared-spot buttons
		// off, and history cleared so restore only covers the new steps.
		teachButtons.setButtonState (37, 2);
		teachButtons.setButtonState (38, 0);
		teachButtons.setButtonState (39, 0);
		teachButtons.setButtonState (41, 3);
		teachButtons.setButtonState (43, 3);
		teachButtons.setButtonState (46, 3);
		clearHistory ();
	}

	private void setOkButtons() {
		// OK layout: every teach button goes to state 2, then 43 to state 0 and 39, 41 and 46 to
		// state 3.
		teachButtons.setButtonsState (2);
		teachButtons.setButtonState (39, 3);
		teachButtons.setButtonState (41, 3);
		teachButtons.setButtonState (46, 3);
		teachButtons.setButtonState (43, 0);
	}

	void setFinishButtons(bool clear)
	{
		// With clear unset, the cue switches to id 6 and restore is re-enabled if the player
		// already replayed. In show mode the next-step button is put in state 2; otherwise
		// continue (46) takes its place.
		if (clear)
		{
			teachButtons.setButtonsState (2);
		} 
		else 
		{	// recover unDone item.
			setCue(6, 0);
			if(hasReplayed){
				teachButtons.setButtonState (37, 0);
			}
		}
		teachButtons.setButtonState (41, 3);
		teachButtons.setButtonState (43, 3);
		if (giZRxx (10) )
		{
			teachButtons.setButtonState (46, 3);
			teachButtons.setButtonState (39, 2);
		} 
		else 
		{
			teachButtons.setButtonState (46, 0);
			teachButtons.setButtonState (39, 3);
		}
	}

	private void clearHints() {
		// Clears state-3 targets (unless keepTarget) and state-5 hints, re-applying vanish to each
		// cleared piece.
		for (int i = 0; i < 27; i++)
		{
			if (cubes [i].isState (3)) 
			{
				if (!keepTarget) {
					cubes [i].setState (0);
					if (AfQzvbc ()) {
						cubes [i].setVanish (true);
					}
				}
			} 
			else if (cubes [i].isState (5)) {
				cubes [i].setState (0);
				if (AfQzvbc ()) {
					cubes [i].setVanish (true);
				}
			}
		}
	}

	private void markHintCubes(int oqlG2ec)
	{
		// Sets state 5 on the pieces a stage's hint refers to; the argument only matters in stage
		// 3.
		if(VKEWm8 == 1)
		{
			cubes[7].setState(5);
			cubes[5].setState(5);
		}
		else if(VKEWm8 == 2)
		{
			cubes[1].setState(5);
			cubes[3].setState(5);
			cubes[4].setState(5);
			cubes[5].setState(5);
			cubes[7].setState(5);
		}
		else if(VKEWm8 == 3)
		{
			if(oqlG2ec == 0)
			{
				cubes[8].setState(5);
			}
			else
			{
				cubes[0].setState(5);
				cubes[8].setState(5);
			}
		}
		else if(VKEWm8 == 4)
		{
			cubes[0].setState(5);
		}
		else if(VKEWm8 == 5)
		{
			cubes[7].setState(5);
		}
		if(AfQzvbc())
		{
			setVanishState (true);
		}
	}

	private void resetTimer() 
	{
		elapsedTime = 0f;
	}

	private void addTime(float deltaTime) 
	{
		elapsedTime+=deltaTime;
	}

	private int getSeconds() {
		// Whole seconds, truncated.
		return (int)(elapsedTime);
	}

	/* move index -> turn code (100+ : double turn).
	 */
	private int toTurnCode(int ID)
	{
		// Turns a move index into a turn code; double moves get +100. Example: index 9 gives 10,
		// and index 2 gives 118, played as two turns of code 18. Unknown values give 0.
		switch (ID)
		{
		case 0:
			return 18;
		case 1:
			return 22;
		case 2:
			return 118;
		case 3:
			return 20;
		case 4:
			return 16;
		case 5:
			return 120;
		case 6:
			return 12;
		case 7:
			return 8;
		case 8:
			return 112;
		case 9:
			return 10;
		case 10:
			return 14;
		case 11:
			return 110;
		case 12:
			return 0;
		case 13:
			return 4;
		case 14:
			return 100;
		case 15:
			return 6;
		case 16:
			return 2;
		case 17:
			return 106;
		case 18:
			return 11;
		case 19:
			return 15;
		case 20:
			return 3;
		case 21:
			return 7;
		case 22:
			return 19;
		case 23:
			return 23;
		default:
			return 0;
		}
	}

	private int toMoveIndex(int ID)
	{ 
		// Inverse of toTurnCode over its 24 codes; any other value gives 0.
		switch (ID)
		{
		case 18:
			return 0;
		case 22:
			return 1;
		case 118:
			return 2;
		case 20:
			return 3;
		case 16:
			return 4;
		case 120:
			return 5;
		case 12:
			return 6;
		case 8:
			return 7;
		case 112:
			return 8;
		case 10:
			return 9;
		case 14:
			return 10;
		case 110:
			return 11;
		case 0:
			return 12;
		case 4:
			return 13;
		case 100:
			return 14;
		case 6:
			return 15;
		case 2:
			return 16;
		case 106:
			return 17;
		case 11:
			return 18;
		case 15:
			return 19;
		case 3:
			return 20;
		case 7:
			return 21;
		case 19:
			return 22;
		case 23:
			return 23;
		default:
			return 0;
		}
	}

	/**********************
	 * GUI draw function. *
	 **********************/
	void OnGUI() 
	{	
		// Draws the current screen first, then the overlays (dialog, network notice, fps) on top.
		GUI.skin = gSkin;
		switch (gameState) {
			case 0:
				drawLoading ();
				break;
			case 1:
				drawMainMenu ();
				break;
			case 2:
				drawFreePlay ();
				break;
			case 3:
				drawIntroduce ();
				break;
			case 4:
				drawSelectMode ();
				break;
			case 5:
				drawFreeMode ();
				break;
			case 6:
				drawTeachBegin ();
				break;
			case 7:
				drawTeach ();
				break;
			case 8:
				drawTeachOver ();
				break;
			case 9:
				drawDemonstrate ();
				break;
			case 10:
				drawShow ();
				break;
		}

		if (dialogState > 0) 
		{
			// colors[10] is translucent black, dimming the screen behind the dialog.
			GUI.color = colors[10];
			GUI.DrawTexture (screenRect, nfvFYw.img_bg, ScaleMode.ScaleAndCrop, true, 0f);
			GUI.color = Color.white;
			dialogSprite.Draw();
			GUI.color = Color.red;
			GUI.skin.label.fontSize=fontSize[1];
			if(dialogState < 150)
			{
				// Entries 0-49 are read through dialogState-100; dialogs from 150 up all show
				// entry 8.
				GUI.Label(dialogRect, GameData.dialog[dialogState-100]);
			}
			else
			{
				GUI.Label(dialogRect, GameData.dialog[8]);
			}
			GUI.color = Color.white;
			if(dialogState<150)
			{
				doneButtons.Draw();
			}
			else
			{
				notOpenButtons.Draw();
			}
		}
		if(showNotNet){
			GUI.color = colors[10];
			GUI.DrawTexture(screenRect, nfvFYw.img_bg, ScaleMode.ScaleAndCrop, true, 0f);
			GUI.color=Color.white;
			dialogSprite.Draw();
			GUI.color=Color.red;
			GUI.skin.label.fontSize=fontSize[1];
			GUI.Label(dialogRect, GameData.dialog[9]);
			GUI.color=Color.white;
			doneButtons.Draw();
		}
		if(showFps)
		{
			GUI.color=Color.blue;
			GUI.skin.label.fontSize = fpsFontSize;
			GUI.Label (new Rect (10 * kkU34wb, 10 * kkU34wb, 300, 1000), "fps :  "+fps);
		}
	}

	/* record AD_num.
	 */
	private void OnDestroy() {

		// Saves each net count above 0 as (count*10000 + key + 4)*19 + 79, the form Start decodes.
		// Count 3 with key 412 is stored as 577983. A zero count is not written.
		if(getNetNum(0)>0){
			setADNum(0,(getNetNum(0) * 10000+netYear+4)*19+79);
		}
		if(getNetNum(1)>0){
			setADNum(1,(getNetNum(1) * 10000+netMonth+4)*19+79);
		}
		if(getNetNum(2)>0){
			setADNum(2,(getNetNum(2) * 10000+netDay+4)*19+79);
		}

		// Sends the same turn reports as leaving to the menu.
		switch (gameState) {
		case 5:
			if(isSolved){
				Umeng.Analytics.Event("FreeOverTurnNum", turnCount+"_"+getSeconds());
			}
			else{
				Umeng.Analytics.Event("FreeTurnNum", turnCount+string.Empty);
			}
			break;
		case 6:
		case 7:
		case 8:
			Umeng.Analytics.Event("TeachTurnNum",turnCount+string.Empty);
			break;
		case 9:
			Umeng.Analytics.Event("TeachOverTurnNum",turnCount+string.Empty);
			break;
		case 10:
			showState=1;
			break;
		}
	}

	private void showExtra(int oqlG2ec) {
	}

	// 0 show banner, 1 close banner, 2 show interstitial.
	private void showAds(int oqlG2ec) {
		// Modes 0 (banner) and 2 (interstitial) are skipped once any click counter reaches its
		// cap. The net counters decide this when a server date exists, the local ones otherwise.
		// Closing (1) is always allowed, but nothing is sent before the first touch.
		if (oqlG2ec != 1) {
			if (isHasNetTime) {
				if (getNetNum(0) >= yearMaxNum || getNetNum(1) >= monthMaxNum || getNetNum(2) >= dayMaxNum) {
					return;
				}
			} else if (getLocalNum(0) >= yearMaxNum || getLocalNum(1) >= monthMaxNum || getLocalNum(2) >= dayMaxNum) {
				return;
			}
		}
		if (isFirstTouch) {
			return;
		}
		// Calls the matching method on the current Android activity through AndroidJavaClass.
		AndroidJavaClass jo = new AndroidJavaClass("com.zalravio.ltpciod.UnityPlayerActivity");
		AndroidJavaObject jO = jo.GetStatic<AndroidJavaObject>("currentActivity");
		if (oqlG2ec == 0) {
			jO.Call("showBannerAdsAndroid");
		} else if (oqlG2ec == 1) {
			jO.Call("closeBannerAdsAndroid");
		} else if (oqlG2ec == 2) {
			jO.Call("showInterstitialAdsAndroid");
		}
	}

	private int getDefaultNum() 
	{
		int num=0;
		return num;
	}
	private int getADNum(int ID){
		int adNum=0;
		AndroidJavaClass jo = new AndroidJavaClass("com.zalravio.ltpciod.UnityPlayerActivity");
		AndroidJavaObject jO = jo.GetStatic<AndroidJavaObject>("currentActivity");
		// Reads the stored value for counter ID (0 year, 1 month, 2 day) from the Android
		// activity.
		adNum=jO.Call<int>("getADNumAndroid",ID);
		return adNum;
	}
	private void setADNum(int ID, int value){
		AndroidJavaClass jo = new AndroidJavaClass("com.zalravio.ltpciod.UnityPlayerActivity");
		AndroidJavaObject jO = jo.GetStatic<AndroidJavaObject>("currentActivity");
		jO.Call("setADNumAndroid",ID, value);
	}

	// Loading.
	void drawLoading() 
	{
		// Shown for state 0, which is never entered elsewhere in this class.
		GUI.color = colors[9];
		GUI.DrawTexture (screenRect, nfvFYw.img_bg, ScaleMode.ScaleAndCrop, true, 0f);
		GUI.color=Color.red;
		GUI.skin.label.fontSize=fontSize[0];
		GUI.Label (updateRect, "请更新版本！");
		GUI.color=Color.white;
	}

	/* main menu.
	 */
	void drawMainMenu() 
	{
		GUI.color = colors[0];
		GUI.DrawTexture (screenRect, nfvFYw.img_bg, ScaleMode.ScaleAndCrop, true, 0f);
		GUI.color = Color.white;
		nameDownSprite.Draw();
		nameSprite.Draw();
		menuButtons.Draw();
	}

	void drawFreePlay() 
	{
	}

	void drawIntroduce() 
	{
	}

	/* select mode.
	 */
	void drawSelectMode() 
	{
		drawModeTitle ();
		commonButtons.Draw();
		// Teach mode shows text 0 with the turn buttons so the player can turn the cube before
		// starting; free mode shows text 3.
		if (!isFreeMode) 
		{
			drawSystemText(0);
			turnButtons.Draw();
		}
		else
		{
			drawSystemText(3);
		}
		startButtons.Draw();
	}

	/* free mode.
	 */
	void drawFreeMode() {
		drawTimer ();
		turnButtons.Draw();
		// The solved overlay appends the whole seconds used.
		if (isSolved)
		{
			GUI.color = colors[10];
			GUI.DrawTexture (screenRect, nfvFYw.img_bg, ScaleMode.ScaleAndCrop, true, 0f);
			GUI.color = Color.white;
			dialogSprite.Draw();
			GUI.color = Color.red;
			GUI.skin.label.fontSize=fontSize[1];
			GUI.Label (dialogRect, GameData.dialog[5]+"用时"+getSeconds()+"秒 ! ");
			GUI.color=Color.white;
		}
		commonButtons.Draw();
		freeButtons.Draw();
	}

	void drawTeachBegin() 
	{
		drawTeachTitle ();
		drawSystemText (1);
		drawSteps(false);
		commonButtons.Draw();
		teachButtons.Draw();
	}

	void drawTeach() 
	{
		drawTeachCue ();
		drawTeachTitle ();
		drawSteps (true);
		commonButtons.Draw();
		teachButtons.Draw();
		turnButtons.Draw();
	}

	void drawTeachOver() 
	{
		drawTeachCue ();
		drawTeachTitle ();
		drawSteps (true);
		commonButtons.Draw();
		turnButtons.Draw();
		teachButtons.Draw();
	}

	// teach finished.
	void drawDemonstrate() 
	{
		drawSystemText (2);
		commonButtons.Draw();
		restartButtons.Draw();
	}

	// show mode.
	void drawShow() {
		// The input screen shows the typed moves in blue and the played ones in red on the same
		// rect.
		if(showState==1){
			GUI.color = colors[11];
			GUI.DrawTexture (screenRect, nfvFYw.img_bg, ScaleMode.ScaleAndCrop, true, 0f);
			GUI.color = Color.white;
			paperSprite.Draw();

			GUI.color=Color.blue;
			GUI.skin.label.fontSize=fontSize[1];
			GUI.Label (introduceRect, showInputText);
			GUI.color=Color.red;
			GUI.Label (introduceRect, showPlayText);
			GUI.color = Color.white;
			showButtons.Draw();
		}
		else if(showState!=0)
		{
			paperSprite.Draw();
			commonButtons.Draw();
			teachButtons.Draw();
			turnButtons.Draw();
			drawSteps (true);
			GUI.color=Color.blue;
			GUI.skin.label.fontSize=fontSize[1];
			GUI.Label (introduceRect, showInputText);
			GUI.color = Color.red;
			GUI.Label (introduceRect, showPlayText);
			GUI.color=Color.white;
		}
		drawModeTitle ();
		commonButtons.Draw();
	}

	/* show teach cue.
	 */
	void drawTeachCue() 
	{
		paperSprite.Draw();
		GUI.skin.label.fontSize=fontSize[1];
		// Instruction text takes over the cue area while instructionIndex is within
		// GameData.instruction.
		if (instructionIndex >= 0 && instructionIndex < GameData.instruction.Length) {
			GUI.color = colors[4];
			GUI.Label (introduceRect, GameData.instruction [instructionIndex]);
		} else {
			// Cue ids 0-4 draw the title plus content in a per-id color. The title alone is then
			// drawn again in colors[4], and ids 5 and 6 get only that.
			if (cueId < 5) {
				if (cueId == 0) {
					GUI.color = colors [5];
				} else if (cueId == 1) {
					GUI.color = colors [6];
				} else if (cueId == 2) {
					GUI.color = colors [7];
				} else if (cueId == 3) {
					GUI.color = colors [6];
				} else {
					GUI.color = colors [8];
				}
				GUI.Label (introduceRect, GameData.cue [cueId] + GameData.cue_content [cueId, cueContent]);
			}
			GUI.color = colors [4];
			GUI.Label (introduceRect, GameData.cue [cueId]);
		}
		GUI.color = Color.white;
	}

	void drawTeachTitle() {
		GUI.color=Color.red;
		GUI.skin.label.fontSize=fontSize[0];
		// Stages 4 and 5 share the last title.
		if(VKEWm8 == 0)
		{
			GUI.Label (teachTitleRect, "教学内容：一面");
		}
		else if(VKEWm8 == 1)
		{
			GUI.Label (teachTitleRect, "教学内容：1/4");
		}
		else if(VKEWm8 == 2)
		{
			GUI.Label (teachTitleRect, "教学内容：2/4");
		}
		else if(VKEWm8 == 3)
		{
			GUI.Label (teachTitleRect, "教学内容：3/4");
		}
		else
		{
			GUI.Label (teachTitleRect, "教学内容：4/4");
		}
		GUI.color = Color.white;
	}

	void drawModeTitle() {
		GUI.color = Color.red;
		GUI.skin.label.fontSize = fontSize [0];
		if (giZRxx (10)) {
			GUI.Label (modeTitleRect, "演示模式");
		} else if (isFreeMode) {
			GUI.Label (modeTitleRect, "自由模式");
		} else {
			GUI.Label (modeTitleRect, "教学模式");
		}
		GUI.color = Color.white;
	}

	void drawSteps(bool show) {
		GUI.color=Color.red;
		GUI.skin.label.fontSize=fontSize[2];
		if(show)
		{
			// Spaces pad the counter so the layout stays aligned as the numbers gain a digit.
			if (stepCount < 10) {
				GUI.Label (stepRect, "步数：" + (stepIndex + 1) + "  /  " + stepCount);
			} else {
				if(stepIndex + 1 < 10){	// pad.
					GUI.Label (stepRect, "步数：" + (stepIndex + 1) + "  / " + stepCount);
				}
				else{
					GUI.Label (stepRect, "步数：" + (stepIndex + 1) + " / " + stepCount);
				}
			}
		}
		else
		{
			GUI.Label (stepRect, "步数：  -   /   -  ");
		}
		GUI.color = Color.white;
	}

	void drawTimer() {
		GUI.color=Color.red;
		GUI.skin.label.fontSize=fontSize[2];
		GUI.skin.label.wordWrap = false;
		int seconds = getSeconds ();
		// Padding shrinks as the seconds gain digits; word wrap is turned off for the label and
		// restored afterwards.
		if (seconds < 10) {	// pad.
			GUI.Label (timerRect, "计时：    " + seconds);
		} else if (seconds < 100) {	// pad.
			GUI.Label (timerRect, "计时：   " + seconds);
		} else if(seconds < 1000){	// pad.
			GUI.Label (timerRect, "计时：  " + seconds);
		}else if(seconds < 10000){	// pad.
			GUI.Label (timerRect, "计时： " + seconds);
		}
		else{
			GUI.Label (timerRect, "计时：" + seconds);
		}
		GUI.Label (secondRect, "秒");
		GUI.skin.label.wordWrap = true;
		GUI.color = Color.white;
	}

	void drawSystemText(int ID) {
		paperSprite.Draw();
		GUI.color = Color.red;
		GUI.skin.label.fontSize=fontSize[1];
		// Index into GameData.system: 0 teach select, 1 teach begin, 2 teach finished, 3 free
		// select.
		GUI.Label (introduceRect, GameData.system[ID]);
		GUI.color=Color.white;
	}

	void setCue(int ID, int content) 
	{
		// Stores the cue shown by drawTeachCue. Per stage it may mark hint pieces, and for cue 4
		// it raises that stage's one-shot dialog.
		cueId=ID;
		cueContent=content;

		if(VKEWm8 == 1)
		{
			if(ID==3 && content==0)
			{
				markHintCubes(0);
			}
			if(ID==4 && !dialogShown[0])
			{
				dialogShown[0]=true;
				setDialog(101);
			}
		}
		else if(VKEWm8 == 2)
		{
			if( (ID==3 && (content==1 || content==2)) ||
			   (ID==4 && (content==2 || content==3 || content==4)) )
			{
				markHintCubes(0);
			}
			if(ID==4 && !dialogShown[1])
			{
				dialogShown[1]=true;
				setDialog(102);
			}
		}
		else if(VKEWm8 == 3)
		{
			if( (ID==0 && content==5) || 
			    (ID==4 && content==5) )
			{
				markHintCubes(0);
			}
			else if( (ID==0 && content==6) ||
			        (ID==4 && content==6) )
			{
				markHintCubes(1);
			}
			if(ID==4 && !dialogShown[2])
			{
				dialogShown[2]=true;
				setDialog(103);
			}
		}
		else if(VKEWm8 == 4)
		{
			if( (ID==0 && content==7) || 
			    (ID==4 && content==7) )
			{
				markHintCubes(0);
			}
			else if( (ID==0 && content==8) ||
			        (ID==4 && content==8) )
			{
				markHintCubes(1);
			}
			else if( (ID==0 && content==9) ||
			        (ID==4 && content==9) )
			{
				markHintCubes(2);
			}
			if(ID==4 && !dialogShown[3])
			{
				dialogShown[3]=true;
				setDialog(104);
			}
		}
		else if(VKEWm8 == 5)
		{
			if( (ID==0 && content==10) || 
			    (ID==4 && content==11) )
			{
				markHintCubes(0);
			}
		}
	}

	private void updateNetTime()
	{
		// Online, GetNetTime sets the keys later. Offline, the device clock is compared with the
		// local keys, and each changed period resets its local counter at once.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			StartCoroutine(GetNetTime());
		}
		else
		{
			int year = DateTime.Now.Year;
			int month = DateTime.Now.Month;
			int day = DateTime.Now.Day;
			if(localYear!=year)
			{
				setLocalNum(0,0);
			}
			localYear = year;
			// The month key includes the year so the same month in another year counts as a
			// change, (year%100)*100+month.
			if(localMonth!=year % 100 * 100 + month)
			{
				setLocalNum(1,0);
			}
			localMonth = year % 100 * 100 + month;
			if(localDay!=month * 100 + day)
			{
				setLocalNum(2,0);
			}
			localDay = month * 100 + day;
		}
	}

	private void updateNetNum()
	{
		// Fetches the caps at most once per instance, and only while online.
		if (Application.internetReachability != NetworkReachability.NotReachable && isFirtEnter)
		{
			isFirtEnter = false;
			StartCoroutine(GetNetMaxNum());
		}
	}

	private IEnumerator GetNetTime() 
	{
		WWW www = null;
		// waitFrames is only reset when a wait times out, so a source that answers early leaves
		// fewer frames for the next one.
		int waitFrames = 0;
		int timeYear = -1;
		int timeMonth = -1;
		int timeDay = -1;
		
		www = new WWW ("http://time1.cube-service.example:9902/test0001/cube_2015_0001");
		// Waits up to 200 frames for the first source.
		while (!www.isDone) {
			waitFrames++;
			if(waitFrames>200){
				waitFrames=0;
				break;
			}
			yield return null;
		}
		
		string text = null;
		string[] parts = null;
		if (www != null && www.isDone) {
			text = www.text;
			parts = text.Split ('-');
		}
		// A dash-separated reply with three parts is read as year, month and day and turned into
		// the three keys.
		if (parts != null && parts.Length == 3) {
			timeYear = int.Parse(parts [0]);
			timeMonth = int.Parse(parts [0])%100*100+int.Parse(parts [1]);
			timeDay = int.Parse(parts [1])*100+int.Parse(parts [2]);
		} 
		else {
			www.Dispose ();
			www = new WWW ("http://time2.cube-service.example:9902/test0001/cube_2015_0001");
			while (!www.isDone) {
				waitFrames++;
				if(waitFrames>200){
					waitFrames=0;
					break;
				}
				yield return null;
			}
			if (www != null && www.isDone) {
				text = www.text;
				parts = text.Split ('-');
			}
			if (parts != null && parts.Length == 3) {
				timeYear = int.Parse(parts [0]);
				timeMonth = int.Parse(parts [0])%100*100+int.Parse(parts [1]);
				timeDay = int.Parse(parts [1])*100+int.Parse(parts [2]);
			} 
			else {
				www.Dispose ();
				// The third source replies as key=value and is split on '='.
				www = new WWW ("http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=2");
				while (!www.isDone) {
					waitFrames++;
					if(waitFrames>200){
						waitFrames=0;
						break;
					}
					yield return null;
				}
				if (www != null && www.isDone) {
					text = www.text;
					parts = text.Split ('=');
				}
				if (parts != null && parts.Length == 2) {
					DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1));
					// Takes the first 10 digits after '=' as whole seconds since the 1970 epoch
					// and appends seven zeros to turn them into 100-ns ticks.
					TimeSpan toNow = new TimeSpan (long.Parse (parts [1].Substring (0, 10) + "0000000"));
					DateTime date = dtStart.Add (toNow);

					timeYear = date.Year;
					timeMonth = date.Year%100*100+date.Month;
					timeDay = date.Month*100+date.Day;
				} 
				else {
					int nowYear = DateTime.Now.Year;
					int nowMonth = DateTime.Now.Month;
					int nowDay = DateTime.Now.Day;
					
					timeYear = nowYear;
					timeMonth = nowYear%100*100+nowMonth;
					timeDay = nowMonth*100+nowDay;

					// With no source answering, only the local keys follow the device clock, and
					// the time values go back to -1 so isHasNetTime stays unchanged.
					if(localYear!=timeYear)
					{
						setLocalNum(0,0);
						localYear=timeYear;
					}
					if(localMonth!=timeMonth)
					{
						setLocalNum(1,0);
						localMonth=timeMonth;
					}
					if(localDay!=timeDay)
					{
						setLocalNum(2,0);
						localDay=timeDay;
					}
					timeYear=-1;
					timeMonth=-1;
					timeDay=-1;
				}
			}
		}
		www.Dispose ();
		// A server date resets both net and local counters for each period whose key changed, and
		// keeps both key sets equal.
		if (timeYear > 0 && timeMonth > 0 && timeDay > 0) {
			isHasNetTime=true;
			if(netYear!=timeYear)
			{
				setNetNum(0,0);
				setLocalNum(0, 0);
				netYear=localYear=timeYear;
			}
			if(netMonth!=timeMonth)
			{
				setNetNum(1,0);
				setLocalNum(1, 0);
				netMonth=localMonth=timeMonth;
			}
			if(netDay!=timeDay)
			{
				setNetNum(2,0);
				setLocalNum(2,0);
				netDay=localDay=timeDay;
			}
		}
	}

	void setNetNum(int ID, int value)
	{
		if(ID == 0)
		{
			// Stores value as 17 + 19 × value; value 2 gives 55.
			netYearNum=17+value*19;
		}
		else if(ID == 1)
		{
			netMonthNum=17+value*19;
		}
		else
		{
			netDayNum=17+value*19;
		}
	}
	int getNetNum(int ID)
	{
		if(ID == 0)
		{
			// Reverses setNetNum: (55 - 17) / 19 = 2.
			return (netYearNum-17)/19;
		}
		else if(ID == 1)
		{
			return (netMonthNum-17)/19;
		}
		else
		{
			return (netDayNum-17)/19;
		}
	}
	void addNetNum(int ID)
	{
		if(ID == 0)
		{
			// Adding 19 raises the decoded count by one: 55 becomes 74, read as 3.
			netYearNum=netYearNum+19;
		}
		else if(ID == 1)
		{
			netMonthNum=netMonthNum+19;
		}
		else
		{
			netDayNum=netDayNum+19;
		}
	}
	void setLocalNum(int ID, int value)
	{
		if(ID == 0)
		{
			// Same encoding as setNetNum, for the counters used when no server date is known.
			localYearNum=17+value*19;
		}
		else if(ID == 1)
		{
			localMonthNum=17+value*19;
		}
		else
		{
			localDayNum=17+value*19;
		}
	}
	int getLocalNum(int ID)
	{
		if(ID == 0)
		{
			// Reverses setLocalNum.
			return (localYearNum-17)/19;
		}
		else if(ID == 1)
		{
			return (localMonthNum-17)/19;
		}
		else
		{
			return (localDayNum-17)/19;
		}
	}
	void addLocalNum(int ID)
	{
		if(ID == 0)
		{
			// Adding 19 raises the decoded local count by one.
			localYearNum=localYearNum+19;
		}
		else if(ID == 1)
		{
			localMonthNum=localMonthNum+19;
		}
		else
		{
			localDayNum=localDayNum+19;
		}
	}
	private IEnumerator GetNetMaxNum() 
	{
		WWW www = null;
		int waitFrames = 0;
		
		www = new WWW ("http://config.cube-service.example:9903/cubeGetNetMaxNum/cube");
		// Waits up to 600 frames for the cap reply.
		while (!www.isDone) {
			waitFrames++;
			if(waitFrames>600){
				waitFrames=0;
				break;
			}
			yield return null;
		}
		
		string text = null;
		string[] parts = null;
		if (www != null && www.isDone) {
			text = www.text;
			parts = text.Split ('-');
		}
		www.Dispose ();
		// A reply with three dash-separated parts replaces the year, month and day caps; any other
		// reply keeps the defaults.
		if (parts != null && parts.Length == 3) {
			yearMaxNum = int.Parse(parts [0]);
			monthMaxNum = int.Parse(parts [1]);
			dayMaxNum = int.Parse(parts [2]);
		}
	}
}
