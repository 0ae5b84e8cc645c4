/*
 * Sets up and tears down the game. The constructor registers gamer services and the splash screen
 * as components, then creates the lighting system's manager, scene state, scene interface and
 * frame buffers. LoadContent loads the engine, level manager, menu, player, scene environment and
 * assets. It also builds the bridge pieces, creates three civilian states, wires the camera, loads
 * textures, video and audio, submits the light rig and starts in SunburnScreen state. The fields
 * hold what Draw and the update code share, including the loading flag, the attack-blink counters
 * and scratch layout values. UnloadContent unloads the lighting objects and saves high scores
 * outside trial mode, and CheckLevelOrGameOverOrnot moves gameState to the level-end or end
 * screens.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Effects;
using SynapseGaming.LightingSystem.Rendering;
using YEngine;
using System.Collections.Generic;


namespace CanyonViaduct
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class TemplateGame : Game
    {

        const float worldScale = 0.1f;

        /// <summary>
        /// Draw compares aHealthIncr with this value: the attack blink ends once more than 100
        /// frames have been counted.
        /// </summary>
        const float moveScale = 100;

        const string userPreferencesFile = "UserPreferences.xml";

        // First, the shared Lighting System objects:

        LightingSystemManager lightingSystemManager;

        /// <summary>
        /// The scene interface holds the render, light and resource managers used by Draw's 3D
        /// pass; it is created in the constructor and unloaded in UnloadContent.
        /// </summary>
        SceneInterface sceneInterface;

        /// <summary>
        /// Optional Lighting Systems editing environment.
        /// </summary>
        LightingSystemEditor editor;

        /// <summary>
        /// A single SceneState is reused every frame, bracketed by BeginFrameRendering and
        /// EndFrameRendering in Draw.
        /// </summary>
        SceneState sceneState;

        /// <summary>
        /// Created in the constructor, handed to the resource manager, then passed to every frame's
        /// BeginFrameRendering.
        /// </summary>
        FrameBuffers frameBuffers;

        /// <summary>
        /// Loaded in LoadContent, passed to each frame's rendering, and set to null in
        /// UnloadContent.
        /// </summary>
        SceneEnvironment environment;

        LightingSystemPreferences preferences;

        Scene lightRig;
        SplashScreenGameComponent splashScreenGameComponent;



        // States, samplers and other Graphics server specific 

        BlendState blendSubtract;

        SamplerState samplerState;

        // general XNA objects
        GraphicsDeviceManager graphics;
        GraphicsDevice device;
        Camera camera;
        SpriteFont menuFont;
        SpriteFont screenFont;
        SpriteFont fpsFont;
        SpriteFont hudFont;
        SpriteFont howToPlayFont;
        SpriteFont bigFont;
        FontManager fntMgr;
        KeyboardDevice keyboardDevice;
        GamepadDevice gamePadDevice;

        //Engine objects
        LevelManager levelManager;
        Level level1;
        Thread loadingContentThread;
        /// <summary>
        /// While true, Draw shows the loading screen with threadMessage and the spinner, and the
        /// start-screen menu isn't drawn.
        /// </summary>
        bool threadFlag = false;
        string threadMessage = string.Empty;

        //Gamepad Devices
        GamepadDevice gamePadDevice1;
        GamepadDevice gamePadDevice2;
        GamepadDevice gamePadDevice3;
        GamepadDevice gamePadDevice4;
        Vector3 minPos = new Vector3(-10000, -10000, -10000);
        Vector3 maxPos = new Vector3(10000, 10000, 10000);
        Vector3 slabPosOffSet = new Vector3(0, 0, 50);

        /// <summary>
        /// The amount to vibrate the left motor from 0.0 to 1.0.
        /// </summary>
        float leftVibration = 0.0f;

        /// <summary>
        /// The amount to vibrate the right motor from 0.0 to 1.0.
        /// </summary>
        float rightVibration = 0.0f;

        /// <summary>
        /// Spinner angle in hundredths of a radian; Draw adds 5 each time it draws the loading
        /// screen.
        /// </summary>
        float RotationAngle;

        CheckTime timerForAvatarAttackDisplay = new CheckTime();

        private event EventHandler VibrationChanged;

        Texture2D backGroundTexture;
        Texture2D controlBackground;
        Texture2D shopBackGround;
        Texture2D Mainmenu;
        Texture2D Optionsmenu;
        Texture2D Settings;
        Texture2D MainBack;
        Texture2D howtoplay;
        Texture2D rightArrowTex;
        Texture2D leftArrowTex;
        Texture2D transitionTexture;
        Texture2D Levelendscreen;
        Texture2D introScreenTex;
        Texture2D scriptScreenTex1, scriptScreenTex2, scriptScreenTex3;
        Vector2 loadingTextPos;
        Texture2D loadingTex;

        Texture2D buttonTexture_A;
        Texture2D buttonTexture_B;
        Texture2D buttonTexture_X;
        Texture2D buttonTexture_Y;
        Texture2D avatarTex;
        Texture2D avatarAttackTex;
        Texture2D skywalkTex;
        /// <summary>
        /// Full-viewport rectangle set in LoadContent. Draw uses it as the destination for video
        /// frames and the loading background, and as the transition texture's source region.
        /// </summary>
        Rectangle rectangle;

        Sound gameAudio;

        VideoPlayer videoPlayer;
        Video myLogoVideo;
        /// <summary>
        /// Current phase of play that Draw uses to pick its screens. LoadContent starts it at
        /// SunburnScreen, and CheckLevelOrGameOverOrnot moves it to LevelEndTransition or
        /// EndScreen.
        /// </summary>
        GamePlayState gameState;

        string trailModeMsg;
        string trailModeMsg1;

        GamePadState gamePadState;
        bool gameHasControl;
        bool executeOnce;
        bool trailOnce = false;

        bool flashScreenDisplayed = false;
        CheckTime checkFlashScreenTime = new CheckTime();
        bool loaded = false;

        bool pausedForGuide;
        bool pausedForConnectionLost;

        //GameplayScreenObjects
        Avatar avatarObject;
        SunburnObject ball;

        bool Stoptimer = false;

        bool isDrawTrasitionTexture = false;
        bool highestReached = false;
        bool isTransition = false;

        float bgLayerDepth;
        Color bgcolor;

        SceneEnv sceneEnv;
        Player player;
        CheckTime chkLeveldone;
        SkyBox skyBox;
        FrameRateCounter fps;
        int minHealthAvatarNumber = 0;
        float tempHealth1;

        int totalSlabsPresent = 0;

        //Added For Laying Slabs
        bool moveLeft = false;
        bool moveRight = false;


        int selectedIndex = 0;

        TimeSpan Totaltime = new TimeSpan(0, 1, 0);

        /// <summary>
        /// Scratch rectangle and position that each screen in Draw reuses for its button icon and
        /// label; every use sets the fields it needs first.
        /// </summary>
        Rectangle rect;
        Vector2 pos;
        Vector2 pricePos;
        Vector2 tabPos;
        Vector2 armtab;

        /// <summary>
        /// Frame counter for Draw's attack blink, reset to 0 on frames when no checked avatar is
        /// under attack.
        /// </summary>
        float aHealthIncr = 0;

        /// <summary>
        /// While true, Draw hides the attack sprite; it is set when aHealthIncr hits a multiple of
        /// 5 and cleared on a multiple of 10.
        /// </summary>
        bool aHealthCheck = false;
        bool blinkEnabled = false;

        Vector2 SlabNBombsPos = new Vector2();

        Slab slab;
        Pillar pillar;
        Model slabmodel;
        Model Glassmodel;
        Model shiledModel;
        Model pillarModel;
        Model oldSlabModel;
        Model towerModel;
        Model bridgeTowerModel;
        Model smallBridgeModel;
        Model longBridgeModel;
        Model shelterModel;

        List<ShoppingScreenNode> lstShoppingScreens = new List<ShoppingScreenNode>();

        Model[] oldGlassModels;

        SmallBridge smallbridge;
        SmallBridge longBridge;
        Tower tower;
        Tower bridgeTower;

        public int glassModelSelect;

        int offsetPosLeft = 0;
        int offsetPosRight = 0;

        float scale = 0.75f;

        //SkyWalkObject

        public Vector3 baseUpVector = new Vector3(150, 999, 1025);
        public Vector3 baseDownVector = new Vector3(-150, 999, -425);

        public Vector3 baseUpSide1Vector = new Vector3(200, 999, 725);
        public Vector3 baseUpSide1IncrVec = new Vector3(50, 0, 0);

        public Vector3 baseUpSide2Vector = new Vector3(200, 999, 425);
        public Vector3 baseUpSide2IncrVec = new Vector3(50, 0, 0);
        public Vector3 baseUpSide3Vector = new Vector3(100, 999, 425);
        public Vector3 baseUpSide3IncrVec = new Vector3(50, 0, 0);

        public Vector3 baseDownSide1Vector = new Vector3(-200, 999, -225);
        public Vector3 baseDownSide1IncrVec = new Vector3(-50, 0, 0);
        public Vector3 baseDownSide2Vector = new Vector3(-200, 999, 125);
        public Vector3 baseDownSide2IncrVec = new Vector3(-50, 0, 0);
        public Vector3 baseDownSide3Vector = new Vector3(-100, 999, 325);
        public Vector3 baseDownSide3IncrVec = new Vector3(50, 0, 0);
        Vector3 baseDownSide2ExtendVector = new Vector3(-350, 1000, 275);
        Vector3 baseDownSide2ExtendVecIncr = new Vector3(0, 0, 150);
        Vector3 downLongBridgeBaseVec = new Vector3(-350, 1000, 250);
        Vector3 downLongBridgeOffset = new Vector3(0, 0, 150);

        public Vector3 baseUpPillarVector = new Vector3(126, 999, 1025);
        public Vector3 baseDownPillarVector = new Vector3(-126, 999, -425);

        public Vector3 baseUpTowerVector = new Vector3(130, 1000, 900);
        public Vector3 baseUpTowerOffset = new Vector3(0, 0, 100);
        public Vector3 baseDownTowerVector = new Vector3(-130, 1000, 500);
        public Vector3 baseDownTowerOffset = new Vector3(0, 0, -100);

        public Vector3 baseUpSBVector = new Vector3(150, 1000, 350);
        public Vector3 baseUpSBOffset = new Vector3(0, 0, 100);

        /// <summary>
        /// The setter stores the value, then calls TemplateGame_VibrationChanged directly with a
        /// null sender if VibrationChanged has any subscriber; LoadContent adds one. Before that
        /// subscription the value is only stored.
        /// </summary>
        public float LeftVibration
        {
            get { return leftVibration; }
            set
            {
                // Store the new value
                leftVibration = value;

                if (VibrationChanged != null)
                    TemplateGame_VibrationChanged(null, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Same pattern as LeftVibration, for the right motor.
        /// </summary>
        public float RightVibration
        {
            get { return rightVibration; }
            set
            {
                // Store the new value
                rightVibration = value;

                if (VibrationChanged != null)
                    TemplateGame_VibrationChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Components are added in this order: gamer services, then the splash screen, whose
        /// DisplayComplete flag gates Draw.
        /// </summary>
        public TemplateGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            //add/configure the XNA gamer services.
            Components.Add(new GamerServicesComponent(this));

            // Splash screen rendering.

            splashScreenGameComponent = new SplashScreenGameComponent(this, graphics);
            Components.Add(splashScreenGameComponent);


            // add/configure core lighting controllers.
            lightingSystemManager = new LightingSystemManager(Services, Content);

            sceneState = new SceneState();

            blendSubtract = new BlendState();
            samplerState = new SamplerState();

            sceneInterface = new SceneInterface(graphics);
            // Creates the managers that Draw and LoadContent reach through sceneInterface, such as
            // RenderManager and LightManager.
            sceneInterface.CreateDefaultManagers(false);

            // Frame buffers are created at High and Medium detail preference; assigning ownership
            // puts them under the scene interface's resource manager.
            frameBuffers = new FrameBuffers(graphics, DetailPreference.High, DetailPreference.Medium);
            sceneInterface.ResourceManager.AssignOwnership(frameBuffers);

            // Enable the console output.
            sceneInterface.ShowConsole = true;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load engine components and modular content
            LoadEngine();
            // LoadEngine runs first because the steps that follow use Engine's content manager,
            // graphics device and services.
            LoadLevelManager();

            LoadMenu();
            player = new Player();
            // SceneEnv is built from level1's Menu state, so level1 has to be assigned by the
            // loading calls above.
            sceneEnv = new SceneEnv(level1[LevelStatesList.Menu]);
            LoadAssets();

            CreateUpSlabs();
            CreateDownSlabs();
            CreateUpSlideSlabs1();
            CreateUpSlideSlabs2();
            CreateUpSlideSlabs3();
            CreateUpSlideSlabsExt();

            CreateDownSlideSlabs1();
            CreateDownSlideSlabs2();
            CreateDownSlideSlabs3();
            CreateDownSlideSlabs2Extension();

            CreateUpPillars();
            CreateDownPillars();

            CreateUpTowers();
            CreateDownTowers();

            CreateAllBridgeTowers();

            CreateUpSmallBridges();
            CreateDownLongBridges();

            // Each of the three avatars gets its own civilian state, and all three start with
            // direction Center.
            SceneEnv.avatarCivilState = new CivilianState();
            SceneEnv.avatarCivilState.civilDir = CivilianDir.Center;

            SceneEnv.avatarOneCivilState = new CivilianState();
            SceneEnv.avatarOneCivilState.civilDir = CivilianDir.Center;

            SceneEnv.avatarTwoCivilState = new CivilianState();
            SceneEnv.avatarTwoCivilState.civilDir = CivilianDir.Center;

            // The camera field is published to Engine, while SceneEnv takes the Camera registered
            // in Engine's service container.
            Engine.camera = camera;
            SceneEnv.camera = Engine.Services.GetService<Camera>();

            player.camOffset = new Vector3(0, 1, 1.25f);
            player.camLookOffset = new Vector3(0, -1, -25);


            LoadHowToPlayXML();

            //for the sunburn loading screen
            loadingTextPos = new Vector2(Engine.GraphicsDevice.Viewport.Width / 3, Engine.GraphicsDevice.Viewport.Width / 4);
            // Both coordinates of loadingTextPos come from the viewport width, so a
            // 1280-pixel-wide viewport gives (426, 320) after integer division.
            loadingTex = Engine.Content.Load<Texture2D>("Content/loading8");
            // Covers the whole viewport as sized at load time, for example 0,0,1280,720.
            rectangle = new Rectangle(0, 0, Engine.GraphicsDevice.Viewport.Width, Engine.GraphicsDevice.Viewport.Height);

            transitionTexture = Engine.Content.Load<Texture2D>("Content/Textures/transition1");

            buttonTexture_A = Engine.Content.Load<Texture2D>("Content/Buttons/A");
            buttonTexture_B = Engine.Content.Load<Texture2D>("Content/Buttons/B");
            buttonTexture_X = Engine.Content.Load<Texture2D>("Content/Buttons/X");
            buttonTexture_Y = Engine.Content.Load<Texture2D>("Content/Buttons/Y");

            // This subscription activates the vibration setters, which call the handler only when
            // the event has a subscriber.
            VibrationChanged += new EventHandler(TemplateGame_VibrationChanged);
            videoPlayer = new VideoPlayer();
            myLogoVideo = Engine.Content.Load<Video>("Content/LogoVideo/Comp 2");

            //loading game sounds

            gameAudio = new Sound("gamAudio");
            // The game's sound object gets a looping background track and is published as
            // Engine.GameSound for the rest of the engine.
            gameAudio.Name = "Game_Audio";
            gameAudio.BackGroundSound = "Audio/BackgroundMusic/Nerves";
            gameAudio.PlayBackgroundInLoop = true;
            gameAudio.PlaySimultaniously = true;
            gameAudio.IsDisposable = false;
            Engine.GameSound = gameAudio;
            gameAudio.Apply3DSound = true;


            // The light rig is submitted to the light manager once here; Draw's per-frame
            // rendering uses those lights together with the environment loaded next.
            lightRig = Engine.Content.Load<Scene>("Content/lightRig");
            environment = base.Content.Load<SceneEnvironment>("Environment/Environment");

            sceneInterface.LightManager.Submit(lightRig);

            gameState = GamePlayState.SunburnScreen;
            chkLeveldone = new CheckTime();
            fps = new FrameRateCounter();
            fps.IsDisposable = false;
        }


        /// <summary>
        /// Sets the gun price of weapons 1 to 6, and the ammunition price of weapon 1, to 10
        /// through Player's static weapon list; the list needs at least seven entries or the
        /// indexing throws.
        /// </summary>
        private void LoadTestConditions()
        {
            Player.lstWeapon[1].GunPrice = 10;
            Player.lstWeapon[2].GunPrice = 10;
            Player.lstWeapon[1].AmmunoPrice = 10;
            Player.lstWeapon[3].GunPrice = 10;
            Player.lstWeapon[4].GunPrice = 10;
            Player.lstWeapon[5].GunPrice = 10;
            Player.lstWeapon[6].GunPrice = 10;
        }



        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // The scene interface and lighting manager are unloaded first, then high scores are
            // saved outside trial mode, and the environment reference is dropped last.
            sceneInterface.Unload();
            lightingSystemManager.Unload();


            if (!Guide.IsTrialMode)
            {
                levelManager.SaveHighScores();
            }

            environment = null;
        }


        /// <summary>
        /// Checks SceneEnv's counters for level or game completion. A level is done once kills have
        /// reached enemiesTobeKilled and the bridge collapse has happened. If all avatars reached
        /// FD, that starts the finish scene, and the end screen follows once the scene is done.
        /// Otherwise the game goes to LevelEndTransition, records the score under the 1-based level
        /// number and advances currentLevel. For example, currentLevel 0 with 10 of 10 kills calls
        /// UpdateScoreData(1, 10) and leaves currentLevel at 1.
        /// </summary>
        private void CheckLevelOrGameOverOrnot()
        {
            if (SceneEnv.AllAvatarsReachedFD)
            {
                if (SceneEnv.NoofEnemyshots >= SceneEnv.enemiesTobeKilled &&
                    SceneEnv.IsLevelBridgeCollapseHappened)
                {
                    SceneEnv.IsLevel1FinishSceneToStart = true;

                    if (SceneEnv.IsLevel1FinishSceneDone)
                    {
                        gameState = GamePlayState.EndScreen;
                    }
                }
            }
            else
            {
                if (SceneEnv.NoofEnemyshots >= SceneEnv.enemiesTobeKilled && SceneEnv.IsLevelBridgeCollapseHappened)
                {
                    SceneEnv.LevelEndFailMessage = "Ready for More Action?";
                    gameState = GamePlayState.LevelEndTransition;

                    UpdateScoreData(SceneEnv.currentLevel + 1, SceneEnv.NoofEnemyshots);
                    SceneEnv.currentLevel++;

                    // After the advance, if the avatar still has health and is within 0.5 units of
                    // (0, 1000, -425), the game goes straight to EndScreen instead of the
                    // level-end transition.
                    if (SceneEnv.avatarHealth > 0 && Vector3.Distance(SceneEnv.Avatar.body.Position, new Vector3(0, 1000, -425)) <= 0.5f)
                    {
                        gameState = GamePlayState.EndScreen;
                    }
                }
            }

        }
    }
}
