/*
 * Checks the dog's rules one at a time: hit testing, points per row, when a dog comes up armed,
 * the order of its states, the trial's ammo cap and dialog text wrapping. Dogs come from NewDog,
 * which builds each one with the running game's own images and sound bank. Tests that update,
 * raise or shoot a dog do it on the game thread through game.On. Run advances a dog one fixed
 * frame at a time and records each change of state, so a test can compare the whole sequence at
 * once. Private fields such as x, y, factor and speed are read and set by name through
 * RunningGame's reflection helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using States = PrairieDogMassacre.PrairieDog.PrairieDogStates;

namespace PrairieDogMassacre.Tests
{
    // The rules the screens rest on, on the game thread with the game's own images and sounds.
    public partial class GameTests
    {
        /// <summary>
        /// Every step Run takes is passed this 1/60-second frame, so 600 steps supply ten seconds
        /// of elapsed time and 55 steps a little under one second.
        /// </summary>
        static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

        /// <summary>
        /// Each dog is built at (2200, 470) and shares the game's images and sound bank. Only the
        /// factor differs between dogs, and the tests use it to pick the row, which sets the points
        /// and whether a gun is possible.
        /// </summary>
        PrairieDog NewDog(float factor) =>
            new PrairieDog(2200, 470, factor, RunningGame.Field<Texture2D[]>(game.Game, "prairieDogImages"), RunningGame.Field<SoundBank>(game.Game, "soundBank"));

        // Steps the dog a frame at a time (zoomed in) and lists each state it goes through.
        static List<States> Run(PrairieDog dog, int frames)
        {
            // The list starts with the dog's current state. A state is added only when it differs
            // from the last one listed, so a long stay in one state shows up as a single entry.
            var states = new List<States> { dog.currentState };
            for (int i = 0; i < frames; i++)
            {
                dog.Update(Frame, true);
                if (dog.currentState != states.Last())
                    states.Add(dog.currentState);
            }
            return states;
        }

        [Fact]
        public void Rules_HitTest_HitsTheBody_MissesJustAboveTheHead_AndBelowTheHolesLine()
        {
            game.On(() =>
            {
                PrairieDog dog = NewDog(.28f);
                // x, y and factor are read after one zoomed-in update. Every shot below is placed
                // relative to them and scaled by factor.
                dog.Update(Frame, true);
                float x = RunningGame.Field<int>(dog, "x"), y = RunningGame.Field<int>(dog, "y"), f = RunningGame.Field<float>(dog, "factor");
                // Before goUp, a shot 88 * f across at the dog's base line must not hit.
                Assert.False(dog.shotFired(new Vector2(x + 88 * f, y)));

                dog.goUp(false);
                StandUp(dog);
                // top is the head's position once StandUp sets the height to 380. At f = .28 it
                // lies 106.4 above y.
                float top = y - 380 * f;
                // (67 - 57 - 20) * f is -10 * f, so this shot lands just above the head and must
                // miss.
                Assert.False(dog.shotFired(new Vector2(x + 82 * f, top + (67 - 57 - 20) * f)));
                // This shot is 10 * f below y, under the line of the holes, so it also misses and
                // the dog stays alive.
                Assert.False(dog.shotFired(new Vector2(x + 93 * f, y + 10 * f)));
                Assert.False(dog.hasDied);
                // 211 * f below the top is 59.08 at f = .28, which is on the body. The hit kills
                // the dog, counts one kill and sets the state to Dieing.
                Assert.True(dog.shotFired(new Vector2(x + 88 * f, top + 211 * f)));
                Assert.Equal(States.Dieing, dog.currentState);
                Assert.Equal(1, dog.NumberKilled);
                // A second shot at the same point no longer hits, so a dying dog is neither killed
                // nor counted again.
                Assert.False(dog.shotFired(new Vector2(x + 88 * f, top + 211 * f)));
            });
        }

        [Fact]
        public void Rules_PointsByRow_TheFartherTheRowTheMorePoints()
        {
            // The factors run from the farthest row (.16) to the nearest (.40). Each step of .06
            // lowers the multiplier by one, from 5 down to 1.
            float[] rows = { .160f, .220f, .280f, .340f, .400f };
            Assert.Equal(new float[] { 5, 4, 3, 2, 1 }, rows.Select(f => NewDog(f).multiplier));
        }

        [Fact]
        public void Rules_ArmedDogs_OnlyInTheThreeNearRows_AndOnlyWhenTheGunIsAllowed()
        {
            game.On(() =>
            {
                // Arming differs from one raise to the next, so each call makes 60 tries and
                // counts any armed one. Every goUp must return the same value it stores in gunPD.
                bool EverArmed(PrairieDog dog, bool gunOK)
                {
                    bool armed = false;
                    for (int i = 0; i < 60; i++)
                    {
                        dog.currentState = States.Underground;
                        bool answer = dog.goUp(gunOK);
                        Assert.Equal(dog.gunPD, answer);
                        armed |= answer;
                    }
                    return armed;
                }
                // Row .280 can come up armed only when the gun is allowed. Row .220, which is
                // farther away, never comes up armed even when it is.
                Assert.True(EverArmed(NewDog(.280f), true));
                Assert.False(EverArmed(NewDog(.280f), false));
                Assert.False(EverArmed(NewDog(.220f), true));

                // Calling goUp on a dog that is already up, without first resetting it
                // underground, returns false and leaves it unarmed even when the gun is allowed.
                PrairieDog up = NewDog(.280f);
                up.goUp(false);
                Assert.False(up.goUp(true));
                Assert.False(up.gunPD);
            });
        }

        [Fact]
        public void Rules_States_UpThenDownThenUnderground_DyingFadesBackUnderground()
        {
            game.On(() =>
            {
                PrairieDog dog = NewDog(.280f);
                dog.goUp(false);
                // Speed 200 lets the whole climb-and-fall cycle finish within the 600 steps. An
                // unarmed dog that completes the cycle takes no life.
                RunningGame.SetField(dog, "speed", 200);
                Assert.Equal(new[] { States.GoingUp, States.Up, States.GoingDown, States.Underground }, Run(dog, 600));
                Assert.False(dog.takeLife);

                // The dog is raised again and again until it comes up armed. After 200 steps it
                // has both gunPD and takeLife set.
                do
                {
                    dog.currentState = States.Underground;
                    dog.goUp(true);
                } while (!dog.gunPD);
                RunningGame.SetField(dog, "speed", 200);
                Run(dog, 200);
                Assert.True(dog.gunPD && dog.takeLife);

                dog.currentState = States.Underground;
                dog.goUp(false);
                StandUp(dog);
                float x = RunningGame.Field<int>(dog, "x"), y = RunningGame.Field<int>(dog, "y"), f = RunningGame.Field<float>(dog, "factor");
                // y - 169 * f equals top + 211 * f, because top = y - 380 * f. That is the same
                // body point used in the hit test.
                Assert.True(dog.shotFired(new Vector2(x + 88 * f, y - 169 * f)));
                // A shot dog stays Dieing through 55 steps and is back Underground within 10 more,
                // by which time hasDied is set.
                Assert.Equal(new[] { States.Dieing }, Run(dog, 55));
                Assert.Equal(new[] { States.Dieing, States.Underground }, Run(dog, 10));
                Assert.True(dog.hasDied);
            });
        }

        [Fact]
        public void Rules_Ammo_TheTrialKeepsTenRounds_TheFullVersionGetsTheRaisedLimit()
        {
            StartRound();
            StopDogs();
            // The limit is raised straight to 17. In the trial, availableBullets still stays at 10
            // after two frames. With IsTrialMode false, two more frames bring it to 17.
            game.Set("maxAvailableBullets", 17);
            game.WaitFrames(2);
            Assert.Equal(10, game.Get<int>("availableBullets"));
            FullVersion(() =>
            {
                game.WaitFrames(2);
                Assert.Equal(17, game.Get<int>("availableBullets"));
            });
        }

        [Fact]
        public void Rules_DialogScreen_BreaksAtWordsWithinTheWidth_KeepingTheTextsOwnBreaks()
        {
            var font = game.Get<SpriteFont>("SmallFont");
            string text = "Aim your crosshairs and shoot the prairie dogs. Some shoot back so be careful! Get hit 5 times and game over.";
            // Every line must fit in 360 pixels and be at least 1 pixel wide. Joining the lines
            // back with spaces must give the original text, so breaks only replace spaces.
            string wrapped = DialogScreen.WrapText(font, text, 360);
            string[] lines = wrapped.Split('\n');
            Assert.True(lines.Length > 2);
            Assert.All(lines, line => Assert.InRange(font.MeasureString(line).X, 1, 360));
            // The first line plus the next line's first word must be wider than 360, which shows
            // the first line was filled as far as it could go.
            Assert.True(font.MeasureString(lines[0] + " " + lines[1].Split(' ')[0]).X > 360);
            Assert.Equal(text, wrapped.Replace('\n', ' '));

            // Newlines already in the text, including a blank line, come through unchanged.
            Assert.Equal("Start - Pause\n\nRight", DialogScreen.WrapText(font, "Start - Pause\n\nRight", 360));
            // A word wider than 20 pixels still goes on a line of its own rather than being split.
            Assert.Equal("a\nPrairieDogMassacre\nb", DialogScreen.WrapText(font, "a PrairieDogMassacre b", 20));
        }
    }
}
