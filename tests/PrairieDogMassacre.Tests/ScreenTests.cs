/*
 * Plays the running game the way a player would. Each test raises the wanted screens with Show,
 * presses buttons or moves sticks on the virtual pad, and then checks the game's screen flags,
 * fields, cues and, for some screens, back-buffer pixels. All tests share one game, so helpers
 * establish a known starting point. StartRound enters play from the main menu, StopDogs keeps dogs
 * from rising on their own, DogUp raises one chosen dog and returns its body point, and
 * FullVersion turns trial mode off for a single call only. The exit test ends the shared game,
 * which is why the orderer runs it last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using Pad = PrairieDogMassacre.KeyboardGamePad;

namespace PrairieDogMassacre.Tests
{
    // Each screen and its controls, through the running game; the placeholder colours tell the screens apart.
    [TestCaseOrderer("PrairieDogMassacre.Tests.StartFirstExitLast", "PrairieDogMassacre.Tests")]
    public partial class GameTests : IClassFixture<RunningGame>
    {
        /// <summary>
        /// These are the background colours of the start, help and buy screens. An area holding any
        /// other colour is taken to have something drawn on it.
        /// </summary>
        static readonly Color StartScreenColour = new Color(0x2e, 0x7d, 0x32);
        static readonly Color HelpColour = new Color(0x15, 0x65, 0xc0);
        static readonly Color BuyMenuColour = new Color(0x4e, 0x34, 0x2e);
        /// <summary>
        /// Each of these cues must be found by name in the sound bank during the start test.
        /// </summary>
        static readonly string[] CueNames = { "themesong", "backgroundNoise", "click", "squeal", "laugh", "gunshot", "gunshotPD", "reallybad", "bad", "middle", "good", "reallygood" };

        readonly RunningGame game;

        public GameTests(RunningGame game)
        {
            this.game = game;
        }

        /// <summary>
        /// Reads a screen flag by its field name.
        /// </summary>
        bool Up(string screen) => game.Get<bool>(screen);

        /// <summary>
        /// This is the game's own list of dogs, read directly. The tests use dogs 0, 36, 50 and 71
        /// from it.
        /// </summary>
        List<PrairieDog> Dogs => RunningGame.Field<List<PrairieDog>>(game.Game, "prairieDogList");

        void FullVersion(Action test)
        {
            // The finally block restores trial mode even when an assertion throws, so later tests
            // still see the trial.
            Guide.IsTrialMode = false;
            try { test(); }
            finally { Guide.IsTrialMode = true; }
        }

        void StartRound()
        {
            // Item 1 of the main menu starts a round, and pressing A must land on the in-game
            // screen.
            game.Show("MainMenuScreenUp");
            game.Set("MainMenuSelected", 1);
            game.Press(Pad.A);
            Assert.True(Up("InGameScreenUp"));
        }

        // No more dogs come up by themselves.
        void StopDogs() => game.Set("secondsPast", -1000f);

        // Brings dog i up in the open, armed or not, and returns where to aim to hit its body.
        Vector2 DogUp(int i, bool armed)
        {
            return game.On(() =>
            {
                // All other dogs are sent underground first, so only this dog can be hit or can
                // shoot.
                foreach (PrairieDog other in Dogs)
                    other.currentState = PrairieDog.PrairieDogStates.Underground;
                PrairieDog dog = Dogs[i];
                // A single goUp may or may not arm the dog, so it is raised repeatedly until its
                // arming matches what was asked for.
                do
                {
                    dog.currentState = PrairieDog.PrairieDogStates.Underground;
                    dog.goUp(armed);
                } while (dog.gunPD != armed);
                StandUp(dog);
                RunningGame.SetField(dog, "speed", 100);
                // The point is built from xlarge, ylarge and factorlarge rather than x, y and
                // factor. It lies 211 below a 380-high top, which is the point the play test aims
                // at after zooming in.
                float f = RunningGame.Field<float>(dog, "factorlarge");
                return new Vector2(RunningGame.Field<int>(dog, "xlarge") + 88 * f, RunningGame.Field<int>(dog, "ylarge") + (211 - 380) * f);
            });
        }

        // Puts a dog that has started up fully up and in the open, where shots can hit it.
        static void StandUp(PrairieDog dog)
        {
            // Setting full fade and the full 380 height matches what the hit tests measure the top
            // from. The Up state lets shots land.
            RunningGame.SetField(dog, "fadeValue", 255f);
            RunningGame.SetField(dog, "height", 380f);
            dog.currentState = PrairieDog.PrairieDogStates.Up;
        }

        /// <summary>
        /// The view is moved so the target sits at (640, 360), the centre of the 1280x720 screen.
        /// For example, a target at (1000, 500) gives a backgroundPosition of (-360, -140).
        /// </summary>
        void AimAt(Vector2 target) => game.Set("backgroundPosition", new Vector2(640 - target.X, 360 - target.Y));

        /// <summary>
        /// Returns true when any pixel in the area differs from the background colour, meaning
        /// something was drawn there.
        /// </summary>
        bool Shows(Rectangle area, Color background) => game.Pixels(area).Any(c => c != background);

        [Fact]
        public void Start_LoadsEveryAssetAndCueAndShowsTheStartScreenWithTheThemeSong()
        {
            game.On(() =>
            {
                // Every Texture2D, SpriteFont and Texture2D[] field of the game must have loaded.
                // Fields of other types are not checked.
                foreach (FieldInfo field in typeof(PrairieDogMassacreGame).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(game.Game);
                    if (field.FieldType == typeof(Texture2D) || field.FieldType == typeof(SpriteFont))
                        Assert.NotNull(value);
                    else if (field.FieldType == typeof(Texture2D[]))
                        Assert.All((Texture2D[])value, Assert.NotNull);
                }
                var soundBank = RunningGame.Field<SoundBank>(game.Game, "soundBank");
                foreach (string name in CueNames)
                    Assert.Equal(name, soundBank.GetCue(name).Name);
            });
            Assert.True(Up("StartScreenUp"));
            Assert.True(game.Get<Cue>("themeSong").IsPlaying);
            Assert.Equal(new Rectangle(0, 0, 1280, 720), game.On(() => game.Game.GraphicsDevice.Viewport.Bounds));
            // Every pixel of the full 1280x720 viewport must be the start-screen colour.
            Assert.All(game.Pixels(new Rectangle(0, 0, 1280, 720)), c => Assert.Equal(StartScreenColour, c));
        }

        [Fact]
        public void StartScreen_StartOrAOpensTheMainMenu_BOrBackOpensTheUpSellInTheTrial()
        {
            // Both Start and A open the main menu and record player one as the controlling pad.
            foreach (int button in new[] { Pad.Start, Pad.A })
            {
                game.Show("StartScreenUp");
                game.Press(button);
                Assert.True(Up("MainMenuScreenUp"));
                Assert.False(Up("StartScreenUp"));
                Assert.Equal(PlayerIndex.One, game.Get<PlayerIndex>("_player"));
            }
            // In the trial, B and Back both lead to the up-sell screen.
            foreach (int button in new[] { Pad.B, Pad.Back })
            {
                game.Show("StartScreenUp");
                game.Press(button);
                Assert.True(Up("UpSellScreenUp"));
                Assert.False(Up("StartScreenUp"));
            }
        }

        [Fact]
        public void UpSell_BOrBackReturns_AGoesToThePurchase()
        {
            // B and Back both return to the start screen, and A moves on to the purchase warning.
            foreach (int button in new[] { Pad.B, Pad.Back })
            {
                game.Show("UpSellScreenUp");
                game.Press(button);
                Assert.True(Up("StartScreenUp"));
                Assert.False(Up("UpSellScreenUp"));
            }
            game.Show("UpSellScreenUp");
            game.Press(Pad.A);
            Assert.True(Up("PurchaseWarningScreenUp"));
        }

        [Fact]
        public void MainMenu_StickMovesWithinTheItems_HelpOpens_QuitAndBackReturn()
        {
            // Starting from item 1, five downward pushes stop on the last item: 4 in the trial and
            // 3 in the full version, which has one item fewer. Pressing A on that item returns to
            // the start screen.
            void Check(int last)
            {
                game.Show("MainMenuScreenUp");
                game.Set("MainMenuSelected", 1);
                for (int i = 0; i < 5; i++)
                    game.Move(Pad.LeftY, short.MaxValue);
                Assert.Equal(last, game.Get<int>("MainMenuSelected"));
                game.Press(Pad.A);
                Assert.True(Up("StartScreenUp"));
            }
            Check(4);
            FullVersion(() => Check(3));

            // Two pushes up and one down must leave item 2 selected, and that item opens Help.
            game.Show("MainMenuScreenUp");
            game.Move(Pad.LeftY, short.MinValue);
            game.Move(Pad.LeftY, short.MinValue);
            game.Move(Pad.LeftY, short.MaxValue);
            Assert.Equal(2, game.Get<int>("MainMenuSelected"));
            game.Press(Pad.A);
            Assert.True(Up("HelpMenuScreenUp"));

            game.Show("MainMenuScreenUp");
            // Back also returns from the main menu to the start screen.
            game.Press(Pad.Back);
            Assert.True(Up("StartScreenUp"));
            Assert.False(Up("MainMenuScreenUp"));
        }

        [Fact]
        public void Help_StickMovesBetweenTopicsEachShowingItsText_BOrBackCloses()
        {
            // Text must appear in the 360-wide text box starting at x 640. The second area starts
            // at x 1003, three pixels past the box's right edge at 1000, so text there would mean
            // a line ran too wide.
            var text = new Rectangle(640, 130, 360, 300);
            var pastText = new Rectangle(1003, 100, 277, 500);
            foreach (int button in new[] { Pad.B, Pad.Back })
            {
                // The main menu stays up beneath Help, so closing Help returns to it.
                game.Show("HelpMenuScreenUp", "MainMenuScreenUp");
                game.Set("HelpMenuSelected", 1);
                for (int topic = 1; topic <= 4; topic++)
                {
                    // Two frames pass so the newly selected topic has been drawn before the pixels
                    // are read.
                    game.WaitFrames(2);
                    Assert.Equal(topic, game.Get<int>("HelpMenuSelected"));
                    Assert.True(Shows(text, HelpColour));
                    Assert.False(Shows(pastText, HelpColour));
                    game.Move(Pad.LeftY, short.MaxValue);
                }
                // After four pushes down the selection stays at 4, the last topic, and one push up
                // goes back to 3.
                Assert.Equal(4, game.Get<int>("HelpMenuSelected"));
                game.Move(Pad.LeftY, short.MinValue);
                Assert.Equal(3, game.Get<int>("HelpMenuSelected"));
                game.Press(button);
                Assert.False(Up("HelpMenuScreenUp"));
                Assert.True(Up("MainMenuScreenUp"));
            }
        }

        [Fact]
        public void Play_DogsComeUp_TheStickAims_ZoomAndFireScoreAndCostLives()
        {
            StartRound();
            // A new round starts with 5 lives and 10 rounds that can still be fired, counted as
            // available minus fired.
            Assert.Equal(5, game.Get<int>("totalLives"));
            Assert.Equal(10, game.Get<int>("availableBullets") - game.Get<int>("bullets"));

            // The game's own clock since both counters were zeroed, and how many dogs are up then.
            game.On(() =>
            {
                // All dogs are sent down and both timers zeroed. The game then runs freely, and
                // GunOKTimer is sampled together with the number of dogs up until it reaches 2
                // seconds.
                foreach (PrairieDog dog in Dogs)
                    dog.currentState = PrairieDog.PrairieDogStates.Underground;
                RunningGame.SetField(game.Game, "secondsPast", 0f);
                RunningGame.SetField(game.Game, "GunOKTimer", 0f);
            });
            var seen = new List<(float Time, int Up)>();
            while (seen.Count == 0 || seen.Last().Time < 2)
                seen.Add(game.On(() => (RunningGame.Field<float>(game.Game, "GunOKTimer"), Dogs.Count(d => d.currentState != PrairieDog.PrairieDogStates.Underground))));
            // No dog may be up before 1.2 seconds, and exactly one must be up from then until 2.
            Assert.All(seen, s => Assert.Equal(s.Time >= 1.2f ? 1 : 0, s.Up));
            // At least one sample after half a second must still show no dog up, so the check
            // really covers that stretch.
            Assert.Contains(seen, s => s.Time > .5f && s.Up == 0);
            // During play the theme song is paused and its volume is 0.
            Assert.True(game.Get<Cue>("themeSong").IsPaused);
            Assert.Equal(0, game.Get<float>("themeSongVolume"));
            StopDogs();

            // The crosshairs start at (626, 346). Holding the stick right for ten frames and then
            // down for ten must move them both right and down.
            game.Set("crosshairsPosition", new Vector2(626, 346));
            game.Move(Pad.LeftX, short.MaxValue, 10);
            game.Move(Pad.LeftY, short.MaxValue, 10);
            Vector2 aim = game.Get<Vector2>("crosshairsPosition");
            Assert.True(aim.X > 626 && aim.Y > 346);

            // Y toggles zoom. With zoom off, the trigger only zooms in and fires nothing, so
            // bullets stays at 0.
            game.Press(Pad.Y);
            Assert.True(game.Get<bool>("zoomedIn"));
            game.Press(Pad.Y);
            Assert.False(game.Get<bool>("zoomedIn"));
            game.Pull();
            Assert.True(game.Get<bool>("zoomedIn"));
            Assert.Equal(0, game.Get<int>("bullets"));

            // The fifth hit in a row: the dog's points and a bonus of 5.
            AimAt(DogUp(36, false));
            // With four kills in a row already, this hit is the fifth. It spends one round,
            // leaving 9.
            game.Set("killedInARow", 4);
            int score = game.Get<int>("FinalScore");
            game.Pull();
            Assert.Equal(PrairieDog.PrairieDogStates.Dieing, Dogs[36].currentState);
            Assert.Equal(score + (int)Dogs[36].multiplier + 5, game.Get<int>("FinalScore"));
            Assert.Equal(5, game.Get<int>("bonuspoints"));
            Assert.Equal(9, game.Get<int>("availableBullets") - game.Get<int>("bullets"));

            // At this view no raised dog is hit. The missed shot spends another round, leaving 8,
            // and resets the streak to 0.
            game.Set("backgroundPosition", new Vector2(-700, -67));
            game.Pull();
            Assert.Equal(0, game.Get<int>("killedInARow"));
            Assert.Equal(8, game.Get<int>("availableBullets") - game.Get<int>("bullets"));

            // An armed dog that comes up shoots.
            Vector2 armed = DogUp(50, true);
            // The armed dog is set rising one short of its full height of 380, so within three
            // frames it reaches the top and its shot costs a life.
            game.On(() =>
            {
                Dogs[50].currentState = PrairieDog.PrairieDogStates.GoingUp;
                RunningGame.SetField(Dogs[50], "height", 379f);
            });
            game.WaitFrames(3);
            // The life lost takes the total from 5 to 4 and turns drawRed on.
            Assert.Equal(4, game.Get<int>("totalLives"));
            Assert.True(game.Get<bool>("drawRed"));

            AimAt(armed);
            game.Pull();
            Assert.Equal(PrairieDog.PrairieDogStates.Dieing, Dogs[50].currentState);
            // After the armed dog is killed, maxAvailableBullets must be between 15 and 20, while
            // the trial still has 10 rounds available.
            Assert.InRange(game.Get<int>("maxAvailableBullets"), 15, 20);
            Assert.Equal(10, game.Get<int>("availableBullets"));

            // Far left the view's x is positive (up to 39): a shot at the ground left of the leftmost
            // dog misses it, and zooming out puts the crosshairs back where the view was.
            AimAt(DogUp(0, false) - new Vector2(30, 0));
            // Aiming 30 pixels left of the leftmost dog's body pushes the view's x to a positive
            // value between 1 and 39.
            float viewX = game.Get<Vector2>("backgroundPosition").X;
            Assert.InRange(viewX, 1, 39);
            // The shot lands on ground, so the dog stays Up.
            game.Pull();
            Assert.Equal(PrairieDog.PrairieDogStates.Up, Dogs[0].currentState);
            game.Press(Pad.Y);
            // Zooming out sets the crosshairs' x to (int)(.393 * (640 - viewX)) - 119. For
            // example, a viewX of 20 gives (int)243.66 - 119 = 124.
            Assert.Equal((int)(.393 * (640 - viewX)) - 119, game.Get<Vector2>("crosshairsPosition").X);
        }

        [Fact]
        public void Pause_StartPauses_ItsItemsWork_BOrBackResumes()
        {
            StartRound();
            StopDogs();
            // B and Back each close the pause menu and return to play.
            foreach (int button in new[] { Pad.B, Pad.Back })
            {
                game.Press(Pad.Start);
                Assert.True(Up("PauseMenuScreenUp"));
                Assert.False(Up("InGameScreenUp"));
                game.Press(button);
                Assert.True(Up("InGameScreenUp"));
            }

            game.Press(Pad.Start);
            // Item 1 of the pause menu resumes play.
            game.Set("PauseMenuSelected", 1);
            game.Press(Pad.A);
            Assert.True(Up("InGameScreenUp"));

            game.Press(Pad.Start);
            // One push down and A open Help, and B from Help returns to the pause menu.
            game.Move(Pad.LeftY, short.MaxValue);
            game.Press(Pad.A);
            Assert.True(Up("HelpMenuScreenUp"));
            game.Press(Pad.B);
            Assert.True(Up("PauseMenuScreenUp"));

            // The next item down opens the purchase warning in the trial, and B returns to the
            // pause menu.
            game.Move(Pad.LeftY, short.MaxValue);
            game.Press(Pad.A);
            game.WaitFrames(2);
            Assert.True(Up("PurchaseWarningScreenUp"));
            game.Press(Pad.B);
            Assert.True(Up("PauseMenuScreenUp"));

            // The item after that quits to the main menu, leaving the background noise paused.
            game.Move(Pad.LeftY, short.MaxValue);
            game.Press(Pad.A);
            Assert.True(Up("MainMenuScreenUp"));
            Assert.False(Up("PauseMenuScreenUp"));
            Assert.True(game.Get<Cue>("backgroundNoise").IsPaused);
        }

        [Fact]
        public void GameOver_LivesOrAmmoEndTheRound_TheSummaryCountsKills_AnyButtonReturns()
        {
            StartRound();
            StopDogs();
            game.On(() =>
            {
                // Two kills on dog 0 and one on dog 71 with no lives left must add up to 3 kills,
                // 2 five-pointers and 1 one-pointer. The score set here must carry over unchanged.
                Dogs[0].NumberKilled = 2;
                Dogs[71].NumberKilled = 1;
                RunningGame.SetField(game.Game, "FinalScore", 11);
                RunningGame.SetField(game.Game, "totalLives", 0);
            });
            // After one game second the round is still on screen with the game-over text showing.
            // By 4.5 seconds the game-over menu is up, and A leaves it.
            game.WaitGameSeconds(1);
            Assert.True(Up("InGameScreenUp"));
            Assert.True(game.Get<bool>("showGameOverText"));
            game.WaitGameSeconds(3.5);
            Assert.True(Up("GameOverMenuScreenUp"));
            Assert.Equal(3, game.Get<int>("killed"));
            Assert.Equal(2, game.Get<int>("fivepointers"));
            Assert.Equal(1, game.Get<int>("onepointers"));
            Assert.Equal(11, game.Get<int>("FinalScore"));
            game.Press(Pad.A);
            Assert.True(Up("MainMenuScreenUp"));

            FullVersion(() =>
            {
                StartRound();
                StopDogs();
                // In the full version, all 10 rounds spent ends the round by itself within 4.5
                // seconds, and B leaves the summary.
                game.Set("bullets", 10);
                game.WaitGameSeconds(4.5);
                Assert.True(Up("GameOverMenuScreenUp"));
                game.Press(Pad.B);
                Assert.True(Up("MainMenuScreenUp"));
            });

            StartRound();
            StopDogs();
            // In the trial, the same empty magazine leaves play on screen until A is pressed. A
            // then brings up the game-over menu, and Back leaves it.
            game.Set("bullets", 10);
            game.WaitGameSeconds(4.5);
            Assert.True(Up("InGameScreenUp"));
            game.Press(Pad.A);
            Assert.True(Up("GameOverMenuScreenUp"));
            game.Press(Pad.Back);
            Assert.True(Up("MainMenuScreenUp"));
        }

        [Fact]
        public void PurchaseInTheTrial_WarnsNobodyIsSignedIn_AAsksAgain_BCloses()
        {
            game.Show("MainMenuScreenUp");
            // Item 3 opens the purchase warning in the trial.
            game.Set("MainMenuSelected", 3);
            game.Press(Pad.A);
            game.WaitFrames(2);
            Assert.True(Up("PurchaseWarningScreenUp"));
            // The warning's text must be drawn inside this box, and nothing may appear right of x
            // 878.
            Assert.True(Shows(new Rectangle(420, 145, 455, 100), BuyMenuColour));
            Assert.False(Shows(new Rectangle(878, 100, 402, 300), BuyMenuColour));
            // Pressing A asks again, but the warning stays up. B closes it and returns to the main
            // menu.
            game.Press(Pad.A);
            game.WaitFrames(2);
            Assert.True(Up("PurchaseWarningScreenUp"));
            game.Press(Pad.B);
            Assert.False(Up("PurchaseWarningScreenUp"));
            Assert.True(Up("MainMenuScreenUp"));

            StartRound();
            StopDogs();
            // The first pull only zooms in. With all 10 rounds then marked spent, a second pull
            // brings up the purchase warning, and B goes back to play.
            game.Pull();
            game.Set("bullets", 10);
            game.Pull();
            game.WaitFrames(2);
            Assert.True(Up("PurchaseWarningScreenUp"));
            game.Press(Pad.B);
            Assert.True(Up("InGameScreenUp"));
        }

        [Fact]
        public void Exit_BInTheFullVersionOrStartOnTheTrialsUpSellClosesTheGame()
        {
            // A separate game process is started, so the trial's exit can be checked without
            // ending the shared game.
            string program = Path.Combine(AppContext.BaseDirectory, "PrairieDogMassacre");
            using (Process trial = Process.Start(new ProcessStartInfo(program) { WorkingDirectory = AppContext.BaseDirectory }))
            {
                // xdotool waits until the process has a visible window and takes the first window
                // id it prints.
                string window = Xdotool("search --sync --onlyvisible --pid " + trial.Id).Split('\n')[0];
                // Three seconds pass before the window is focused and keys are sent.
                System.Threading.Thread.Sleep(3000);
                Xdotool("windowfocus " + window);
                // b and then Return are each held for 300 ms, and the process must then exit
                // within 20 seconds.
                foreach (string key in new[] { "b", "Return" })
                {
                    Xdotool("keydown " + key);
                    System.Threading.Thread.Sleep(300);
                    Xdotool("keyup " + key);
                    System.Threading.Thread.Sleep(1000);
                }
                Assert.True(trial.WaitForExit(20000));
            }

            // In the full version, B on the start screen ends the shared game, so its thread must
            // finish within 20 seconds. This is why the test runs last.
            FullVersion(() =>
            {
                game.Show("StartScreenUp");
                Pad.SetButton(Pad.B, true);
                Assert.True(game.Thread.Join(20000));
                // B is released afterwards, so the virtual pad is not left held down.
                Pad.SetButton(Pad.B, false);
            });
        }

        /// <summary>
        /// Runs xdotool with the given arguments, waits for it to finish and returns its standard
        /// output with surrounding whitespace trimmed.
        /// </summary>
        static string Xdotool(string arguments)
        {
            using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true }))
            {
                string output = xdotool.StandardOutput.ReadToEnd();
                xdotool.WaitForExit();
                return output.Trim();
            }
        }
    }
}
