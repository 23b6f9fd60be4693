/*
 * Covers assorted utilities: instance tracking reported through trace output after a full
 * collection, mapping of selection modes, per-component display colours, cloning of move data,
 * profiler scopes, leave notifications for expensive areas, try-locks on critical sections and
 * native handles. The tracker and profiler tests act through static state; the tracker test calls
 * InstanceTracker.ToString(true) between its rounds and again in finally.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using MeldeRix.Util;
using Xunit;

namespace MeldeRix.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// NoInlining keeps the StringBuilder's only reference inside this frame, so the object can
        /// be collected once the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TrackUnreferenced()
        {
            InstanceTracker.Track(new StringBuilder("gone"));
        }

        private static string CollectAndTrace()
        {
            // TraceCapture gathers the trace output written while the collection runs; Text is
            // read before the capture is disposed.
            using (var trace = new TraceCapture())
            {
                MemoryManagement.BeginFullGarbageCollection();
                // The report is read only after Wait returns.
                MemoryManagement.Wait();
                return trace.Text;
            }
        }

        [Fact]
        public void FullCollectionListsTrackedInstancesStillAlive()
        {
            var alive = new Uri("http://kept");
            InstanceTracker.Track(alive);
            TrackUnreferenced();
            try
            {
                // The appended newline lets the expected text end with a newline even when
                // System.Uri is the last line traced.
                Assert.Contains("Memory leak detected: Still referenced objects: " + Environment.NewLine + "System.Uri" + Environment.NewLine, CollectAndTrace() + Environment.NewLine);
                // Keeps the Uri reachable until after the first collection; without it the runtime
                // could collect it earlier and the leak line would be missing.
                GC.KeepAlive(alive);
                InstanceTracker.ToString(true);
                TrackUnreferenced();
                Assert.Contains("All tracked managed memory has been freed", CollectAndTrace());
            }
            finally
            {
                // Placed in finally so it runs even when an assertion fails.
                InstanceTracker.ToString(true);
            }
        }

        /// <summary>
        /// Each named mode maps to its verifier counterpart, while DefaultSelectionMode and
        /// UbvsZoomWindow both become SelectObject.
        /// </summary>
        [Theory]
        [InlineData(WelrivikUbvsSelectionMode.Machine_viewport, VerifierSelectionMode.MachineViewport)]
        [InlineData(WelrivikUbvsSelectionMode.Containing_group, VerifierSelectionMode.ContainingGroup)]
        [InlineData(WelrivikUbvsSelectionMode.Select_component, VerifierSelectionMode.SelectComponent)]
        [InlineData(WelrivikUbvsSelectionMode.Contained_objects, VerifierSelectionMode.ContainedObjects)]
        [InlineData(WelrivikUbvsSelectionMode.Machine_tree, VerifierSelectionMode.MachinevSelectionTree)]
        [InlineData(WelrivikUbvsSelectionMode.Ignore_Group, VerifierSelectionMode.IgnoreGroup)]
        [InlineData(WelrivikUbvsSelectionMode.DefaultSelectionMode, VerifierSelectionMode.SelectObject)]
        [InlineData(WelrivikUbvsSelectionMode.UbvsZoomWindow, VerifierSelectionMode.SelectObject)]
        public void SelectionModesMapToTheVerifiersOwn(WelrivikUbvsSelectionMode mode, VerifierSelectionMode expected)
        {
            Assert.Equal(expected, WelrivikUbvsSelectionModeConverter.ToVerifierSelectionMode(mode));
        }

        [Fact]
        public void RenderingPropertiesHoldOneColourPerComponent()
        {
            var properties = new RenderingProperties();
            properties.AddDisplayInfo(LatheComponents.LEFT_STOCK, Color.Blue);

            Assert.Equal(Color.Blue, properties.GetDisplayInfo(LatheComponents.LEFT_STOCK).Color);
            // A component that was never added reads as Color.Empty instead of throwing; a second
            // colour for the same component throws ArgumentException.
            Assert.Equal(Color.Empty, properties.GetDisplayInfo(LatheComponents.TAILSTOCK).Color);
            Assert.Throws<ArgumentException>(() => properties.AddDisplayInfo(LatheComponents.LEFT_STOCK, Color.Red));
        }

        [Fact]
        public void MoveDataCloneIsShallow()
        {
            var point = new Vectorf(1, 2, 3);
            var cnc = new CNCData { Position = point, FeedRate = 5 };
            var arc = new ArcData { Center = point, SweepAngle = 90 };
            var rotary = new RotaryData { Axis = point, Angle = 45 };
            var threading = new ThreadingData { Pitch = 1.5f };
            var move = new VerifyMoveData { CNCData = cnc, ArcData = new Optional<ArcData>(arc) };

            CNCData cncCopy = cnc.Clone();
            ArcData arcCopy = arc.Clone();
            RotaryData rotaryCopy = rotary.Clone();
            ThreadingData threadingCopy = threading.Clone();
            VerifyMoveData moveCopy = move.Clone();

            // Each clone is a different object from its source.
            Assert.DoesNotContain(true, new[] { cncCopy == cnc, arcCopy == arc, rotaryCopy == rotary, threadingCopy == threading, moveCopy == move });
            Assert.Equal((point, 5f), (cncCopy.Position, cncCopy.FeedRate));
            Assert.Equal((point, 90f), (arcCopy.Center, arcCopy.SweepAngle));
            Assert.Equal((point, 45f), (rotaryCopy.Axis, rotaryCopy.Angle));
            Assert.Equal(1.5f, threadingCopy.Pitch);
            // The copy's nested CNCData and ArcData equal the originals, which is the shallowness
            // the test name refers to.
            Assert.Equal((cnc, arc), (moveCopy.CNCData, moveCopy.ArcData.Value));
        }

        [Fact]
        public void ProfilerScopeIsEnteredUntilDisposed()
        {
            ProfilingScopeInfo info;
            // The scope is open between construction and Dispose; after a 30 ms sleep at least 20
            // ms must be counted, leaving slack for timer resolution.
            using (new AutoPerformanceProfilerScope("UtilityTests.scope"))
            {
                Thread.Sleep(30);
                info = PerformanceProfiler.ByName("UtilityTests.scope");
                Assert.True(info.Elapsed >= TimeSpan.FromMilliseconds(20));
            }
            // info was fetched inside the scope, and after disposal it reports the scope as no
            // longer entered.
            Assert.False(info.IsEntered);
        }

        private class CountingNotifier : ExpensiveAreaLeaveNotifier
        {
            public int Calls;
            public bool FailFirst;

            /// <summary>
            /// Calls counts every attempt, including a first one that throws.
            /// </summary>
            protected override void DoLeaveExpensiveArea()
            {
                if (++Calls == 1 && FailFirst)
                    throw new InvalidOperationException();
            }
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 2)]
        public void ExpensiveAreaIsLeftOnceAfterItsLeaveSucceeded(bool failFirst, int expectedCalls)
        {
            var notifier = new CountingNotifier { FailFirst = failFirst };
            // The first leave throws only when failFirst is set.
            Assert.Equal(failFirst, Record.Exception(() => notifier.LeaveExpensiveArea()) != null);
            // After a successful leave, later Dispose and leave calls do not reach
            // DoLeaveExpensiveArea again; after a failed one, a later call retries once, giving 2
            // calls.
            notifier.Dispose();
            notifier.LeaveExpensiveArea();
            notifier.Dispose();

            Assert.Equal(expectedCalls, notifier.Calls);
        }

        /// <summary>
        /// Tries the lock from a new thread, because the test asks whether another thread is kept
        /// out; an exception on that thread is captured and asserted null here.
        /// </summary>
        private static bool TryFromOtherThread(CriticalSection section)
        {
            bool acquired = false;
            Exception error = null;
            var thread = new Thread(() => error = Record.Exception(() =>
            {
                using (var other = new AutoCriticalSectionTry(section))
                    acquired = other.AcquiredLock();
            }));
            thread.Start();
            thread.Join();
            Assert.Null(error);
            return acquired;
        }

        [Fact]
        public void AutoCriticalSectionTryHoldsTheLockUntilDisposed()
        {
            var section = new CriticalSection();
            using (var first = new AutoCriticalSectionTry(section))
            {
                Assert.True(first.AcquiredLock());
                // While the first holder keeps the lock, the other thread's try fails.
                Assert.False(TryFromOtherThread(section));
            }
            // Once the first holder is disposed, the other thread acquires the lock.
            Assert.True(TryFromOtherThread(section));
        }

        [Fact]
        public void DisposedNativeHandleIsNull()
        {
            var handle = new NativeHandle();
            handle.Dispose();

            // A disposed handle reports IsNull as true.
            Assert.True(handle.IsNull());
        }
    }
}
