/*
 * Checks how StartupArgsModel reads an argument list: which .apilog path it keeps, how HideWindow
 * with a settings XML and a resources DLL turns on external post mode, and which combinations it
 * refuses with an exception.
 */
using System;
using UBVSTest;
using Xunit;

namespace MeldeRix.Tests
{
    /// <summary>
    /// The startup arguments of UBVSTest: which are taken, and which combinations are refused.
    /// </summary>
    public class StartupArgsModelTests
    {
        private static StartupArgsModel Parse(string args)
        {
            // Splits on spaces and drops empty entries, so runs of spaces in a test string produce
            // no empty arguments.
            return new StartupArgsModel(args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void TakesTheFirstApilogLowercased()
        {
            // Of two .apilog arguments only the first is kept, folded to lower case.
            var model = Parse("Run1.APILOG run2.apilog");

            Assert.Equal("run1.apilog", model.StartupApilog);
            Assert.False(model.HideWindow);
            Assert.False(model.DetectedExternalPostMode);
        }

        [Fact]
        public void ExternalPostModeTakesSettingsAndResources()
        {
            // HideWindow is recognised whatever its case, and the XML and DLL paths come back
            // lowercased.
            var model = Parse("run.apilog HideWindow Post.xml UbvsResources.dll");

            Assert.True(model.DetectedExternalPostMode);
            Assert.Equal("post.xml", model.PathToSettingsXml);
            Assert.Equal("ubvsresources.dll", model.PathToUbvsResourcesDll);
        }

        [Fact]
        public void HideWindowWithoutApilogThrows()
        {
            // HideWindow without an .apilog path is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => Parse("hidewindow post.xml ubvsresources.dll"));
        }

        [Theory]
        [InlineData("run.apilog hidewindow ubvsresources.dll")]
        [InlineData("run.apilog hidewindow post.xml")]
        public void ExternalPostModeWithoutXmlOrDllThrows(string args)
        {
            // A missing XML or DLL raises ArgumentNullException; Assert.Throws requires that exact
            // type, so a plain ArgumentException here would fail the test.
            Assert.Throws<ArgumentNullException>(() => Parse(args));
        }
    }
}
