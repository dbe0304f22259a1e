using System;
using System.Reflection;
using BugRace;
using Microsoft.Xna.Framework.Audio;
using Xunit;

// One game at a time, all on one thread: MonoGame keeps the thread that made the first window as its UI thread.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace BugRace.Tests
{
    /// <summary>
    /// Runs the real Game1 frame by frame with virtual controllers attached. Each frame first
    /// hands SDL's events to MonoGame, as its own run loop does, so plugging and unplugging is seen.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        public readonly Game1 Game;
        public readonly VirtualGamePad[] Pads;
        private readonly object Platform;
        private readonly MethodInfo PumpEvents;

        public GameHarness(int pads = 1, int seed = 1)
        {
            // A disposed game shuts the sound system down for good; open it again for this one.
            FieldInfo SoundState = typeof(SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static);
            SoundState.SetValue(null, Enum.ToObject(SoundState.FieldType, 0));
            SoundEffect.Initialize();
            Game = new Game1();
            // One Update and one Draw per frame, without waiting for the clock.
            Game.IsFixedTimeStep = false;
            Pads = new VirtualGamePad[pads];
            for (int i = 0; i < pads; i++) Pads[i] = new VirtualGamePad();
            Platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            PumpEvents = Platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            Game.RunOneFrame();
            Game.Rand = new Random(seed);
            Frame();
        }

        public void Frame()
        {
            PumpEvents.Invoke(Platform, null);
            Game.RunOneFrame();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>
        /// Steps frames until the condition holds; fails the test if it never does.
        /// </summary>
        public void Until(Func<bool> condition, int maxFrames = 5000)
        {
            // Drawing is skipped while waiting, to keep long waits short; Frame and Tap still draw.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < maxFrames && !condition() && clock.Elapsed.TotalSeconds < 60; i++)
            {
                Game.SuppressDraw();
                Frame();
            }
            Assert.True(condition(), "condition not reached in " + maxFrames + " frames");
        }

        /// <summary>
        /// Presses and releases a button on a controller, a frame each.
        /// </summary>
        public void Tap(int pad, int button)
        {
            Pads[pad].Press(button);
            Frame();
            Pads[pad].Release(button);
            Frame();
        }

        /// <summary>
        /// True once the game has asked its run loop to stop, as Exit does.
        /// </summary>
        public bool RunEnds()
        {
            return (int)Platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Platform) > 0;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
