/*
 * Checks that launch arguments set the debug and editor modes, and that a change of session state
 * is reported only once.
 */
using Papyrus.Tools;
using Xunit;

// The game keeps its state in statics (sessions, launch arguments, resolution): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Papyrus.Tests
{
    public class LaunchTests
    {
        [Theory]
        [InlineData(new string[0], false, false)]
        [InlineData(new[] { "-debug" }, true, false)]
        [InlineData(new[] { "-editor" }, true, true)]
        public void LaunchArgumentsSetTheModes(string[] args, bool debug, bool editor)
        {
            // Data rows: no argument turns on neither mode, -debug turns on debug alone, and
            // -editor turns on debug as well as editor.
            LaunchArgs.Initialize(args);
            Assert.Equal(debug, LaunchArgs.Debug);
            Assert.Equal(editor, LaunchArgs.Editor);
        }

        [Fact]
        public void SessionChangeIsSeenOncePerChange()
        {
            SessionManager.Initialize(SessionState.Logo);
            // Drains any change left by Initialize so the checks start with none pending. Setting
            // the same state again must not count as a change.
            SessionManager.HasChange();
            SessionManager.State = SessionState.Logo;
            Assert.False(SessionManager.HasChange());
            SessionManager.State = SessionState.Home;
            Assert.True(SessionManager.HasChange());
            Assert.False(SessionManager.HasChange());
        }
    }
}
