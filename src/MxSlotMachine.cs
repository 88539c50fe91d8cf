/*
 * Runs a three-reel slot machine drawn with Unity's immediate-mode GUI, keeping bet, credits and
 * winnings in fields and copying the balance into GameConstant.SILVER. A Spin press in OnGUI
 * charges the bet, picks each reel's stop through randomSpritePosition and starts the reels.
 * Update scrolls each reel until its timer runs out, snaps it onto the chosen stop and, once all
 * three have stopped, scores the middle row with WinGold against the pay rules. OnGUI counts wins
 * up into the credits and draws buttons, pay table, free-spin banner, win flash and game-over
 * screen. Start must run first, since it builds the reels, rects and parsed pay table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random=UnityEngine.Random;

public class MxSlotMachine : MonoBehaviour {
	/// <summary>
	/// Awake sets this to the instance that woke most recently, so other scripts can reach the
	/// machine without a lookup.
	/// </summary>
	public static MxSlotMachine instant;
	/// <summary>
	/// Running total of bets charged when Spin is pressed; a spin taken while free spins remain
	/// adds nothing here.
	/// </summary>
	public   float loseammount;
	/// <summary>
	/// Running total of settled wins, added in OnGUI when a counted-up win moves into the credits.
	/// </summary>
	public float winaamount;
	public float finalresult;
	public float inplayammount;
	/// <summary>
	/// When false, Start builds no border lights and every entry of m_lightSprites stays null.
	/// </summary>
	public bool IsLight;
    void Awake()
    {
        instant = this;
            
       

    }
	/// <summary>
	/// The reels stop in order from left to right: each one's base time (1.2 s, 1.9 s, then
	/// m_spinTime3 at 2.6 s) gets a random extra of 0.1 to 0.398 s added.
	/// </summary>
	private const float spinTime2 = 1.9f; //转动第二列的持续时间
	private const float spinTime1 = 1.2f; //转动第一列的持续时间
	public GUISkin SlotMachineSkin;
	/// <summary>
	/// Symbol ids of the twelve tiles in a reel, top to bottom at start, shared by all three reels.
	/// Each id must be 1 to 8 because it indexes the texture arrays at id - 1, and stop indices 0
	/// to 11 select an entry of this strip.
	/// </summary>
	private int[] m_columnIds = {5,1,3,8,2,1,6,1,2,4,3,2}; //不要通过这个查看停下来的结果
	
	//Texture
	public Texture2D[] texture = new Texture2D[8];
	/// <summary>
	/// One texture per symbol id in each set: texture is shown while a reel spins, textureNormal
	/// while it stands, and textureBright on highlighted tiles.
	/// </summary>
	public Texture2D[] textureBright = new Texture2D[8];
	public Texture2D[] textureNormal = new Texture2D[8];
	public Texture2D mainBg;
	public Texture2D mainBgBg;
	public Texture2D btnCoinTexture;
	public Texture2D btnCoinTextureDisable;
	public Texture2D btnMaxTexture;
	public Texture2D btnMaxTextureDisable;
	public Texture2D btnSpinTextureDisable;
	public Texture2D btnSpinOnTexture;
	public Texture2D freeSpinTexture;
	public Texture2D btnPayTableTexture;
	public Texture2D paytableTexture;
	public Texture2D payTableBG;
	public Texture2D line;
	
	
	
	//GUIStyle
	public GUIStyle redStyle;
	public GUIStyle yellowStyle;
	public GUIStyle freeSpinStyle;
	public GUIStyle replayWonStyle;

	//Audio
	public AudioClip spinAudio;
	public AudioClip stopAudio;
	public AudioClip noteAudio;
	public AudioClip freeSpinAudio;
	public AudioClip lightAudio;
	public AudioClip winAudio;
	public AudioClip bgmAudio;
	
	
	
	
	/// <summary>
	/// Scale factors from a 640 by 960 layout to the current screen, applied to every texture-sized
	/// rect.
	/// </summary>
	private float m_ratioX;
	private float m_ratioY;
	private Rect m_lineRect;
	private Rect m_mainBgBgRect;
	private Rect m_btnCoinRect;
	private Rect m_btnMaxRect;
	private Rect m_btnSpinRect;
	private Rect m_freeSpinTextureRect;
	private Rect m_freeSpinCountRect;
	private Rect m_btnPayTableRect;
	private Rect m_payTableRect;

	/// <summary>
	/// Win of the current round that is still counting up; OnGUI moves it into m_credits once
	/// m_wonForShow catches up.
	/// </summary>
	[SerializeField] private int m_won;
	/// <summary>
	/// Bet staked for the next spin. It is cleared after a paid spin settles but kept while free
	/// spins remain, so the next Spin reuses it.
	/// </summary>
	[SerializeField] public int m_note;
	/// <summary>
	/// Last bet, shown in the coin box and staked again by Spin when no new bet has been placed.
	/// </summary>
	[SerializeField] private int m_coinPrevious;
	[SerializeField] public int m_credits;
	/// <summary>
	/// Displayed win, raised by m_wonSpeed per second toward m_won.
	/// </summary>
	[SerializeField] private float m_wonForShow;
	private Rect m_wonRect;
	private Rect m_coinRect;
	private Rect m_creditsRect;
	private Rect m_wonRunOutRect;

	private bool m_coinEnable;
	private bool m_maxEnable;
	private bool m_spinEnable;

	private bool m_isShowPayTable;
	private bool m_isStartToEndShowPayTable;
	/// <summary>
	/// Pay table slide speed in pixels per second; the sign sets the direction, positive moving
	/// down.
	/// </summary>
	private int m_showPayTableSpeed = 600;

	/// <summary>
	/// Bounce phase of the pay table slide: 0 falling past 50, 1 rising past -50, 2 falling past 0,
	/// 3 settled at -10.
	/// </summary>
	private int m_springingTimes;

	//Spin data
	private float m_speed;
	/// <summary>
	/// A tile whose top rises above this line, 6.5 tile heights above the pay line center, wraps to
	/// the bottom of its reel.
	/// </summary>
	private float m_topPositionY;
	private float m_lineCenter;
	private float m_textureWidth;
	private float m_textureHeight;
	/// <summary>
	/// Each reel holds twelve tiles built in Start; UpdatePositionForStop relies on exactly twelve
	/// for its index wrap from 11 to 0.
	/// </summary>
	private IList<MxSpinTextures> m_column1 = new List<MxSpinTextures>();
	private IList<MxSpinTextures> m_column2 = new List<MxSpinTextures>();
	private IList<MxSpinTextures> m_column3 = new List<MxSpinTextures>();
	private float m_spinColumn1StartTime;
	private float m_spinColumn2StartTime;
	private float m_spinColumn3StartTime;
	private float m_spinTime3 = 2.6f;
	private bool m_isSpinColumn1;
	private bool m_isSpinColumn2;
	private bool m_isSpinColumn3;
	/// <summary>
	/// True while any reel is moving, as set by ControlButtons; OnGUI then shows the spin-on
	/// texture instead of a pressable Spin button.
	/// </summary>
	public bool m_isSpinOn;
	private float m_randomTime1;
	private float m_randomTime2;
	private float m_randomTime3;
	/// <summary>
	/// Counts reels that have stopped this spin; scoring runs in Update when it reaches 3.
	/// </summary>
	private int m_stopSpinCount;
	private int m_stopIndex1; //停下来的图片的下标
	private int m_stopIndex2;
	private int m_stopIndex3;
	/// <summary>
	/// Each reel's stop row comes from randomSpritePosition as 1 to 3 and is passed to
	/// UpdatePositionForStop; only row 2 centres the stop tile on the pay line and lets it score.
	/// </summary>
	private int m_stopPosition1; //0为上，1为中间，2为下
	private int m_stopPosition2;
	private int m_stopPosition3;

	//PayTable
	private string m_payString = "150,1,8,8,8;80,2,6,6,6;111,3,5,5,5;50,4,3,3,3;20,5,2,2,2;10,6,4,4,4;10,7,1,1,1;5,8,1,2,3;5,8,1,2,8;5,8,1,3,8;5,8,2,3,8;5,8,1,1,2;5,8,1,1,3;5,8,2,2,1;5,8,2,2,3;5,8,3,3,1;5,8,3,3,2;160,2,8,8,6;80,2,8,6,6;100,4,8,8,3;50,4,8,3,3;40,5,8,8,2;20,5,8,2,2;20,7,8,8,1;10,7,8,1,1;20,6,8,8,4;10,6,8,4,4;5,9,8,4,0;5,9,4,4,0;11,10,5,5,0;2,11,4,0,0";
	/// <summary>
	/// Rules in m_payString, split on ';' in Start. Each reads 'payout,kind,s1,s2,s3': WinGold sums
	/// the first field, WinGoldKinds the second, and symbol fields of '0' are ignored when
	/// matching, so '2,11,4,0,0' matches any result that contains a 4.
	/// </summary>
	private string[] m_payTable;
	
	//FreeSpin
	private bool m_isWinFreeSpin;
	/// <summary>
	/// Free spins owed. While it is above 0, Coin and Max are locked and a spin adds nothing to
	/// loseammount; each Spin press takes one away.
	/// </summary>
	private int m_freeSpinCount;
	private Rect m_flashFreeSpinRect;
	public Texture2D flash_freespin;
	public Texture2D flash_freespinTwo;
	/// <summary>
	/// Time the free-spin win was scored; the banner and its delayed sound are both timed from it.
	/// </summary>
	private float m_startTimeForWinFreeSpin;
	private bool m_isPlaySoundFreeSpin;

	//Light
	public Texture2D light_small_yellow_texture;
	public Texture2D light_big_yellow_texture;
	public Texture2D light_big_lightbule_texture;
	public Texture2D light_big_red_texture;
	public Texture2D light_big_blue_texture;
	public Texture2D light_big_green_texture;
	public Texture2D light_big_orange_texture;
	public Texture2D light_big_redpurple_texture;
	public Texture2D light_small_yellow_texture_bottom;
	public Texture2D light_big_yellow_texture_bottom;
	public Texture2D light_big_lightbule_texture_bottom;
	public Texture2D light_big_red_texture_bottom;
	public Texture2D light_big_blue_texture_bottom;
	public Texture2D light_big_green_texture_bottom;
	public Texture2D light_big_orange_texture_bottom;
	public Texture2D light_big_redpurple_texture_bottom;
	public Texture2D light_small_yellow_texture_right;
	public Texture2D light_big_blue_texture_right;
	public Texture2D light_small_yellow_texture_left;
	public Texture2D light_big_red_texture_left;
	/// <summary>
	/// Forty border lights, filled by Start so that rising indices run clockwise: top row 0 to 16
	/// left to right, right side 17 to 19 downward, bottom row 20 to 36 right to left, left side 37
	/// to 39 upward.
	/// </summary>
	private MxLightSprite[] m_lightSprites = new MxLightSprite[40];
	/// <summary>
	/// Advances one light every 0.1 s in chase mode and wraps from 39 back to 0.
	/// </summary>
	private int m_startLightIndex;
	/// <summary>
	/// Light modes, set one at a time: chase when idle, all while betting or spinning, and the win
	/// flash after a paying spin.
	/// </summary>
	private bool m_isLightNormal;
	private bool m_isLightAll;
	private bool m_isLightWin;
	/// <summary>
	/// Count-up rate for the shown win, in gold per second.
	/// </summary>
	private float m_wonSpeed;
	private float m_lightTimeInterval;

	//Game Over
	[SerializeField] public bool m_isGameOver;
	/// <summary>
	/// Time game over was detected; the game-over screen appears one second later.
	/// </summary>
	private float m_gameOverStartTime;
	public Texture2D bgGameOverTexture;
	public Texture2D btnReplayTexture;
	private Rect m_btnReplayRect;
	private Rect m_btnBackRect;
	public Texture replaybutton;
	public Texture quitbutton;
	public GUISkin replyskin;
	public GUISkin quitskin;

	 /// <summary>
	 /// Once true, randomSpritePosition no longer adjusts the draw. It is set when a spin pays gold
	 /// or free spins, and InitGameData does not clear it.
	 /// </summary>
	 [SerializeField] private bool m_isHasWon;
	/// <summary>
	/// Serialized flag; while it is true, every button press in OnGUI is ignored.
	/// </summary>
	[SerializeField] private bool m_isPause;
	// Use this for initialization
	void Start () {
		m_isLightNormal = true;
		// Reference layout is 640 by 960; on a 1280 by 1920 screen both ratios are 2 and every
		// texture-sized rect doubles.
		m_ratioX = Screen.width / 640f;
		m_ratioY = Screen.height / 960f;

		m_mainBgBgRect = new Rect(Screen.width * 0.01f,Screen.height * 0.2f,mainBgBg.width * m_ratioX,mainBgBg.height * m_ratioY);
		m_btnCoinRect = new Rect(Screen.width * 0.28f,Screen.height * 0.76f,btnCoinTexture.width * m_ratioX, btnCoinTexture.height * m_ratioY);
		m_btnMaxRect = new Rect(Screen.width * 0.48f,Screen.height * 0.76f,btnMaxTexture.width * m_ratioX, btnMaxTexture.height * m_ratioY);
		m_btnSpinRect = new Rect(Screen.width * 0.7f,Screen.height * 0.735f,btnSpinTextureDisable.width * m_ratioX, btnSpinTextureDisable.height * m_ratioY);
		m_btnPayTableRect = new Rect(Screen.width * 0.03f,Screen.height * 0.76f,btnPayTableTexture.width * m_ratioX, btnPayTableTexture.height * m_ratioY);

		m_wonRect = new Rect(Screen.width * 0.285f,Screen.height * 0.605f,120 * m_ratioX, 40 * m_ratioY);
		m_coinRect = new Rect(Screen.width * 0.125f,Screen.height * 0.605f,40 * m_ratioX, 40 * m_ratioY);
		m_creditsRect = new Rect(Screen.width * 0.55f,Screen.height * 0.605f,200 * m_ratioX, 40 * m_ratioY);

		m_lineRect = new Rect(Screen.width * 0.003f,Screen.height * 0.33f,line.width * m_ratioX,line.height * m_ratioY);
		m_freeSpinTextureRect = new Rect(Screen.width * 0.82f,Screen.height * 0.845f,freeSpinTexture.width * m_ratioX, freeSpinTexture.height * m_ratioY);
		m_freeSpinCountRect = new Rect(Screen.width * 0.835f,Screen.height * 0.85f,freeSpinTexture.width * m_ratioX, freeSpinTexture.height * m_ratioY);

		m_flashFreeSpinRect = new Rect(Screen.width * 0.5f - flash_freespin.width * m_ratioX * 0.5f, Screen.height * 0.15f,flash_freespin.width * m_ratioX, flash_freespin.height * m_ratioY);

		// The pay table starts one full screen height above the view and slides down when it is
		// opened.
		m_payTableRect = new Rect(0,-Screen.height,Screen.width,Screen.height);

		m_btnReplayRect = new Rect(Screen.width * 0.35f,Screen.height * 0.55f,btnReplayTexture.width * m_ratioX + 196, btnReplayTexture.height * m_ratioY);
		m_wonRunOutRect = new Rect(Screen.width * 0.47f,Screen.height * 0.34f,120 * m_ratioX, 60 * m_ratioY);




		// Bet and win start at zero, and the balance is taken from the shared SILVER value.
		m_won = m_note = m_coinPrevious = 0;
		m_credits = GameConstant.SILVER;
		m_coinEnable = m_maxEnable = true;
		m_spinEnable = false;
		m_isPlaySoundFreeSpin = false;
		
		//Spin data
		m_textureWidth = textureNormal[0].width * m_ratioX;
		m_textureHeight = textureNormal[0].height * m_ratioY;
		m_speed = 2000;
		// Tiles wrap once their top passes 6.5 heights above the line center; the starting strip
		// begins at 6 heights above, half a tile below that limit.
		m_topPositionY = m_lineRect.yMin + m_lineRect.height / 2 - m_textureHeight * 6.5f;
		m_lineCenter = m_lineRect.yMin + m_lineRect.height / 2;
		float startNormalPositionY = m_lineRect.yMin + m_lineRect.height / 2 - m_textureHeight * 6; //开始为normal图片的位置
		float xPositionColumn1 = Screen.width * 0.04f; //第一列出现的x坐标
		// The twelve tiles are stacked one height apart, tops running from 6 heights above to 5
		// heights below the line center, so tile 6 starts with its top on the center line.
		for (int i = 0; i < m_columnIds.Length; i++) {
			MxSpinTextures spinTextures = new MxSpinTextures(new Rect(xPositionColumn1,startNormalPositionY + i * m_textureHeight,m_textureWidth,m_textureHeight),m_columnIds[i],textureNormal[m_columnIds[i] - 1]);
			m_column1.Add(spinTextures);
		}
		float xPositionColumn2 = Screen.width * 0.365f; //第二列出现的x坐标
		for (int i = 0; i < m_columnIds.Length; i++) {
			MxSpinTextures spinTextures = new MxSpinTextures(new Rect(xPositionColumn2,startNormalPositionY + i * m_textureHeight,m_textureWidth,m_textureHeight),m_columnIds[i],textureNormal[m_columnIds[i] - 1]);
			m_column2.Add(spinTextures);
		}
		float xPositionColumn3 = Screen.width * 0.685f; //第三列出现的x坐标
		for (int i = 0; i < m_columnIds.Length; i++) {
			MxSpinTextures spinTextures = new MxSpinTextures(new Rect(xPositionColumn3,startNormalPositionY + i * m_textureHeight,m_textureWidth,m_textureHeight),m_columnIds[i],textureNormal[m_columnIds[i] - 1]);
			m_column3.Add(spinTextures);
		}
		
		//Light
		if (IsLight)
		{
			//Yellow跑马灯图片的宽高
			float light_small_yellow_texture_width = light_small_yellow_texture.width * m_ratioX;
			// Both light sizes scale width and height by m_ratioX, which keeps each light's aspect
			// ratio on any screen shape.
			float light_small_yellow_texture_height= light_small_yellow_texture.height * m_ratioX;
			//Big跑马灯图片的宽高
			float light_big_yellow_texture_width = light_big_yellow_texture.width * m_ratioX;
			float light_big_yellow_texture_height= light_big_yellow_texture.height * m_ratioX;
		
			float lightYPosition = Screen.height * 0.014f;
		
			//下标0,1
			m_lightSprites[0] = new MxLightSprite(new Rect(Screen.width * 0.025f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[1] = new MxLightSprite(new Rect(Screen.width * 0.045f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_yellow_texture);
			//下标2,3
			m_lightSprites[2] = new MxLightSprite(new Rect(Screen.width * 0.14f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[3] = new MxLightSprite(new Rect(Screen.width * 0.17f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_lightbule_texture);
			//下标4,5
			m_lightSprites[4] = new MxLightSprite(new Rect(Screen.width * 0.255f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[5] = new MxLightSprite(new Rect(Screen.width * 0.29f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_red_texture);
			//下标6,7
			m_lightSprites[6] = new MxLightSprite(new Rect(Screen.width * 0.37f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[7] = new MxLightSprite(new Rect(Screen.width * 0.4f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_blue_texture);
			//下标8,9
			m_lightSprites[8] = new MxLightSprite(new Rect(Screen.width * 0.488f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[9] = new MxLightSprite(new Rect(Screen.width * 0.52f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_green_texture);
			//下标10,11
			m_lightSprites[10] = new MxLightSprite(new Rect(Screen.width * 0.608f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[11] = new MxLightSprite(new Rect(Screen.width * 0.64f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_orange_texture);
			//下标12,13
			m_lightSprites[12] = new MxLightSprite(new Rect(Screen.width * 0.72f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[13] = new MxLightSprite(new Rect(Screen.width * 0.76f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_yellow_texture);
			//下标14,15
			m_lightSprites[14] = new MxLightSprite(new Rect(Screen.width * 0.84f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			m_lightSprites[15] = new MxLightSprite(new Rect(Screen.width * 0.877f,lightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_redpurple_texture);
			//下标16
			m_lightSprites[16] = new MxLightSprite(new Rect(Screen.width * 0.955f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture);
			
			//右边 下标17,18,19
			xPositionColumn3 = Screen.width * 0.965f;
			// xPositionColumn3 is reused here as the x position of the right-edge lights.
			m_lightSprites[17] = new MxLightSprite(new Rect(xPositionColumn3,Screen.height * 0.05f, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_right);
			m_lightSprites[18] = new MxLightSprite(new Rect(Screen.width * 0.9f,Screen.height * 0.07f, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_blue_texture_right);
			m_lightSprites[19] = new MxLightSprite(new Rect(xPositionColumn3,Screen.height * 0.13f, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_right);
			
			//下面  下标20,21,22,23,24,25,26,27,28,29,30,31,32,33,34,35,36
			
			lightYPosition = Screen.height * 0.164f;
			float startLightYPosition = Screen.height * 0.13f;
			// The bottom row is filled from index 36 down to 20, so indices run right to left; big
			// lights sit at startLightYPosition, higher on screen than the small ones.
			m_lightSprites[36] = new MxLightSprite(new Rect(Screen.width * 0.02f, lightYPosition,light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[35] = new MxLightSprite(new Rect(Screen.width * 0.045f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_redpurple_texture_bottom);
			m_lightSprites[34] = new MxLightSprite(new Rect(Screen.width * 0.135f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[33] = new MxLightSprite(new Rect(Screen.width * 0.165f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_yellow_texture_bottom);
			m_lightSprites[32] = new MxLightSprite(new Rect(Screen.width * 0.255f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[31] = new MxLightSprite(new Rect(Screen.width * 0.28f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_orange_texture_bottom);
			m_lightSprites[30] = new MxLightSprite(new Rect(Screen.width * 0.37f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[29] = new MxLightSprite(new Rect(Screen.width * 0.4f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_green_texture_bottom);
			m_lightSprites[28] = new MxLightSprite(new Rect(Screen.width * 0.488f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[27] = new MxLightSprite(new Rect(Screen.width * 0.52f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_blue_texture_bottom);
			m_lightSprites[26] = new MxLightSprite(new Rect(Screen.width * 0.605f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[25] = new MxLightSprite(new Rect(Screen.width * 0.64f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_red_texture_bottom);
			m_lightSprites[24] = new MxLightSprite(new Rect(Screen.width * 0.72f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[23] = new MxLightSprite(new Rect(Screen.width * 0.755f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_lightbule_texture_bottom);
			m_lightSprites[22] = new MxLightSprite(new Rect(Screen.width * 0.835f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			m_lightSprites[21] = new MxLightSprite(new Rect(Screen.width * 0.87f,startLightYPosition, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_yellow_texture_bottom);
			m_lightSprites[20] = new MxLightSprite(new Rect(Screen.width * 0.955f,lightYPosition, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_bottom);
			
			xPositionColumn3 = Screen.width * 0.01f;
			//左边 下标37,38,39
			m_lightSprites[39] = new MxLightSprite(new Rect(xPositionColumn3,Screen.height * 0.045f, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_left);
			m_lightSprites[38] = new MxLightSprite(new Rect(xPositionColumn3,Screen.height * 0.068f, light_big_yellow_texture_width,light_big_yellow_texture_height),light_big_red_texture_left);
			m_lightSprites[37] = new MxLightSprite(new Rect(xPositionColumn3,Screen.height * 0.124f, light_small_yellow_texture_width,light_small_yellow_texture_height),light_small_yellow_texture_left);
		}
		
		
		// Parsed once here, but every WinGold, WinGoldKinds and CanWinGold call splits each rule
		// on ',' again.
		m_payTable = m_payString.Split(';');
		
		// The looping light sound plays while idle until a bet, spin or win swaps the clip.
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = lightAudio;
		GetComponent<AudioSource>().Play();
		Debug.Log(GameConstant.SILVER);
	}
	
	// Update is called once per frame
	void Update () {
		//Back to game
		if (Input.GetKeyDown(KeyCode.Escape))
		{
    
			// Escape returns to the MasterMenu scene from any state, including mid-spin.
			SceneManager.LoadScene("MasterMenu");
		}



		// Button enable flags are recomputed from bet, credits, spin and free-spin state before
		// the reels advance this frame.
		ControlButtons();

		// yMin is exactly -10 only after the slide-in bounce has settled, so clicks during the
		// animation don't start the close.
		if (m_isShowPayTable && Input.GetMouseButtonDown(0) && m_payTableRect.yMin == -10) //在paytable界面点击会弹回去
		{
			m_isStartToEndShowPayTable = true;
		}

		//Spin滚动控制
		if (m_isSpinColumn1 && m_spinColumn1StartTime + spinTime1 + m_randomTime1 - Time.time > 0) //第一列未停下
		{
			UpdatePosition(1, m_speed); // 更新位置
		}
		else if(m_isSpinColumn1) //第一列停下
		{
			// Clearing the flag first makes this branch run once per spin; the reel then switches
			// to standing textures, snaps onto its chosen stop and plays the stop sound.
			m_isSpinColumn1 = false;
			IntoNormal(1);
			UpdatePositionForStop(1,m_stopIndex1,m_stopPosition1);
			m_stopSpinCount++;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = stopAudio;
			GetComponent<AudioSource>().Play();
		}
		if (m_isSpinColumn2 && m_spinColumn2StartTime + spinTime2 + m_randomTime2 - Time.time > 0) //第二列未停下
		{
			UpdatePosition(2, m_speed); // 更新位置
		}
		else if(m_isSpinColumn2) //第二列停下
		{
			m_isSpinColumn2 = false;
			IntoNormal(2);
			UpdatePositionForStop(2,m_stopIndex2,m_stopPosition2);
			m_stopSpinCount++;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = stopAudio;
			GetComponent<AudioSource>().Play();
		}
		if (m_isSpinColumn3 && m_spinColumn3StartTime + m_spinTime3 + m_randomTime3 - Time.time > 0) //第三列未停下
		{
			UpdatePosition(3, m_speed); // 更新位置
		}
		else if(m_isSpinColumn3) //第三列停下
		{
			m_isSpinColumn3 = false;
			IntoNormal(3);
			UpdatePositionForStop(3,m_stopIndex3,m_stopPosition3);
			m_stopSpinCount++;
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().clip = stopAudio;
			GetComponent<AudioSource>().Play();
		}
		// Scoring runs in the frame the third reel stops, and resetting the counter keeps it from
		// running again.
		if (m_stopSpinCount == 3) //三列都停下
		{
			m_spinEnable = true;
			m_stopSpinCount = 0;
			m_isWinFreeSpin = false;
			int wonGold = 0;

			//计算
			string iconValue = string.Empty;
			
			// Only a reel stopped in row 2 adds its tile's id; any other reel adds 'null', which
			// no rule symbol equals. Ids 4 and 4 with a third reel in row 1 give '4,4,null'.
			if (m_stopPosition1 == 2)
			{
				iconValue += m_column1[m_stopIndex1].id.ToString() + ","; //m_stopIndex1
			}
			else
			{
				iconValue += "null,";
			}
			if (m_stopPosition2 == 2)
			{
				iconValue += m_column2[m_stopIndex2].id.ToString() + ",";
			}
			else
			{
				iconValue += "null,";
			}
			if (m_stopPosition3 == 2)
			{
				iconValue += m_column3[m_stopIndex3].id.ToString();
			}
			else
			{
				iconValue += "null";
			}
			
			//如果中了奖则判断是否可以Free Spin
			if (WinGold(iconValue,m_payTable) == 11)
			{
				m_freeSpinCount += m_note;
				m_isWinFreeSpin = true;
			}
			else if (WinGold(iconValue,m_payTable) == 111)
			{
				m_freeSpinCount += 1 + m_note;
				m_isWinFreeSpin = true;
			}
			else if (WinGold(iconValue,m_payTable) == 13)
			{
				m_freeSpinCount += m_note;
				m_isWinFreeSpin = true;
				wonGold = 2 * m_note;
			}
			
			//2局3注为中间结果
			else if (m_note == 3) //3注
			{
				if (WinGold(iconValue,m_payTable) == 150)
				{
					wonGold = 500;
				}
				else if (WinGold(iconValue,m_payTable) == 160)
				{
					wonGold = 600;
				}
				else if (WinGold(iconValue,m_payTable) == 80)
				{
					wonGold = 300;
				}
				else if (WinGold(iconValue,m_payTable) == 50)
				{
					wonGold = 180;
				}
				else
				{
					wonGold = WinGold(iconValue,m_payTable) * 4;
				}
			}
			else //1注或2注
			{
				// Any bet other than 3 scales linearly: '4,4,null' sums to 5 because '2,11,4,0,0'
				// is skipped as covered by '5,9,4,4,0', so a bet of 2 wins 10.
				wonGold = WinGold(iconValue,m_payTable) * m_note;
			}
			
			m_won += wonGold; //叠加输赢结果

			// A paid spin's bet is used up here; while free spins remain the bet is kept for the
			// next Spin.
			if (m_freeSpinCount <= 0)
			{
				m_note = 0;
			}

			if (m_isWinFreeSpin)
			{
				m_isHasWon = true;
				// Highlights the stop tiles at once; OnGUI's win flash later toggles them between
				// bright and normal.
				Bright();
				m_isPlaySoundFreeSpin = true;
				m_startTimeForWinFreeSpin = Time.time;
			}

			if (wonGold > 0)
			{
				m_isHasWon = true;
				Bright();
				// Integer division gives a rate of half the win per second, so a win of 10 counts
				// up at 5 per second over about two seconds.
				m_wonSpeed = wonGold /2; //wonGold计算结果
				m_isLightAll = false;
				m_isLightNormal = false;
				m_isLightWin = true;
				// Looping is turned off so the win sound plays a single time.
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().clip = winAudio;
				GetComponent<AudioSource>().Play();
			}
		}
	}
	/// <summary>
	/// Returns the machine to an idle, empty state: bet, win, credits and the shared SILVER become
	/// 0, reels stop, the pay table closes, and the light chase and its looping sound restart. Tile
	/// positions and m_isHasWon are left as they are.
	/// </summary>
	public void InitGameData()
	{
		m_isGameOver = false;
		m_won = m_note = m_coinPrevious = 0;
		m_credits = 0;
		GameConstant.SILVER = 0;
		m_coinEnable = m_maxEnable = true;
		m_spinEnable = false;
		m_startLightIndex = 0;
		m_isLightNormal = true;
		m_isLightAll = false;
		m_isLightWin = false;
		m_isWinFreeSpin = false;
		m_freeSpinCount = 0;
		m_isPlaySoundFreeSpin = false;
		m_spinColumn1StartTime = 0;
		m_spinColumn2StartTime = 0;
		m_spinColumn3StartTime = 0;
		m_isSpinColumn1 = false;
		m_isSpinColumn2 = false;
		m_isSpinColumn3 = false;
		m_isSpinOn = false;

		m_randomTime1 = 0;
		m_randomTime2 = 0;
		m_randomTime3 = 0;
		m_stopSpinCount = 0;
			
		m_isShowPayTable = false;
		m_isStartToEndShowPayTable = false;
			
		// show the light
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = lightAudio;
		GetComponent<AudioSource>().Play();
		
	}
	/// <summary>
	/// Scrolls one reel upward by p_speed * deltaTime pixels; at 2000 px/s and 0.016 s each tile
	/// rises 32 px. A tile that passes m_topPositionY is moved to one height below the lowest tile,
	/// so the strip keeps its cyclic order while it spins.
	/// </summary>
	private void UpdatePosition(int p_column, float p_speed) //更新位置，通过图片列数和速度来更新位置
	{
		float scale = p_speed * Time.deltaTime;
		float maxPositionY = 0;
		 
		switch (p_column)
		{
		case 1:
			maxPositionY = 0;
			//获取y坐标的最大值，为了确保出现的图片顺序是随机的
			foreach (MxSpinTextures spinTextures in m_column1)
			{
				if (spinTextures.rect.yMin > maxPositionY)
				{
					maxPositionY = spinTextures.rect.yMin;
				}
			}
			// The wrap target is taken from the lowest tile top before this frame's movement, plus
			// one tile height.
			maxPositionY += m_textureHeight;
			foreach (MxSpinTextures spinTextures in m_column1)
			{
				//更新坐标
			spinTextures.rect = new Rect(spinTextures.rect.xMin,spinTextures.rect.yMin - scale,spinTextures.rect.width,spinTextures.rect.height);
				// The limit is checked after moving, so a tile wraps in the same frame it crosses.
				if (spinTextures.rect.yMin < m_topPositionY) //如果到达最顶端，则重设坐标
				{
					spinTextures.rect = new Rect(spinTextures.rect.xMin,maxPositionY,spinTextures.rect.width,spinTextures.rect.height);
				}
			}
			break;
		case 2:
			maxPositionY = 0;
			//获取y坐标的最大值，为了确保出现的图片顺序是随机的
			foreach (MxSpinTextures spinTextures in m_column2)
			{
				if (spinTextures.rect.yMin > maxPositionY)
				{
					maxPositionY = spinTextures.rect.yMin;
				}
			}
			maxPositionY += m_textureHeight;
			foreach (MxSpinTextures spinTextures in m_column2)
			{
				//更新坐标
				spinTextures.rect = new Rect(spinTextures.rect.xMin,spinTextures.rect.yMin - scale,spinTextures.rect.width,spinTextures.rect.height);
				if (spinTextures.rect.yMin < m_topPositionY) //如果到达最顶端，则重设坐标
				{
					spinTextures.rect = new Rect(spinTextures.rect.xMin,maxPositionY,spinTextures.rect.width,spinTextures.rect.height);
				}
			}
			break;
		case 3:
			maxPositionY = 0;
			//获取y坐标的最大值，为了确保出现的图片顺序是随机的
			foreach (MxSpinTextures spinTextures in m_column3)
			{
				if (spinTextures.rect.yMin > maxPositionY)
				{
					maxPositionY = spinTextures.rect.yMin;
				}
			}
			maxPositionY += m_textureHeight;
			foreach (MxSpinTextures spinTextures in m_column3)
			{
				//更新坐标
				spinTextures.rect = new Rect(spinTextures.rect.xMin,spinTextures.rect.yMin - scale,spinTextures.rect.width,spinTextures.rect.height);
				if (spinTextures.rect.yMin < m_topPositionY) //如果到达最顶端，则重设坐标
				{
					spinTextures.rect = new Rect(spinTextures.rect.xMin,maxPositionY,spinTextures.rect.width,spinTextures.rect.height);
				}
			}
			break;
		// Column numbers other than 1 to 3 do nothing.
		default:
			break;
		}
	}
	/// <summary>
	/// Lays all twelve tiles of a reel out around the chosen stop tile. Row 1 puts its top one
	/// height above the line center, row 2 centres it, row 3 puts its top on the center. It then
	/// stacks five tiles above and six below (six and five for row 3), walking indices with
	/// wrap-around, so 1 + 5 + 6 places every tile once. Other row values change nothing.
	/// </summary>
	private void UpdatePositionForStop(int p_column,int p_index,int p_position) //规定结果，最终找了好久才成功改成了这种方式
	{
		IList<MxSpinTextures> column = new List<MxSpinTextures>();
		
		//确定列数
		switch (p_column)
		{
		case 1:
			column = m_column1;
			break;
		case 2:
			column = m_column2;
			break;
		case 3:
			column = m_column3;
			break;
		default:
			break;
		}
		
		float positionY = 0;
		
		//上0，中间1，下2
		//规定p_index为之后重设坐标的数组下标
		//规定positionY为第一个坐标的y
		
		//获取classes中该列为中奖坐标
		switch (p_position)
		{
		case 1:
			// Row 1 with a line center of 300 and height 100: the stop tile's top is at 200, the
			// tiles above at 100 down to -300, and the tiles below at 300 up to 800.
			positionY = m_lineCenter - m_textureHeight;
			int upCountForOne = 5; //每个位置要往上或往下的个数
			int downCountForOne = 6;
			
			//重设该列此时中间位置的坐标
			column[p_index].rect = new Rect(column[p_index].rect.xMin,positionY,m_textureWidth,m_textureHeight);
			
			//重设中奖位置的坐标上方的图像
			int newIndexForOne = p_index;
			var tmpPositionYForOne = positionY;
			for (int i=1;i<=upCountForOne;i++) //上
			{
				newIndexForOne--;
				// Indices wrap modulo twelve; stop index 2 walks upward through 1, 0, 11, 10 and
				// 9.
				if (newIndexForOne < 0) //越界变为12个的最后一个
				{
					newIndexForOne = 11;
				}
				column[newIndexForOne].rect = new Rect(column[newIndexForOne].rect.xMin,tmpPositionYForOne - m_textureHeight,m_textureWidth,m_textureHeight);
				tmpPositionYForOne -= m_textureHeight;
			}
			
			//重设中奖位置的坐标下方的图像
			newIndexForOne = p_index;
			tmpPositionYForOne = positionY;
			for (int i=1;i<=downCountForOne;i++) //下
			{
				newIndexForOne++;
				if (newIndexForOne > 11) //越界变为12个的第一个
				{
					newIndexForOne = 0;
				}
				column[newIndexForOne].rect = new Rect(column[newIndexForOne].rect.xMin,tmpPositionYForOne + m_textureHeight,m_textureWidth,m_textureHeight);
				tmpPositionYForOne += m_textureHeight;
			}
			break;
			
		case 2:
			// Row 2 with center 300 and height 100 puts the stop tile at 250, spanning 250 to 350
			// around the line.
			positionY = m_lineCenter - m_textureHeight / 2;
			upCountForOne = 5;
			downCountForOne = 6;
			
			//重设该位置的坐标
			column[p_index].rect = new Rect(column[p_index].rect.xMin,positionY,m_textureWidth,m_textureHeight);
			
			newIndexForOne = p_index;
			tmpPositionYForOne = positionY;
			for (int i=1;i<=upCountForOne;i++) //上方的图片
			{
				newIndexForOne--;
				if (newIndexForOne < 0) //越界变为12个的最后一个
				{
					newIndexForOne = 11;
				}
				column[newIndexForOne].rect = new Rect(column[newIndexForOne].rect.xMin,tmpPositionYForOne - m_textureHeight,m_textureWidth,m_textureHeight);
				tmpPositionYForOne -= m_textureHeight;
			}
			newIndexForOne = p_index;
			tmpPositionYForOne = positionY;
			for (int i=1;i<=downCountForOne;i++) //下方的图片
			{
				newIndexForOne++;
				if (newIndexForOne > 11) //越界变为12个的第一个
				{
					newIndexForOne = 0;
				}
				column[newIndexForOne].rect = new Rect(column[newIndexForOne].rect.xMin,tmpPositionYForOne + m_textureHeight,m_textureWidth,m_textureHeight);
				tmpPositionYForOne += m_textureHeight;
			}
			break;
		case 3:
			// Row 3 puts the stop tile's top on the center line, so one extra tile is needed above
			// and one fewer below.
			positionY = m_lineCenter;
			//重设该位置的坐标
			column[p_index].rect = new Rect(column[p_index].rect.xMin,positionY,m_textureWidth,m_textureHeight);
			
			upCountForOne = 6;
			downCountForOne = 5;
			newIndexForOne = p_index;
			tmpPositionYForOne = positionY;
			for (int i=1;i<=upCountForOne;i++) //上方的图片
			{
				newIndexForOne--;
				if (newIndexForOne < 0) //越界变为12个的最后一个
				{
					newIndexForOne = 11;
				}
				column[newIndexForOne].rect = new Rect(column[newIndexForOne].rect.xMin,tmpPositionYForOne - m_textureHeight,m_textureWidth,m_textureHeight);
				tmpPositionYForOne -= m_textureHeight;
			}
			newIndexForOne = p_index;
			tmpPositionYForOne = positionY;
			for (int i=1;i<=downCountForOne;i++) //下方的图片
			{
				newIndexForOne++;
				if (newIndexForOne > 11) //越界变为12个的第一个
				{
					newIndexForOne = 0;
				}
				column[newIndexForOne].rect = new Rect(column[newIndexForOne].rect.xMin,tmpPositionYForOne + m_textureHeight,m_textureWidth,m_textureHeight);
				tmpPositionYForOne += m_textureHeight;
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Chooses each reel's stop index (0 to 11) and row (1 to 3) with Random.Range, whose int upper
	/// bound is exclusive. Until m_isHasWon is set, it scores the draw as Update will and, if the
	/// draw is not a free-spin result and pays nothing, may overwrite column 1's stop.
	/// </summary>
	private void randomSpritePosition() //在开始前随机出图片的位置 随机产生下标就可以了
	{
		m_stopIndex1 = Random.Range(0,12);
		m_stopIndex2 = Random.Range(0,12);
		m_stopIndex3 = Random.Range(0,12);
		m_stopPosition1 = Random.Range(1,4); //为1，2，3
		m_stopPosition2 = Random.Range(1,4);
		m_stopPosition3 = Random.Range(1,4);
		
		//开启高概率不中奖
		if (m_isHasWon == false)
		{
			//更改概率
			//计算
			string iconValue = string.Empty;
			
			if (m_stopPosition1 == 2)
			{
				iconValue += m_column1[m_stopIndex1].id.ToString() + ","; //m_stopIndex1
			}
			else
			{
				iconValue += "null,";
			}
			if (m_stopPosition2 == 2)
			{
				iconValue += m_column2[m_stopIndex2].id.ToString() + ",";
			}
			else
			{
				iconValue += "null,";
			}
			if (m_stopPosition3 == 2)
			{
				iconValue += m_column3[m_stopIndex3].id.ToString();
			}
			else
			{
				iconValue += "null";
			}
			
			// Repeats Update's scoring on the planned stops, so the outcome is known before the
			// reels move.
			int wonGold = WinGold(iconValue,m_payTable);
			//中奖非狗皮的标志位
			bool isWinNotBadResult = false;
			
			int tmpWon = 0;
			
			//随机值比較
			if (wonGold == 11 || wonGold == 111 || wonGold == 13)
			{
				isWinNotBadResult = true;
			}
			else
			{
				//2局3注为中间结果
				if (m_note == 3) //3注
				{
					if (wonGold == 150)
					{
						tmpWon = 500;
					}
					else if (wonGold == 160)
					{
						tmpWon = 600;
					}
					else if (wonGold == 80)
					{
						tmpWon = 300;
					}
					else if (wonGold == 50)
					{
						tmpWon = 180;
					}
					else
					{
						tmpWon = wonGold * 4;
					}
				}
				else //1注或2注
				{
					tmpWon = wonGold * m_note;
				}
			}
			
			//判断
			if (isWinNotBadResult == false && tmpWon <= 0)
			{
				//20%的概率可能中奖，不然80%的概率会随机结果到狗皮结果教
				if (Random.Range(1,100) <= 20 || m_credits == 0)
				{
					switch (Random.Range(1,4))
					{
					case 1:
						m_stopIndex1 = 9;
						m_stopPosition1 = 2;
						break;
						
					case 2:
						m_stopIndex1 = 9;
						m_stopPosition1 = 2;
						break;
						
					case 3:
						m_stopIndex1 = 9;
						m_stopPosition1 = 2;
						break;
						
					default:
						break;
					}
				}
			}
		}
		
	}
	/// <summary>
	/// Gives every tile in a reel its standing texture by id; used when a reel stops, when a bet
	/// follows a win, and on the dark half of the win flash.
	/// </summary>
	private void IntoNormal(int p_column) //将某列中的图片版本切换为normal
	{
		switch (p_column)
		{
		case 1:
			foreach (MxSpinTextures spinTextures in m_column1)
			{
				spinTextures.texture = textureNormal[spinTextures.id - 1];
			}
			break;
		case 2:
			foreach (MxSpinTextures spinTextures in m_column2)
			{
				spinTextures.texture = textureNormal[spinTextures.id - 1];
			}
			break;
		case 3:
			foreach (MxSpinTextures spinTextures in m_column3)
			{
				spinTextures.texture = textureNormal[spinTextures.id - 1];
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Gives every tile in a reel its spinning texture by id; Spin calls it for all three reels.
	/// </summary>
	private void IntoFuzzy(int p_column) //将某列中的图片切换为fuzzy
	{
		switch (p_column)
		{
		case 1:
			foreach (MxSpinTextures spinTextures in m_column1)
			{
				spinTextures.texture = texture[spinTextures.id - 1];
			}
			break;
		case 2:
			foreach (MxSpinTextures spinTextures in m_column2)
			{
				spinTextures.texture = texture[spinTextures.id - 1];
			}
			break;
		case 3:
			foreach (MxSpinTextures spinTextures in m_column3)
			{
				spinTextures.texture = texture[spinTextures.id - 1];
			}
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Joins the three stop indices as 'i1,i2,i3', takes the first rule CanWinGold accepts, and
	/// brightens each reel's stop tile whose index text equals one of that rule's three symbol
	/// fields. With no rule accepted, the default of five '0' fields is used, which only index 0
	/// can equal.
	/// </summary>
	private void Bright()
	{
		string tmpValue = m_stopIndex1 + "," + m_stopIndex2 + "," + m_stopIndex3;
		string[] canResult = CanWinGold(tmpValue,m_payTable);
		if (m_stopIndex1.ToString() == canResult[2] || m_stopIndex1.ToString() == canResult[3] || m_stopIndex1.ToString() == canResult[4])
		{
			IntoBright(1,m_stopIndex1);
		}
		if (m_stopIndex2.ToString() == canResult[2] || m_stopIndex2.ToString() == canResult[3] || m_stopIndex2.ToString() == canResult[4])
		{
			IntoBright(2,m_stopIndex2);
		}
		if (m_stopIndex3.ToString() == canResult[2] || m_stopIndex3.ToString() == canResult[3] || m_stopIndex3.ToString() == canResult[4])
		{
			IntoBright(3,m_stopIndex3);
		}
	}
	/// <summary>
	/// Swaps one tile to textureBright[id - 1]; p_column selects the reel as in the other column
	/// methods.
	/// </summary>
	private void IntoBright(int p_column,int p_index)
	{
		IList<MxSpinTextures> column = new List<MxSpinTextures>();
		switch (p_column)
		{
		case 1:
			column = m_column1;
			break;
		case 2:
			column = m_column2;
			break;
		case 3:
			column = m_column3;
			break;
		default:
			break;
		}
		column[p_index].texture = textureBright[column[p_index].id - 1];
	}
	/// <summary>
	/// Rebuilt every frame, later rules overriding earlier ones: bet and credits against SILVER set
	/// Coin and Max, a moving reel disables all three and sets m_isSpinOn, free spins lock Coin and
	/// Max, and a bet with all reels idle enables Spin. Otherwise Spin keeps its last value.
	/// </summary>
	private void ControlButtons() //控制按钮可显示和点击
	{
		// The bet is compared with the shared SILVER balance, which each Coin press lowers along
		// with m_credits.
		if (m_note >= GameConstant.SILVER) //bets大于等于min bet
		{
			m_coinEnable = true;
			m_maxEnable = true;
		}
		else
		{
			if (m_credits > 0) //bets小于min bet，但还有钱
			{
				m_coinEnable = true;
			}
			else //bets小于min bet，而且已经没钱了
			{
				m_coinEnable = false;
			}
			if (m_credits >= GameConstant.SILVER) //credits大于等于min bet
			{
				 m_maxEnable = true;
			}
			else
			{
				m_maxEnable = false;
			}
		}
		if (m_isSpinColumn1 || m_isSpinColumn2 || m_isSpinColumn3) //转动时按钮不可控制
		{
			m_coinEnable = false;
			m_maxEnable = false;
			m_spinEnable = false;
			m_isSpinOn = true;
		}
		else
		{
			m_isSpinOn = false;
		}
		if (m_freeSpinCount > 0) //转动次数大于0时按钮不可控制
		{
			m_coinEnable = false;
			m_maxEnable = false;
		}

		// A previous bet larger than the balance disables Spin, but a staked bet turns it back on
		// in the check below.
		if (m_coinPrevious > m_credits) //下注大于金额下注次数全清零，且Spin按钮不可用（此时需增加钱才可用）
		{
			m_spinEnable = false;
		}
		if (m_note > 0 && !m_isSpinOn) //有下注且未转动则spin按钮可用
		{
			m_spinEnable = true;
		}
	}


	/// <summary>
	/// Draws the reels beneath the machine frame, then handles Coin, Max, Spin and pay table
	/// presses, counts wins into the credits, detects game over and draws the overlays. Presses
	/// only count while no pay table, game over or pause is active.
	/// </summary>
	private void OnGUI() {
		GUI.depth = 10;
		GUI.skin = SlotMachineSkin;
		// Reels are drawn before mainBg, which covers the whole screen and is drawn over them.
		GUI.DrawTexture(m_mainBgBgRect,mainBgBg);
		foreach (MxSpinTextures spinTextures in m_column1) //显示跑动图标
		{
			GUI.DrawTexture(spinTextures.rect, spinTextures.texture);
		}
		foreach (MxSpinTextures spinTextures in m_column2) //显示跑动图标
		{
			GUI.DrawTexture(spinTextures.rect, spinTextures.texture);
		}
		foreach (MxSpinTextures spinTextures in m_column3) //显示跑动图标
		{
			GUI.DrawTexture(spinTextures.rect, spinTextures.texture);
		}
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainBg);
		
		//GUI
		if (m_coinEnable && !m_isShowPayTable && !m_isGameOver && !m_isPause)
		{
			if (GUI.Button(m_btnCoinRect, string.Empty, "btnCoin"))
			{
				// Each press moves one credit from the balance and SILVER into the bet and shows
				// the new bet. Setting the shown win to m_won ends any count-up, so the pending
				// win settles this call.
				if (m_credits > 0)
				{
					GameConstant.SILVER -= 1;
					m_credits -= 1;
					m_note += 1;
					m_coinPrevious = m_note;
					GetComponent<AudioSource>().loop = false;
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().clip = noteAudio;
					GetComponent<AudioSource>().Play();
					
					// After a win, tiles go back to standing textures before the light mode
					// changes, so none stays bright.
					if (m_isLightWin)
					{
						IntoNormal(1);
						IntoNormal(2);
						IntoNormal(3);
					}
					m_isLightAll = true;
					m_isLightNormal = false;
					m_isLightWin = false;
					m_wonForShow = m_won;
					Debug.Log("Bat");
				
				}
				else
				{
					return;
				}

			}
		}
		else
		{
			GUI.DrawTexture(m_btnCoinRect, btnCoinTextureDisable);
		}
		
		if (m_maxEnable && !m_isShowPayTable && !m_isGameOver && !m_isPause)
		{
			if (GUI.Button(m_btnMaxRect, string.Empty, "btnMax"))
			{
				// Max adds the whole balance to the bet in one go, which leaves credits at 0.
				m_note += m_credits;
				m_credits = 0;
				m_coinPrevious = m_note;
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().clip = noteAudio;
				GetComponent<AudioSource>().Play();
				
				Debug.Log("Max Bat");
				if (m_isLightWin)
				{
					IntoNormal(1);
					IntoNormal(2);
					IntoNormal(3);
				}
				m_isLightAll = true;
				m_isLightNormal = false;
				m_isLightWin = false;
				
				m_wonForShow = m_won;
			}
		}
		else
		{
			GUI.DrawTexture(m_btnMaxRect, btnMaxTextureDisable);
		}


		if (m_spinEnable && !m_isShowPayTable && !m_isGameOver && !m_isPause)
		{

			if (GUI.Button(m_btnSpinRect, string.Empty, "btnSpin"))
			{


                

				//Select bet
				if (m_note != 0)
				{
					m_coinPrevious = m_note;
					// A free spin reuses the kept bet without charging it, so only a staked bet counts as lost.
					if (m_freeSpinCount <= 0)
					{
						loseammount += m_note;
					}
					Debug.Log("Spin_1");
				}
				else if (m_coinPrevious > m_credits)
				{
					m_spinEnable = false;
					m_note = m_coinPrevious = 0;
				}
				else
				{
					
					
					// A repeat spin with no staked bet reuses the previous bet and deducts it from
					// the credits and from GameConstant.SILVER now.
					m_note = m_coinPrevious;
					m_credits -= m_note;
					loseammount += m_note;
					GameConstant.SILVER -= m_note;

					Debug.Log("Spin_3");
				}

				// The spin only starts with a nonzero bet, so the cancel case above ends here.
				if (m_note != 0)
				{
					
					//开始选
					m_spinColumn1StartTime = Time.time;
					m_spinColumn2StartTime = Time.time;
					m_spinColumn3StartTime = Time.time;
					// Random.Range(50,200) gives 50 to 199, so each reel gets 0.1 to 0.398 s
					// extra; a draw of 125 adds 0.25 s.
					m_randomTime1 = Random.Range(50,200) / 500f;
					m_randomTime2 = Random.Range(50,200) / 500f;
					m_randomTime3 = Random.Range(50,200) / 500f;
					m_isSpinColumn1 = true;
					m_isSpinColumn2 = true;
					m_isSpinColumn3 = true;
					
					//随机出位置
					randomSpritePosition();
					
					//选择切换图标为fuzzy;
					IntoFuzzy(1);
					IntoFuzzy(2);
					IntoFuzzy(3);
					m_stopSpinCount = 0;
					// A free spin is used up here when the spin starts, not when it settles.
					if (m_freeSpinCount > 0)
					{
						m_freeSpinCount--;
					}
					
					GetComponent<AudioSource>().loop = false;
					GetComponent<AudioSource>().Stop();
					GetComponent<AudioSource>().clip = spinAudio;
					GetComponent<AudioSource>().Play();
					m_isLightAll = true;
					m_isLightNormal = false;
					m_isLightWin = false;

				//select end
				}
				
				
				
			}
		}
		else if (m_isSpinOn)
		{
			GUI.DrawTexture(m_btnSpinRect, btnSpinOnTexture);
		}
		else
		{
			GUI.DrawTexture(m_btnSpinRect, btnSpinTextureDisable);
		}

		if (!m_coinEnable && !m_maxEnable && !m_spinEnable) //如果coin max和spin都不可用，说明credit为0，那么pay table按钮需要变灰
		{
			GUI.DrawTexture(m_btnPayTableRect, btnPayTableTexture);
		}
		else if (GUI.Button(m_btnPayTableRect,string.Empty,"btnPayTable") && !m_isShowPayTable && !m_isGameOver && !m_isPause)
		{
			m_isShowPayTable = true;
			m_springingTimes = 0;
			m_isStartToEndShowPayTable = false;
			// Resetting the rect and bounce phase restarts the slide from above the screen.
			m_payTableRect = new Rect(0,-Screen.height,Screen.width,Screen.height);
			
		}

		//won数值增加效果
		if (m_wonForShow < m_won)
		{
			m_wonForShow += m_wonSpeed * Time.deltaTime;
			Debug.Log(m_wonSpeed);
			Debug.Log(m_won);
			Debug.Log(m_wonSpeed);
			GameConstant.SILVER = m_credits + m_won;
		}
		else
		{
			// This branch also runs on idle calls with m_won at 0, where it adds nothing.
			m_wonForShow = m_won;
			winaamount += m_won;
			m_credits += m_won;
			m_wonForShow = m_won = 0;
			
		}
		
		// Game over triggers when no win is pending, the balance is empty and no bet is staked;
		// m_isGameOver keeps it from triggering twice.
		if (m_wonForShow == m_won && m_credits == 0 && m_note == 0 && !m_isGameOver)
		{
			
			m_isGameOver = true;
			m_gameOverStartTime = Time.time;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().clip = bgmAudio;
			GetComponent<AudioSource>().Play();
			Debug.Log("Win");
		}
		
		//无论if和else都显示won，只有credit为0时才行，所以放外面
		GUI.Label(m_wonRect, ((int)m_wonForShow).ToString(),redStyle);
		GUI.Label(m_coinRect, m_coinPrevious.ToString(),redStyle);
		GUI.Label(m_creditsRect, m_credits.ToString(),yellowStyle);
		
		GUI.DrawTexture(m_lineRect,line); //显示线条
		
		//FreeSpin
		if (m_freeSpinCount > 0)
		{
			GUI.DrawTexture(m_freeSpinTextureRect,freeSpinTexture);
			GUI.Label(m_freeSpinCountRect, m_freeSpinCount.ToString(),freeSpinStyle);
		}
		if (m_isWinFreeSpin) //赢free spin时
		{
			// The free-spin sound starts 0.2 s after the win and plays once.
			if (m_isPlaySoundFreeSpin && Time.time - m_startTimeForWinFreeSpin > 0.2f)
			{
				GetComponent<AudioSource>().Stop();
				GetComponent<AudioSource>().clip = freeSpinAudio;
				GetComponent<AudioSource>().Play();
				m_isPlaySoundFreeSpin = false;
			}
			
			// The banner alternates its two textures every half second for two seconds, then the
			// flag clears.
			if (Time.time - m_startTimeForWinFreeSpin < 0.5f)
			{
				GUI.DrawTexture(m_flashFreeSpinRect,flash_freespin);
			}
			else if (Time.time - m_startTimeForWinFreeSpin < 1f)
			{
				GUI.DrawTexture(m_flashFreeSpinRect,flash_freespinTwo);
		
			}
			else if (Time.time - m_startTimeForWinFreeSpin < 1.5f)
			{
				GUI.DrawTexture(m_flashFreeSpinRect,flash_freespin);
			
			}
			else if (Time.time - m_startTimeForWinFreeSpin < 2f)
			{
				GUI.DrawTexture(m_flashFreeSpinRect,flash_freespinTwo);
			
			}
			else
			{
				m_isWinFreeSpin = false;
			}
			
		}
		
		//Light
		if (m_isLightNormal) //正常闪烁为普通闪烁
		{
			// Time builds up in the interval, and once it passes 0.1 s the chase index moves one
			// light on.
			m_lightTimeInterval += Time.deltaTime;
			if (m_lightTimeInterval > 0.1f)
			{
				m_startLightIndex += 1;
				m_lightTimeInterval = 0;
			}
			if (m_startLightIndex > 39)
			{
				m_startLightIndex = 0;
			}
			
		}
		else if (m_isLightAll) //spin中
		{
		}
		else if (m_isLightWin) //中奖闪烁
		{
			
			
			// The win flash runs on a 1.6 s cycle: normal for the first 0.8 s, bright until 1.6 s,
			// then the timer restarts.
			m_lightTimeInterval += Time.deltaTime;
			if (m_lightTimeInterval > 0.8f) //亮时
			{
				Bright(); //变亮
				if (m_lightTimeInterval > 1.6f) //初始化时间
				{
					m_lightTimeInterval = 0;
				}
			}
			else //暗时
			{
				IntoNormal(1); //变暗
				IntoNormal(2);
				IntoNormal(3);
			}	
		}

		//PayTable界面
		if (m_isShowPayTable)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),payTableBG);
			// Slide-in bounce: falls at 600 px/s past 50, rises past -50, falls again past 0 and
			// snaps to -10, the value Update waits for before a click may close it.
			if (m_springingTimes != 3) //没有到最终位置时
			{
				m_payTableRect = new Rect(0,m_payTableRect.yMin + Time.deltaTime * m_showPayTableSpeed,Screen.width,Screen.height);
				if (m_payTableRect.yMin > 50 && m_springingTimes == 0)
				{
					m_springingTimes += 1;
					m_showPayTableSpeed = -600;
				}
				else if (m_payTableRect.yMin < -50 && m_springingTimes == 1)
				{
					m_springingTimes += 1;
					m_showPayTableSpeed = 600;
				}
				else if (m_payTableRect.yMin > 0 && m_springingTimes == 2)
				{
					m_springingTimes += 1;
					m_payTableRect = new Rect(0,-10,Screen.width,Screen.height);
				}
			}
			
			//动态结束
			if (m_isStartToEndShowPayTable)
			{
				// Closing overrides the bounce each call, rising at 600 px/s until a full screen
				// height above, then resets speed, phase and rect for the next opening.
				m_showPayTableSpeed = -600;
				m_payTableRect = new Rect(0,m_payTableRect.yMin + Time.deltaTime * m_showPayTableSpeed,Screen.width,Screen.height);
				
				if (m_payTableRect.yMin <= -Screen.height)
				{
					m_showPayTableSpeed = 600;
					m_isShowPayTable = false;
					m_springingTimes = 0;
					m_isStartToEndShowPayTable = false;
					m_payTableRect = new Rect(0,-Screen.height,Screen.width,Screen.height);
				}
				
			}
			
			//已经到最终结果时
			GUI.DrawTexture(m_payTableRect,paytableTexture);
			
		}
		
		//gameOver
		if (m_isGameOver && Time.time - m_gameOverStartTime > 1f)
		{
			
			// The game-over screen appears one second after the flag is set and draws over
			// everything else.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),payTableBG);
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),bgGameOverTexture);
			GUI.Label(m_wonRunOutRect, m_won.ToString(),replayWonStyle);

			//判断是否可以退出游戏
			if (GUI.Button(new Rect(Screen.width * 0.35f,Screen.height * 0.55f,quitbutton.width * m_ratioX, quitbutton.height * m_ratioY), string.Empty, quitskin.button))
			{


    
				// Quit writes the remaining credits back to SILVER and then calls
				// BackToBack.instant.GetAPIUpdate.
				GameConstant.SILVER = m_credits;
                BackToBack.instant.GetAPIUpdate();
                Debug.Log("Exit");
				
			}
		}
	}
	
	
	
	/// <summary>
	/// A rule matches when each nonzero symbol field pairs with a different, not yet used field of
	/// the result holding the same text, and its first field is added. Each later match is checked
	/// with Comparison against earlier matched rules, and one found covered sets isExist and is not
	/// added. '8,8,8' matches only '150,1,8,8,8' and returns 150; 'null,null,null' returns 0.
	/// </summary>
	public int WinGold (string p_value,string[] p_standards) { //计算中了多少钱的方法，原理是从上到下比较数组中保存的结果，只有能匹配上规定中的规则才会返回钱数
		string[] a = p_value.Split(',');
		List<string[]> comparedArray = new List<string[]>();
		int returnValue = 0;
		bool isExist = false;
		
		for (int i = 0; i < p_standards.Length; i++) {
			string[] b = p_standards[i].Split(',');
			if (Comparison(a, b)) {//当返回true时，是完全匹配的，即当前返回值对了一次，继续比较
				comparedArray.Add(b);//将匹配的规则保存，不然出现T、三个0结果，无法区分
				if (comparedArray.Count > 1) {//当存在两个相同结果时，保证不会重复计算
					for (int j = 0;j < comparedArray.Count-1; j++)
					{
						if (Comparison(comparedArray[j], b))
						{
							isExist = true;
							break;
						}
					}
					if (!isExist)
					{
						 returnValue += int.Parse(b[0]);
					}
				}
				else {
					returnValue += int.Parse(b[0]);
				}
			}
		}
		
		return returnValue;
	}
	/// <summary>
	/// Uses the same matching as WinGold but sums the second field of each matched rule.
	/// </summary>
	public int WinGoldKinds (string p_value,string[] p_standards) {//计算中了多少钱的方法，原理是从上到下比较数组中保存的结果，只有能匹配上规定中的规则才会返回钱数
		string[] a = p_value.Split(',');
		List<string[]> comparedArray = new List<string[]>();
		int returnValue = 0;
		bool isExist = false;
		
		for (int i = 0; i < p_standards.Length; i++) {
			string[] b = p_standards[i].Split(',');
			if (Comparison(a, b)) {//当返回true时，是完全匹配的，即当前返回值对了一次，继续比较
				comparedArray.Add(b);//将匹配的规则保存，不然出现T、三个0结果，无法区分
				if (comparedArray.Count > 1) {//当存在两个相同结果时，保证不会重复计算
					for (int j = 0;j < comparedArray.Count-1; j++)
					{
						if (Comparison(comparedArray[j], b))
						{
							isExist = true;
							break;
						}
					}
					if (!isExist)
					{
						returnValue += int.Parse(b[1]);
					}
				}
				else {
					returnValue += int.Parse(b[1]);
				}
			}
		}
		
		return returnValue;
	}
	
	/// <summary>
	/// Returns the first rule that CanComparison accepts, stopping there; with none it returns five
	/// '0' fields, so callers can still read fields 2 to 4.
	/// </summary>
	public string[] CanWinGold (string p_value,string[] p_standards) {
		string[] returnValue = {"0","0","0","0","0"};
		string[] a = p_value.Split(',');
		
		for (int i = 0; i < p_standards.Length; i++) {
			string[] b = p_standards[i].Split(',');
			if (CanComparison(a, b)) {
				returnValue = b;
				break;
			}
		}
		
		return returnValue;
	}
	/// <summary>
	/// Works like Comparison, except a result field of '0' pairs with any symbol. '0,0,8' accepts
	/// '150,1,8,8,8': the first two 8s take the two '0' fields and the third takes the 8.
	/// </summary>
	public bool CanComparison (string[] p_a,string[] p_b) { //通过是否可以中奖比较
		bool state = true;
		List<int> comparedIndexList = new List<int>();
		
		for (int j = 2; j < p_b.Length; j++) {
			
			if (p_b[j] != "0") {
				state = false;
				for (int q = 0; q < p_a.Length; q++) {
					
					if (!comparedIndexList.Contains(q)) {
						if (p_b[j] == p_a[q] || p_a[q] == "0") {
							state = true;
							comparedIndexList.Add(q);
							break;
						}
					}
				}
				
				if(!state) {
					break;
				}
			}
		}
		return state;
	}
	
	/// <summary>
	/// Pairs each nonzero symbol in fields 2 onward with the first unused field of p_a holding the
	/// same text, searching left to right, and fails as soon as one symbol finds no field.
	/// '4,8,null' against '5,9,8,4,0' pairs 8 with index 1 and 4 with index 0, so it returns true.
	/// </summary>
	public bool Comparison (string[] p_a,string[] p_b) { //通过是否完全匹配比较
		bool state = true;
		List<int> comparedIndexList = new List<int>();
		
		for (int j = 2; j < p_b.Length; j++) {
			if (p_b[j] != "0") {
				state = false;
				for (int q = 0; q < p_a.Length; q++) {
					if (!comparedIndexList.Contains(q) && p_b[j] == p_a[q]) {
						state = true;
						comparedIndexList.Add(q);
						break;
					}
				}
				if(!state) {
					break;
				}
			}
		}
		return state;
	}
}
