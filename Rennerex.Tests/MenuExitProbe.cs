using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Rennerex.Tests
{
    /// <summary>
    /// Run as its own process: starts the tray app as its users do, then clicks the Exit item of the tray icon's menu.
    /// </summary>
    public static class MenuExitProbe
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Type program = typeof(Rennerex.TrayApp.Program);
            // Runs the tray app's non-public Main with the same arguments a user would give. The
            // loop below runs only after Main has returned.
            program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });

            FieldInfo trayIconField = program.GetField("trayIcon", BindingFlags.NonPublic | BindingFlags.Static);
            NotifyIcon trayIcon;
            // Polls every 100 ms until trayIcon is assigned and has its context menu.
            while ((trayIcon = (NotifyIcon)trayIconField.GetValue(null))?.ContextMenu == null)
                Thread.Sleep(100);
            Console.WriteLine("clicking " + trayIcon.ContextMenu.MenuItems[0].Text);
            // The first menu item is clicked, and its text is printed so the output shows which
            // item it was. The process then ends only through what that click triggers.
            trayIcon.ContextMenu.MenuItems[0].PerformClick();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
