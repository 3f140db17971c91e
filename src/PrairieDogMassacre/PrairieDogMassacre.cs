/*
 * Runs a gamepad-driven shooting game where prairie dogs pop out of holes across a wide
 * background, with the player zooming in and firing at them. Around it sit a start screen, main
 * and pause menus, help pages, a game-over score tally and trial-mode purchase prompts. Boolean
 * screen flags choose which branch Update and Draw take, tested in the same fixed priority order
 * in both. Input comes only from the pad that claimed control on the start screen, and each button
 * is compared with its state saved at the end of the previous Update, so a held button acts once.
 * During play Update advances every PrairieDog, spawns one every 1.2 seconds, turns trigger and
 * stick input into zoom, pan and shots, and keeps score, lives and ammo for Draw to render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PrairieDogMassacre
{
    /// <summary>
    /// Holds all game state in fields shared by Update and Draw. Several screen flags can be true
    /// at once, for example help opened over the main or pause menu. Whichever flag comes first in
    /// the if/else chains wins, and clearing it reveals the screen underneath again.
    /// </summary>
    public class PrairieDogMassacreGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Set up in the constructor to ask for a 1280x720 back buffer with multisampling. Many
        /// screen-space constants in Update and Draw assume that size.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        

        /// <summary>
        /// SmallFont is also measured ("OK", "ammo", "score") to size button icons and to place HUD
        /// text, so changing that font moves the whole HUD.
        /// </summary>
        SpriteFont MenuFont;
        SpriteFont SmallFont;
        SpriteFont MedFont;

        /// <summary>
        /// The XACT objects are created in Initialize. soundBank is handed to every PrairieDog and
        /// plays the click, gunshot and end-of-game cues. engine is queried for the "Music"
        /// category whenever the theme volume changes.
        /// </summary>
        SoundBank soundBank;
        WaveBank waveBank;
        AudioEngine engine;
        /// <summary>
        /// Started with Play on the first game and with Resume on later games. It is paused when
        /// the pause menu returns to the main menu and when a game ends.
        /// </summary>
        Cue backgroundNoise;

        Texture2D background;
        /// <summary>
        /// Top-left of the full-size background in screen pixels while zoomed in, so values are
        /// mostly negative. Every zoom-in overwrites it from the crosshair position, so the
        /// starting value only affects the menu backdrop clamp in Draw.
        /// </summary>
        Vector2 backgroundPosition = new Vector2(550, 0);

        /// <summary>
        /// Brightness of the red hit overlay, kept within 0..1 by the flash timeline in Update and
        /// used as every channel of the tint in Draw.
        /// </summary>
        float redColorValue;
        Texture2D redcrosshairs;
        Texture2D crosshairs;
        Texture2D gray;
        Texture2D red;

        Texture2D AButton;
        Texture2D YButton;
        Texture2D RTrigger;
        Texture2D StartButton;
        Texture2D LThumbstick;

        /// <summary>
        /// Screen flags read by both Update and Draw. Only the first true flag in each method's
        /// if/else chain is handled in a frame.
        /// </summary>
        private bool UpSellScreenUp = false;
        private bool MainMenuScreenUp = false;
        private bool PauseMenuScreenUp = false;
        private bool GameOverMenuScreenUp = false;
        private bool InGameScreenUp = false;
        private bool HelpMenuScreenUp = false;
        private bool PurchaseWarningScreenUp = false;
        private bool PurchaseGuideUp = false;
        /// <summary>
        /// Shown while PurchaseWarningScreenUp is set, which happens after the sign-in overlay
        /// closes without a purchase-capable account.
        /// </summary>
        DialogScreen PurchaseDialog;

        /// <summary>
        /// Help pages 1, 3 and 4 are drawn through these dialogs. The controls page (item 2) is
        /// drawn by hand in Draw, so ControlsDialog is built but never drawn.
        /// </summary>
        DialogScreen HowToDialog, ControlsDialog, ScoringDialog, TipsDialog;


        /// <summary>
        /// False shows the whole field scaled down with a movable red crosshair. True shows the
        /// full-size background panned under a fixed full-screen crosshair. Shots are only fired
        /// while true.
        /// </summary>
        bool zoomedIn = false;
        /// <summary>
        /// drawRed starts a 1.25 second flash timeline measured by redTimer, after which both
        /// reset.
        /// </summary>
        float redTimer = 0;
        bool drawRed = false;
        //Drawn Textures
        Texture2D StartScreen;
        Texture2D HelpBG;
        Texture2D TrialBG;
        Texture2D PurchasedBG;
        Texture2D MenuBG;
        Texture2D BuyMenuBG;
        Texture2D BuyMeScreen;

        /// <summary>
        /// Passed to PrairieDog.goUp on each spawn tick. It turns true only after more than 5
        /// seconds have passed since goUp last reported an armed dog, which limits how often armed
        /// dogs can appear.
        /// </summary>
        bool GunOK = false;
        float GunOKTimer = 0;

        //Logic
        Vector2 crosshairsPosition;
        /// <summary>
        /// The game opens on the start screen; every other screen flag starts false.
        /// </summary>
        bool StartScreenUp = true;
        /// <summary>
        /// Menu cursors are 1-based. Main and pause menus have 4 items in trial mode and 3 once
        /// purchased. Help has 4.
        /// </summary>
        int MainMenuSelected = 1;
        int PauseMenuSelected = 1;
        int HelpMenuSelected = 1;
        /// <summary>
        /// Swings back and forth between 0 and 0.4 seconds. Draw divides it by 0.4 to get a 0..1
        /// blend that pulses the highlighted item between PaleGoldenrod and DarkOrange.
        /// </summary>
        float MenuSelectionTimer = 0;
        // Menu Controllers
        bool aDown = true;
        bool bDown = true;
        bool yDown = true;
        bool xDown = true;
        bool startDown = true;
        bool backDown = true;
        /// <summary>
        /// Left stick Y from the previous frame. Menu cursors move only when the stick crosses ±0.1
        /// from inside that band, giving one step per push.
        /// </summary>
        float leftThumbstickPosition = 0;

        /// <summary>
        /// Set on the start screen to whichever pad pressed Start or A. Until then it keeps its
        /// default value, PlayerIndex.One, which is the pad the previous-state flags are sampled
        /// from.
        /// </summary>
        PlayerIndex _player;

        /// <summary>
        /// Seconds since the last spawn attempt; reset to 0 each time it reaches 1.2.
        /// </summary>
        float secondsPast = 0;
        //PD array
        List<PrairieDog> prairieDogList = new List<PrairieDog>();
        /// <summary>
        /// Filled only at game end by summing each dog's NumberKilled, then shown on the game-over
        /// screen.
        /// </summary>
        int killed = 0;

        //gunshots
        int availableBullets = 10;
        /// <summary>
        /// Shots fired this game. Remaining ammo shown in the HUD is availableBullets minus
        /// bullets.
        /// </summary>
        int bullets = 0;

        //Final Score Keeping
        int FinalScore = 0;
        /// <summary>
        /// Reset to 0 by any shot that hits nothing.
        /// </summary>
        int killedInARow = 0;
        /// <summary>
        /// The long text is shown unzoomed, the short one while zoomed. Both are rebuilt each time
        /// a bonus is earned.
        /// </summary>
        string BonusString;
        string BonusStringZoom;
        /// <summary>
        /// Seconds the bonus text stays on screen. Set to 3 on a bonus and counted down while play
        /// logic runs.
        /// </summary>
        float BonusTimer = 0;

        /// <summary>
        /// End-of-game breakdown of kills by multiplier. Any multiplier other than 5, 4, 3 or 2 is
        /// counted as one point.
        /// </summary>
        int fivepointers = 0;
        int fourpointers = 0;
        int threepointers = 0;
        int twopointers = 0;
        int onepointers = 0;
        int bonuspoints = 0;

        //Random number generator
        Random Rand = new Random();

        /// <summary>
        /// The trigger value from this and the previous frame. A shot happens only on the frame the
        /// value rises through 0.8, so holding the trigger fires once.
        /// </summary>
        float triggerPosition = 0;
        float prevTriggerPosition = 0;

        /// <summary>
        /// Reset to 5 on each new game. A value of 0 or less ends the game after the 4 second
        /// game-over delay.
        /// </summary>
        int totalLives = 5;

        Cue themeSong;
        AudioCategory themeSongCategory;
        /// <summary>
        /// Volume pushed to the "Music" category. It rises at 1 per second on the main and
        /// game-over menus and falls at 2 per second in play and pause until it reaches 0 and the
        /// cue is paused.
        /// </summary>
        float themeSongVolume = 1;

        /// <summary>
        /// Once true, hits no longer cost lives and the trigger no longer fires, though takeLife
        /// flags are still cleared.
        /// </summary>
        bool showGameOverText = false;
        /// <summary>
        /// Accumulates only while the end condition holds. The end-of-game branch runs once it
        /// reaches 4 seconds.
        /// </summary>
        float gameOverTimer = 0;
        /// <summary>
        /// Set every frame on the main and game-over menus and cleared when a game starts. Because
        /// it is never cleared by the pause or play screens, the fade-in block still runs there,
        /// alongside the fade-out.
        /// </summary>
        bool increaseVolume = false;

        /// <summary>
        /// Grows by 5 to 10 for each armed dog shot. In trial mode it is not usable, and the extra
        /// over 10 is shown as ammo to be gained by buying.
        /// </summary>
        int maxAvailableBullets = 10;

        /// <summary>
        /// Direction of the MenuSelectionTimer swing: true counts up, false counts down.
        /// </summary>
        bool selectionAdd = true;

        /// <summary>
        /// Eighteen textures in a fixed index order, handed whole to each PrairieDog. Reordering
        /// the loads changes which image sits at each index that class reads.
        /// </summary>
        Texture2D[] prairieDogImages = new Texture2D[18];
        /// <summary>
        /// Index n-1 shows n remaining lives for n from 1 to 5, and index 5 is used for any other
        /// count, such as 0.
        /// </summary>
        Texture2D[] hearts = new Texture2D[6];

        public PrairieDogMassacreGame()
        {
            // Requests a 1280x720 back buffer. Multisampling is enabled, and
            // PreparingDeviceSettings forces 4 samples each time the device is configured.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // GamerServicesComponent must be registered for the Guide and Gamer calls used for
            // trial checks, sign-in and marketplace to work.
            Components.Add(new GamerServicesComponent(this));
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferMultiSampling = true;
            graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;
        }

        protected override void Initialize()
        {
            // Loads the XACT project settings, wave bank and sound bank from Content. Both banks
            // need the engine, so the engine must be created first.
            engine = new AudioEngine(@"Content\Sounds.xgs");
            waveBank = new WaveBank(engine, @"Content\Wave Bank.xwb");
            soundBank = new SoundBank(engine, @"Content\Sound Bank.xsb");

            // Only fetched here. It is first played when a game starts, so the field is never null
            // when Update resumes or pauses it.
            backgroundNoise = soundBank.GetCue("backgroundNoise");



            // The theme starts at full volume before any screen is shown, and is later faded
            // through the "Music" category.
            themeSong = soundBank.GetCue("themesong");
            themeSong.Play();

            base.Initialize();
        }

        //Load shapes and font
        protected override void LoadContent()
        {
            // SpriteBatch needs the graphics device, which exists by the time LoadContent runs.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            //load fonts
            MenuFont = Content.Load<SpriteFont>("MenuFont");
            SmallFont = Content.Load<SpriteFont>("smallFont");
            MedFont = Content.Load<SpriteFont>("MedFont");

            //Load Menu images
            HelpBG = Content.Load<Texture2D>("HelpBG");
            TrialBG = Content.Load<Texture2D>("TrialBG");
            PurchasedBG = Content.Load<Texture2D>("PurchasedBG");
            MenuBG = Content.Load<Texture2D>("MenuBG");
            BuyMenuBG = Content.Load<Texture2D>("BuyMenuBG");
            StartScreen = Content.Load<Texture2D>("startscreen");
            BuyMeScreen = Content.Load<Texture2D>("buymescreen");

            //Prairie dog pictures
            prairieDogImages[0] = Content.Load<Texture2D>("PrairieDog");
            prairieDogImages[1] = Content.Load<Texture2D>("PrairieDog2");
            prairieDogImages[2] = Content.Load<Texture2D>("PrairieDog3");
            prairieDogImages[3] = Content.Load<Texture2D>("holeback");
            prairieDogImages[4] = Content.Load<Texture2D>("holefront");
            prairieDogImages[5] = Content.Load<Texture2D>("explodingprariedog1");
            prairieDogImages[6] = Content.Load<Texture2D>("explodingprariedog2");
            prairieDogImages[7] = Content.Load<Texture2D>("explodingprariedog3");
            prairieDogImages[8] = Content.Load<Texture2D>("explodingprariedog4");
            prairieDogImages[9] = Content.Load<Texture2D>("explodingprariedog5");
            prairieDogImages[10] = Content.Load<Texture2D>("explodingprariedog6");
            prairieDogImages[11] = Content.Load<Texture2D>("explodingprariedog7");
            prairieDogImages[12] = Content.Load<Texture2D>("explodingprariedog8");
            prairieDogImages[13] = Content.Load<Texture2D>("bloody background");
            prairieDogImages[14] = Content.Load<Texture2D>("PrairieDogGun");
            prairieDogImages[15] = Content.Load<Texture2D>("PrairieDogGunReversed");
            prairieDogImages[16] = Content.Load<Texture2D>("Shot");
            prairieDogImages[17] = Content.Load<Texture2D>("ShotReversed");

            //Hearts
            hearts[0] = Content.Load<Texture2D>("1heart");
            hearts[1] = Content.Load<Texture2D>("2hearts");
            hearts[2] = Content.Load<Texture2D>("3hearts");
            hearts[3] = Content.Load<Texture2D>("4hearts");
            hearts[4] = Content.Load<Texture2D>("5hearts");
            hearts[5] = Content.Load<Texture2D>("0heart");
            red = Content.Load<Texture2D>("red");
            gray = Content.Load<Texture2D>("gray");

            AButton = Content.Load<Texture2D>("Button_A");
            YButton = Content.Load<Texture2D>("Button_Y");
            RTrigger = Content.Load<Texture2D>("Trigger_Right");
            StartButton = Content.Load<Texture2D>("Button_Start");
            LThumbstick = Content.Load<Texture2D>("Stick_Left");

            background = Content.Load<Texture2D>("Background");

            redcrosshairs = Content.Load<Texture2D>("redCrosshairs");
            crosshairs = Content.Load<Texture2D>("Crosshairs");
            // Centres the red crosshair in the title-safe area by subtracting half its width and
            // height from the area's centre.
            crosshairsPosition = new Vector2(GraphicsDevice.Viewport.TitleSafeArea.Center.X - redcrosshairs.Width / 2, GraphicsDevice.Viewport.TitleSafeArea.Center.Y - redcrosshairs.Height / 2);

            //prairie dogs layer 1
            prairieDogList.Add(new PrairieDog(1580, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1635, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1715, 395, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1765, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1835, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1895, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2105, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2170, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2290, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2365, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2575, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2630, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2735, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2845, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2920, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3015, 390, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3335, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3490, 385, .160f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3605, 380, .160f, prairieDogImages, soundBank));
            //prairie dogs layer 2
            prairieDogList.Add(new PrairieDog(1585, 430, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1700, 435, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1830, 410, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2075, 425, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2165, 425, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2275, 415, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2360, 430, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2570, 430, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2675, 420, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2770, 420, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2860, 410, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2955, 405, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3055, 415, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3345, 415, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3440, 430, .220f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3550, 415, .220f, prairieDogImages, soundBank));
            //prairie dogs layer 3
            prairieDogList.Add(new PrairieDog(1660, 485, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1830, 490, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2115, 480, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2200, 470, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2280, 480, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2555, 470, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2645, 470, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2745, 475, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2840, 470, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2945, 460, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3120, 480, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3310, 470, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3430, 485, .280f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3535, 460, .280f, prairieDogImages, soundBank));
            //prairie dogs layer 4
            prairieDogList.Add(new PrairieDog(1695, 555, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(1825, 560, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2065, 560, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2240, 545, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2415, 550, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2500, 550, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2790, 550, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2885, 530, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3045, 535, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3320, 560, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3480, 540, .340f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3555, 540, .340f, prairieDogImages, soundBank));
            //prairie dogs layer 5
            prairieDogList.Add(new PrairieDog(1665, 615, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2010, 625, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2160, 605, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2490, 620, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2665, 615, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(2880, 610, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3050, 610, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3155, 605, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3340, 610, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3460, 590, .400f, prairieDogImages, soundBank));
            prairieDogList.Add(new PrairieDog(3580, 610, .400f, prairieDogImages, soundBank));


            string purchaseText = "Purchase Prairie Dog Massacre to use confiscated ammo.\nTo be able to purchase the game you must be signed into an account that allows you to purchase content.";
            // The purchase dialog uses the MenuFont title over BuyMenuBG. Its fixed paddings place
            // the text within the 1280x720 frame Draw covers with the same image.
            PurchaseDialog = new DialogScreen("Purchase Game",purchaseText, BuyMenuBG,SmallFont,MenuFont);
            PurchaseDialog.DescriptionColor = Color.PaleGoldenrod;
            PurchaseDialog.TitleColor = Color.PaleGoldenrod;
            PurchaseDialog.rightPadding = 405;
            PurchaseDialog.DescriptionPadding.X = 420;
            PurchaseDialog.TitlePadding.X = 430;
            PurchaseDialog.TitlePadding.Y = 110;
            PurchaseDialog.DescriptionPadding.Y = 145;

            string howToText = "Aim your crosshairs and shoot the prairie dogs. Some shoot back so be careful! Get hit 5 times and game over. Shoot armed prairie dogs for more ammo.";
            // Help page dialogs use a blank title and skip their own background, because Draw
            // paints HelpBG and the left-hand item list itself. Only the description at x=640
            // comes from the dialog.
            HowToDialog = new DialogScreen("   ",howToText,HelpBG,SmallFont,MedFont);
            HowToDialog.DescriptionColor = Color.PaleGoldenrod;
            HowToDialog.TitleColor = Color.PaleGoldenrod;
            HowToDialog.rightPadding = 280;
            HowToDialog.DescriptionPadding.X = 640;
            HowToDialog.TitlePadding.X = 0;
            HowToDialog.TitlePadding.Y = 0;
            HowToDialog.DescriptionPadding.Y = 135;
            HowToDialog.drawBGimage = false;

            string controlsText = "Right Trigger - Shoot\n\nThumbsticks -\nRight - Move Around\nLeft - Aim Crosshairs\n\nStart - Pause";
            ControlsDialog = new DialogScreen("   ", controlsText, HelpBG, SmallFont, MedFont);
            ControlsDialog.DescriptionColor = Color.PaleGoldenrod;
            ControlsDialog.TitleColor = Color.PaleGoldenrod;
            ControlsDialog.rightPadding = 280;
            ControlsDialog.DescriptionPadding.X = 640;
            ControlsDialog.TitlePadding.X = 0;
            ControlsDialog.TitlePadding.Y = 0;
            ControlsDialog.DescriptionPadding.Y = 155;
            ControlsDialog.drawBGimage = false;

            string scoringText = "Each prairie dog you shoot is worth 1 to 5 points depending on how far away it is. Get bonus points for every 5 in a row you shoot without missing one.";
            ScoringDialog = new DialogScreen("   ",scoringText,HelpBG,SmallFont,MedFont);
            ScoringDialog.DescriptionColor = Color.PaleGoldenrod;
            ScoringDialog.TitleColor = Color.PaleGoldenrod;
            ScoringDialog.rightPadding = 280;
            ScoringDialog.DescriptionPadding.X = 640;
            ScoringDialog.TitlePadding.X = 0;
            ScoringDialog.TitlePadding.Y = 0;
            ScoringDialog.DescriptionPadding.Y = 135;
            ScoringDialog.drawBGimage = false;

            string tipsText = "Conserve ammo - Once you run out you can't get any more.\nLook close - The armed prairie dogs move slower and aren't the farthest away.";
            TipsDialog = new DialogScreen("   ",tipsText,HelpBG,SmallFont,MedFont);
            TipsDialog.DescriptionColor = Color.PaleGoldenrod;
            TipsDialog.TitleColor = Color.PaleGoldenrod;
            TipsDialog.rightPadding = 280;
            TipsDialog.DescriptionPadding.X = 640;
            TipsDialog.TitlePadding.X = 0;
            TipsDialog.TitlePadding.Y = 0;
            TipsDialog.DescriptionPadding.Y = 135;
            TipsDialog.drawBGimage = false;

        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {

            // Fades the theme back in after play or pause faded it out. The volume is set before
            // being raised, so the last value sent is below 1 and the field stops just past 1.
            if (increaseVolume)
            {
                if (themeSong.IsPaused)
                    themeSong.Resume();

                if (themeSong.IsPlaying && themeSongVolume < 1)
                {
                    themeSongCategory = engine.GetCategory("Music");
                    themeSongCategory.SetVolume(themeSongVolume);
                    themeSongVolume += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
            }


            // The ping-pong runs on every frame and every screen, so the highlight keeps pulsing
            // wherever a menu is drawn.
            if(selectionAdd)
                MenuSelectionTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            else if(!selectionAdd)
                MenuSelectionTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (MenuSelectionTimer >= .4)
                selectionAdd = false;
            else if(MenuSelectionTimer <= 0)
                selectionAdd = true;

            // Top of the screen chain: waits for the sign-in overlay opened by ShowMarketPlace to
            // close, then checks the account again. With purchase rights it opens the marketplace;
            // without them it raises the purchase warning screen.
            if (PurchaseGuideUp && !Guide.IsVisible)
            {
                PurchaseGuideUp = false;

                // SignedInGamers returns null for a pad with nobody signed in, so the null test
                // must come before reading Privileges.
                if (Gamer.SignedInGamers[_player] != null && Gamer.SignedInGamers[_player].Privileges.AllowPurchaseContent)
                {
                    Guide.ShowMarketplace(_player);
                    PurchaseWarningScreenUp = false;
                }
                else
                    PurchaseWarningScreenUp = true;
            }
            else if (PurchaseWarningScreenUp)
            {
                // A retries the purchase through ShowMarketPlace, which may reopen sign-in. B
                // dismisses the warning and reveals whatever screen flag lies underneath.
                if (GamePad.GetState(_player).Buttons.A == ButtonState.Pressed && !aDown)
                {
                    soundBank.PlayCue("click");
                    ShowMarketPlace();
                }
                else if (GamePad.GetState(_player).Buttons.B == ButtonState.Pressed && !bDown)
                {
                    soundBank.PlayCue("click");
                    PurchaseWarningScreenUp = false;
                }
            }
            else if (StartScreenUp)
            {
                // && binds tighter than ||, so each side is its own "pressed now, not pressed last
                // frame" test. The previous-state flags come from _player's pad, not the pad
                // tested here.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed && startDown == false || GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed && aDown == false)
                {
                    // The first pad to press Start or A, checked in order One to Four, becomes
                    // _player for every later screen.
                    _player = PlayerIndex.One;
                    MainMenuScreenUp = true;
                    StartScreenUp = false;
                    soundBank.PlayCue("click");
                }
                else if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed && startDown == false || GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed && aDown == false)
                {
                    _player = PlayerIndex.Two;
                    MainMenuScreenUp = true;
                    StartScreenUp = false;
                    soundBank.PlayCue("click");
                }
                else if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed && startDown == false || GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed && aDown == false)
                {
                    _player = PlayerIndex.Three;
                    MainMenuScreenUp = true;
                    StartScreenUp = false;
                    soundBank.PlayCue("click");
                }
                else if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed && startDown == false || GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed && aDown == false)
                {
                    _player = PlayerIndex.Four;
                    MainMenuScreenUp = true;
                    StartScreenUp = false;
                    soundBank.PlayCue("click");
                }
                else if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed && backDown == false || GamePad.GetState(PlayerIndex.One).Buttons.B == ButtonState.Pressed && bDown == false)
                {
                    // Back or B on the start screen opens the upsell screen in trial mode and
                    // exits the game otherwise.
                    if (Guide.IsTrialMode)
                    {
                        _player = PlayerIndex.One;
                        UpSellScreenUp = true;
                        StartScreenUp = false;
                        soundBank.PlayCue("click");
                    }
                    else
                        Exit();
                }
                else if (GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed && backDown == false || GamePad.GetState(PlayerIndex.Two).Buttons.B == ButtonState.Pressed && bDown == false)
                {
                    if (Guide.IsTrialMode)
                    {
                        _player = PlayerIndex.Two;
                        UpSellScreenUp = true;
                        StartScreenUp = false;
                        soundBank.PlayCue("click");
                    }
                    else
                        Exit();
                }
                else if (GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed && backDown == false || GamePad.GetState(PlayerIndex.Three).Buttons.B == ButtonState.Pressed && bDown == false)
                {
                    if (Guide.IsTrialMode)
                    {
                        _player = PlayerIndex.Three;
                        UpSellScreenUp = true;
                        StartScreenUp = false;
                        soundBank.PlayCue("click");
                    }
                    else
                        Exit();
                }
                else if (GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed && backDown == false || GamePad.GetState(PlayerIndex.Four).Buttons.B == ButtonState.Pressed && bDown == false)
                {

                    if (Guide.IsTrialMode)
                    {
                        _player = PlayerIndex.Four;
                        UpSellScreenUp = true;
                        StartScreenUp = false;
                        soundBank.PlayCue("click");
                    }
                    else
                        Exit();
                }
            }
            else if (UpSellScreenUp)
            {
                // If the game was bought while this screen was up, it falls back to the start
                // screen. The button checks below still run in the same frame.
                if (!Guide.IsTrialMode)
                {
                    UpSellScreenUp = false;
                    StartScreenUp = true;
                }

                // B or Back returns to the start screen, A starts the purchase flow, and Start
                // exits the game.
                if (GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed && backDown == false || GamePad.GetState(_player).Buttons.B == ButtonState.Pressed && bDown == false)
                {
                    UpSellScreenUp = false;
                    StartScreenUp = true;
                    soundBank.PlayCue("click");
                }
                else if (GamePad.GetState(_player).Buttons.A == ButtonState.Pressed && aDown == false)
                {
                    soundBank.PlayCue("click");
                    ShowMarketPlace();
                }
                else if (GamePad.GetState(_player).Buttons.Start == ButtonState.Pressed && startDown == false)
                {
                    soundBank.PlayCue("click");
                    Exit();
                }
            }
            else if (HelpMenuScreenUp)
            {
                // Closing help clears only its own flag, so control returns to the main or pause
                // menu that opened it, since that flag stayed set.
                if (GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed && backDown == false || GamePad.GetState(_player).Buttons.B == ButtonState.Pressed && bDown == false)
                {
                    soundBank.PlayCue("click");
                    HelpMenuScreenUp = false;
                }

                // Moves the cursor up one step when the stick goes from below 0.1 to 0.1 or more,
                // and down when it goes from above -0.1 to -0.1 or less. The cursor stops at items
                // 1 and 4 rather than wrapping.
                if (leftThumbstickPosition < .1)
                {
                    if (GamePad.GetState(_player).ThumbSticks.Left.Y >= .1)
                    {
                        if (HelpMenuSelected > 1)
                        {
                            HelpMenuSelected--;
                            soundBank.PlayCue("click");
                        }
                    }
                }
                if (leftThumbstickPosition > -.1)
                {
                    if (GamePad.GetState(_player).ThumbSticks.Left.Y <= -.1)
                    {
                        if (HelpMenuSelected < 4)
                        {
                            HelpMenuSelected++;
                            soundBank.PlayCue("click");
                        }
                    }
                }
            }
            else if (MainMenuScreenUp)
            {
                // Keeps the theme fading back in while the main menu is shown.
                increaseVolume = true;

                // After a purchase the menu shrinks from four items to three, so a cursor left on
                // item 4 is pulled onto item 3.
                if(MainMenuSelected==4 && !Guide.IsTrialMode)
                    MainMenuSelected=3;

                if (leftThumbstickPosition < .1)
                {
                    if (GamePad.GetState(_player).ThumbSticks.Left.Y >= .1)
                    {
                        if (MainMenuSelected > 1)
                        {
                            MainMenuSelected--;
                            soundBank.PlayCue("click");
                        }
                    }
                }
                if (leftThumbstickPosition > -.1)
                {
                    if (GamePad.GetState(_player).ThumbSticks.Left.Y <= -.1)
                    {
                        // The lower bound depends on mode: the cursor can reach 4 in trial mode
                        // and 3 once purchased.
                        if(Guide.IsTrialMode && MainMenuSelected < 4 || !Guide.IsTrialMode && MainMenuSelected <3)
                        {
                            MainMenuSelected ++;
                            soundBank.PlayCue("click");
                        }
                    }
                }

                if (GamePad.GetState(_player).Buttons.A == ButtonState.Pressed && aDown == false)
                {
                    soundBank.PlayCue("click");
                    // Item 1 starts a game. Item 2 overlays help. Item 3 opens the marketplace
                    // only in trial mode. Every other case, trial item 4 or purchased item 3,
                    // returns to the start screen.
                    if (MainMenuSelected == 1)
                    {
                        MainMenuScreenUp = false;
                        InGameScreenUp = true;
                        // A cue paused by an earlier game is resumed. The first game plays it
                        // instead.
                        if (backgroundNoise.IsPaused)
                            backgroundNoise.Resume();
                        else
                            backgroundNoise.Play();
                        // Resets everything a previous game may have left behind. killed and the
                        // point counters are reset too, because the end-of-game branch adds to
                        // them.
                        totalLives = 5;
                        killed = 0;
                        bullets = 0;
                        fivepointers = 0;
                        fourpointers = 0;
                        threepointers = 0;
                        twopointers = 0;
                        onepointers = 0;
                        bonuspoints = 0;
                        showGameOverText = false;
                        gameOverTimer = 0;
                        BonusTimer = 0;
                        increaseVolume = false;
                        zoomedIn = false;
                        availableBullets = 10;
                        maxAvailableBullets = 10;
                        redTimer = 0;
                        drawRed = false;
                        // Every dog is sent back underground with its own kill count cleared, so
                        // the end-of-game tally counts only this game.
                        for (int i = 0; i < prairieDogList.Count; i++)
                        {
                            prairieDogList[i].NumberKilled = 0;
                            prairieDogList[i].currentState = PrairieDog.PrairieDogStates.Underground;
                            prairieDogList[i].hasDied = false;
                        }
                        FinalScore = 0;
                        killedInARow = 0;
                    }
                    else if (MainMenuSelected == 2)
                    {
                        HelpMenuScreenUp = true;
                    }
                    else if (MainMenuSelected == 3 &&Guide.IsTrialMode)
                    {
                        ShowMarketPlace();
                    }
                    else
                    {
                        MainMenuScreenUp = false;
                        StartScreenUp = true;
                    }
                    
                }
                else if(GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed && backDown == false)
                {
                    MainMenuScreenUp = false;
                    StartScreenUp = true;
                    soundBank.PlayCue("click");
                }
            }
            else if (GameOverMenuScreenUp)
            {
                increaseVolume = true;

                // A, B or Back all leave the score screen for the main menu.
                if (GamePad.GetState(_player).Buttons.A == ButtonState.Pressed && aDown == false || GamePad.GetState(_player).Buttons.B == ButtonState.Pressed && bDown == false || GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed && backDown == false)
                {
                    MainMenuScreenUp = true;
                    GameOverMenuScreenUp = false;
                    soundBank.PlayCue("click");
                }
            }
            else if (PauseMenuScreenUp)
            {
                // Fades the theme at 2 per second, for example from 1 to 0 in about half a second,
                // then pauses the cue once the value drops below 0.
                if (themeSong.IsPlaying && themeSongVolume > 0)
                {
                    themeSongCategory = engine.GetCategory("Music");
                    themeSongCategory.SetVolume(themeSongVolume);
                    themeSongVolume -= 2 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (themeSongVolume < 0)
                    {
                        themeSongVolume = 0;
                        themeSong.Pause();
                    }
                }

                // Same four-to-three item clamp as the main menu, because trial mode can end while
                // the game is paused.
                if (PauseMenuSelected == 4 && !Guide.IsTrialMode)
                    PauseMenuSelected = 3;
                
                if (leftThumbstickPosition < .1)
                {
                    if (GamePad.GetState(_player).ThumbSticks.Left.Y >= .1)
                    {
                        if (PauseMenuSelected > 1)
                        {
                            PauseMenuSelected--;
                            soundBank.PlayCue("click");
                        }
                    }
                }
                if (leftThumbstickPosition > -.1)
                {
                    if (GamePad.GetState(_player).ThumbSticks.Left.Y <= -.1)
                    {
                        if(Guide.IsTrialMode && PauseMenuSelected < 4 || !Guide.IsTrialMode && PauseMenuSelected <3)
                        {
                            PauseMenuSelected++;
                            soundBank.PlayCue("click");
                        }
                    }
                }

                if (GamePad.GetState(_player).Buttons.A == ButtonState.Pressed && aDown == false)
                {
                    soundBank.PlayCue("click");
                    // Item 1 resumes and item 2 overlays help. Item 3 buys in trial mode.
                    // Otherwise the game is abandoned to the main menu with background noise
                    // paused, and the next Play resets all state.
                    if (PauseMenuSelected == 1)
                    {
                        PauseMenuScreenUp = false;
                        InGameScreenUp = true;
                    }
                    else if (PauseMenuSelected == 2)
                    {
                        HelpMenuScreenUp = true;
                    }
                    else if (PauseMenuSelected == 3 &&Guide.IsTrialMode)
                    {
                        ShowMarketPlace();
                    }
                    else
                    {
                        PauseMenuScreenUp = false;
                        MainMenuScreenUp = true;
                        backgroundNoise.Pause();
                    }
                    
                }

                // This check is not chained to the A branch, so in one frame A can act and then B
                // or Back can also resume play.
                if (GamePad.GetState(_player).Buttons.B == ButtonState.Pressed && bDown == false || GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed && backDown == false)
                {
                    soundBank.PlayCue("click");
                    PauseMenuScreenUp = false;
                    InGameScreenUp = true;
                }
            }
            else if (InGameScreenUp)
            {
                // The theme keeps fading out during play in case a frame arrives with it still
                // playing.
                if (themeSong.IsPlaying && themeSongVolume > 0)
                {
                    themeSongCategory = engine.GetCategory("Music");
                    themeSongCategory.SetVolume(themeSongVolume);
                    themeSongVolume -= 2 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (themeSongVolume < 0)
                    {
                        themeSongVolume = 0;
                        themeSong.Pause();
                    }
                }

                // All play logic, including dog updates and timers, is skipped while the Guide
                // overlay is open, which freezes the game during sign-in or marketplace.
                if (!Guide.IsVisible)
                {
                    // Recomputed every frame, so buying mid-game takes effect at once and any ammo
                    // collected so far becomes usable.
                    if (Guide.IsTrialMode)
                        availableBullets = 10;
                    else
                        availableBullets = maxAvailableBullets;

                    // The flash starts at 0.5 and runs through these steps: +2 per second for 0.25
                    // s (to 1.0), -1 per second for 0.25 s (to 0.75), +1 per second for 0.25 s (to
                    // 1.0), then -2 per second for 0.5 s (to 0). At 1.25 s it switches off.
                    if (drawRed)
                    {
                        redTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (redTimer < .25)
                            redColorValue += (float)gameTime.ElapsedGameTime.TotalSeconds * 2;
                        else if (redTimer < .5)
                            redColorValue -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        else if (redTimer < .75)
                            redColorValue += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        else if (redTimer < 1.25)
                            redColorValue -= (float)gameTime.ElapsedGameTime.TotalSeconds*2;
                        else
                        {
                            drawRed = false;
                            redTimer = 0;
                        }
                        
                        if (redColorValue > 1)
                            redColorValue = 1;
                        else if (redColorValue < 0)
                            redColorValue = 0;
                    }

                    // Start opens the pause menu, but the rest of this frame's play logic still
                    // runs, and pausing takes effect from the next frame.
                    if (GamePad.GetState(_player).Buttons.Start == ButtonState.Pressed && startDown == false)
                    {
                        soundBank.PlayCue("click");
                        PauseMenuScreenUp = true;
                        InGameScreenUp = false;
                    }

                    //Update prairie dogs
                    for (int i = 0; i < prairieDogList.Count; i++)
                    {
                        // Each dog is updated first, and any takeLife it raised is read and
                        // cleared in the same pass. A flag is therefore handled exactly once,
                        // whether or not a life is taken.
                        prairieDogList[i].Update(gameTime, zoomedIn);

                        if (prairieDogList[i].takeLife)
                        {
                            if (!showGameOverText)
                            {
                                totalLives--;
                                drawRed = true;
                                redColorValue = .5f;
                            }
                            prairieDogList[i].takeLife = false;
                        }
                    }
                    // In trial mode with all ten shots spent, a fresh A press sets this flag. The
                    // flag makes the play branch below fail and sends control straight into the
                    // end-of-game branch.
                    bool buyingAmmo = false;
                    if (GamePad.GetState(_player).Buttons.A == ButtonState.Pressed && aDown == false && bullets >= availableBullets && Guide.IsTrialMode)
                        buyingAmmo = true;
                    //Check for end of game, else allow user input
                    if ((bullets >= availableBullets && !Guide.IsTrialMode) || totalLives <= 0) //end game
                    {
                        gameOverTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        showGameOverText = true;
                    }

                    // Play input keeps working for 4 seconds after the end condition first holds,
                    // while the game-over text shows. The guard elsewhere on showGameOverText
                    // stops further shots in that time.
                    if (gameOverTimer < 4f && !buyingAmmo)
                    {
                        if (BonusTimer > 0)
                            BonusTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                        // Unzoomed, the stick moves the crosshair at up to 350 pixels per second,
                        // with Y inverted because stick-up is positive. It is kept inside the
                        // title-safe width and between y 168 and 529.
                        if (zoomedIn == false)
                        {
                            crosshairsPosition.X += GamePad.GetState(_player).ThumbSticks.Left.X * (float)gameTime.ElapsedGameTime.TotalSeconds * 350f;
                            crosshairsPosition.Y += -GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds * 350f;
                            if (crosshairsPosition.X < GraphicsDevice.Viewport.TitleSafeArea.Left)
                                crosshairsPosition.X = GraphicsDevice.Viewport.TitleSafeArea.Left;
                            else if (crosshairsPosition.X > GraphicsDevice.Viewport.TitleSafeArea.Right - redcrosshairs.Width)
                                crosshairsPosition.X = GraphicsDevice.Viewport.TitleSafeArea.Right - redcrosshairs.Width;

                            if (crosshairsPosition.Y < 168)
                                crosshairsPosition.Y = 168;
                            else if (crosshairsPosition.Y > 529)
                                crosshairsPosition.Y = 529;
                        }
                        else if (zoomedIn == true)
                        {
                            // Zoomed in, the stick pans the background at 300 pixels per second,
                            // opposite to the stick on X, so the view moves the way the stick
                            // points. The clamps stop the panning beyond fixed limits tied to the
                            // texture size.
                            backgroundPosition.X -= GamePad.GetState(_player).ThumbSticks.Left.X * (float)gameTime.ElapsedGameTime.TotalSeconds * 300f;
                            backgroundPosition.Y += GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds * 300f;
                            if (backgroundPosition.X > 39)
                                backgroundPosition.X = 39;
                            else if (backgroundPosition.X < -(background.Width - 640 - 601)) 
                                backgroundPosition.X = -(background.Width - 640 - 601);

                            if (backgroundPosition.Y > -67)
                                backgroundPosition.Y = -67;
                            else if (backgroundPosition.Y < -(background.Height - 360 - 427))
                                backgroundPosition.Y = -(background.Height - 360 - 427);
                        }


                        // Y toggles zoom on a fresh press. Zooming in scales the crosshair centre,
                        // shifted 105 pixels to match the unzoomed background drawn at x=-105, by
                        // 2.542 and centres it at screen point (640,360). Example: centre x 600
                        // gives 2.542*(600+105)=1792.1, so backgroundPosition.X is about -1152.1.
                        if (GamePad.GetState(_player).Buttons.Y == ButtonState.Pressed && yDown == false)
                        {
                            if (zoomedIn == false)
                            {
                                Vector2 back = new Vector2(2.542f * (crosshairsPosition.X + 105 + redcrosshairs.Width / 2), 2.542f * (crosshairsPosition.Y + redcrosshairs.Height / 2));
                                backgroundPosition.X = -back.X + 640;
                                backgroundPosition.Y = -back.Y + 360;
                            }
                            else
                            {
                                // Zooming out reverses the mapping with 0.393, roughly 1/2.542.
                                // Example: backgroundPosition.X of -1152.1 gives
                                // (int)(0.393*1792.1)=704, minus 119 = 585 for the crosshair's
                                // left edge.
                                crosshairsPosition.X = (int)(.393 * (-backgroundPosition.X + 640)) - 119;
                                crosshairsPosition.Y = (int)(.393 * (Math.Abs(backgroundPosition.Y) + 360)) - 14;
                            }
                            zoomedIn = !zoomedIn;
                        }

                        //logic for shooting the gun, and recording shot hits
                        prevTriggerPosition = triggerPosition;
                        triggerPosition = GamePad.GetState(_player).Triggers.Right;

                        // A shot is recognised only on the frame the trigger rises through 0.8.
                        if (prevTriggerPosition < .8 && triggerPosition >= .8) //player shoots gun
                        {

                            // While unzoomed, the first trigger pull only zooms in, using the same
                            // mapping as Y, and fires nothing.
                            if (zoomedIn == false)
                            {
                                zoomedIn = true;
                                Vector2 back = new Vector2(2.542f * (crosshairsPosition.X + 105 + redcrosshairs.Width / 2), 2.542f * (crosshairsPosition.Y + redcrosshairs.Height / 2));
                                backgroundPosition.X = -back.X + 640;
                                backgroundPosition.Y = -back.Y + 360;
                            }
                            else if (bullets < availableBullets && !showGameOverText)
                            {
                                // The shot is counted before testing for a hit, so a miss still
                                // uses ammo.
                                bullets++;
                                bool hitTarget = false;

                                Rectangle titleSafeArea = GraphicsDevice.Viewport.TitleSafeArea;

                                // Walks from the last row added back to the first and stops at the
                                // first dog reporting a hit, so one bullet scores at most one dog.
                                for (int i = prairieDogList.Count - 1; i >= 0; i--)
                                {
                                    // The aim point is the title-safe centre converted into
                                    // background coordinates by undoing the pan offset.
                                    if (prairieDogList[i].shotFired(new Vector2(-backgroundPosition.X + (titleSafeArea.Center.X), Math.Abs(backgroundPosition.Y) + (titleSafeArea.Center.Y))))
                                    {
                                        hitTarget = true;
                                        FinalScore += (int)prairieDogList[i].multiplier;
                                        if (prairieDogList[i].gunPD)
                                        {
                                            // Random.Next's upper bound is exclusive, so an armed
                                            // dog adds 5 to 10 bullets to the maximum.
                                            maxAvailableBullets += Rand.Next(5, 11);
                                            break;
                                        }
                                        else
                                            break;
                                    }
                                }

                                soundBank.PlayCue("gunshot");

                                // Every fifth consecutive hit adds the streak length itself. For
                                // example, hits 5 and 10 add 5 and 10, a bonus of 15 over a
                                // ten-hit streak.
                                if (hitTarget)
                                {
                                    killedInARow++;
                                    if (killedInARow % 5 == 0)
                                    {
                                        FinalScore += killedInARow;
                                        string kills = killedInARow.ToString();
                                        BonusString = (kills + " Consecutive Kills - " + kills + " point BONUS!");
                                        BonusStringZoom = (kills + " point BONUS!");
                                        BonusTimer = 3;

                                        bonuspoints += killedInARow;
                                    }
                                }
                                else
                                    killedInARow = 0;


                            }
                            else if (Guide.IsTrialMode)
                            {
                                ShowMarketPlace();
                            }
                        }

                        //Goes up after 1.2 seconds
                        secondsPast += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        GunOKTimer += (float) gameTime.ElapsedGameTime.TotalSeconds;

                        if (secondsPast >= 1.2)
                        {
                            secondsPast = 0;
                            // Picks any index at random, including a dog that may already be up.
                            // What goUp does in that case is decided inside PrairieDog.
                            bool armedDogUp = prairieDogList[Rand.Next(0, prairieDogList.Count)].goUp(GunOK);
                            if (armedDogUp)
                            {
                                GunOKTimer = 0;
                                GunOK = false;
                            }

                            // Checked only on spawn ticks, so GunOK turns true on the first tick
                            // after more than 5 seconds without an armed dog.
                            if (GunOKTimer > 5)
                                GunOK = true;
                        }
                    }
                    else //end of game!
                    
                    {
                        // This branch runs once, because it clears InGameScreenUp and control
                        // moves to the game-over screen on the next frame.
                        backgroundNoise.Pause();
                        InGameScreenUp = false;
                        GameOverMenuScreenUp = true;

                        // Kills are grouped by each dog's multiplier for the score breakdown. Any
                        // multiplier outside 2 to 5 counts as a one-pointer.
                        for(int i = 0; i < prairieDogList.Count; i++)
                        {
                            killed += prairieDogList[i].NumberKilled;
                            if (prairieDogList[i].multiplier == 5)
                                fivepointers += prairieDogList[i].NumberKilled;
                            else if (prairieDogList[i].multiplier == 4)
                                fourpointers += prairieDogList[i].NumberKilled;
                            else if (prairieDogList[i].multiplier == 3)
                                threepointers += prairieDogList[i].NumberKilled;
                            else if (prairieDogList[i].multiplier == 2)
                                twopointers += prairieDogList[i].NumberKilled;
                            else
                                onepointers += prairieDogList[i].NumberKilled;
                        }

                        // Chooses one of five end cues by score band, each 50 points wide. For
                        // example, 120 points plays "middle" and 200 or more plays "reallygood".
                        if (FinalScore < 50)
                            soundBank.PlayCue("reallybad");
                        else if (FinalScore < 100)
                            soundBank.PlayCue("bad");
                        else if (FinalScore < 150)
                            soundBank.PlayCue("middle");
                        else if (FinalScore < 200)
                            soundBank.PlayCue("good");
                        else
                            soundBank.PlayCue("reallygood");
                    }
                }


            }

            // The previous-frame states are sampled once, after every screen has been handled, so
            // all comparisons in the next Update see this frame's buttons. Only _player's pad is
            // sampled.
            aDown = GamePad.GetState(_player).Buttons.A == ButtonState.Pressed;
            bDown = GamePad.GetState(_player).Buttons.B == ButtonState.Pressed;
            xDown = GamePad.GetState(_player).Buttons.X == ButtonState.Pressed;
            yDown = GamePad.GetState(_player).Buttons.Y == ButtonState.Pressed;
            startDown = GamePad.GetState(_player).Buttons.Start == ButtonState.Pressed;
            backDown = GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed;
            leftThumbstickPosition = GamePad.GetState(_player).ThumbSticks.Left.Y;

            base.Update(gameTime);
        }

        /// <summary>
        /// Does nothing while the Guide overlay is already open. With a purchase-capable account
        /// signed in on _player it opens the marketplace. Otherwise it opens a single online-only
        /// sign-in pane and sets PurchaseGuideUp, so Update checks the account again once the
        /// overlay closes.
        /// </summary>
        private void ShowMarketPlace()
        {
            if (!Guide.IsVisible)
            {
                if (Gamer.SignedInGamers[_player] != null && Gamer.SignedInGamers[_player].Privileges.AllowPurchaseContent)
                    Guide.ShowMarketplace(_player);
                else
                {
                    Guide.ShowSignIn(1, true);
                    PurchaseGuideUp = true;
                }
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            // Draw reads the same screen flags in the same order as Update, so the screen that
            // handles input is also the one drawn.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            Rectangle titleSafeArea = GraphicsDevice.Viewport.TitleSafeArea;

            spriteBatch.Begin();


            // Behind every screen the background is drawn at full size from a clamped copy of
            // backgroundPosition, keeping that backdrop within fixed bounds without changing the
            // value play uses.
            Vector2 bgTemp = backgroundPosition;
            if (bgTemp.X > -675)
                bgTemp.X = -675;
            else if (bgTemp.X < -(background.Width - 1280 - 675))
                bgTemp.X = -(background.Width - 1280 - 675);
            if (bgTemp.Y > -525)
                bgTemp.Y = -525;
            else if (bgTemp.Y < -(background.Height - 720 - 525))
                bgTemp.Y = -(background.Height - 720 - 525);

            spriteBatch.Draw(background, new Rectangle((int)bgTemp.X, (int)bgTemp.Y, background.Width, background.Height), Color.White);

            // Screens with full 1280x720 images cover the backdrop entirely. The purchase warning
            // draws its dialog on top of its image.
            if (PurchaseWarningScreenUp)
            {
                spriteBatch.Draw(BuyMenuBG, new Rectangle(0, 0, 1280, 720), Color.White);
                PurchaseDialog.OnDraw(GraphicsDevice, spriteBatch, gameTime);
            }
            else if (StartScreenUp)
            {
                spriteBatch.Draw(StartScreen, new Rectangle(0, 0, 1280, 720), Color.White);
            }
            else if (UpSellScreenUp)
            {
                spriteBatch.Draw(BuyMeScreen, new Rectangle(0, 0, 1280, 720), Color.White);
            }
            else if (HelpMenuScreenUp)
            {
                spriteBatch.Draw(HelpBG, new Rectangle(0, 0, 1280, 720), Color.White);

                Color itemColor = Color.PaleGoldenrod;

                // Each help item is drawn twice: in black offset by (2,-2) as a shadow, then in
                // its colour. Only the selected item pulses, and only its page is drawn on the
                // right.
                if (HelpMenuSelected == 1)
                {
                    itemColor = Color.Lerp(Color.PaleGoldenrod,Color.DarkOrange,MenuSelectionTimer/.4f);
                    HowToDialog.OnDraw(GraphicsDevice, spriteBatch, gameTime);
                }
                else
                    itemColor = Color.PaleGoldenrod;

                spriteBatch.DrawString(MedFont, "How to Play", new Vector2(187, 133), Color.Black);
                spriteBatch.DrawString(MedFont, "How to Play", new Vector2(185, 135), itemColor);

                // The controls page is built here from button icons sized to SmallFont's line
                // height, each followed by a shadowed caption.
                if (HelpMenuSelected == 2)
                {
                    itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    float iconSize = SmallFont.MeasureString("OK").Y;

                    Vector2 pos = new Vector2(640, 200);
                    spriteBatch.Draw(RTrigger, new Rectangle((int)pos.X, (int)pos.Y, (int)iconSize, (int)iconSize), Color.White);
                    pos = new Vector2(640 + iconSize + 2, 197);
                    spriteBatch.DrawString(SmallFont, " Shoot Gun", pos, Color.Black);
                    pos = new Vector2(640 + iconSize, 200);
                    spriteBatch.DrawString(SmallFont, " Shoot Gun", pos, Color.PaleGoldenrod);

                    pos = new Vector2(640, 265);
                    spriteBatch.Draw(LThumbstick, new Rectangle((int)pos.X, (int)pos.Y, (int)iconSize, (int)iconSize), Color.White);
                    pos = new Vector2(640 + iconSize + 2, 262);
                    spriteBatch.DrawString(SmallFont, " Aim Crosshairs", pos, Color.Black);
                    pos = new Vector2(640 + iconSize, 265);
                    spriteBatch.DrawString(SmallFont, " Aim Crosshairs", pos, Color.PaleGoldenrod);

                    pos = new Vector2(640, 330);
                    spriteBatch.Draw(YButton, new Rectangle((int)pos.X, (int)pos.Y, (int)iconSize, (int)iconSize), Color.White);
                    pos = new Vector2(640 + iconSize + 2, 327);
                    spriteBatch.DrawString(SmallFont, " Toggle View", pos, Color.Black);
                    pos = new Vector2(640 + iconSize, 330);
                    spriteBatch.DrawString(SmallFont, " Toggle View", pos, Color.PaleGoldenrod);

                    pos = new Vector2(640, 395);
                    spriteBatch.Draw(StartButton, new Rectangle((int)pos.X, (int)pos.Y, (int)iconSize, (int)iconSize), Color.White);
                    pos = new Vector2(640 + iconSize + 2, 392);
                    spriteBatch.DrawString(SmallFont, " Pause Game", pos, Color.Black);
                    pos = new Vector2(640 + iconSize, 395);
                    spriteBatch.DrawString(SmallFont, " Pause Game", pos, Color.PaleGoldenrod);
                }
                else
                    itemColor = Color.PaleGoldenrod;

                spriteBatch.DrawString(MedFont, "Controls", new Vector2(217, 268), Color.Black);
                spriteBatch.DrawString(MedFont, "Controls", new Vector2(215, 270), itemColor);

                if (HelpMenuSelected == 3)
                {
                    itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    ScoringDialog.OnDraw(GraphicsDevice, spriteBatch, gameTime);
                }
                else
                    itemColor = Color.PaleGoldenrod;

                spriteBatch.DrawString(MedFont, "Scoring", new Vector2(222, 405), Color.Black);
                spriteBatch.DrawString(MedFont, "Scoring", new Vector2(220, 407), itemColor);

                if (HelpMenuSelected == 4)
                {
                    itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    TipsDialog.OnDraw(GraphicsDevice, spriteBatch, gameTime);
                }
                else
                    itemColor = Color.PaleGoldenrod;

                spriteBatch.DrawString(MedFont, "Tips", new Vector2(257, 528), Color.Black);
                spriteBatch.DrawString(MedFont, "Tips", new Vector2(255, 530), itemColor);

            }
            

            else if (MainMenuScreenUp)
            {
                // Trial mode uses TrialBG and four items including Purchase; the purchased layout
                // uses PurchasedBG with three items at different positions. Both highlight the
                // item that matches MainMenuSelected.
                if (Guide.IsTrialMode)
                {
                    Color itemColor = Color.PaleGoldenrod;

                    spriteBatch.Draw(TrialBG, new Rectangle(0, 0, 1280, 720), Color.White);

                    if (MainMenuSelected == 1)
                        itemColor = Color.Lerp(Color.PaleGoldenrod,Color.DarkOrange,MenuSelectionTimer/.4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Play", new Vector2(582, 123), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Play", new Vector2(580, 125), itemColor);

                    if (MainMenuSelected == 2)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(562, 278), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(560, 280), itemColor);

                    if (MainMenuSelected == 3)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Purchase", new Vector2(602, 398), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Purchase", new Vector2(600, 400), itemColor);

                    if (MainMenuSelected == 4)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Quit", new Vector2(552, 513), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Quit", new Vector2(550, 515), itemColor);
                }
                else
                {
                    Color itemColor = Color.PaleGoldenrod;

                    spriteBatch.Draw(PurchasedBG, new Rectangle(0, 0, 1280, 720), Color.White);

                    if (MainMenuSelected == 1)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Play", new Vector2(602, 168), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Play", new Vector2(600, 170), itemColor);

                    if (MainMenuSelected == 2)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(627, 323), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(625, 325), itemColor);

                    if (MainMenuSelected == 3)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Quit", new Vector2(592, 458), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Quit", new Vector2(590, 460), itemColor);
                }
            }
            else if (GameOverMenuScreenUp)
            {
                // Score screen: kill count, a row per point value with count and subtotal, the
                // bonus total, and the final score. Most text gets a black shadow offset by
                // (2,-3).
                spriteBatch.Draw(MenuBG, new Rectangle(0, 0, 1280, 720), Color.White);

                Vector2 textPos = new Vector2(462, 122);
                spriteBatch.DrawString(MenuFont, "Final Score:", textPos, Color.Black);
                textPos = new Vector2(460, 125);
                spriteBatch.DrawString(MenuFont, "Final Score:", textPos, Color.PaleGoldenrod);

                string textString = killed.ToString() + " Prairie Dogs";
                Vector2 textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(462, 187);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(460, 190);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "1 point";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(502, 227);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(500, 230);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "x " + onepointers.ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(672, 227);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(670, 230);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "= ";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(772, 227);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(770, 230);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = onepointers.ToString();
                textDimension = MedFont.MeasureString(textString);
                // Subtotals are right-aligned to x=875 by subtracting the measured text width, so
                // numbers of any length line up on the right.
                textPos = new Vector2(877 - textDimension.X, 227);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(875 - textDimension.X, 230);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "2 points";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(502, 267);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(500, 270);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "x " + twopointers.ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(672, 267);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(670, 270);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "= ";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(772, 267);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(770, 270);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);


                textString = (twopointers * 2).ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(877 - textDimension.X, 267);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(875 - textDimension.X, 270);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "3 points";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(502, 307);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(500, 310);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "x " + threepointers.ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(672, 307);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(670, 310);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "= ";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(772, 307);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(770, 310);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = (threepointers * 3).ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(877 - textDimension.X, 307);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(875 - textDimension.X, 310);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "4 points";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(502, 347);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(500, 350);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "x " + fourpointers.ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(672, 347);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(670, 350);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "= ";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(772, 347);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(770, 350);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = (fourpointers * 4).ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(877 - textDimension.X, 347);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(875 - textDimension.X, 350);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "5 points";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(502, 387);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(500, 390);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "x " + fivepointers.ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(672, 387);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(670, 390);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = "= ";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(772, 387);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(770, 390);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = (fivepointers * 5).ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(877 - textDimension.X, 388);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(875 - textDimension.X, 390);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);


                textString = "Bonus Points";
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(462, 437);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(460, 440);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = bonuspoints.ToString();
                textDimension = MedFont.MeasureString(textString);
                textPos = new Vector2(877 - textDimension.X, 437);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.Black);
                textPos = new Vector2(875 - textDimension.X, 440);
                spriteBatch.DrawString(MedFont, textString, textPos, Color.PaleGoldenrod);

                textString = FinalScore.ToString() + " points";
                textDimension = MenuFont.MeasureString(textString);
                // The final score is centred on a point 40 pixels right of the title-safe centre
                // using half its measured width.
                textPos = new Vector2(titleSafeArea.Center.X + 40 + 2 - textDimension.X / 2f, 482);
                spriteBatch.DrawString(MenuFont, textString, textPos, Color.Black);
                textPos = new Vector2(titleSafeArea.Center.X + 40 - textDimension.X / 2f, 485);
                spriteBatch.DrawString(MenuFont, textString, textPos, Color.PaleGoldenrod);
            }
            else if (PauseMenuScreenUp)
            {
                // Pause menu layouts mirror the main menu, with Resume in place of Play and Menu
                // in place of Quit.
                if (Guide.IsTrialMode)
                {
                    Color itemColor = Color.PaleGoldenrod;

                    spriteBatch.Draw(TrialBG, new Rectangle(0, 0, 1280, 720), Color.White);

                    if (PauseMenuSelected == 1)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Resume", new Vector2(542, 123), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Resume", new Vector2(540, 125), itemColor);

                    if (PauseMenuSelected == 2)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(557, 278), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(555, 280), itemColor);

                    if (PauseMenuSelected == 3)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Purchase", new Vector2(597, 398), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Purchase", new Vector2(595, 400), itemColor);

                    if (PauseMenuSelected == 4)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Menu", new Vector2(544, 513), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Menu", new Vector2(542, 515), itemColor);
                }
                else
                {
                    Color itemColor = Color.PaleGoldenrod;

                    spriteBatch.Draw(PurchasedBG, new Rectangle(0, 0, 1280, 720), Color.White);

                    if (PauseMenuSelected == 1)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Resume", new Vector2(562, 168), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Resume", new Vector2(560, 170), itemColor);

                    if (PauseMenuSelected == 2)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(627, 323), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Help", new Vector2(625, 325), itemColor);

                    if (PauseMenuSelected == 3)
                        itemColor = Color.Lerp(Color.PaleGoldenrod, Color.DarkOrange, MenuSelectionTimer / .4f);
                    else
                        itemColor = Color.PaleGoldenrod;

                    spriteBatch.DrawString(MenuFont, "Menu", new Vector2(582, 458), Color.Black);
                    spriteBatch.DrawString(MenuFont, "Menu", new Vector2(580, 460), itemColor);
                }
            }
            else if (InGameScreenUp)
            {
                // Unzoomed, the background is squeezed into a 1500x720 rectangle at x=-105. That
                // -105 matches the shift Update adds when mapping the crosshair into zoom
                // coordinates.
                if(zoomedIn)
                    spriteBatch.Draw(background, new Rectangle((int)backgroundPosition.X, (int)backgroundPosition.Y, background.Width, background.Height), Color.White);
                else
                    spriteBatch.Draw(background, new Rectangle(-105, 0, 1500, 720), Color.White);

                // The same offset used for the background is passed to every dog so they line up
                // with it in either view.
                Vector2 offset = backgroundPosition;
                if (!zoomedIn)
                    offset = new Vector2(-105, 0);

                // Dogs are drawn in list order after the background, so later rows appear over
                // earlier ones, and before the crosshair and HUD.
                for (int i = 0; i < prairieDogList.Count; i++)
                    prairieDogList[i].Draw(gameTime, spriteBatch, offset,background.Width);


                // Unzoomed, the red crosshair is drawn at its moved position. Zoomed, a
                // full-screen crosshair image is drawn over the centre where shots land.
                if (!zoomedIn)
                    spriteBatch.Draw(redcrosshairs, new Rectangle((int)crosshairsPosition.X, (int)crosshairsPosition.Y, redcrosshairs.Width, redcrosshairs.Height), Color.White);
                else
                    spriteBatch.Draw(crosshairs, new Rectangle(0, 0, 1280, 720), Color.White);

                //Score and ammo text
                string text = (availableBullets - bullets).ToString();
                // Remaining ammo, shown at bottom right above the "ammo" label.
                Vector2 textSize = MenuFont.MeasureString(text);


                // All heart images are drawn at 90% of the first image's size, 45 pixels above the
                // bottom of the title-safe area.
                if (totalLives == 1)
                    spriteBatch.Draw(hearts[0], new Rectangle(titleSafeArea.Left, (int)(titleSafeArea.Bottom - hearts[0].Height * .9 - 45), (int)(hearts[0].Width * .9), (int)(hearts[0].Height * .9)), Color.White);
                else if (totalLives == 2)
                    spriteBatch.Draw(hearts[1], new Rectangle(titleSafeArea.Left, (int)(titleSafeArea.Bottom - hearts[0].Height * .9 - 45), (int)(hearts[0].Width*.9), (int)(hearts[0].Height * .9)), Color.White);
                else if (totalLives == 3)
                    spriteBatch.Draw(hearts[2], new Rectangle(titleSafeArea.Left, (int)(titleSafeArea.Bottom - hearts[0].Height * .9 - 45), (int)(hearts[0].Width * .9), (int)(hearts[0].Height * .9)), Color.White);
                else if (totalLives == 4)
                    spriteBatch.Draw(hearts[3], new Rectangle(titleSafeArea.Left, (int)(titleSafeArea.Bottom - hearts[0].Height * .9 - 45), (int)(hearts[0].Width * .9), (int)(hearts[0].Height * .9)), Color.White);
                else if (totalLives == 5)
                    spriteBatch.Draw(hearts[4], new Rectangle(titleSafeArea.Left, (int)(titleSafeArea.Bottom - hearts[0].Height * .9 - 45), (int)(hearts[0].Width * .9), (int)(hearts[0].Height * .9)), Color.White);
                else
                    spriteBatch.Draw(hearts[5], new Rectangle(titleSafeArea.Left, (int)(titleSafeArea.Bottom - hearts[0].Height * .9 - 45), (int)(hearts[0].Width * .9), (int)(hearts[0].Height * .9)), Color.White);


                Color ammoColor = Color.PaleGoldenrod;
                // Ammo text and label turn red once 5 or fewer shots remain.
                if (availableBullets - bullets <= 5)
                    ammoColor = Color.Red;

                spriteBatch.DrawString(MenuFont, text, new Vector2(titleSafeArea.Right - textSize.X + 2, titleSafeArea.Bottom - textSize.Y - SmallFont.MeasureString("ammo").Y / 2 - 3), Color.Black);
                spriteBatch.DrawString(MenuFont, text, new Vector2(titleSafeArea.Right - textSize.X, titleSafeArea.Bottom - textSize.Y - SmallFont.MeasureString("ammo").Y / 2), ammoColor);

                spriteBatch.DrawString(SmallFont, "ammo", new Vector2(titleSafeArea.Right - SmallFont.MeasureString("ammo").X + 2, titleSafeArea.Bottom - SmallFont.MeasureString("ammo").Y - 3), Color.Black);
                spriteBatch.DrawString(SmallFont, "ammo", new Vector2(titleSafeArea.Right - SmallFont.MeasureString("ammo").X, titleSafeArea.Bottom - SmallFont.MeasureString("ammo").Y), ammoColor);


                text = FinalScore.ToString();
                textSize = MenuFont.MeasureString(text);

                spriteBatch.DrawString(MenuFont, text, new Vector2(titleSafeArea.Right - textSize.X + 2, titleSafeArea.Top + SmallFont.MeasureString("score").Y / 2 - 3 + 5), Color.Black);
                spriteBatch.DrawString(MenuFont, text, new Vector2(titleSafeArea.Right - textSize.X, titleSafeArea.Top + SmallFont.MeasureString("score").Y / 2 + 5), Color.PaleGoldenrod);

                spriteBatch.DrawString(SmallFont, "score", new Vector2(titleSafeArea.Right - SmallFont.MeasureString("score").X + 2, titleSafeArea.Top - 3), Color.Black);
                spriteBatch.DrawString(SmallFont, "score", new Vector2(titleSafeArea.Right - SmallFont.MeasureString("score").X, titleSafeArea.Top), Color.PaleGoldenrod);

                // Button icons are square, with sides equal to SmallFont's line height, so they
                // sit in line with the text.
                float iconSize = SmallFont.MeasureString("OK").Y;

                spriteBatch.Draw(YButton, new Rectangle(titleSafeArea.Left, (int)(titleSafeArea.Bottom - iconSize), (int)iconSize, (int)iconSize), Color.White);
                spriteBatch.DrawString(SmallFont, (zoomedIn) ? " zoom out" : " zoom in", new Vector2(titleSafeArea.Left + iconSize + 2, (int)(titleSafeArea.Bottom - iconSize - 3)), Color.Black);
                spriteBatch.DrawString(SmallFont, (zoomedIn) ? " zoom out" : " zoom in", new Vector2(titleSafeArea.Left + iconSize, (int)(titleSafeArea.Bottom - iconSize)), Color.PaleGoldenrod);

                // Shown during the 4 seconds between losing the last life and the score screen.
                if (totalLives <= 0)
                {
                    string gameOverText = "Game Over - Shot Five Times";
                    Vector2 textDimensions = MenuFont.MeasureString(gameOverText);
                    spriteBatch.DrawString(MenuFont, gameOverText, new Vector2(titleSafeArea.Center.X - textDimensions.X / 2f + 2, titleSafeArea.Center.Y - textDimensions.Y / 2f - 3), Color.Black);
                    spriteBatch.DrawString(MenuFont, gameOverText, new Vector2(titleSafeArea.Center.X - textDimensions.X / 2f, titleSafeArea.Center.Y - textDimensions.Y / 2f), Color.PaleGoldenrod);
                }

                // In purchased mode an empty magazine shows the out-of-ammo game-over text. In
                // trial mode it shows two prompts: the trigger buys the game, and A ends the game.
                if (bullets >= availableBullets)
                {
                    if (!Guide.IsTrialMode)
                    {
                        string gameOverText = "Game Over - Out of Ammo";
                        Vector2 textDimensions = MenuFont.MeasureString(gameOverText);
                        spriteBatch.DrawString(MenuFont, gameOverText, new Vector2(titleSafeArea.Center.X - textDimensions.X / 2f + 2, titleSafeArea.Center.Y - textDimensions.Y / 2f - 3), Color.Black);
                        spriteBatch.DrawString(MenuFont, gameOverText, new Vector2(titleSafeArea.Center.X - textDimensions.X / 2f, titleSafeArea.Center.Y - textDimensions.Y / 2f), Color.PaleGoldenrod);
                    }
                    else
                    {
                        // Confiscated ammo is the collected extra above the base 10, which becomes
                        // usable only once the game is bought.
                        string confiscated = (maxAvailableBullets - 10).ToString();
                        string buyText = " Buy Game for " + confiscated + " Confiscated Ammo!";
                        if (zoomedIn)
                            buyText = " Buy Game +" + confiscated + " Ammo!";
                        spriteBatch.Draw(RTrigger, new Rectangle(titleSafeArea.Left, titleSafeArea.Top, (int)iconSize, (int)iconSize), Color.White);
                        spriteBatch.DrawString(SmallFont, buyText, new Vector2(titleSafeArea.Left + 2 + (int)iconSize, titleSafeArea.Top - 3), Color.Black);
                        spriteBatch.DrawString(SmallFont, buyText, new Vector2(titleSafeArea.Left + (int)iconSize, titleSafeArea.Top), Color.PaleGoldenrod);




                        string endText = " End Game - Out of Ammo";
                        if (zoomedIn)
                            endText = " End Game";

                        spriteBatch.Draw(AButton, new Rectangle(titleSafeArea.Left, titleSafeArea.Top + (int)iconSize, (int)iconSize, (int)iconSize), Color.White);
                        spriteBatch.DrawString(SmallFont, endText, new Vector2(titleSafeArea.Left + 2 + iconSize, titleSafeArea.Top + SmallFont.MeasureString(buyText).Y - 3), Color.Black);
                        spriteBatch.DrawString(SmallFont, endText, new Vector2(titleSafeArea.Left + iconSize, titleSafeArea.Top + SmallFont.MeasureString(buyText).Y), Color.PaleGoldenrod);

                    }
                }
                else
                {
                    // The bonus text sits at the top-left, moved down one SmallFont line in trial
                    // mode so it does not overlap the buy prompt.
                    if (BonusTimer > 0)
                    {
                        float bonusY = titleSafeArea.Top;
                        if (Guide.IsTrialMode)
                            bonusY += SmallFont.MeasureString("OK").Y;

                        string bonusText = BonusString;
                        if (zoomedIn)
                            bonusText = BonusStringZoom;

                        spriteBatch.DrawString(SmallFont, bonusText, new Vector2(titleSafeArea.Left + 2, bonusY - 3), Color.Black);
                        spriteBatch.DrawString(SmallFont, bonusText, new Vector2(titleSafeArea.Left, bonusY), Color.PaleGoldenrod);
                    }

                    if (Guide.IsTrialMode)
                    {
                        string buyText = "Buy Game for " + (maxAvailableBullets - 10).ToString() + " Confiscated Ammo!";
                        if (zoomedIn)
                            buyText = "Buy Game for +" + (maxAvailableBullets - 10).ToString() + " Ammo!";

                        spriteBatch.DrawString(SmallFont, buyText, new Vector2(titleSafeArea.Left + 2, titleSafeArea.Top - 3), Color.Black);
                        spriteBatch.DrawString(SmallFont, buyText, new Vector2(titleSafeArea.Left, titleSafeArea.Top), Color.PaleGoldenrod);
                    }
                }


                // The red overlay is tinted with redColorValue on every channel including alpha,
                // so it fades in and out with the flash timeline.
                if (drawRed)
                    spriteBatch.Draw(red, new Rectangle(0, 0, 1280, 720), new Color(redColorValue, redColorValue, redColorValue, redColorValue));
            }


            // One Begin/End pair covers all screens, so everything is drawn in call order with the
            // default sprite settings.
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
