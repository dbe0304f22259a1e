/*
 * Runs a turn-based board race game as one XNA Game subclass whose Update and Draw both branch on
 * a single mode field, Game_Mode. That field steps through title, help, credits, player count,
 * controller join, main game, event video and win states. Each Load_ mode calls its loader once,
 * moves to the matching Play_ mode and sets GameModeChange so that Draw skips one frame. Most
 * exits from a screen call Content.Unload, so every loader reloads everything its screen draws.
 * Input comes from four gamepad snapshots taken at the top of each Update, and menu actions fire
 * only on the frame a button goes from released to pressed. Inside the main game a second field,
 * Player_Mode, walks the active player through the turn, and SwitchToNextPlayer closes each turn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BugRace
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor so that the preferred 1280 by 720 back buffer is set before
        /// the graphics device exists.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Counts Update calls while the game runs in trial mode and wraps from 61 back to 0, so it
        /// holds values 0 to 60. Draw shows the title screen's "Trial Mode" label only above 30,
        /// which makes the label blink at about half duty.
        /// </summary>
        public int TrialModeCounter;


        //Other Game Objects
        public GamePauseMenu ThePauseMenu;
        public Texture2D PauseMenuBackground;

        //Game control Vars
        public MasterGameMode Game_Mode;
        /// <summary>
        /// Set whenever Game_Mode moves to a new screen. The next Draw clears the flag instead of
        /// drawing, so one black frame is shown rather than a frame drawn with textures that
        /// Content.Unload has just released or that are not yet loaded.
        /// </summary>
        public bool GameModeChange;
        /// <summary>
        /// Recomputed on every main-game Update: 1 if any player's assigned pad is disconnected,
        /// otherwise 0. While it is 1, pausing, the pause menu and all turn logic are frozen until
        /// the pad returns.
        /// </summary>
        public int Pause_ReconnectControllers;
        /// <summary>
        /// Pause menu state for the main game: 0 means no menu, 1 means the menu is open, and 255
        /// is the value that sends the game back to the title. It is overwritten each frame by
        /// ThePauseMenu.Update while the menu is open.
        /// </summary>
        public int Pause_QuitMenu;
        /// <summary>
        /// Index i holds pad i's state for this frame and for the previous frame. Comparing the two
        /// gives edge detection: an action fires only when a button is pressed now and was released
        /// last frame, so holding a button fires once.
        /// </summary>
        public GamePadState[] GamePads, GamePads_Last;
        /// <summary>
        /// The pad, from 0 to 3, that chose Start Game on the title screen. Only this pad drives
        /// the player-count menu, Back, and Start on the join screen.
        /// </summary>
        public int StartingGamePad;
        /// <summary>
        /// Maps player slot to pad index. -1 means the slot is unassigned. A one-player game puts
        /// the same pad in slots 0 and 1, and the join screen lets each slot be claimed by
        /// whichever pad presses that slot's button first.
        /// </summary>
        public int[] PlayerGamePads;
        /// <summary>
        /// Per-slot flag that Draw reads to show a "Reconnect Controller n" message. In the menus
        /// the index used is StartingGamePad; in the main game and on the win screen it is the
        /// player slot.
        /// </summary>
        bool[] ReconnectController;

        //Gameboard
        public Texture2D Background_Texture;
        public GameBoard Game_Board;

        /// <summary>
        /// One walk sheet for each of the eight Compass directions, followed by idle, wave and
        /// knocked-out sheets. All are loaded in LoadMainGame.
        /// </summary>
        public Texture2D Texture_Ant_Walk_N;
        public Texture2D Texture_Ant_Walk_NE;
        public Texture2D Texture_Ant_Walk_E;
        public Texture2D Texture_Ant_Walk_SE;
        public Texture2D Texture_Ant_Walk_S;
        public Texture2D Texture_Ant_Walk_SW;
        public Texture2D Texture_Ant_Walk_W;
        public Texture2D Texture_Ant_Walk_NW;
        public Texture2D Texture_Ant_Idle;
        public Texture2D Texture_Ant_Wave;
        public Texture2D Texture_Ant_KnockedOut;
        /// <summary>
        /// One ant per player, created in LoadMainGame. By then NumberOfPlayers is at least two,
        /// because a one-player choice is turned into two players with a computer opponent before
        /// the main game loads.
        /// </summary>
        public Ant[] Ants;

        //Player Control
        public PlayerModeList Player_Mode;
        /// <summary>
        /// Index into Ants, PlayerGamePads and the per-player flags for the player whose turn it
        /// is. After someone reaches the last square it is left unchanged, so the win screen reads
        /// it to name the winner.
        /// </summary>
        public int ActivePlayer;
        /// <summary>
        /// Set when a player lands on a red event square. On that player's next StartQuestion, the
        /// miss-a-go banner runs instead of a turn, and then the flag is cleared.
        /// </summary>
        public bool[] Player_MissAGo;
        public bool[] Player_BonusTurn;
        public Miss_A_Go MissAGo;
        public BonusTurn Bonus_Turn;
        public PlayerName PlayerNumber;

        //Roll Spinner
        public Texture2D Texture_Spinner;
        public Spinner Game_Spinner;

        //The Question
        public Texture2D Texture_Q_Numebers;
        public TheQuestion Game_Question;

        //Video Player
        public Video Video_File;
        public VideoPlayer VidPlayer;
        public Texture2D VideoTexture;


        /// <summary>
        /// Chosen on the player-count menu as 1 to 4. A choice of 1 is rewritten to 2, with
        /// ComputerPlayer set, before the main game loads.
        /// </summary>
        public int NumberOfPlayers;
        /// <summary>
        /// When true, slot 1 is played automatically. The main game passes Fake_Auto_Key to the
        /// question and spinner on that player's turns, and the on-screen player label is set to -1
        /// for that slot.
        /// </summary>
        public bool ComputerPlayer;

        public int Screen_Width;
        public int Screen_Height;
        public Random Rand;
        public SpriteFont Font;
        public SpriteFont FontSmall;

        public string[] PlayerNames;

        //Sound Effects
        public SoundEffect SE_ForestAmbient;
        public SoundEffectInstance SEInstance_ForestAmbient;
        public SoundEffect SE_FootStepLeft;
        public SoundEffectInstance SEInstance_FootStepLeft;
        public SoundEffect SE_FootStepRight;
        public SoundEffectInstance SEInstance_FootStepRight;
        public SoundEffect SE_SpinClick;
        public SoundEffectInstance[] SEInstance_SpinClick;
        public SoundEffect SE_MissAGo;
        public SoundEffectInstance SEInstance_MissAGo;
        public SoundEffect SE_CorrectAnswer;
        public SoundEffectInstance SE_Instance_CorrectAnswer;
        public SoundEffect SE_WrongAnswer;
        public SoundEffectInstance SE_Instance_WrongAnswer;
        public SoundEffect SE_ButtonClick;
        public SoundEffectInstance SE_Instance_ButtonClick;
        public SoundEffect SE_AntHello;
        public SoundEffectInstance SE_Instance_AntHello;
        public SoundEffect SE_Bonus;
        public SoundEffectInstance SE_Instance_Bonus;
        
        


        //Title Screen
        public int Title_Menu;
        bool Finished_Animation;

        /// <summary>
        /// Overwritten from Guide.IsTrialMode at the start of every Update. Trial mode forces the
        /// same event video and shows the trial banner during videos.
        /// </summary>
        public bool IsDemoMode = true;

        /// <summary>
        /// Written by CalcDestinationOffSquare with the chosen step-off direction. Nothing in the
        /// shown Draw prints it.
        /// </summary>
        public string DebugText = "Debug:";
        /// <summary>
        /// Vertical position of the help text. Stick input moves it by 3 pixels per frame, and it
        /// is clamped between -2200 and 240. The logo is drawn 210 pixels above it, so the logo
        /// scrolls with the text.
        /// </summary>
        public int TextY = 100;

        //Player Mode
        public BaseSprite PlayerSelect_A_Button;
        public BaseSprite PlayerSelect_B_Button;
        public BaseSprite PlayerSelect_X_Button;
        public BaseSprite PlayerSelect_Y_Button;
        public BaseSprite PlayerSelect_Num_1;
        public BaseSprite PlayerSelect_Num_2;
        public BaseSprite PlayerSelect_Num_3;
        public BaseSprite PlayerSelect_Num_4;
        public BaseSprite GuideButton1;
        public BaseSprite GuideButton2;
        public BaseSprite GuideButton3;
        public BaseSprite GuideButton4;
        public BaseSprite GuideButtonNone;
        public Texture2D Texture_TheLogo;
        public BaseSprite TheLogo;
        public BaseSprite StartButton;
        public Texture2D Texture_PlayerSelectExtra;


        /// <summary>
        /// X coordinates of board points, 62 entries. Entry n pairs with entry n of PathY, and all
        /// values lie inside the 2048 by 1536 board texture that LoadMainGame draws.
        /// </summary>
        public int[] PathX = new int[] {
            450, 450, 564, 668, 779, 931, 1056, 1188, 1310, 1427, 1576, 1706, 1775, 1807, 1787, 1698, 1575, 1454, 1339,
            1212, 1065, 942, 796, 656, 532, 444, 453, 536, 672, 799,
            919, 1043, 1184, 1302, 1424, 1560, 1699, 1796, 1759, 1710, 1660, 1586,
            1552, 1483, 1366, 1301, 1298, 1301, 1259, 1147, 1025, 935, 887, 861,
            850, 751, 684, 624, 528, 434, 319, 319 };
        /// <summary>
        /// Y coordinates matching PathX entry for entry. Both arrays have 62 entries, so the same
        /// index reads one point from each.
        /// </summary>
        public int[] PathY = new int[] {
            1327,1327, 1263, 1174, 1124, 1124,1150, 1198, 1276, 1320, 1336, 1287, 1190, 1101, 994, 908,
            902, 951, 988, 992, 961, 949, 967, 968, 976, 906, 813, 742, 693,
            686, 694, 711, 745, 763, 762, 748, 722, 680, 590, 509, 444, 364, 281,
            206, 194, 254, 334, 410, 497, 512, 502, 437, 363, 275, 207, 206, 262,
            324, 335, 283, 161, 161};
        /// <summary>
        /// Eight headings in clockwise order starting at North. CalcDestinationOffSquare maps each
        /// heading to a pixel offset.
        /// </summary>
        public enum Compass {North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest};
        /// <summary>
        /// One heading per board square, 60 entries for squares 0 through 59. The roll cap of 59 in
        /// the main game keeps any target square inside this table. CalcDestinationOffSquare looks
        /// up the ant's target square here to decide which way the ant steps off its square.
        /// </summary>
        public Compass[] StepOffDirection = new Compass[]{ 
            Compass.SouthEast, Compass.SouthEast, Compass.NorthWest, Compass.NorthWest, Compass.North, Compass.North, Compass.NorthEast,
        Compass.NorthEast, Compass.NorthEast, Compass.North, Compass.South, Compass.NorthWest, Compass.East, Compass.West,
        Compass.East, Compass.NorthEast, Compass.North, Compass.North, Compass.North, Compass.North,
        Compass.North, Compass.North, Compass.North, Compass.North, Compass.NorthEast, Compass.West,
        Compass.NorthWest, Compass.NorthWest, Compass.NorthWest, Compass.North, Compass.North, Compass.North,
        Compass.North, Compass.North,
        Compass.North, Compass.North, Compass.NorthWest, Compass.East, Compass.East, Compass.East,
        Compass.East, Compass.East, Compass.East, Compass.NorthEast, Compass.NorthWest, Compass.NorthWest,
        Compass.West, Compass.East, Compass.NorthWest, Compass.North,
        Compass.North, Compass.NorthEast, Compass.East, Compass.East, Compass.North, Compass.NorthWest,
        Compass.NorthWest, Compass.NorthWest, Compass.North, Compass.NorthWest
        };

        /// <summary>
        /// The resolution has to be requested here, before Initialize runs, because the device
        /// manager applies the preferred back buffer size when it creates the device.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            Screen_Height = 720;
            Screen_Width = 1280;
            graphics.PreferredBackBufferWidth = Screen_Width;
            graphics.PreferredBackBufferHeight = Screen_Height;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Gamer services must be set up before Update can call GamerServicesDispatcher.Update
            // and read Guide.IsTrialMode every frame.
            GamerServicesDispatcher.WindowHandle = Window.Handle;
            GamerServicesDispatcher.Initialize(Services);

            // Start in a Load_ mode so that the first Update loads the title assets and then moves
            // to Play_Title_Screen.
            Game_Mode = MasterGameMode.Load_Title_Screen;
            GamePads = new GamePadState[4];
            GamePads_Last = new GamePadState[4];
            // Every slot starts unassigned (-1). The join screen and the one-player path fill the
            // slots later.
            PlayerGamePads = new int[4];
            PlayerGamePads[0] = -1;
            PlayerGamePads[1] = -1;
            PlayerGamePads[2] = -1;
            PlayerGamePads[3] = -1;
            // A new bool array already holds false in every element, so these assignments do not
            // change its contents.
            ReconnectController = new bool[4];
            ReconnectController[0] = false;
            ReconnectController[1] = false;
            ReconnectController[1] = false;

            // In XNA, base.Initialize also calls LoadContent, so the SpriteBatch and Rand exist
            // before the first Update.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Shared by the video pick on event squares and the ants' random start positions. It
            // is also reachable by other objects through this public field.
            Rand = new Random();
        }
        /// <summary>
        /// Called once from Load_Title_Screen after Content.Unload has cleared the earlier screen's
        /// assets. The background and the font must be loaded again here because Draw uses both.
        /// </summary>
        public void LoadTitleScreen()
        {
            Background_Texture = Content.Load<Texture2D>("TitleScreen");

            PlayerNames = new string[] { "Player 1", "Player 2", "Player 3", "Player 4" };
            Font = Content.Load<SpriteFont>("SpriteFont2");

            // The highlight always starts on Start Game. Values 0 to 3 mean Start Game, Help,
            // Credits and Quit Game.
            Title_Menu = 0;
        }
        /// <summary>
        /// Loads only what the credits screen draws. Help and credits do not unload content when
        /// they return to the title, so the title loader's Content.Load calls can be served from
        /// the content manager's cache.
        /// </summary>
        public void LoadCreditsScreen()
        {
            Background_Texture = Content.Load<Texture2D>("Menu_BackGround"); 
            Texture_TheLogo = Content.Load<Texture2D>("Logo_512");

            TheLogo = new BaseSprite(Texture_TheLogo, new Rectangle(0, 0, 512, 256), Screen_Width / 2, -20, 256, 0, 0, 1, false);
            Font = Content.Load<SpriteFont>("SpriteFont2");
        }
        /// <summary>
        /// Same assets as the credits screen. In addition, the scroll is reset so the help text
        /// starts at the top each time the screen opens.
        /// </summary>
        public void LoadHelpScreen()
        {
            Background_Texture = Content.Load<Texture2D>("Menu_BackGround");
            Texture_TheLogo = Content.Load<Texture2D>("Logo_512");

            TheLogo = new BaseSprite(Texture_TheLogo, new Rectangle(0, 0, 512, 256), Screen_Width / 2, -20, 256, 0, 0, 1, false);
            Font = Content.Load<SpriteFont>("SpriteFont2");
            // 240 is also the upper clamp in Play_Help_Screen, so the text cannot be scrolled
            // above its starting point.
            TextY = 240; //Back to the top
        }

        /// <summary>
        /// Builds the "How many players?" screen: four face-button icons with a number beside each.
        /// The layout matches the Update mapping of A to 1, B to 2, X to 3 and Y to 4.
        /// </summary>
        public void LoadPlayerNumberMenu()
        {
            Background_Texture = Content.Load<Texture2D>("Menu_BackGround");
            Texture_Q_Numebers = Content.Load<Texture2D>("Question_Numbers");
            Texture_TheLogo = Content.Load<Texture2D>("Logo_512");

            // Moves the whole group 90 pixels down so that the logo and the title text stay clear
            // above it.
            int YOFF = 90;

            // The four buttons form a diamond around (640, 450) on a 1280 by 720 screen, laid out
            // like a gamepad: A below, B right, X left and Y above, each 60 pixels from the
            // centre.
            PlayerSelect_A_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(210, 152, 72, 72),
                                                    Screen_Width / 2, Screen_Height / 2 + 60 + YOFF, 36, 36, 0);
            PlayerSelect_B_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(280, 152, 72, 72),
                                                    Screen_Width / 2 + 60, Screen_Height / 2 + YOFF, 36, 36, 0);
            PlayerSelect_X_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(140, 152, 72, 72),
                                                    Screen_Width / 2 - 60, Screen_Height / 2 + YOFF, 36, 36, 0);
            PlayerSelect_Y_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(70, 152, 72, 72),
                                                    Screen_Width / 2, Screen_Height / 2 - 60 + YOFF, 36, 36, 0);

            // Each number sits 130 pixels from the same centre, on the same side as its button.
            // For example, 1 is at (640, 580), directly below A at (640, 510).
            PlayerSelect_Num_1 = new BaseSprite(Texture_Q_Numebers, new Rectangle(77, 0, 62, 74), 
                                                    Screen_Width / 2, Screen_Height / 2 + 130 + YOFF, 31, 37, 0);
            PlayerSelect_Num_2 = new BaseSprite(Texture_Q_Numebers, new Rectangle(146, 0, 62, 74), 
                                                    Screen_Width / 2 + 130, Screen_Height / 2 + YOFF, 31, 37, 0);
            PlayerSelect_Num_3 = new BaseSprite(Texture_Q_Numebers, new Rectangle(217, 0, 62, 74), 
                                                    Screen_Width / 2 - 130, Screen_Height / 2 + YOFF, 31, 37, 0);
            PlayerSelect_Num_4 = new BaseSprite(Texture_Q_Numebers, new Rectangle(282, 0, 66, 74), 
                                                    Screen_Width / 2, Screen_Height / 2 - 130 + YOFF, 33, 37, 0);

            TheLogo = new BaseSprite(Texture_TheLogo, new Rectangle(0, 0, 512, 256), Screen_Width / 2, -20, 256, 0, 0, 1, false);
            Font = Content.Load<SpriteFont>("SpriteFont2");
        }
        /// <summary>
        /// Builds the controller-join screen. The button sprites created here are moved by Draw
        /// each frame to sit beside their join row, so their positions here only matter until the
        /// first draw.
        /// </summary>
        public void LoadPlayerSelectMenu()
        {
            Background_Texture = Content.Load<Texture2D>("Menu_BackGround");
            Texture_Q_Numebers = Content.Load<Texture2D>("Question_Numbers");
            Texture_PlayerSelectExtra = Content.Load<Texture2D>("PlayerSelect_Buttons");
            Texture_TheLogo = Content.Load<Texture2D>("Logo_512");

            int YOFF = 90;

            PlayerSelect_A_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(210, 152, 72, 72),
                                                    Screen_Width / 2, Screen_Height / 2 + 60 + YOFF, 36, 36, 0);
            PlayerSelect_B_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(280, 152, 72, 72),
                                                    Screen_Width / 2 + 60, Screen_Height / 2 + YOFF, 36, 36, 0);
            PlayerSelect_X_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(140, 152, 72, 72),
                                                    Screen_Width / 2 - 60, Screen_Height / 2 + YOFF, 36, 36, 0);
            PlayerSelect_Y_Button = new BaseSprite(Texture_Q_Numebers, new Rectangle(70, 152, 72, 72),
                                                    Screen_Width / 2, Screen_Height / 2 - 60 + YOFF, 36, 36, 0);

            // One guide-button icon per pad index 0 to 3, plus a "none" icon for an unassigned
            // slot. Draw repositions them per row, so the position given here is only a starting
            // value.
            GuideButton1 = new BaseSprite(Texture_PlayerSelectExtra, new Rectangle(0, 0, 75, 75), 20, 20, 37, 37, 0);
            GuideButton2 = new BaseSprite(Texture_PlayerSelectExtra, new Rectangle(75, 0, 75, 75), 20, 20, 37, 37, 0);
            GuideButton3 = new BaseSprite(Texture_PlayerSelectExtra, new Rectangle(0, 75, 75, 75), 20, 20, 37, 37, 0);
            GuideButton4 = new BaseSprite(Texture_PlayerSelectExtra, new Rectangle(75, 75, 75, 75), 20, 20, 37, 37, 0);
            GuideButtonNone = new BaseSprite(Texture_PlayerSelectExtra, new Rectangle(150, 0, 75, 75), 20, 20, 37, 37, 0);

            TheLogo = new BaseSprite(Texture_TheLogo, new Rectangle(0, 0, 512, 256), Screen_Width / 2, -20, 256, 0, 0, 1, false);
            // Drawn under the join rows once every slot has a pad, next to the "Press to begin"
            // text, which leaves a gap for this icon.
            StartButton = new BaseSprite(Texture_Q_Numebers, new Rectangle(386, 152, 92, 82),
                                                    Screen_Width / 2 - 45, Screen_Height / 2 + 156 + YOFF, 46, 41, 0);
            Font = Content.Load<SpriteFont>("SpriteFont2");
        }

        /// <summary>
        /// Loads everything the board game needs and builds its objects. It runs once per game from
        /// Load_Main_Game, right before SetUpGameVars, which depends on the Ants array created
        /// here.
        /// </summary>
        public void LoadMainGame()
        {
            Background_Texture = Content.Load<Texture2D>("Board");
            // The board texture is 2048 by 1536, larger than the 1280 by 720 screen. The board
            // object is centred on screen and later panned to follow ants through SetBoardMode.
            Game_Board = new GameBoard(Background_Texture, new Rectangle(0, 0, 2048, 1536), Screen_Width / 2, Screen_Height / 2);
            Game_Board.SetBoardMode(BoardStates.GamePad, 1, 1);

            Texture_Ant_Walk_N = Content.Load<Texture2D>("Ant_Walk_North");
            Texture_Ant_Walk_NE = Content.Load<Texture2D>("Ant_Walk_NE");
            Texture_Ant_Walk_E = Content.Load<Texture2D>("Ant_Walk_East");
            Texture_Ant_Walk_SE = Content.Load<Texture2D>("Ant_Walk_SE");
            Texture_Ant_Walk_S = Content.Load<Texture2D>("Ant_Walk_South");
            Texture_Ant_Walk_SW = Content.Load<Texture2D>("Ant_Walk_SW");
            Texture_Ant_Walk_W = Content.Load<Texture2D>("Ant_Walk_West");
            Texture_Ant_Walk_NW = Content.Load<Texture2D>("Ant_Walk_NW");
            Texture_Ant_Idle = Content.Load<Texture2D>("Ant_Idle");
            Texture_Ant_Wave = Content.Load<Texture2D>("Ant_Wave");
            Texture_Ant_KnockedOut = Content.Load<Texture2D>("Ant_KnockedOut");

            Texture_PlayerSelectExtra = Content.Load<Texture2D>("PlayerSelect_Buttons");
            PlayerNumber = new PlayerName(Screen_Width, Screen_Height, Texture_PlayerSelectExtra);
            // The on-screen player label starts on player 1. SwitchToNextPlayer updates it on
            // every turn change.
            PlayerNumber.SetPlayer(0);

            

            //Load the spinner
            Texture_Spinner = Content.Load<Texture2D>("Spinner");
            Game_Spinner = new Spinner(Texture_Spinner, this);


            Texture_Q_Numebers = Content.Load<Texture2D>("Question_Numbers");
            Game_Question = new TheQuestion(Texture_Q_Numebers);


            // Sized by NumberOfPlayers, which is 2 to 4 here. Code that indexes Ants up to 3
            // therefore checks NumberOfPlayers first.
            Ants = new Ant[NumberOfPlayers];
            for (int i = 0; i < NumberOfPlayers; i++)
            {
                // Each ant starts at a random point within 2000 by 1500 of the board.
                // SetUpGameVars moves every ant to its fixed starting spot right after this.
                Ants[i] = new Ant(Texture_Ant_Walk_SE, Rand.Next(2000), Rand.Next(1500), 128, 0, 12, 4, 64, 110, 0, 1, true);
            }

            


            // Banner objects for a missed turn and a bonus turn. Each is sized to the screen and
            // started later by the main-game state machine.
            MissAGo = new Miss_A_Go(Screen_Width, Screen_Height);
            Bonus_Turn = new BonusTurn(Screen_Width, Screen_Height);
            Player_MissAGo = new bool[] { false, false, false, false };
            Player_BonusTurn = new bool[4];

            // The main game swaps Font to the larger SpriteFont1 and keeps SpriteFont2 as
            // FontSmall. The menus use SpriteFont2 as Font, so each loader sets Font again.
            Font = Content.Load<SpriteFont>("SpriteFont1");
            FontSmall = Content.Load<SpriteFont>("SpriteFont2");

            PauseMenuBackground = Content.Load<Texture2D>("Menu_BackGround");
            ThePauseMenu = new GamePauseMenu(PauseMenuBackground);

            SE_ForestAmbient = Content.Load<SoundEffect>("ForestAmbient");
            SEInstance_ForestAmbient = SE_ForestAmbient.CreateInstance();
            SE_FootStepLeft = Content.Load<SoundEffect>("FootStepLeft");
            SEInstance_FootStepLeft = SE_FootStepLeft.CreateInstance();
            SEInstance_FootStepLeft.IsLooped = false;
            SE_FootStepRight = Content.Load<SoundEffect>("FootStepRight");
            SEInstance_FootStepRight = SE_FootStepRight.CreateInstance();
            SEInstance_FootStepRight.IsLooped = false;
            SE_SpinClick = Content.Load<SoundEffect>("SpinClick");
            SE_CorrectAnswer = Content.Load<SoundEffect>("Correct");
            SE_Instance_CorrectAnswer = SE_CorrectAnswer.CreateInstance();
            SE_Instance_CorrectAnswer.IsLooped = false;
            SE_WrongAnswer = Content.Load<SoundEffect>("Wrong");
            SE_Instance_WrongAnswer = SE_WrongAnswer.CreateInstance();
            SE_Instance_WrongAnswer.IsLooped = false;
            SE_ButtonClick = Content.Load<SoundEffect>("ButtonClick");
            SE_Instance_ButtonClick = SE_ButtonClick.CreateInstance();
            SE_Instance_ButtonClick.IsLooped = false;
            SE_AntHello = Content.Load<SoundEffect>("Ant_Hello");
            SE_Instance_AntHello = SE_AntHello.CreateInstance();
            SE_Instance_AntHello.IsLooped = false;
            SE_Bonus = Content.Load<SoundEffect>("BonusBounce");
            SE_Instance_Bonus = SE_Bonus.CreateInstance();
            SE_Instance_Bonus.IsLooped = false;
            
            
            

            // Eight separate instances of the same click sound. Each instance can play on its own,
            // so several clicks can overlap instead of cutting each other off.
            SEInstance_SpinClick = new SoundEffectInstance[8];

            for(int j = 0; j < 8; j++)
            {
                SEInstance_SpinClick[j] = SE_SpinClick.CreateInstance();
                SEInstance_SpinClick[j].IsLooped = false;
            }


            SE_MissAGo = Content.Load<SoundEffect>("MissGo");
            SEInstance_MissAGo = SE_MissAGo.CreateInstance();
            SEInstance_MissAGo.IsLooped = false;

            // The ambient loop starts when the board loads. The event-video states pause it and
            // resume it around each video.
            SEInstance_ForestAmbient.IsLooped = true;
            SEInstance_ForestAmbient.Play();
        }



        /// <summary>
        /// Puts ants, turn state and flags into their new-game values. It must run after
        /// LoadMainGame, and it is called in that order from Load_Main_Game. Slots 2 and 3 exist
        /// only for three or four players, so each of their lines is guarded by a NumberOfPlayers
        /// check.
        /// </summary>
        protected void SetUpGameVars()
        {
            
            Ants[0].SetAnimMode(AntModeList.Idle, 0, this);
            Ants[1].SetAnimMode(AntModeList.Idle, 5, this);
            if (NumberOfPlayers > 2)
            {
                Ants[2].SetAnimMode(AntModeList.Idle, 9, this);
            }
            if (NumberOfPlayers > 3)
            {
                Ants[3].SetAnimMode(AntModeList.Idle, 2, this);
            }
            

            // Fixed start cluster near the first square. The board is panned to ant 0's spot (365,
            // 1221) at the end of this method, so the first player's ant is in view.
            Ants[0].SetX(365);
            Ants[0].SetY(1221);
            Ants[1].SetX(305);
            Ants[1].SetY(1253);
            if (NumberOfPlayers > 2)
            {
                Ants[2].SetX(438);
            }
            if (NumberOfPlayers > 2)
            {
                Ants[2].SetY(1214);
            }
            if (NumberOfPlayers > 3)
            {
                Ants[3].SetX(254);
            }
            if (NumberOfPlayers > 3)
            {
                Ants[3].SetY(1305);
            }
            // Ants 2 and 3 are given target square 1. Ants 0 and 1 keep whatever target their own
            // construction set.
            if (NumberOfPlayers > 2)
            {
                Ants[2].SetTargetSquare(1);
            }
            if (NumberOfPlayers > 3)
            {
                Ants[3].SetTargetSquare(1);
            }
            // The first turn begins at StartQuestion for player 0. That state waits until the
            // board pan started below reports Stopped.
            Player_Mode = PlayerModeList.StartQuestion;
            ActivePlayer = 0;
            Player_MissAGo[0] = false;
            Player_MissAGo[1] = false;
            Player_MissAGo[2] = false;
            Player_MissAGo[3] = false;
            Player_BonusTurn[0] = false;
            Player_BonusTurn[1] = false;
            Player_BonusTurn[2] = false;
            Player_BonusTurn[3] = false;
            // Clears the 1 that a quit from the pause menu left behind. Without this, a new game
            // would start with the pause menu treated as open.
            Pause_QuitMenu = 0;

            Game_Board.SetBoardMode(BoardStates.Moveing, 365, 1221);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Pumps gamer services every frame so that Guide.IsTrialMode, read next, stays
            // current.
            GamerServicesDispatcher.Update();

            // Trial status is re-read on every frame, so a purchase during play takes effect on
            // the next Update.
            IsDemoMode = Guide.IsTrialMode;
            if (IsDemoMode)
            {
                TrialModeCounter++;
                if (TrialModeCounter > 60) 
                {
                    TrialModeCounter = 0;
                }
            }



            // The old state is copied before the new one is read. Every "pressed now, released
            // last frame" test in this method relies on that order.
            GamePads_Last[0] = GamePads[0];
            GamePads[0] = GamePad.GetState(PlayerIndex.One);
            GamePads_Last[1] = GamePads[1];
            GamePads[1] = GamePad.GetState(PlayerIndex.Two);
            GamePads_Last[2] = GamePads[2];
            GamePads[2] = GamePad.GetState(PlayerIndex.Three);
            GamePads_Last[3] = GamePads[3];
            GamePads[3] = GamePad.GetState(PlayerIndex.Four);

            // Each Load_ case runs for one frame and hands over to its Play_ case. Draw has no
            // case for Load_ modes, so nothing is drawn on a frame that ends in a Load_ mode.
            switch (Game_Mode)
            {
                // Reached after a player lands on square 59. The main game has already unloaded
                // content, so the font that Draw uses for the winner text is loaded again here.
                case MasterGameMode.Load_Win_Game:
                    VidPlayer = new VideoPlayer();
                    Video_File = Content.Load<Video>("Win_Animation");
                    Game_Mode = MasterGameMode.Play_Win_Game;
                    VidPlayer.Play(Video_File);
                    Font = Content.Load<SpriteFont>("SpriteFont1");
                    Finished_Animation = false;
                    break;
                // Input is read only after the video stops. Until then, A on the winner's pad does
                // nothing, and Finished_Animation tells Draw when to show the winner text.
                case MasterGameMode.Play_Win_Game:
                    if (VidPlayer.State == MediaState.Stopped)
                    {
                        Finished_Animation = true;
                        // Only the winning player's pad can leave the win screen. The video player
                        // is disposed and all content unloaded before the title screen reloads its
                        // own assets.
                        if (GamePads[PlayerGamePads[ActivePlayer]].Buttons.A == ButtonState.Pressed)
                        {
                            if (GamePads_Last[PlayerGamePads[ActivePlayer]].Buttons.A == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Title_Screen;
                                GameModeChange = true;
                                VidPlayer.Dispose();
                                Content.Unload();
                            }
                        }
                        // The winner's controller, as for the A check above.
                        if (GamePads[PlayerGamePads[ActivePlayer]].IsConnected == false)
                        {
                            ReconnectController[ActivePlayer] = true;
                        }
                        else
                        {
                            ReconnectController[ActivePlayer] = false;
                        }
                    }
                    break;
                // Entered from an event square while the board game stays loaded. Main-game
                // content is not unloaded, so play can resume directly in Play_Main_Game after the
                // video.
                case MasterGameMode.Load_Video:
                    SEInstance_ForestAmbient.Pause();
                    VidPlayer = new VideoPlayer();
                    // Random.Next(1, 5) excludes its upper bound, so the pick is 1 to 4 and
                    // selects one of the four event videos.
                    int VideoPick = Rand.Next(1, 5);
                    if (IsDemoMode)
                    {
                        VideoPick = 3;
                    }
                    switch (VideoPick)
                    {
                        case 1: Video_File = Content.Load<Video>("Giant_Foot"); break;
                        case 2: Video_File = Content.Load<Video>("Worm_Fall_Xbox"); break;
                        case 3: Video_File = Content.Load<Video>("Golfball"); break;
                        case 4: Video_File = Content.Load<Video>("StandStick"); break;
                        default: Video_File = Content.Load<Video>("Giant_Foot"); break;
                    }
                    Game_Mode = MasterGameMode.Play_Video;
                    VidPlayer.Play(Video_File);
                    break;
                // When playback ends, the game goes straight back to the board without reloading
                // anything, because the main-game assets were kept. The ambient loop paused in
                // Load_Video resumes here.
                case MasterGameMode.Play_Video:
                    if (VidPlayer.State == MediaState.Stopped)
                    {
                        VidPlayer.Stop();
                        Game_Mode = MasterGameMode.Play_Main_Game;
                        SEInstance_ForestAmbient.Play();
                        VidPlayer.Dispose();
                    }
                    break;
                // Every return to the title passes through here, so the highlight resets to Start
                // Game and the font and background are reloaded after any unload.
                case MasterGameMode.Load_Title_Screen:
                    LoadTitleScreen();
                    Game_Mode = MasterGameMode.Play_Title_Screen;
                    GameModeChange = true;
                    break;
                case MasterGameMode.Play_Title_Screen:
                    // Actions are only recorded in these flags while the pads are scanned. The
                    // screen change and Content.Unload happen after all four pads have been read,
                    // so one press cannot unload content in the middle of the scan.
                    bool LoadNumberMenu = false;
                    bool LoadHelpScren = false;
                    bool LoadCreditScreen = false;
                    //Are you using the left joy?
                    if (GamePads[0].ThumbSticks.Left.Y < -0.5)
                    {
                        // The stick moves the highlight once each time it crosses -0.5 and needs
                        // to come back above that value before it can move the highlight again.
                        // This mirrors the button edge test. Every pad adds its own step, so two
                        // pads pushing down on the same frame move two places.
                        if (GamePads_Last[0].ThumbSticks.Left.Y >= -0.5)
                        {
                            Title_Menu += 1;
                        }
                    }
                    if (GamePads[1].ThumbSticks.Left.Y < -0.5)
                    {
                        if (GamePads_Last[1].ThumbSticks.Left.Y >= -0.5)
                        {
                            Title_Menu += 1;
                        }
                    }
                    if (GamePads[2].ThumbSticks.Left.Y < -0.5)
                    {
                        if (GamePads_Last[2].ThumbSticks.Left.Y >= -0.5)
                        {
                            Title_Menu += 1;
                        }
                    }
                    if (GamePads[3].ThumbSticks.Left.Y < -0.5)
                    {
                        if (GamePads_Last[3].ThumbSticks.Left.Y >= -0.5)
                        {
                            Title_Menu += 1;
                        }
                    }
                    //Are you using the dpad?
                    if (GamePads[0].DPad.Down == ButtonState.Pressed)
                    {
                        if(GamePads_Last[0].DPad.Down == ButtonState.Released)
                        {
                            Title_Menu += 1;
                        }
                    }
                    if (GamePads[1].DPad.Down == ButtonState.Pressed)
                    {
                        if (GamePads_Last[1].DPad.Down == ButtonState.Released)
                        {
                            Title_Menu += 1;
                        }
                    }
                    if (GamePads[2].DPad.Down == ButtonState.Pressed)
                    {
                        if (GamePads_Last[2].DPad.Down == ButtonState.Released)
                        {
                            Title_Menu += 1;
                        }
                    }
                    if (GamePads[3].DPad.Down == ButtonState.Pressed)
                    {
                        if (GamePads_Last[3].DPad.Down == ButtonState.Released)
                        {
                            Title_Menu += 1;
                        }
                    }
                    //Are you using the left joy?
                    if (GamePads[0].ThumbSticks.Left.Y > 0.5)
                    {
                        if (GamePads_Last[0].ThumbSticks.Left.Y <= 0.5)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    if (GamePads[1].ThumbSticks.Left.Y > 0.5)
                    {
                        if (GamePads_Last[1].ThumbSticks.Left.Y <= 0.5)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    if (GamePads[2].ThumbSticks.Left.Y > 0.5)
                    {
                        if (GamePads_Last[2].ThumbSticks.Left.Y <= 0.5)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    if (GamePads[3].ThumbSticks.Left.Y > 0.5)
                    {
                        if (GamePads_Last[3].ThumbSticks.Left.Y <= 0.5)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    //Are you using the dpad?
                    if (GamePads[0].DPad.Up == ButtonState.Pressed)
                    {
                        if (GamePads_Last[0].DPad.Up == ButtonState.Released)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    if (GamePads[1].DPad.Up == ButtonState.Pressed)
                    {
                        if (GamePads_Last[1].DPad.Up == ButtonState.Released)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    if (GamePads[2].DPad.Up == ButtonState.Pressed)
                    {
                        if (GamePads_Last[2].DPad.Up == ButtonState.Released)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    if (GamePads[3].DPad.Up == ButtonState.Pressed)
                    {
                        if (GamePads_Last[3].DPad.Up == ButtonState.Released)
                        {
                            Title_Menu -= 1;
                        }
                    }
                    //Limit Range
                    if (Title_Menu > 3)
                    {
                        // The wrap corrects by setting the value to the far end, not by carrying
                        // over the steps. For example, at 3 with two pads pushing down, the value
                        // becomes 5 and is then set to 0. At 0 with one pad pushing up, it becomes
                        // -1 and is then set to 3.
                        Title_Menu = 0;
                    }
                    if (Title_Menu < 0)
                    {
                        Title_Menu = 3;
                    }
                    
                    //Check for menu action
                    if (GamePads[0].Buttons.A == ButtonState.Pressed)
                    {
                        if (GamePads_Last[0].Buttons.A == ButtonState.Released)
                        {
                            // Any pad's A press acts on the current highlight. If several pads
                            // press on the same frame while Start Game is highlighted, the highest
                            // pad index becomes StartingGamePad, because it is assigned last.
                            if (Title_Menu == 0)
                            {
                                LoadNumberMenu = true;
                                StartingGamePad = 0;
                            }
                            if (Title_Menu == 1)
                            {
                                LoadHelpScren = true;
                            }
                            if (Title_Menu == 2)
                            {
                                LoadCreditScreen = true;
                            }
                            if (Title_Menu == 3)
                            {
                                // Exit asks XNA to stop the game loop. The rest of this Update
                                // still runs.
                                this.Exit();
                            }
                        }
                    }
                    if (GamePads[1].Buttons.A == ButtonState.Pressed)
                    {
                        if (GamePads_Last[1].Buttons.A == ButtonState.Released)
                        {
                            if (Title_Menu == 0)
                            {
                                LoadNumberMenu = true;
                                StartingGamePad = 1;
                            }
                            if (Title_Menu == 1)
                            {
                        LoadHelpScren = true;
                            }
                            if (Title_Menu == 2)
                            {
                                LoadCreditScreen = true;
                            }
                            if (Title_Menu == 3)
                            {
                                this.Exit();
                            }
                        }
                    }
                    if (GamePads[2].Buttons.A == ButtonState.Pressed)
                    {
                        if (GamePads_Last[2].Buttons.A == ButtonState.Released)
                        {
                            if (Title_Menu == 0)
                            {
                                LoadNumberMenu = true;
                                StartingGamePad = 2;
                            }
                            if (Title_Menu == 1)
                            {
                                LoadHelpScren = true;
                            }
                            if (Title_Menu == 2)
                            {
                                LoadCreditScreen = true;
                            }
                            if (Title_Menu == 3)
                            {
                                this.Exit();
                            }
                        }
                    }
                    if (GamePads[3].Buttons.A == ButtonState.Pressed)
                    {
                        if (GamePads_Last[3].Buttons.A == ButtonState.Released)
                        {
                            if (Title_Menu == 0)
                            {
                                LoadNumberMenu = true;
                                StartingGamePad = 3;
                            }
                            if (Title_Menu == 1)
                            {
                                LoadHelpScren = true;
                            }
                            if (Title_Menu == 2)
                            {
                                LoadCreditScreen = true;
                            }
                            if (Title_Menu == 3)
                            {
                                this.Exit();
                            }
                        }
                    }
                    //Do Load Case is a button was pressed
                    if (LoadNumberMenu == true)
                    {
                        // Leaving the title unloads all content. Each of the three target screens
                        // reloads what it draws in its own Load_ case.
                        Game_Mode = MasterGameMode.Load_Player_Number_Menu;
                        GameModeChange = true;
                        Content.Unload();
                    }
                    if (LoadHelpScren == true)
                    {
                        Game_Mode = MasterGameMode.Load_Help_Screen;
                        GameModeChange = true;
                        Content.Unload();
                    }
                    if (LoadCreditScreen == true)
                    {
                        Game_Mode = MasterGameMode.Load_Credits_Screen;
                        GameModeChange = true;
                        Content.Unload();
                    }
                    break;
                case MasterGameMode.Load_Help_Screen:
                    LoadHelpScreen();
                    Game_Mode = MasterGameMode.Play_Help_Screen;
                    GameModeChange = true;
                    break;
                case MasterGameMode.Play_Help_Screen:
                    // The last pad scanned with its stick past 0.5 either way sets the scroll
                    // direction for this frame. Pushing up moves the text down by 3 pixels, and
                    // pushing down moves it up by 3 pixels.
                    int YPos = 0;
                    for (int i = 0; i < 4; i ++)
                    {
                        // The break inside these checks leaves only the pad loop, not the switch
                        // case. The scroll and clamp below still run on the frame that returns to
                        // the title.
                        if (GamePads[i].Buttons.Back == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.Back == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Title_Screen;
                                GameModeChange = true;
                                break;
                            }
                        }
                        if (GamePads[i].Buttons.Start == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.Start == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Title_Screen;
                                GameModeChange = true;
                                break;
                            }
                        }
                        if (GamePads[i].Buttons.B == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.B == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Title_Screen;
                                GameModeChange = true;
                                break;
                            }
                        }
                        if (GamePads[i].ThumbSticks.Left.Y > 0.5)
                        {
                            YPos = 3;
                        }
                        if (GamePads[i].ThumbSticks.Left.Y < -0.5)
                        {
                            YPos = -3;
                        }

                    }
                    // Clamped so the text can scroll up by at most 2440 pixels from its start at
                    // 240. The lower bound of -2200 matches the length of the help text drawn in
                    // Draw.
                    TextY += YPos;
                    if (TextY < -2200)
                    {
                        TextY = -2200;
                    }
                    if (TextY > 240)
                    {
                        TextY = 240;
                    }
                    break;
                case MasterGameMode.Load_Credits_Screen:
                    LoadCreditsScreen();
                    Game_Mode = MasterGameMode.Play_Credits_Screen;
                    GameModeChange = true;
                    break;
                case MasterGameMode.Play_Credits_Screen:
                    // Back, Start or B on any pad returns to the title. As on the help screen,
                    // content is not unloaded here.
                    for (int i = 0; i < 4; i++)
                    {
                        if (GamePads[i].Buttons.Back == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.Back == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Title_Screen;
                                GameModeChange = true;
                                break;
                            }
                        }
                        if (GamePads[i].Buttons.Start == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.Start == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Title_Screen;
                                GameModeChange = true;
                                break;
                            }
                        }
                        if (GamePads[i].Buttons.B == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.B == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Title_Screen;
                                GameModeChange = true;
                                break;
                            }
                        }
                    }
                    break;
                case MasterGameMode.Load_Player_Number_Menu:
                    LoadPlayerNumberMenu();
                    Game_Mode = MasterGameMode.Play_Player_Number_Menu;
                    GameModeChange = true;
                    break;
                case MasterGameMode.Play_Player_Number_Menu:
                    bool LoadPlayerSelect = false;
                    // Only the pad that chose Start Game can pick the count. If several face
                    // buttons go down on the same frame, the last check wins, so Y (four players)
                    // beats X, B and A.
                    if (GamePads[StartingGamePad].Buttons.A == ButtonState.Pressed)
                    {
                        if (GamePads_Last[StartingGamePad].Buttons.A == ButtonState.Released)
                        {
                            NumberOfPlayers = 1;
                            LoadPlayerSelect = true;
                        }
                    }
                    if (GamePads[StartingGamePad].Buttons.B == ButtonState.Pressed)
                    {
                        if (GamePads_Last[StartingGamePad].Buttons.B == ButtonState.Released)
                        {
                            NumberOfPlayers = 2;
                            LoadPlayerSelect = true;
                        }
                    }
                    if (GamePads[StartingGamePad].Buttons.X == ButtonState.Pressed)
                    {
                        if (GamePads_Last[StartingGamePad].Buttons.X == ButtonState.Released)
                        {
                            NumberOfPlayers = 3;
                            LoadPlayerSelect = true;
                        }
                    }
                    if (GamePads[StartingGamePad].Buttons.Y == ButtonState.Pressed)
                    {
                        if (GamePads_Last[StartingGamePad].Buttons.Y == ButtonState.Released)
                        {
                            NumberOfPlayers = 4;
                            LoadPlayerSelect = true;
                        }
                    }
                    // Back clears LoadPlayerSelect, so returning to the title takes priority
                    // over a player count chosen in the same frame.
                    if (GamePads[StartingGamePad].Buttons.Back == ButtonState.Pressed)
                    {
                        if (GamePads_Last[StartingGamePad].Buttons.Back == ButtonState.Released)
                        {
                            Game_Mode = MasterGameMode.Load_Title_Screen;
                            GameModeChange = true;
                            Content.Unload();
                            LoadPlayerSelect = false;
                        }
                    }
                    //If the starting game pad is changed we better change who we check for
                    if (GamePads[StartingGamePad].IsConnected == false)
                    {
                        // This flag makes Draw show a reconnect prompt over the menu until the
                        // starting pad is connected again.
                        ReconnectController[StartingGamePad] = true;
                    }
                    else
                    {
                        ReconnectController[StartingGamePad] = false;
                    }

                    //Do we need to go to another state?
                    if (LoadPlayerSelect)
                    {
                        // A single player skips the join screen. Both slots use the starting pad,
                        // and the count becomes two with a computer opponent in slot 1.
                        if (NumberOfPlayers == 1)
                        {
                            Game_Mode = MasterGameMode.Load_Main_Game;
                            GameModeChange = true;
                            Content.Unload();
                            PlayerGamePads[0] = StartingGamePad;
                            PlayerGamePads[1] = StartingGamePad;
                            NumberOfPlayers = 2;
                            ComputerPlayer = true;
                        }
                        else
                        {
                            Game_Mode = MasterGameMode.Load_Player_Select_Menu;
                            GameModeChange = true;
                            Content.Unload();
                            // Clears assignments from any earlier game, so the join screen starts
                            // with every slot empty.
                            PlayerGamePads[0] = -1;
                            PlayerGamePads[1] = -1;
                            PlayerGamePads[2] = -1;
                            PlayerGamePads[3] = -1;
                        }
                    }
                    break;
                case MasterGameMode.Load_Player_Select_Menu:
                    LoadPlayerSelectMenu();
                    Game_Mode = MasterGameMode.Play_Player_Select_Menu;
                    GameModeChange = true;
                    break;
                case MasterGameMode.Play_Player_Select_Menu:
                    // Each slot is claimed by the first pad that presses its button: A for slot 1,
                    // B for 2, X for 3, Y for 4. A claimed slot cannot be taken over. The same pad
                    // can claim several slots, which the turn-based rules allow. Slots beyond
                    // NumberOfPlayers can also be claimed, but they are ignored by the readiness
                    // check below.
                    for (int i = 0; i < 4; i++)
                    {
                        if (GamePads[i].Buttons.A == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.A == ButtonState.Released)
                            {
                                if (PlayerGamePads[0] == -1)
                                {
                                    PlayerGamePads[0] = i;
                                }
                            }
                        }
                        if (GamePads[i].Buttons.B == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.B == ButtonState.Released)
                            {
                                if (PlayerGamePads[1] == -1)
                                {
                                    PlayerGamePads[1] = i;
                                }
                            }
                        }
                        if (GamePads[i].Buttons.X == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.X == ButtonState.Released)
                            {
                                if (PlayerGamePads[2] == -1)
                                {
                                    PlayerGamePads[2] = i;
                                }
                            }
                        }
                        if (GamePads[i].Buttons.Y == ButtonState.Pressed)
                        {
                            if (GamePads_Last[i].Buttons.Y == ButtonState.Released)
                            {
                                if (PlayerGamePads[3] == -1)
                                {
                                    PlayerGamePads[3] = i;
                                }
                            }
                        }
                    }
                    // The game is ready only when each of the first NumberOfPlayers slots has a
                    // pad.
                    bool Controllers_Chosen = true;
                    for(int i = 0; i < NumberOfPlayers; i++)
                    {
                        if(PlayerGamePads[i] == -1)
                        {
                            Controllers_Chosen = false;
                        }
                    }
                    if (Controllers_Chosen)
                    {
                        // Only the starting pad's Start begins the game, and only once every
                        // required slot is filled.
                        if (GamePads[StartingGamePad].Buttons.Start == ButtonState.Pressed)
                        {
                            if (GamePads_Last[StartingGamePad].Buttons.Start == ButtonState.Released)
                            {
                                Game_Mode = MasterGameMode.Load_Main_Game;
                                GameModeChange = true;
                                Content.Unload();
                                if (NumberOfPlayers == 1)
                                {
                                    NumberOfPlayers = 2;
                                    ComputerPlayer = true;
                                }
                                else
                                {
                                    ComputerPlayer = false;
                                }
                            }
                        }
                    }
                    //If the starting game pad is changed we better change who we check for
                    if (GamePads[StartingGamePad].IsConnected == false)
                    {
                        ReconnectController[StartingGamePad] = true;
                    }
                    else
                    {
                        ReconnectController[StartingGamePad] = false;
                    }
                    // Back returns to the player-count screen. That screen's Load_ case resets all
                    // pad slots to -1 when the next count is chosen.
                    if (GamePads[StartingGamePad].Buttons.Back == ButtonState.Pressed)
                    {
                        if (GamePads_Last[StartingGamePad].Buttons.Back == ButtonState.Released)
                        {
                            Game_Mode = MasterGameMode.Load_Player_Number_Menu;
                            GameModeChange = true;
                            Content.Unload();
                        }
                    }
                    break;
                case MasterGameMode.Load_Main_Game:
                    // LoadMainGame creates Ants and the board, and SetUpGameVars depends on both.
                    // Calling them in the other order would index an array that does not exist
                    // yet.
                    LoadMainGame();
                    SetUpGameVars();
                    Game_Mode = MasterGameMode.Play_Main_Game;
                    GameModeChange = true;
                    break;
                case MasterGameMode.Play_Main_Game:
                    // Rebuilt from scratch on every frame, so the pause clears by itself on the
                    // first frame that all assigned pads are connected.
                    Pause_ReconnectControllers = 0;
                    for (int i = 0; i < NumberOfPlayers; i++)
                    {
                        if (PlayerGamePads[i] != -1)
                        {
                            
                            if (GamePads[PlayerGamePads[i]].IsConnected == false)
                            {
                                //Set a flag because we are waiting on this controller
                                ReconnectController[i] = true;
                                Pause_ReconnectControllers = 1;
                            }
                            else
                            {
                                ReconnectController[i] = false;
                            }
                        }
                    }
                    
                    //Check for Pause
                    if (Pause_QuitMenu == 0 && Pause_ReconnectControllers == 0)
                    {
                        // A Back press from any player's pad opens the pause menu. The index
                        // passed to StartMenu is the player slot, not the pad.
                        for (int i = 0; i < NumberOfPlayers; i++)
                        {
                            if (GamePads[PlayerGamePads[i]].Buttons.Back == ButtonState.Pressed)
                            {
                                if (GamePads_Last[PlayerGamePads[i]].Buttons.Back == ButtonState.Released)
                                {
                                    //Start Pause Menu
                                    ThePauseMenu.StartMenu(i);
                                    //Set the Quit menu
                                    Pause_QuitMenu = 1;
                                }
                            }
                        }
                    }
                    if (Pause_QuitMenu == 1 && Pause_ReconnectControllers == 0)
                    {
                        // The pause menu's Update returns the next value of Pause_QuitMenu. 0
                        // resumes play, 1 keeps the menu open, and 255 quits, as handled below.
                        Pause_QuitMenu = ThePauseMenu.Update(this);
                    }
                    //Quit Main Menu?
                    if (Pause_QuitMenu == 255)
                    {
                        // Quitting unloads everything and reloads the title. Pause_QuitMenu is
                        // left at 1 until SetUpGameVars resets it to 0 for the next game.
                        Game_Mode = MasterGameMode.Load_Title_Screen;
                        GameModeChange = true;
                        Content.Unload();
                        Pause_QuitMenu = 1;
                    }
                    // Turn logic, ant movement, the board and the spinner all update only when
                    // neither the pause menu nor a reconnect prompt is active. Either one
                    // therefore freezes the whole board.
                    if (Pause_ReconnectControllers == 0 && Pause_QuitMenu == 0)
                    {
                        // True only on the computer's turns (slot 1 in a one-player game). It is
                        // passed to the question and the spinner so that they run without pad
                        // input.
                        bool Fake_Auto_Key = false;
                        if (ComputerPlayer == true && ActivePlayer == 1)
                        {
                            Fake_Auto_Key = true;
                        }

                        // One step of the turn state machine per frame. Each state waits on an
                        // object's mode or result before it moves to the next state. A normal turn
                        // runs StartQuestion, MovingOntoSquare, Waving, AskQuestion,
                        // WaitingForAnswer, then either RollDice and CorrectAnswer_MoveOn, or
                        // MovingOffSquare.
                        switch (Player_Mode)
                        {
                            case PlayerModeList.StartQuestion:
                                // Waits for the board pan, started by SetUpGameVars or
                                // SwitchToNextPlayer, to finish. The player's ant is only moved
                                // once the view has settled on it.
                                if (Game_Board.GetBoardMode() == BoardStates.Stopped)
                                {
                                    if (Player_MissAGo[ActivePlayer] == true)
                                    {
                                        MissAGo.Start();
                                        Player_Mode = PlayerModeList.MissAGo;
                                    }
                                    else
                                    {
                                        // The ant walks from its step-off point back onto its
                                        // target square, and the board switches from panning to
                                        // following that ant.
                                        Ants[ActivePlayer].SetAnimMode(AntModeList.MovingToSquare, 0, this);
                                        Game_Board.SetBoardMode(BoardStates.FollowAnt, ActivePlayer, 0);
                                        Player_Mode = PlayerModeList.MovingOntoSquare;
                                    }
                                }
                                break;
                            case PlayerModeList.MovingOntoSquare:
                                    // MovingToSquare ends when the ant returns to Idle, so Idle is
                                    // the signal that the walk is complete.
                                    if (Ants[ActivePlayer].GetMode() == AntModeList.Idle)
                                    {
                                        Ants[ActivePlayer].SetAnimMode(AntModeList.Wave_Start, 0, this);
                                        Player_Mode = PlayerModeList.Waving;
                                    }
                                    break;
                            case PlayerModeList.Waving:
                                    int BonusCheck;
                                    // Bonus_Turn is updated every frame in this state, whether or
                                    // not a bonus was started. The question is asked only after
                                    // the wave has finished and the bonus banner has returned 0.
                                    BonusCheck = Bonus_Turn.Update(this);
                                    //Check if done
                                    if (Ants[ActivePlayer].GetMode() == AntModeList.Idle)
                                    {
                                        if (BonusCheck == 0)
                                        {
                                            Player_Mode = PlayerModeList.AskQuestion;
                                        }
                                    }
                                    break;
                            case PlayerModeList.MissAGo:
                                    int Result;
                                    // The missed turn ends when the banner returns 0. The flag is
                                    // cleared first, so the following turn for this player runs
                                    // normally.
                                    Result = MissAGo.Update(this);
                                    if (Result == 0)
                                    {
                                        Player_MissAGo[ActivePlayer] = false;
                                        //Next Player
                                        SwitchToNextPlayer();
                                    }
                                    break;
                            case PlayerModeList.AskQuestion:
                                    // Runs for one frame only. It sets up the question centred on
                                    // screen and moves on straight away, so SetUpQuestion is never
                                    // called twice for one turn.
                                    Game_Question.SetUpQuestion(Screen_Width / 2, Screen_Height / 2, Fake_Auto_Key, this);
                                    Player_Mode = PlayerModeList.WaitingForAnswer;
                                    break;
                            case PlayerModeList.WaitingForAnswer:
                                    int Result_Correct_Answer;
                                    // 1 means a correct answer, which starts the spinner. 0 means
                                    // a wrong answer, which ends the turn by stepping the ant off
                                    // its square. Any other value keeps waiting.
                                    Result_Correct_Answer = Game_Question.Update(this);
                                   if (Result_Correct_Answer == 1)
                                   {
                                       Player_Mode = PlayerModeList.RollDice;
                                       Game_Spinner.StartSpinner(Fake_Auto_Key);  
                                   }
                                   if (Result_Correct_Answer == 0)
                                   {
                                       Player_Mode = PlayerModeList.MovingOffSquare;
                                       Ants[ActivePlayer].SetAnimMode(AntModeList.MovingToPoint, 0, this);
                                       // A wrong answer leaves the ant on its current square. It
                                       // only steps aside so that other ants can be seen, and the
                                       // turn passes once it reaches that point.
                                       Vector2 Answer_Pos = CalcDestinationOffSquare(ActivePlayer);
                                       Ants[ActivePlayer].Set_Dest_X((int)Answer_Pos.X);
                                       Ants[ActivePlayer].Set_Dest_Y((int)Answer_Pos.Y);
                                   }
                                    break;
                            case PlayerModeList.RollDice:
                                   // The move is applied only after the spinner has shown its number and hidden.
                                   if (Game_Spinner.GetMode() == SpinnerModes.Hidden)
                                   {


                                       Player_Mode = PlayerModeList.CorrectAnswer_MoveOn;
                                       int TargetNumber;
                                       TargetNumber = Ants[ActivePlayer].GetTargetSquare();

                                        int DiceRoll = Game_Spinner.GetFinalNumber();
                                        TargetNumber += DiceRoll;
                                       // For example, an ant on square 55 that spins 6 would reach
                                       // 61, which becomes 59, the finish. The cap also keeps the
                                       // target inside the 60-entry StepOffDirection table.
                                       if (TargetNumber > 59) { TargetNumber = 59; }  //cap for Dice Overage
                                       Ants[ActivePlayer].SetTargetSquare(TargetNumber);
                                       Ants[ActivePlayer].SetAnimMode(AntModeList.MovingToSquare, 0, this);
                                   }
                                    break;
                            case PlayerModeList.CorrectAnswer_MoveOn:
                                   if (Ants[ActivePlayer].GetMode() == AntModeList.Idle)
                                   {
                                       // MovingToSquare returns the ant to Idle on arrival. Only
                                       // then is the landing square checked for finish, event or
                                       // bonus.
                                       int SquareNumber = Ants[ActivePlayer].GetTargetSquare();
                                       //Test for Finish Animation
                                       if (SquareNumber == 59)
                                       {
                                           // Reaching 59 wins. SwitchToNextPlayer is not called,
                                           // so ActivePlayer still names the winner when the win
                                           // screen draws it.
                                           Content.Unload();
                                           Game_Mode = MasterGameMode.Load_Win_Game;
                                       }
                                       else
                                       {
                                           //Test for If the spot is a Video Event
                                           bool Is_Square_Event = false;
                                           // Red squares. Landing on one
                                           // plays a video, knocks the ant out and makes the
                                           // player miss their next turn.
                                           int[] Event_Squares = new int[] { 6, 10, 19, 25, 31, 33, 37, 44, 48, 52, 55 };
                                           // An event square hands control to Load_Video, marks
                                           // the missed turn, knocks the ant out and moves it 10
                                           // pixels down. It also passes the turn before the video
                                           // plays, so play resumes with the next player.
                                           for (int i = 0; i < Event_Squares.Length; i++)
                                           {
                                               if (SquareNumber == Event_Squares[i])
                                               {
                                                   Game_Mode = MasterGameMode.Load_Video;
                                                   Player_MissAGo[ActivePlayer] = true;
                                                   Ants[ActivePlayer].SetAnimMode(AntModeList.KnockedOut, 0, this);
                                                   Ants[ActivePlayer].SetY((int)Ants[ActivePlayer].GetY() + 10);
                                                   // The rest of this Update still runs under
                                                   // Play_Main_Game, so the board, ants and spinner get
                                                   // one more update before the video state takes over.
                                                   SwitchToNextPlayer();
                                                   Is_Square_Event = true;
                                                   break;  //Exit For Loop
                                               }
                                           }// End for
                                           //test for free pass squares
                                           int[] Pass_Squares = new int[] { 3, 8, 12, 16, 21, 30, 35, 41, 50, 53 };
                                           // Bonus squares reuse the Waving state. After the wave
                                           // and the bonus banner finish, Waving moves on to
                                           // AskQuestion for the same ActivePlayer, which gives
                                           // the extra turn. The event and bonus lists share no
                                           // square, so at most one of the two loops can match.
                                           for (int i = 0; i < Pass_Squares.Length; i++)
                                           {
                                               if (SquareNumber == Pass_Squares[i])
                                               {
                                                   Ants[ActivePlayer].SetAnimMode(AntModeList.Wave_Start, 0, this);
                                                   Player_Mode = PlayerModeList.Waving;
                                                   Bonus_Turn.Start();
                                                   Is_Square_Event = true;
                                                   break;  //Exit for loop
                                               }
                                           }
                                           // A plain square ends the turn the same way as a wrong
                                           // answer: the ant steps aside and MovingOffSquare
                                           // passes the turn once it is Idle.
                                           if (Is_Square_Event == false)
                                           {
                                               Player_Mode = PlayerModeList.MovingOffSquare;
                                               Ants[ActivePlayer].SetAnimMode(AntModeList.MovingToPoint, 0, this);
                                               Vector2 Answer_Pos = CalcDestinationOffSquare(ActivePlayer);
                                               Ants[ActivePlayer].Set_Dest_X((int)Answer_Pos.X);
                                               Ants[ActivePlayer].Set_Dest_Y((int)Answer_Pos.Y);
                                           }
                                       }
                                    }
                                   break;
                            case PlayerModeList.MovingOffSquare:
                                 if(Ants[ActivePlayer].GetMode() == AntModeList.Idle)
                                    {
                                        // The ant's return to Idle after MovingToPoint marks that
                                        // it has reached its step-off spot.
                                        SwitchToNextPlayer();
                                    }
                                break;
                        }//End of switch
                        // Objects are updated after the state machine, so any mode set above takes
                        // effect on this same frame. These updates are skipped entirely while
                        // paused.
                        Game_Board.Update(this);
                        for (int i = 0; i < NumberOfPlayers; i++)
                        {
                            Ants[i].update(this);
                        }
                        PlayerNumber.Update();
                        Game_Spinner.update(this);
                    }
                    break;

            }



            base.Update(gameTime);
        }
        /// <summary>
        /// Passes the turn in order and wraps to 0. For example, with three players the order is 2,
        /// then 3, which becomes 0. It also resets Player_Mode and pans the board to the new
        /// player's ant, so StartQuestion waits for that pan to finish.
        /// </summary>
        public void SwitchToNextPlayer()
        {
            ActivePlayer ++;
            if (ActivePlayer > (NumberOfPlayers-1))
            {
                ActivePlayer = 0;
            }
            Player_Mode = PlayerModeList.StartQuestion;
            Game_Board.SetBoardMode(BoardStates.Moveing, (int)Ants[ActivePlayer].GetX(), (int)Ants[ActivePlayer].GetY() );
            // Slot 1 is labelled -1 in a computer game, so the label can show the opponent instead
            // of "player 2". All other slots pass their own index.
            if (ActivePlayer == 1)
            {
                if (ComputerPlayer == true)
                {
                    PlayerNumber.SetPlayer(-1);
                }
                else
                {
                    PlayerNumber.SetPlayer(ActivePlayer);
                }
            }
            else
            {
                PlayerNumber.SetPlayer(ActivePlayer);
            }
        }
        /// <summary>
        /// Returns a point a short step from the ant's current position, in the direction stored
        /// for its target square. Each ant index has its own offset, so ants that share a square
        /// stand apart. For example, heading North with ant 2 at (1000, 700) gives (1032, 662),
        /// while ant 0 there would get (1012, 654).
        /// </summary>
        public Vector2 CalcDestinationOffSquare(int AntNum)
        {
            Vector2 Position = new Vector2(0, 0);
            DebugText = "Step Off : " + StepOffDirection[Ants[AntNum].GetTargetSquare()];
            // Ant 0's offset is set first and then replaced for ants 1 to 3. Ants 0 and 1 mirror
            // each other across the heading, and ants 2 and 3 stand wider apart and closer in.
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.North)
            {
                Position.X = Ants[AntNum].GetX() + 12;
                Position.Y = Ants[AntNum].GetY() - 46;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() - 12;
                    Position.Y = Ants[AntNum].GetY() - 46;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() + 32;
                    Position.Y = Ants[AntNum].GetY() - 38;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() - 32;
                    Position.Y = Ants[AntNum].GetY() - 38;
                }
            }
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.NorthEast)
            {
                Position.X = Ants[AntNum].GetX() + 50;
                Position.Y = Ants[AntNum].GetY() - 34;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() + 34;
                    Position.Y = Ants[AntNum].GetY() - 50;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() + 56;
                    Position.Y = Ants[AntNum].GetY() - 12;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() + 12;
                    Position.Y = Ants[AntNum].GetY() - 56;
                }
            }
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.East)
            {
                Position.X = Ants[AntNum].GetX() + 60;
                Position.Y = Ants[AntNum].GetY() + 12;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() + 60;
                    Position.Y = Ants[AntNum].GetY() - 12;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() + 50;
                    Position.Y = Ants[AntNum].GetY() + 32;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() + 50;
                    Position.Y = Ants[AntNum].GetY() - 32;
                }
            }
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.SouthEast)
            {
                Position.X = Ants[AntNum].GetX() + 34;
                Position.Y = Ants[AntNum].GetY() + 50;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() + 50;
                    Position.Y = Ants[AntNum].GetY() + 32;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() + 12;
                    Position.Y = Ants[AntNum].GetY() + 58;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() + 58;
                    Position.Y = Ants[AntNum].GetY() + 12;
                }
            }
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.South)
            {
                Position.X = Ants[AntNum].GetX() - 12;
                Position.Y = Ants[AntNum].GetY() + 60;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() +12;
                    Position.Y = Ants[AntNum].GetY() + 60;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() - 32;
                    Position.Y = Ants[AntNum].GetY() + 50;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() + 32;
                    Position.Y = Ants[AntNum].GetY() + 50;
                }
            }
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.SouthWest)
            {
                Position.X = Ants[AntNum].GetX() - 50;
                Position.Y = Ants[AntNum].GetY() + 34;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() - 34;
                    Position.Y = Ants[AntNum].GetY() + 50;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() - 58;
                    Position.Y = Ants[AntNum].GetY() + 12;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() - 12;
                    Position.Y = Ants[AntNum].GetY() + 58;
                }
            }
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.West)
            {
                Position.X = Ants[AntNum].GetX() - 60;
                Position.Y = Ants[AntNum].GetY() - 12;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() - 60;
                    Position.Y = Ants[AntNum].GetY() + 12;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() - 50;
                    Position.Y = Ants[AntNum].GetY() - 32;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() - 50;
                    Position.Y = Ants[AntNum].GetY() + 32;
                }
            }
            if (StepOffDirection[(Ants[AntNum].GetTargetSquare())] == Compass.NorthWest)
            {
                Position.X = Ants[AntNum].GetX() - 34;
                Position.Y = Ants[AntNum].GetY() - 50;
                if (AntNum == 1)
                {
                    Position.X = Ants[AntNum].GetX() - 50;
                    Position.Y = Ants[AntNum].GetY() - 34;
                }
                if (AntNum == 2)
                {
                    Position.X = Ants[AntNum].GetX() - 12;
                    Position.Y = Ants[AntNum].GetY() - 58;
                }
                if (AntNum == 3)
                {
                    Position.X = Ants[AntNum].GetX() - 58;
                    Position.Y = Ants[AntNum].GetY() - 12;
                }
            }
            // All eight Compass values have a branch, so Position is always replaced by one of the
            // offsets rather than left at (0, 0).
            return Position;
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            int i;
            string Text = "Reconnect";
            string Number = "Controller 2";
            // The screen is always cleared first. On a mode-change frame nothing else is drawn,
            // which leaves this black frame.
            GraphicsDevice.Clear(Color.Black);
            // Skipping this one Draw after a mode change keeps the sprite batch from drawing
            // textures that Content.Unload has just released. The flag is cleared in the else
            // branch.
            if (GameModeChange == false)
            { 
            spriteBatch.Begin();

            switch (Game_Mode)
            {
                case MasterGameMode.Play_Win_Game:
                    // The video texture is only refreshed while playing. After the video stops,
                    // the last frame stays in VideoTexture and remains on screen behind the winner
                    // text.
                    if (VidPlayer.State != MediaState.Stopped)
                    {
                        VideoTexture = VidPlayer.GetTexture();
                    }
                    Rectangle screen = new Rectangle(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y, 
                                                                    GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    if (VideoTexture != null)
                    {
                        spriteBatch.Draw(VideoTexture, screen, Color.White);
                    }

                    // All four "Player n Wins" strings have the same length, so measuring the
                    // first one centres whichever is shown.
                    string Text_1 = "Player 1 Wins";
                    Vector2 FontOrigin_Win = Font.MeasureString("Player 1 Wins");
                    int Title_Pos = Screen_Width / 2 - (int)FontOrigin_Win.X / 2;
                    if (Finished_Animation)
                    {
                        if (ActivePlayer == 1)
                        {
                            Text_1 = "Player 2 Wins";
                        }
                        if (ActivePlayer == 2)
                        {
                            Text_1 = "Player 3 Wins";
                        }
                        if (ActivePlayer == 3)
                        {
                            Text_1 = "Player 4 Wins";
                        }
                    
                        // An outline is made by drawing the text in black at eight offsets of 2 or
                        // 3 pixels, then once in white on top. For example, on a 720-pixel-high
                        // screen every copy sits near y = 420.
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos - 3, Screen_Height - 300), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos + 3, Screen_Height - 300), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos, Screen_Height - 300 - 3), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos, Screen_Height - 300 + 3), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos - 2, Screen_Height - 300 - 2), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos + 2, Screen_Height - 300 - 2), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos - 2, Screen_Height - 300 + 2), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos + 2, Screen_Height - 300 + 2), Color.Black);
                        spriteBatch.DrawString(Font, Text_1, new Vector2(Title_Pos, Screen_Height - 300), Color.White);
                    }
                    

                    // The controller number shown is the winner's controller + 1.
                    if (ReconnectController[ActivePlayer] == true)
                    {
                        // The prompt names the winner's pad as pad index + 1, for example
                        // "Controller 3" for pad 2.
                        int Ctrl = PlayerGamePads[ActivePlayer] + 1;
                        Text = "Reconnect";
                         Number = "Controller " + Ctrl.ToString();
                        Vector2 FontOrigin_Restart1 = Font.MeasureString(Text);
                        Vector2 FontOrigin_Restart2 = Font.MeasureString(Number);
                        FontOrigin_Restart1.X = Screen_Width / 2 - FontOrigin_Restart1.X / 2;
                        FontOrigin_Restart1.Y = Screen_Height / 2 - 60 - FontOrigin_Restart1.Y / 2;
                        FontOrigin_Restart2.X = Screen_Width / 2 - FontOrigin_Restart2.X / 2;
                        FontOrigin_Restart2.Y = Screen_Height / 2 + 20 - FontOrigin_Restart2.Y / 2;
                        // The offsets move the text 3 pixels left, right, up and down in turn,
                        // drawing a black copy at each place. The last red copy lands back at the
                        // centred position.
                        FontOrigin_Restart1.X -= 3;
                        FontOrigin_Restart2.X -= 3;
                        spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                       
                        spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                        FontOrigin_Restart1.X += 6;
                        FontOrigin_Restart2.X += 6;
                        spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                        spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                        FontOrigin_Restart1.X -= 3;
                        FontOrigin_Restart2.X -= 3;
                        FontOrigin_Restart1.Y -= 3;
                        FontOrigin_Restart2.Y -= 3;
                        spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                        spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                        FontOrigin_Restart1.Y += 6;
                        FontOrigin_Restart2.Y += 6;

                        spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                        spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                        FontOrigin_Restart1.Y -= 3;
                        FontOrigin_Restart2.Y -= 3;
                        spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Red);
                        spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Red);

                    }
                    
                    break;
                case MasterGameMode.Play_Video:
                    if (VidPlayer.State != MediaState.Stopped)
                    {
                        VideoTexture = VidPlayer.GetTexture();
                    }
                    screen = new Rectangle(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y,
                                                                    GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    if (VideoTexture != null)
                    {
                        spriteBatch.Draw(VideoTexture, screen, Color.White);
                    }
                    // Trial mode always plays the same event video (see Load_Video), so a note on
                    // screen explains it.
                    if (IsDemoMode)
                    {
                        spriteBatch.DrawString(FontSmall, "The Trial mode is limited to the same red square\nanimation. There are more in the full game.", new Vector2(150, 100), Color.White);
                    }
                    break;
                case MasterGameMode.Play_Title_Screen:
                    
                    // The title art is drawn as 792 by 392, centred horizontally: on a 1280-pixel
                    // screen it starts at x = 244.
                    spriteBatch.Draw(Background_Texture, new Rectangle((Screen_Width /2 - 396 ), 8, 792, 392), Color.White);
                    Color Color_1 = Color.Red;
                    Color Color_2 = Color.Red;
                    Color Color_3 = Color.Red;
                    Color Color_4 = Color.Red;
                    

                    // The highlighted item is white and the rest red. The menu rows are 50 pixels
                    // apart, starting at mid-screen (y = 360).
                    switch (Title_Menu)
                    {
                        case 0: Color_1 = Color.White; break;
                        case 1: Color_2 = Color.White; break;
                        case 2: Color_3 = Color.White; break;
                        case 3: Color_4 = Color.White; break;
                    }
                    Vector2 FontOrigin_StartGame = Font.MeasureString("Start Game");
                    Vector2 FontOrigin_Help = Font.MeasureString("Help");
                    Vector2 FontOrigin_Credits = Font.MeasureString("Credits");
                    Vector2 FontOrigin_QuitGame = Font.MeasureString("Quit Game");
                    int Pos_StartGame = Screen_Width / 2 - (int)(FontOrigin_StartGame.X /2);
                    int Pos_Help = Screen_Width / 2 - (int)(FontOrigin_Help.X / 2);
                    int Pos_Credits = Screen_Width / 2 - (int)(FontOrigin_Credits.X / 2);
                    int Pos_Quit = Screen_Width / 2 - (int)(FontOrigin_QuitGame.X / 2);
                    int Pos_Y = Screen_Height  /2;
                    spriteBatch.DrawString(Font, "Start Game", new Vector2(Pos_StartGame, Pos_Y ), Color_1);
                    spriteBatch.DrawString(Font, "Help", new Vector2(Pos_Help, Pos_Y + 50), Color_2);
                    spriteBatch.DrawString(Font, "Credits", new Vector2(Pos_Credits, Pos_Y + 100), Color_3);
                    spriteBatch.DrawString(Font, "Quit Game", new Vector2(Pos_Quit, Pos_Y + 150), Color_4);
                    if (IsDemoMode)
                    {
                        Vector2 MeasureTrial = Font.MeasureString("Trial Mode");
                        // This is the half of the TrialModeCounter cycle that makes the label
                        // blink. It shows at counter values 31 to 60, which is 30 of every 61
                        // frames.
                        if (TrialModeCounter > 30)
                        {
                            spriteBatch.DrawString(Font, "Trial Mode", new Vector2(Screen_Width / 2 - (int)(MeasureTrial.X / 2), 250), Color.Red);
                        }
                    }
                    break;
                case MasterGameMode.Play_Help_Screen:
                    spriteBatch.Draw(Background_Texture, new Rectangle(0, 0, Screen_Width, Screen_Height), Color.Gray);
                    // The logo is tied to the scroll position, 210 pixels above the text. At the
                    // top scroll limit of 240 it sits at y = 30.
                    TheLogo.SetY(TextY - 210);
                    TheLogo.Draw(spriteBatch, this);
                    spriteBatch.DrawString(Font, "BugRace is a educational math game for\n1 to 4 players.\n" +
                        "The object of the game is to get your ant\n" +
                        "around the board and make it to the finish\n" +
                        "line first.\n\n" +
                        "Each player takes a turn to answer a \n" +
                        "multiplication question. If correct, the player\n" +
                        "can spin the wheel to advance toward the\n" +
                        "finish. If the answer is incorrect, the players\n" +
                        "turn is over.\n\n" +
                        "The questions are multiple choice and can\n" +
                        "be answered by pressing the A, B, X, or Y\n" +
                        "button.\n\n" +
                        "While advancing around the board, if the ant\n" +
                        "lands on a green square the player is\n" +
                        "awarded an extra turn.\n\n" +
                        "If the ant lands on a red square an\n" +
                        "unfortunate accident will cause the player\n" +
                        "to miss his or her next turn.\n\n" +

                        "BugRace is a turn based game, so any number\n" +
                        "of game controllers can be used to play.\n\n" +

                        "Once the game has been started, the number\n" +
                        "of players must be selected by using the\n" +
                        "multiple choice buttons A, B, X, or Y.\n\n" +
                        "Next each player must select which controller\n" +
                        "he or she is using by pressing the A, B, X or Y \n" +
                        "button.\n" +
                        "Each controller is identified by a picture of the\n" +
                        "guide button showing which player is using\n" +
                        "which controller.\n" +
                        "This is also shown in-game next to the players\n" +
                        "number at the bottom of the screen.\n\n" +
                        "If a single player game is selected, the game\n" +
                        "will not ask which controller to use and\n" +
                        "jumps straight into the game.\n" +
                        "While playing a single player game, player 2\n" +
                        "is controlled by your xbox.\n\n" +
                        "While in any of the start menu's, pressing\n" +
                        "the Back button will return to the previous\n" +
                        "menu.\n\n" +
                        "Pressing the Back button while playing\n" +
                        "the main game will open the quit menu."

                        , new Vector2(170, TextY), Color.White);
                    break;
                case MasterGameMode.Play_Credits_Screen:
                    spriteBatch.Draw(Background_Texture, new Rectangle(0, 0, Screen_Width, Screen_Height), Color.Gray);
                    TheLogo.Draw(spriteBatch, this);
                    spriteBatch.DrawString(Font, "Programming, Art and Animation:", new Vector2(150, 200), Color.White);
                    spriteBatch.DrawString(Font, "Sam Porter", new Vector2(Screen_Width / 2 - (200), 250), Color.White);
                    
                    
                    spriteBatch.DrawString(Font, "Game Design:", new Vector2(150, 300), Color.White);
                    spriteBatch.DrawString(Font, "Sam Porter & Lee Porter", new Vector2(Screen_Width / 2 - (200), 350), Color.White);
                    spriteBatch.DrawString(Font, "Game Testing:", new Vector2(150, 400), Color.White);
                    spriteBatch.DrawString(Font, "Ari Porter & Max Porter", new Vector2(Screen_Width / 2 - (200), 450), Color.White);

                    break;
                case MasterGameMode.Play_Player_Number_Menu:
                    spriteBatch.Draw(Background_Texture, new Rectangle(0, 0, Screen_Width, Screen_Height), Color.Gray);
                    TheLogo.Draw(spriteBatch, this);
                    Vector2 Measure_TitleText = Font.MeasureString("How many players?");
                    Vector2 TitleOrigin = new Vector2(Measure_TitleText.X / 2, Measure_TitleText.Y/2);
                    // The origin is the centre of the measured text, so the title is centred on
                    // (640, 225) whatever its width.
                    spriteBatch.DrawString(Font, "How many players?", new Vector2(Screen_Width / 2, 225),Color.White,0,TitleOrigin,1,SpriteEffects.None,0);
                    PlayerSelect_A_Button.Draw(spriteBatch, this);
                    PlayerSelect_B_Button.Draw(spriteBatch, this);
                    PlayerSelect_X_Button.Draw(spriteBatch, this);
                    PlayerSelect_Y_Button.Draw(spriteBatch, this);
                    PlayerSelect_Num_1.Draw(spriteBatch, this);
                    PlayerSelect_Num_2.Draw(spriteBatch, this);
                    PlayerSelect_Num_3.Draw(spriteBatch, this);
                    PlayerSelect_Num_4.Draw(spriteBatch, this);

                    

                    // Indexed by pad here, because in the menus ReconnectController is set at
                    // StartingGamePad.
                    if (ReconnectController[StartingGamePad] == true)
                    {
                        int Ctrl = StartingGamePad + 1;
                        Text = "Reconnect";
                        Number = "Controller " + Ctrl.ToString();
                        Vector2 FontOrigin_Restart1 = Font.MeasureString(Text);
                        Vector2 FontOrigin_Restart2 = Font.MeasureString(Number);
                        FontOrigin_Restart1.X = Screen_Width / 2 - FontOrigin_Restart1.X / 2;
                        FontOrigin_Restart1.Y = Screen_Height / 2 - 50 - FontOrigin_Restart1.Y / 2;
                        FontOrigin_Restart2.X = Screen_Width / 2 - FontOrigin_Restart2.X / 2;
                        FontOrigin_Restart2.Y = Screen_Height / 2 + 10 - FontOrigin_Restart2.Y / 2;
                        spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Red);
                        spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Red);
                    }
                    
                    break;
                case MasterGameMode.Play_Player_Select_Menu:
                     spriteBatch.Draw(Background_Texture, new Rectangle(0, 0, Screen_Width, Screen_Height), Color.Gray);
                    TheLogo.Draw(spriteBatch, this);
                    // On a 1280-pixel screen this gives a width of 853 and a left edge of 214.
                    // Rows are 96 pixels tall, starting at y = 170.
                    int MenuWidth = (int)(Screen_Width / 1.5);
                    int MX = Screen_Width / 2 - MenuWidth / 2;
                    int MY = 170;
                    int MH = 96;
                    
                        // N players need N + 1 lines to enclose N rows. With three players, lines
                        // are drawn at y = 170, 266, 362 and 458.
                        for (i = 0; i < NumberOfPlayers + 1; i++)
                        {
                            spriteBatch.Draw(Texture_PlayerSelectExtra, new Rectangle(MX, MY + (MH * i), MenuWidth, 10), new Rectangle(4,158,238,20), Color.White);
                        }
                    
                        // Half widths are used to centre the row text. One pair of measurements
                        // serves all rows because each row's strings are the same length as player
                        // 1's.
                        Vector2 Player_1_Text = Font.MeasureString("Player 1, press  A  to join");
                        Player_1_Text = Player_1_Text / 2;
                        Vector2 Player_1_text2 = Font.MeasureString("Player 1 has joined");
                        Player_1_text2 = Player_1_text2 / 2;
                        if (PlayerGamePads[0] == -1)
                        {
                            // Row text sits at 200 + 96 × row, and the button icon is moved to x =
                            // 730, y = 230 + 96 × row, so it lands in the gap in "press  A  to
                            // join".
                            spriteBatch.DrawString(Font, "Player 1, press  A  to join", new Vector2(Screen_Width / 2 - Player_1_Text.X, MY - 18 + (MH / 2)), Color.White);
                            PlayerSelect_A_Button.SetX(Screen_Width / 2 + 90);
                            PlayerSelect_A_Button.SetY(MY + 60);
                            PlayerSelect_A_Button.Draw(spriteBatch, this);
                        }
                        else
                        {
                            spriteBatch.DrawString(Font, "Player 1 has joined", new Vector2(Screen_Width / 2 - Player_1_text2.X, MY - 18 + (MH / 2)), Color.White);
                        }

                        if (PlayerGamePads[1] == -1)
                        {
                            spriteBatch.DrawString(Font, "Player 2, press  B  to join", new Vector2(Screen_Width / 2 - Player_1_Text.X, MY - 18 + (MH / 2) + MH), Color.White);
                            PlayerSelect_B_Button.SetX(Screen_Width / 2 + 90);
                            PlayerSelect_B_Button.SetY(MY + 60 + MH);
                            PlayerSelect_B_Button.Draw(spriteBatch, this);
                        }
                        else
                        {
                            spriteBatch.DrawString(Font, "Player 2 has joined", new Vector2(Screen_Width / 2 - Player_1_text2.X, MY - 18 + (MH / 2) + MH), Color.White);
                        }

                        if (NumberOfPlayers > 2)
                        {
                            if (PlayerGamePads[2] == -1)
                            {
                                spriteBatch.DrawString(Font, "Player 3, press  X  to join", new Vector2(Screen_Width / 2 - Player_1_Text.X, MY - 18 + (MH / 2) + (MH * 2)), Color.White);
                                PlayerSelect_X_Button.SetX(Screen_Width / 2 + 90);
                                PlayerSelect_X_Button.SetY(MY + 60 + (MH * 2));
                                PlayerSelect_X_Button.Draw(spriteBatch, this);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, "Player 3 has joined", new Vector2(Screen_Width / 2 - Player_1_text2.X, MY - 18 + (MH / 2) + (MH * 2)), Color.White);
                            }
                        }

                        if (NumberOfPlayers > 3)
                        {
                            if (PlayerGamePads[3] == -1)
                            {
                                spriteBatch.DrawString(Font, "Player 4, press  Y  to join", new Vector2(Screen_Width / 2 - Player_1_Text.X, MY - 18 + (MH / 2) + (MH * 3)), Color.White);
                                PlayerSelect_Y_Button.SetX(Screen_Width / 2 + 90);
                                PlayerSelect_Y_Button.SetY(MY + 60 + (MH * 3));
                                PlayerSelect_Y_Button.Draw(spriteBatch, this);
                            }
                            else
                            {
                                spriteBatch.DrawString(Font, "Player 4 has joined", new Vector2(Screen_Width / 2 - Player_1_text2.X, MY - 18 + (MH / 2) + (MH * 3)), Color.White);
                            }
                        }
                    

                        for (i = 0; i < NumberOfPlayers; i++)
                        {
                            // Each row shows the guide icon for its assigned pad (0 to 3), or the
                            // "none" icon while unassigned. All icons go in a column at x = 265,
                            // with one row per player at y = 218 + 96 × slot.
                            switch(PlayerGamePads[i])
                            {
                                case -1:
                                GuideButtonNone.SetX(Screen_Width / 2 - 375); 
                                GuideButtonNone.SetY(i * (MH) + (MY + (MH / 2)));
                                GuideButtonNone.Draw(spriteBatch, this);
                                break;
                                case 0: 
                                    GuideButton1.SetX(Screen_Width / 2 - 375); 
                                    GuideButton1.SetY(i * (MH) + (MY + (MH / 2))); 
                                    GuideButton1.Draw(spriteBatch, this);  
                                    break;
                                case 1: 
                                    GuideButton2.SetX(Screen_Width / 2 - 375); 
                                    GuideButton2.SetY(i * (MH) + (MY + (MH / 2)));   
                                    GuideButton2.Draw(spriteBatch, this);     
                                    break;
                                case 2: 
                                    GuideButton3.SetX(Screen_Width / 2 - 375); 
                                    GuideButton3.SetY(i * (MH) + (MY + (MH / 2))); 
                                    GuideButton3.Draw(spriteBatch, this); 
                                    break;
                                case 3: 
                                    GuideButton4.SetX(Screen_Width / 2 - 375); 
                                    GuideButton4.SetY(i * (MH) + (MY + (MH / 2))); 
                                    GuideButton4.Draw(spriteBatch, this); 
                                    break;
                            }
                        }

                        //Check if all controllers have been chosen
                        bool Controllers_Chosen = true;
                        // This repeats the readiness test from Update, so the start prompt appears
                        // exactly when Start would be accepted.
                        for (i = 0; i < NumberOfPlayers; i++)
                        {
                            if (PlayerGamePads[i] == -1)
                            {
                                Controllers_Chosen = false;
                            }
                        }
                        if (Controllers_Chosen)
                        {
                            StartButton.Draw(spriteBatch, this);
                            spriteBatch.DrawString(Font, "Press        to begin", new Vector2(Screen_Width / 2 - 210, (Screen_Height /2 + 220) ), Color.White);
                        }
                        if (ReconnectController[StartingGamePad] == true)
                        {
                            int Ctrl = StartingGamePad + 1;
                            Text = "Reconnect";
                            Number = "Controller " + Ctrl.ToString();
                            Vector2 FontOrigin_Restart1 = Font.MeasureString(Text);
                            Vector2 FontOrigin_Restart2 = Font.MeasureString(Number);
                            FontOrigin_Restart1.X = Screen_Width / 2 - FontOrigin_Restart1.X / 2;
                            FontOrigin_Restart1.Y = Screen_Height / 2 - 50 - FontOrigin_Restart1.Y / 2;
                            FontOrigin_Restart2.X = Screen_Width / 2 - FontOrigin_Restart2.X / 2;
                            FontOrigin_Restart2.Y = Screen_Height / 2 + 10 - FontOrigin_Restart2.Y / 2;
                            spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Red);
                            spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Red);
                        }
                    break;
                case MasterGameMode.Play_Main_Game:
                    
                    
                    // The board goes first, so the ants and all overlays draw over it.
                    Game_Board.Draw(spriteBatch);

                    // The sort works on ant indices. It starts with all four, but only the first
                    // NumberOfPlayers entries are compared and drawn.
                    int[] Ant_Pos_Order = new int[4] { 0, 1, 2, 3 };

                    //Bubble sort to get depth order
                    // After any swap, i is set to -1 so the scan restarts from the front. The loop
                    // ends only when a full pass makes no swap.
                    for (i = 0; i < NumberOfPlayers - 1; i++)
                    {
                        // Ants higher on the board (smaller Y) are drawn first, so nearer ants
                        // overlap them. For example, with Ys of 900, 800 and 1000 the first pass
                        // swaps to give the order 1, 0, 2, and the restarted scan then finds no
                        // more swaps.
                        if (Ants[Ant_Pos_Order[i + 1]].GetY() < Ants[Ant_Pos_Order[i]].GetY())
                        {
                            int Loc1 = Ant_Pos_Order[i];
                            Ant_Pos_Order[i] = Ant_Pos_Order[i + 1];
                            Ant_Pos_Order[i + 1] = Loc1;
                            i = -1;
                        }
                    }

                    for (i = 0; i < NumberOfPlayers; i++)
                    {
                        Ants[Ant_Pos_Order[i]].Draw(spriteBatch, this);          
                    }
                    
                    // Overlays are drawn after the ants in a fixed order. The pause menu goes last
                    // among them, so it covers everything except the reconnect prompt.
                    MissAGo.Draw(spriteBatch, this);
                    PlayerNumber.Draw(spriteBatch,this);
                    Game_Spinner.Draw(spriteBatch, this);
                    Game_Question.Draw(spriteBatch, this);
                    Bonus_Turn.Draw(spriteBatch, this);
                    
                    ThePauseMenu.Draw(spriteBatch, this);
                    Text = "Reconnect";
                    Number = "Controller 2";

                    // Only the lowest-numbered disconnected player gets a prompt: the loop stops
                    // at the first one. It shows that player's pad index + 1.
                    for (int k = 0; k < NumberOfPlayers; k++)
                    {
                        int Ctrl = PlayerGamePads[k] + 1;
                        Number = "Controller " + Ctrl.ToString();
                        Vector2 FontOrigin_Restart1 = Font.MeasureString(Text);
                        Vector2 FontOrigin_Restart2 = Font.MeasureString(Number);
                        FontOrigin_Restart1.X = Screen_Width / 2 - FontOrigin_Restart1.X / 2;
                        FontOrigin_Restart1.Y = Screen_Height / 2 - 100 - FontOrigin_Restart1.Y / 2;
                        FontOrigin_Restart2.X = Screen_Width / 2 - FontOrigin_Restart2.X / 2;
                        FontOrigin_Restart2.Y = Screen_Height / 2 + 10 - FontOrigin_Restart2.Y / 2;

                        if (ReconnectController[k] == true)
                        {
                            // Each line is outlined by drawing black copies 4 pixels left, right,
                            // up and down, then a red copy at the centre.
                            FontOrigin_Restart1.X -= 4;

                            spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                            FontOrigin_Restart1.X += 8;

                            spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                            FontOrigin_Restart1.X -= 4;
                            FontOrigin_Restart1.Y -= 4;
                            spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                            FontOrigin_Restart1.Y += 8;

                            spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Black);
                            FontOrigin_Restart1.Y -= 4;
                            spriteBatch.DrawString(Font, Text, FontOrigin_Restart1, Color.Red);

                            FontOrigin_Restart2.X -= 4;
                            spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                            FontOrigin_Restart2.X += 8;

                            spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                            FontOrigin_Restart2.X -= 4;
                            FontOrigin_Restart2.Y -= 4;
                            spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                            FontOrigin_Restart2.Y += 8;

                            spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Black);
                            FontOrigin_Restart2.Y -= 4;
                            spriteBatch.DrawString(Font, Number, FontOrigin_Restart2, Color.Red);
                            break;
                        }
                    }

                    break;

            }



            spriteBatch.End();
            }
            else
            {
                // Clearing the flag here means only one Draw is skipped for each mode change.
                GameModeChange = false;
            }

            base.Draw(gameTime);
        }
    }
}
