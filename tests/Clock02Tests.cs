namespace ValroVo.CustomLogic.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Graphics.Objects.ScriptObjects;
    using Kernel;
    using Kernel.AppClient;
    using Kernel.Tag;
    using Xunit;

    // One class: the tag table and the console are shared, so these tests run one at a time.
    public class Clock02Tests
    {
        private static readonly string[] ObjectNames = { "Rectangle1", "imHour", "Image1", "Rectangle2", "Label2", "imMin", "imSec", "Ellipse1", "Ellipse2" };

        /// <summary>
        /// xUnit builds a new instance for each test, so the document, screen and raised list start
        /// fresh every time, while the static tag table keeps values from earlier tests.
        /// </summary>
        private readonly GDocument document = new GDocument(new GWindow());

        private readonly Clock02 screen = new Clock02();

        private readonly List<string> raised = new List<string>();

        public Clock02Tests()
        {
            foreach (string name in ObjectNames)
            {
                this.document.Objects[name] = new GObject();
            }

            this.screen.Document = this.document;
        }

        [Fact]
        public void ClockHandsFollowTheTimeTags()
        {
            // For 10:15:30 the expected angles are 307.5 for the hour hand, 90 for the minute hand
            // and 144 for the second hand.
            ViewerTagManager.SetTagValue("HOUR;0", (ScriptVar)10D);
            ViewerTagManager.SetTagValue("MINUTE;0", (ScriptVar)15D);
            ViewerTagManager.SetTagValue("SECOND;0", (ScriptVar)30D);

            this.screen.Func____e3656fe0_8960_4844_863e_1ac1249b49ec(null);

            Assert.Equal(307.5, this.Angle("imHour"));
            Assert.Equal(90, this.Angle("imMin"));
            Assert.Equal(144, this.Angle("imSec"));
            // The expected values come back in the order minute, hour, second.
            ITagProperty[] tags = this.screen.GetTagse3656fe0_8960_4844_863e_1ac1249b49ec();
            Assert.Equal(new[] { 15D, 10D, 30D }, tags.Select(tag => (double)tag.ValueScript));
        }

        [Fact]
        public void LabelTextIsTheTimeTag()
        {
            ViewerTagManager.SetTagValue("TIME;0", new ScriptVar("10:15:30"));

            object text = this.screen.Func____43fb8f38_ce38_4d89_9b93_5953d7da98d0(this.screen.GetTags43fb8f38_ce38_4d89_9b93_5953d7da98d0());

            Assert.Equal("10:15:30", text.ToString());
        }

        [Fact]
        public void SettingTheScreenTagRaisesChangingThenChangedOnceEach()
        {
            this.RegisterBoth();
            // The second registration of the same two handlers must not cause a second call to
            // either one.
            this.RegisterBoth();

            // The name is given in upper case, yet the handlers are expected to receive "iSecTrg",
            // with the changing event before the changed event.
            this.screen.setScreenTag("ISECTRG", new ScriptTagWrapper("Plant/SECOND"));

            Assert.Equal(new[] { "Changing iSecTrg", "Changed iSecTrg" }, this.raised);
        }

        [Fact]
        public void SameTagOrUnregisteredHandlersHearNothing()
        {
            this.RegisterBoth();
            this.screen.setScreenTag("iSecTrg", new ScriptTagWrapper("Plant/SECOND"));
            // Discards the events from the first binding, so that only the calls below are
            // counted.
            this.raised.Clear();

            // Binding the same path again is expected to raise nothing, and once both handlers are
            // unregistered, binding a new path reaches nobody.
            this.screen.setScreenTag("iSecTrg", new ScriptTagWrapper("Plant/SECOND"));
            this.screen.UnregisterOnScreenTagChanging(this.OnChanging);
            this.screen.UnregisterOnScreenTagChanged(this.OnChanged);
            this.screen.setScreenTag("iSecTrg", new ScriptTagWrapper("Plant/MINUTE"));

            Assert.Empty(this.raised);
        }

        [Fact]
        public void ScreenTagResolvesToTheBoundTagAndItsValue()
        {
            // A binding to "Plant/SECOND" is expected to read the value stored under "SECOND;0",
            // which is 30 here, while an unbound screen tag yields null.
            ViewerTagManager.SetTagValue("SECOND;0", (ScriptVar)30D);
            ScriptTagWrapper tag = new ScriptTagWrapper("Plant/SECOND");
            this.screen.setScreenTag("iSecTrg", tag);

            Assert.Same(tag, this.screen.getScreenTag("iSecTrg"));
            Assert.Equal(30, (double)(ScriptVar)this.screen.getScreenTagValue("#iSecTrg"));
            Assert.Null(this.screen.getScreenTagValue("#iMinTrg"));
        }

        [Fact]
        public void StartupAsksForTheStartupService()
        {
            // The console is redirected to capture the startup output and restored in finally, so
            // later output is not captured even if Startup throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                this.screen.Startup(null);
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Contains("Startup", output.ToString());
        }

        [Fact]
        public void DisposeDisposesEveryObject()
        {
            this.screen.Dispose();

            // The message passed to Assert.True names the object that was left undisposed.
            Assert.All(ObjectNames, name => Assert.True(((GObject)this.document.Objects[name]).IsDisposed, name));
        }

        private double Angle(string name)
        {
            return ((GObject)this.document.Objects[name]).Angle;
        }

        private void RegisterBoth()
        {
            this.screen.RegisterOnScreenTagChanging(this.OnChanging);
            this.screen.RegisterOnScreenTagChanged(this.OnChanged);
        }

        private void OnChanging(string screenTag)
        {
            this.raised.Add("Changing " + screenTag);
        }

        private void OnChanged(string screenTag)
        {
            this.raised.Add("Changed " + screenTag);
        }
    }
}
