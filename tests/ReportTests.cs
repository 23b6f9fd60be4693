/*
 * Tests proximity alert report items and the simulation stream exceptions. For the alerts it
 * checks how the part pair is stored, equality, sort order and debug text. For the exceptions it
 * checks the stack list they keep, the codes and values the coded subclasses expose, and what each
 * constructor writes to the trace output. TraceCapture adds a listener to the global
 * Trace.Listeners when constructed and removes it on Dispose, so a test reads only what was traced
 * inside its using block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;
using static MeldeRix.SimStreamExceptionErrorCode;

namespace MeldeRix.Tests
{
    /// <summary>
    /// Catches what DebugWin writes to the trace output while it lives.
    /// </summary>
    internal sealed class TraceCapture : IDisposable
    {
        /// <summary>
        /// The listener writes into an in-memory StringWriter, so Text returns everything traced
        /// while the listener was attached.
        /// </summary>
        private readonly TextWriterTraceListener m_listener = new TextWriterTraceListener(new StringWriter());

        /// <summary>
        /// Trace.Listeners is process-wide, so output from any code running during the capture
        /// lands here too.
        /// </summary>
        public TraceCapture() { Trace.Listeners.Add(m_listener); }

        public string Text { get { return m_listener.Writer.ToString(); } }

        /// <summary>
        /// Only the listener is removed; the writer is not disposed, so Text could still be read
        /// afterwards.
        /// </summary>
        public void Dispose() { Trace.Listeners.Remove(m_listener); }
    }

    public class ReportTests
    {
        [Fact]
        public void ProximityAlertStoresThePairAscendingAndPrintsIt()
        {
            // The pair is passed as (Stock, Holder) but expected back as (Holder, Stock), so the
            // stored pair does not depend on argument order.
            var item = new ProximityAlertReportItem((MachinePart.Stock, MachinePart.Holder), 3f);

            Assert.Equal((MachinePart.Holder, MachinePart.Stock), item.CollisionPair);
            Assert.True(item.Equals(new ProximityAlertReportItem((MachinePart.Holder, MachinePart.Stock), 3f)));
            // Equality compares the distance as well as the pair: 3f against 4f is unequal.
            Assert.False(item.Equals(new ProximityAlertReportItem((MachinePart.Holder, MachinePart.Stock), 4f)));
            // The distance 3f prints as "3", after "Proximity Alert: " and the stored pair joined
            // by " - ".
            Assert.Equal("Proximity Alert: Holder - Stock - 3", item.ToDebugString());
        }

        [Fact]
        public void ProximityAlertsSortByDistanceThenPair()
        {
            var far = new ProximityAlertReportItem((MachinePart.Tool, MachinePart.Holder), 2f);
            var nearHigh = new ProximityAlertReportItem((MachinePart.Fixture, MachinePart.Stock), 1f);
            var nearLow = new ProximityAlertReportItem((MachinePart.Workpiece, MachinePart.Tool), 1f);
            var items = new List<ReportItem> { far, nearHigh, nearLow };

            // The expected order is distance first, so the 1f items come before the 2f one, and
            // the pair breaks the 1f tie in nearLow's favour.
            items.Sort();

            Assert.Equal(new ReportItem[] { nearLow, nearHigh, far }, items);
            // CompareTo gives 0 for the same two parts listed in the other order at the same
            // distance, because both pairs are stored the same way.
            Assert.Equal(0, nearLow.CompareTo(new ProximityAlertReportItem((MachinePart.Tool, MachinePart.Workpiece), 1f)));
        }

        [Fact]
        public void SimStreamExceptionKeepsACopyOfItsStackAndTracesItsMessage()
        {
            var stack = new List<string> { "first", "second" };
            SimStreamException e;
            using (var trace = new TraceCapture())
            {
                e = new SimStreamException("stock lost", stack);
                // Constructing the exception is enough to write "SimStreamException: " plus its
                // message to the trace.
                Assert.Contains("SimStreamException: stock lost", trace.Text);
            }
            // Adding to the caller's list after construction must not reach StackMessages, which
            // shows the exception kept its own copy.
            stack.Add("third");

            Assert.Equal("stock lost", e.Message);
            Assert.Equal(new[] { "first", "second" }, e.StackMessages);
            // The exposed list rejects Add with NotSupportedException, so it is read-only.
            Assert.Throws<NotSupportedException>(() => ((IList<string>)e.StackMessages).Add("x"));
        }

        [Fact]
        public void CodedExceptionsCarryTheirCodeAndData()
        {
            var inner = new Exception();
            var center = new Vectord();
            using (var trace = new TraceCapture())
            {
                var coded = new SimStreamExceptionErrorCoded(STOCK_TOO_THIN, "thin", inner);
                var arc = new SimStreamExceptionErrorCoded_INVALID_3D_ARC(center, null, null);
                var small = new SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL(1f, 2f, 3, inner);
                var changed = new SimStreamExceptionErrorCoded_TOOL_DIA_TOO_SMALL_CHANGED_VALUE(1f, 2f, 3, 4f);
                var onMove = new SimStreamExceptionErrorCoded_ERROR_ON_MOVE(5, 6);
                var cutOnMove = new SimStreamExceptionErrorCoded_ERROR_CUT_ON_MOVE(7, 8, inner);

                // Six constructors give six lines, each ending in NewLine: the first carries
                // "thin" and the five typed exceptions trace only the prefix with no message text.
                Assert.Equal("SimStreamException: thin" + string.Concat(Enumerable.Repeat(Environment.NewLine + "SimStreamException: ", 5)) + Environment.NewLine, trace.Text);
                // No stack list was passed, so StackMessages is empty rather than null.
                Assert.Equal((STOCK_TOO_THIN, inner, 0), (coded.ErrorMessageCode, coded.InnerException, coded.StackMessages.Count));
                Assert.Equal((INVALID_3D_ARC, center), (arc.ErrorMessageCode, arc.center));
                Assert.Equal((TOOL_DIA_TOOL_SMALL, 1f, 2f, 3, inner), (small.ErrorMessageCode, small.toolDiam, small.collTol, small.opNumber, small.InnerException));
                Assert.Equal((TOOL_DIA_TOOL_SMALL_CHANGED_COLLISION_TOL, 3, 4f), (changed.ErrorMessageCode, changed.opNumber, changed.newCollTol));
                Assert.Equal((ERROR_ON_MOVE, 5, 6), (onMove.ErrorMessageCode, onMove.opNo, onMove.moveNo));
                Assert.Equal((ERROR_CUT_ON_MOVE, 7, 8, inner), (cutOnMove.ErrorMessageCode, cutOnMove.opNo, cutOnMove.moveNo, cutOnMove.InnerException));
            }
        }
    }
}
