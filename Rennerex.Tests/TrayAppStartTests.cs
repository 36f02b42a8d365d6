/*
 * Starts the tray app under mono against a HubRun and checks what it prints and what the hub
 * reports. A start with arguments connects with the given group, a start without arguments prints
 * a message and exits without connecting, and SetCulture with an unknown culture answers
 * RequestFailed naming it.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Rennerex.Tests
{
    public class TrayAppStartTests
    {
        [Fact]
        public void StartShowsTheTrayIconAndJoinsTheHubAsAMemberOfTheGroup()
        {
            using (var run = new HubRun())
            {
                var output = new BlockingCollection<string>();
                // The tray app's output is collected here, which StartTrayApp does not do.
                run.Mono(Path.Combine(HubRun.TrayAppDir, "Rennerex.TrayApp.exe"), "\"" + run.Arguments("G7") + "\"", output);

                // The hub echoes the group id taken from the argument string, G7.
                Assert.Equal("connected groupid=G7 clienttype=TrayApp", run.WaitFor("connected"));
                string line;
                Assert.True(output.TryTake(out line, 30000));
                // the balloon tip of the tray icon says Connected
                Assert.Equal("Updating the ballon tip.", line);
            }
        }

        [Fact]
        public void StartWithoutArgumentsStartsNothing()
        {
            using (var run = new HubRun())
            {
                var output = new BlockingCollection<string>();
                Process tray = run.Mono(Path.Combine(HubRun.TrayAppDir, "Rennerex.TrayApp.exe"), "", output);
                tray.StandardInput.Close();

                Assert.True(tray.WaitForExit(30000));
                string line;
                Assert.True(output.TryTake(out line, 5000));
                Assert.Equal("Empty Arguments cannot start the tray app.", line);
                // One second suffices since the process has already exited; no connected line may
                // follow.
                Assert.Throws<System.TimeoutException>(() => run.WaitFor("connected", 1));
            }
        }

        [Fact]
        public void SetCultureTakesAKnownCultureAndAnswersRequestFailedForAnUnknownOne()
        {
            using (var run = new HubRun())
            {
                run.StartTrayApp("G1");
                run.WaitFor("connected");

                run.Send("SetCulture fr-FR");
                // Both commands are sent back to back; WaitFor skips any lines between them.
                run.Send("SetCulture xx-INVALID-1");

                // fr-FR gives no reply, so the first failure is the unknown culture's
                string failed = run.WaitFor("RequestFailed");
                Assert.StartsWith("RequestFailed \"", failed);
                Assert.Contains("xx-INVALID-1", failed);
            }
        }
    }
}
