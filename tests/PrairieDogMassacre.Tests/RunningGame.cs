/*
 * Runs one PrairieDogMassacreGame on a background thread and gives the tests a way into it. Work
 * reaches the game thread through two queues that Probe empties during the game's Update and Draw.
 * On blocks the caller until its queued action has run, then returns the action's result or
 * rethrows its exception. Probe also publishes a count of drawn frames and the game clock, which
 * WaitFrames and WaitGameSeconds poll from the test thread. Reflection helpers read and write the
 * game's fields by name. Press, Move and Pull change KeyboardGamePad buttons and axes and wait a
 * few frames around each change.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace PrairieDogMassacre.Tests
{
    // The one game of the test run (MonoGame allows one a process), made as Program.Main makes it
    // and run on its own thread; input goes through the game-pad stand-in's virtual controller.
    public sealed class RunningGame : IDisposable
    {
        /// <summary>
        /// Game is assigned on the game thread inside the thread body. The constructor waits for
        /// frames afterwards, so Game is set before any test reads it.
        /// </summary>
        public PrairieDogMassacreGame Game;
        public readonly Thread Thread;
        /// <summary>
        /// These hold the actions On queues for the next Update or Draw. They are concurrent
        /// because tests enqueue from their own thread while the game thread dequeues.
        /// </summary>
        readonly ConcurrentQueue<Action> updates = new ConcurrentQueue<Action>();
        readonly ConcurrentQueue<Action> draws = new ConcurrentQueue<Action>();
        /// <summary>
        /// Probe writes these on the game thread, and the waits read them through Volatile from the
        /// test thread.
        /// </summary>
        int frames;
        double gameSeconds;

        public RunningGame()
        {
            Thread = new Thread(() =>
            {
                // The game is disposed when Run returns, for example after Dispose has queued
                // Game.Exit.
                using (Game = new PrairieDogMassacreGame())
                {
                    // Probe is added before Run, so it takes part in updating and drawing from the
                    // first frame.
                    Game.Components.Add(new Probe(this));
                    Game.Run();
                }
            });
            Thread.Start();
            // Five drawn frames must pass before the constructor returns, so content has loaded
            // before the first test runs.
            WaitFrames(5);
        }

        public void Dispose()
        {
            // Once the game thread has ended, as it does after the exit test, a queued Exit would
            // never be answered and On would time out, so the call is skipped.
            if (Thread.IsAlive)
                On(() => Game.Exit());
            Thread.Join();
        }

        // Runs on the game thread after the game's own Update (or, afterDraw, its Draw), and waits.
        public T On<T>(Func<T> action, bool afterDraw = false)
        {
            // The action's result or exception is stored in this task, so an assertion that fails
            // on the game thread is raised again here on the test thread.
            var done = new TaskCompletionSource<T>();
            (afterDraw ? draws : updates).Enqueue(() =>
            {
                try { done.SetResult(action()); }
                catch (Exception e) { done.SetException(e); }
            });
            // The caller waits at most 60 seconds of real time for the game thread to run the
            // action.
            if (!done.Task.Wait(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("the game thread did not answer");
            // GetAwaiter().GetResult() rethrows the original exception rather than an
            // AggregateException, so the failing assertion itself is what gets reported.
            return done.Task.GetAwaiter().GetResult();
        }

        public void On(Action action) => On(() => { action(); return 0; });

        /// <summary>
        /// Only instance fields, public or not, declared on the object's runtime type are searched.
        /// Private fields of base classes are not.
        /// </summary>
        public static FieldInfo FieldOf(object target, string name) =>
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        public static T Field<T>(object target, string name) => (T)FieldOf(target, name).GetValue(target);

        public static void SetField(object target, string name, object value) => FieldOf(target, name).SetValue(target, value);

        /// <summary>
        /// The field is read on the game thread after an Update, so the value never comes from
        /// halfway through a frame.
        /// </summary>
        public T Get<T>(string name) => On(() => Field<T>(Game, name));

        public void Set(string name, object value) => On(() => SetField(Game, name, value));

        // Waits for n drawn frames: each is a new SDL event pump, so input set before it has been seen.
        public void WaitFrames(int n)
        {
            // Counting starts from the frame number at the moment of the call, so WaitFrames(3)
            // returns once three more Draws have finished.
            int end = Volatile.Read(ref frames) + n;
            Wait(() => Volatile.Read(ref frames) >= end);
        }

        public void WaitGameSeconds(double seconds)
        {
            double end = Volatile.Read(ref gameSeconds) + seconds;
            Wait(() => Volatile.Read(ref gameSeconds) >= end);
        }

        /// <summary>
        /// The condition is polled every 5 ms, and a TimeoutException is thrown after 60 seconds of
        /// real time.
        /// </summary>
        static void Wait(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed > TimeSpan.FromSeconds(60))
                    throw new TimeoutException("the game stopped drawing");
                Thread.Sleep(5);
            }
        }

        // Leaves only the named screens up, as a test's starting point.
        public void Show(params string[] screens) => On(() =>
        {
            // Every instance field whose name ends in ScreenUp, plus PurchaseGuideUp, is set to
            // true if it is named and false otherwise. The names given must therefore match the
            // game's field names exactly.
            foreach (FieldInfo field in typeof(PrairieDogMassacreGame).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.Name.EndsWith("ScreenUp") || field.Name == "PurchaseGuideUp")
                    field.SetValue(Game, screens.Contains(field.Name));
        });

        public void Press(int button)
        {
            // The button is held for three frames and released for three, so the game sees both
            // the press and the release.
            KeyboardGamePad.SetButton(button, true);
            WaitFrames(3);
            KeyboardGamePad.SetButton(button, false);
            WaitFrames(3);
        }

        public void Move(int axis, short value, int frames = 3)
        {
            // The axis is held for the given number of frames, then centred again, followed by
            // three more frames.
            KeyboardGamePad.SetAxis(axis, value);
            WaitFrames(frames);
            KeyboardGamePad.SetAxis(axis, 0);
            WaitFrames(3);
        }

        public void Pull() => Move(KeyboardGamePad.RightTrigger, short.MaxValue);

        /// <summary>
        /// This runs from the draws queue inside the frame's Draw, and copies the given rectangle
        /// of the back buffer into a Color array.
        /// </summary>
        public Color[] Pixels(Rectangle area) => On(() =>
        {
            var data = new Color[area.Width * area.Height];
            Game.GraphicsDevice.GetBackBufferData(area, data, 0, data.Length);
            return data;
        }, afterDraw: true);

        class Probe : DrawableGameComponent
        {
            readonly RunningGame owner;

            public Probe(RunningGame owner)
                : base(owner.Game)
            {
                this.owner = owner;
            }

            public override void Update(GameTime gameTime)
            {
                // Queued actions run before the clock is published, so any wait that ends on this
                // time also sees their effects.
                Run(owner.updates);
                Volatile.Write(ref owner.gameSeconds, gameTime.TotalGameTime.TotalSeconds);
            }

            public override void Draw(GameTime gameTime)
            {
                Run(owner.draws);
                // The count rises only after the queued draw actions have run, so a frame is
                // counted once its Draw has passed.
                Interlocked.Increment(ref owner.frames);
            }

            static void Run(ConcurrentQueue<Action> queue)
            {
                while (queue.TryDequeue(out Action action))
                    action();
            }
        }
    }

    // The start test sees the game as it opens, so it runs first, and the exit test ends the shared
    // game, so it runs last; the others keep their names' order.
    public class StartFirstExitLast : ITestCaseOrderer
    {
        /// <summary>
        /// Start_ tests rank 0, Exit_ tests rank 2 and all others rank 1. Within each rank, tests
        /// are sorted by method name.
        /// </summary>
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase =>
            testCases.OrderBy(t => t.TestMethod.Method.Name.StartsWith("Start_") ? 0 : t.TestMethod.Method.Name.StartsWith("Exit_") ? 2 : 1).ThenBy(t => t.TestMethod.Method.Name);
    }
}
