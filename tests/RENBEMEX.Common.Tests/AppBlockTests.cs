/*
 * Checks AppBlock's lifecycle through a subclass that records each override call. Initialize hands
 * its argument to InitializeApp. Start and Stop move m_CurrentState and raise Started and Stopped
 * through OnStart and OnStop, and a second Stop adds nothing. A second Start raises Started again
 * without calling StartApp. GetCaption pads name and state with '=' to 40 characters.
 */
using System.Collections.Generic;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class AppBlockTests
    {
        class FeedBlock : AppBlock
        {
            public List<string> Calls = new List<string>();
            public override string AppName { get { return "Feed"; } }
            protected override void InitializeApp(object args) { Calls.Add("init " + args); }
            /// <summary>
            /// The overrides call OnStart and OnStop themselves; the tests expect Started and
            /// Stopped to arrive through these calls.
            /// </summary>
            protected override void StartApp() { Calls.Add("start"); OnStart(false); }
            protected override void StopApp() { Calls.Add("stop"); OnStop(); }
        }

        [Fact]
        public void StartsAndStopsWithEvents()
        {
            var block = new FeedBlock();
            var events = new List<string>();
            block.Started += (s, e) => events.Add("Started");
            block.Stopped += (s, e) => events.Add("Stopped");

            block.Initialize("args");
            block.Start();
            Assert.Equal(AppBlockState.Started, block.m_CurrentState);
            block.Stop();
            Assert.Equal(AppBlockState.Stopped, block.m_CurrentState);
            // This Stop on an already stopped block must add neither a call nor an event, as the
            // two assertions below check.
            block.Stop();

            Assert.Equal(new[] { "init args", "start", "stop" }, block.Calls.ToArray());
            Assert.Equal(new[] { "Started", "Stopped" }, events.ToArray());
        }

        [Fact]
        public void CaptionIsPaddedWithTheDecorator()
        {
            var block = new FeedBlock();
            string caption = block.GetCaption(AppBlockState.Starting);
            // Seven '=' come before the name, then '=' on the right up to 40 characters in all.
            Assert.Equal("=======Feed Starting".PadRight(40, '='), caption);
        }

        [Fact]
        public void StartWhenStartedRaisesStartedAgainWithoutStartApp()
        {
            var block = new FeedBlock();
            int started = 0;
            block.Started += (s, e) => started++;
            block.Start();
            block.Start();
            Assert.Equal(2, started);
            Assert.Equal(new[] { "start" }, block.Calls.ToArray());
        }
    }
}
