using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Rennerex.Devices;
using TT = Rennerex.Devices;
using TTUtils = Rennerex.Devices.Utilities;

namespace Rennerex.Interfaces.Modular.TT4USB
{
    /// <summary>
    /// Commands for temp labels which are driven through command files written to their drive
    /// </summary>
    public abstract class TT4USBProtocol
    {
        /// <summary>
        /// Files to preserve when we need to delete .id and .cfg
        /// </summary>
        protected readonly List<string> FILES_TO_PRESERVE = new List<string>(new[] { ".per", ".pdf", ".ttx" });

        /// <summary>
        /// Files are deleted before get.id so Populate only sees the fresh response, and deleted
        /// again so it does not linger.
        /// </summary>
        protected void SetStatus(string sDriveLetter, TT.TT4USB tt4USB)
        {
            DeleteFiles(sDriveLetter, FILES_TO_PRESERVE);
            SendGetIDCommand(sDriveLetter);
            DiskDriveNativeMethods.UnmountMount(sDriveLetter);
            Thread.Sleep(1000);
            Populate(sDriveLetter, tt4USB);
            DeleteFiles(sDriveLetter, FILES_TO_PRESERVE);
        }


        /// <summary>
        /// Deletes all files not in the preserve list
        /// </summary>
        /// <param name="sDriveLetter"></param>
        /// <param name="preserveList"></param>
        protected void DeleteFiles(string sDriveLetter, List<string> preserveList)
        {
            var di = new DirectoryInfo(sDriveLetter);
            var infos = di.GetFiles();
            for (var i = 0; i < infos.Length; i++)
            {
                // Files with the System attribute, such as the SVI placeholder written by
                // Configure, are never deleted.
                var isSvi = (File.GetAttributes(infos[i].FullName) & FileAttributes.System) == FileAttributes.System;
                // Extension includes the leading dot and List.Contains is case-sensitive, so
                // ".PER" is not preserved.
                if (!preserveList.Contains(infos[i].Extension) && !isSvi)
                {
                    // Clearing ReadOnly first is required, because File.Delete throws on a
                    // read-only file.
                    File.SetAttributes(infos[i].Directory + infos[i].Name, FileAttributes.Normal);
                    File.Delete(infos[i].Directory + infos[i].Name);
                }
            }
        }

        /// <summary>
        /// Writes the contents of the file to the file
        /// </summary>
        /// <param name="sFilePath"></param>
        /// <param name="str"> </param>
        protected void WriteFile(string sFilePath, string str = null)
        {
            // A null string writes nothing, leaving an empty file. That empty file is all the
            // get.id and readConfig.rd commands send.
            using (var sw = new StreamWriter(sFilePath))
            {
                sw.AutoFlush = true;
                sw.Write(str);
            }
        }

        /// <summary>
        /// Write file to drive, wait default 1000ms
        /// </summary>
        /// <param name="sDriveLetter"></param>
        /// <param name="sContents"></param>
        /// <param name="sFileName"></param>
        /// <param name="commandSleepTimeMillis">Time to wait for the command to complete</param>
        protected void SendWriteCommand(string sDriveLetter, string sContents, string sFileName, int commandSleepTimeMillis = 1000)
        {
            // The total delay is 500 + commandSleepTimeMillis + 500 ms. For example, get.id takes
            // about 6 s and readConfig.rd about 11.5 s.
            string tempFileName = Path.GetTempFileName();
            try
            {
                WriteFile(tempFileName, sContents);
                Thread.Sleep(500);
                File.Copy(tempFileName, Path.Combine(sDriveLetter, sFileName), true);
                Thread.Sleep(commandSleepTimeMillis);
            }
            finally
            {
                if (File.Exists(tempFileName))
                {
                    File.Delete(tempFileName);
                }
            }
            Thread.Sleep(500);
        }

        /// <summary>
        /// Sends the get.id command
        /// </summary>
        /// <param name="sDriveLetter"></param>
        protected void SendGetIDCommand(string sDriveLetter)
        {
            SendWriteCommand(sDriveLetter, null, "get.id", 5000);
        }

        /// <summary>
        /// Sends the readConfig.rd command
        /// </summary>
        /// <param name="sDriveLetter"></param>
        protected void SendReadConfigCommand(string sDriveLetter)
        {
            SendWriteCommand(sDriveLetter, null, "readConfig.rd", 10500); // needed for the first plug
        }

        /// <summary>
        /// Reads the TT.TT4USB files (*.id, *.cfg) and populates them in the temptale.
        /// </summary>
        /// <param name="sDriveLetter"></param>
        /// <param name="tt4USB"></param>
        protected void Populate(string sDriveLetter, TT.TT4USB tt4USB)
        {
            var di = new DirectoryInfo(sDriveLetter);
            foreach (var id in di.GetFiles("*.id"))
            {
                // The command files share the .id extension and must not be parsed as responses.
                if (id.Name.Contains("get.id") || id.Name.Contains("write.id")) continue;
                var settings = new XmlReaderSettings();
                // Fragment level is needed because the file holds several top-level elements with
                // no root.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                using (var reader = XmlReader.Create(sDriveLetter + "\\" + id.Name, settings))
                {

                    // ReadElementString consumes elements in sequence, so a different element
                    // order throws. If several .id files exist, the last one read wins.
                    tt4USB.SerialNumber = reader.ReadElementString("UnitSerial");
                    tt4USB.VID = reader.ReadElementString("VID");
                    tt4USB.PID = reader.ReadElementString("PID");
                    tt4USB.DisplayString = reader.ReadElementString("PIDString");
                }
            }
            foreach (var cfg in di.GetFiles("*.cfg"))
            {
                if (cfg.Name.Contains("write.cfg")) continue; 
                using (var sr = new StreamReader(sDriveLetter + "\\" + cfg.Name))
                {
                    // The expected line count comes from the page counts of the instance passed
                    // in, plus the transfer page.
                    var totalPageCount = tt4USB.GetRennerexConfigPages().Count +
                                         tt4USB.GetUserConfigPages().Count +
                                         tt4USB.GetUserInfoPages().Count + 1/*x200Config*/;
                    var input = new List<byte>();
                    var input3 = new List<byte[]>();

                    for (; totalPageCount > 0; totalPageCount--)
                    {
                        // If the file has fewer lines than expected, ReadLine returns null and
                        // Split throws.
                        var s = sr.ReadLine();
                        var arr = s.Split(' ');
                        var l = new List<byte>();
                        foreach (var t in arr)
                        {
                            var t2 = t.Trim();
                            if (t2.Length > 0)
                                l.Add(Convert.ToByte(t2, 16));
                        }
                        input3.Add(l.ToArray());
                    }
                    // The transfer page, written last by GenerateConfigurationString, is moved to
                    // the front before DownloadAll.
                    input.AddRange(input3[input3.Count - 1]);
                    for (var i = 0; i < input3.Count - 1; i++)
                    {
                        input.AddRange(input3[i]);
                    }
                    tt4USB.DownloadAll(input.ToArray());
                }
                // Only the first response .cfg file is processed.
                break;
            }
        }
    }
}
