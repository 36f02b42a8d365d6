/*
 * Runs the hub executable and tray apps under mono for the end-to-end tests and removes them
 * afterwards. The constructor picks a free loopback port, starts the hub with that port and an
 * upload store folder, and queues each line the hub prints. WaitFor consumes that queue in order,
 * so each call sees only lines after the previous match, and Send writes commands to the hub's
 * standard input. Every process started and folder created is recorded so that Dispose can kill
 * and delete them. The assembly attribute turns off parallel test runs across the whole test
 * assembly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rennerex.Tests
{
    /// <summary>
    /// The hub stand-in on a free port of 127.0.0.1, and the tray apps started against it, each in a mono process.
    /// </summary>
    internal sealed class HubRun : IDisposable
    {
        /// <summary>
        /// Paths come from AssemblyMetadata attributes and are made absolute; Single throws when a
        /// key is missing or repeated, which fails the type's initialization.
        /// </summary>
        public static readonly string TrayAppDir = Metadata("TrayAppDir");
        private static readonly string HubStandInExe = Metadata("HubStandIn");
        private static readonly string Loggers = Metadata("Loggers");

        /// <summary>
        /// Holds each process started through Mono, hub included, for Dispose.
        /// </summary>
        private readonly List<Process> processes = new List<Process>();
        private readonly List<string> folders = new List<string>();
        /// <summary>
        /// Filled from the hub's output event on another thread; WaitFor blocks on it until a line
        /// arrives.
        /// </summary>
        private readonly BlockingCollection<string> hubLines = new BlockingCollection<string>();
        private readonly Process hub;

        public int Port { get; }

        /// <summary>
        /// The folder where the Monitor Service stand-in keeps the uploads.
        /// </summary>
        public string Store { get; }

        public HubRun()
        {
            // Binding port 0 lets the system choose a free port, which is read back and released
            // for the hub to bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Store = Path.Combine(Path.GetTempPath(), "monitorservice-" + Path.GetRandomFileName());
            folders.Add(Store);
            hub = Mono(HubStandInExe, Port + " " + Store, hubLines);
            // Waits until the hub prints listening, so tray apps started afterwards find it
            // accepting connections.
            WaitFor("listening");
        }

        private static string Metadata(string key)
        {
            // Relative paths in the metadata are resolved against the current directory.
            return Path.GetFullPath(typeof(HubRun).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == key).Value);
        }

        /// <summary>
        /// Starts a copy of the tray app with the setting ForTesting = true, and the logger stand-in's Monitor.xml and files beside it.
        /// </summary>
        public string StartForTestingTrayApp(bool attachPdf)
        {
            // Each copy gets its own random folder, recorded for deletion.
            string dir = Path.Combine(Path.GetTempPath(), "trayapp-" + Path.GetRandomFileName());
            folders.Add(dir);
            // The loggers' files are copied after the tray app's; File.Copy without overwrite
            // throws when both contain the same relative path.
            foreach (string source in new[] { TrayAppDir, Loggers })
            {
                foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    // The leading '/' is trimmed because Path.Combine would otherwise treat the
                    // rest as rooted and drop dir.
                    string target = Path.Combine(dir, file.Substring(source.Length).TrimStart('/'));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
            }
            string config = Path.Combine(dir, "Rennerex.TrayApp.exe.config");
            // An exact text replacement: a config that does not contain this attribute text stays
            // unchanged.
            File.WriteAllText(config, File.ReadAllText(config).Replace("key=\"ForTesting\" value=\"false\"", "key=\"ForTesting\" value=\"true\""));
            StartTrayApp("G1", dir, attachPdf);
            return dir;
        }

        public string Arguments(string groupId, bool attachPdf = false)
        {
            // Hub URL and base URL both point at the local port; attachpdf is lowercased because
            // bool.ToString gives True or False.
            return $"trayapp:groupid={groupId};hubserverurl=http://127.0.0.1:{Port}/;baseurl=http://127.0.0.1:{Port}/;culture=en-US;attachpdf={attachPdf.ToString().ToLower()}";
        }

        /// <summary>
        /// Starts an exe under mono; its standard output goes to <paramref name="output"/>, line by line.
        /// </summary>
        public Process Mono(string exe, string arguments, BlockingCollection<string> output = null)
        {
            // The exe path is quoted for spaces, and the working directory is the exe's folder so
            // files beside it are found by relative path.
            var info = new ProcessStartInfo("mono", $"\"{exe}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            var process = new Process { StartInfo = info };
            // A null Data marks the end of the stream; with no output collection the lines are
            // dropped.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) output?.Add(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            processes.Add(process);
            return process;
        }

        public Process StartTrayApp(string groupId, string trayAppDir = null, bool attachPdf = false)
        {
            return Mono(Path.Combine(trayAppDir ?? TrayAppDir, "Rennerex.TrayApp.exe"), "\"" + Arguments(groupId, attachPdf) + "\"");
        }

        public void Send(string command)
        {
            // Flushed so the hub receives the command at once.
            hub.StandardInput.WriteLine(command);
            hub.StandardInput.Flush();
        }

        /// <summary>
        /// The next line of the stand-in that starts with <paramref name="prefix"/>; the lines before it are passed over.
        /// </summary>
        public string WaitFor(string prefix, int seconds = 60)
        {
            // The deadline is fixed once and the remaining time recomputed for each TryTake,
            // clamped at zero because TryTake throws on a negative timeout other than infinite.
            var until = DateTime.Now.AddSeconds(seconds);
            string line;
            while (hubLines.TryTake(out line, until - DateTime.Now > TimeSpan.Zero ? until - DateTime.Now : TimeSpan.Zero))
            {
                // Lines not matching are consumed and lost for later calls.
                if (line.StartsWith(prefix))
                    return line;
            }
            throw new TimeoutException($"The hub stand-in printed no line starting with '{prefix}'.");
        }

        /// <summary>
        /// The hub goes away.
        /// </summary>
        public void StopHub()
        {
            hub.Kill();
            // Waits so the hub is really gone before the test goes on.
            hub.WaitForExit();
        }

        public void Dispose()
        {
            foreach (Process process in processes)
            {
                try
                {
                    // A process that has already exited, or exits before Kill, raises
                    // InvalidOperationException, which is ignored so cleanup continues.
                    if (!process.HasExited)
                        process.Kill();
                }
                catch (InvalidOperationException)
                {
                }
            }
            // Only folders that exist are deleted, since the store may never have been created.
            foreach (string folder in folders.Where(Directory.Exists))
                Directory.Delete(folder, true);
        }
    }
}
