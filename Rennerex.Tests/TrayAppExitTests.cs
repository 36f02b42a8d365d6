/*
 * Checks three ways the tray app ends after connecting to a HubRun: an ExitTrayApp command from
 * the hub, the Exit item of its tray menu clicked by MenuExitProbe in its own process, and the hub
 * process being killed. Each test expects the process to exit with code 0 within a timeout.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Rennerex.Tests
{
    public class TrayAppExitTests
    {
        [Fact]
        public void ExitTrayAppFromTheHubEndsTheProgram()
        {
            using (var run = new HubRun())
            {
                Process tray = run.StartTrayApp("G1");
                run.WaitFor("connected");

                run.Send("ExitTrayApp");

                // WaitForExit returns false when 30 seconds pass without an exit.
                Assert.True(tray.WaitForExit(30000));
                Assert.Equal(0, tray.ExitCode);
            }
        }

        [Fact]
        public void ExitFromTheTrayMenuDisconnectsAndEndsTheProgram()
        {
            using (var run = new HubRun())
            {
                // CodeBase is a file URI; LocalPath turns it into the path that mono is given.
                Process probe = run.Mono(new System.Uri(typeof(MenuExitProbe).Assembly.CodeBase).LocalPath, "\"" + run.Arguments("G1") + "\"");
                run.WaitFor("connected");

                Assert.True(probe.WaitForExit(30000));
                Assert.Equal(0, probe.ExitCode);
            }
        }

        [Fact]
        public void TheHubGoingAwayEndsTheProgram()
        {
            using (var run = new HubRun())
            {
                Process tray = run.StartTrayApp("G1");
                run.WaitFor("connected");

                run.StopHub();

                // the client gives up reconnecting after the disconnect timeout the hub gave it (10 s)
                Assert.True(tray.WaitForExit(60000));
                Assert.Equal(0, tray.ExitCode);
            }
        }
    }
}
