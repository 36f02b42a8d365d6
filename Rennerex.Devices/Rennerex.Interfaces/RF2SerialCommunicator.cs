/*
 * Drives a temperature monitor over a serial link through a BufferPacketParser at 38400 baud.
 * Start walks the queued CommandsToExecute, sends each request and collects typed replies into
 * Result. Every request uses one handshake: reset CmdWorkingResetEvent, send a command byte plus
 * payload, then block on the event with a timeout. Meanwhile bfp_ReceivedPacket decodes the reply,
 * stores it in CmdWorkingResult and signals. Because that slot and event are shared, only one
 * request can be in flight at a time. The monitor ID read first becomes hexMonitorID, which later
 * requests put in their payloads, and GetDownloadedMonitorConfig merges the configuration, GLN log
 * and temperature downloads into one DownloadedMonitorConfig.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Rennerex.Devices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
namespace Rennerex.Interfaces
{
    /// <summary>
    /// Per-download scratch state lives in the tmp fields. The receive handler fills them across
    /// several packets and reads them once a terminator packet arrives.
    /// </summary>
    class RF2SerialCommunicator : AbstractSerialCommunicator
    {
        /// <summary>
        /// Signalled by bfp_ReceivedPacket when a reply is complete. Every sender resets it before
        /// sending, so a leftover signal from an earlier reply cannot satisfy the next wait.
        /// </summary>
        ManualResetEvent CmdWorkingResetEvent;
        /// <summary>
        /// Single reply slot, written by the receive handler and read by the waiting sender. Its
        /// type depends on the command, and for several commands a String stands for a failure
        /// reply.
        /// </summary>
        Object CmdWorkingResult;
        object m_result = new object();
        /// <summary>
        /// Replaced with a fresh list at the start of each Start run. The command cases append
        /// their outputs in execution order.
        /// </summary>
        public List<Object> Result = new List<Object>();
        private BufferPacketParser bfp;

        /// <summary>
        /// Starts empty and is set only by GetMonitorID, from the reply string.
        /// GetMonitorConfiguration refuses to send while it is still empty.
        /// </summary>
        private String MonitorID { get; set; }
        public MonitorConfiguration monitorConfiguration;
        private GLNLog glnlog;
        protected System.Data.DataException MonIDMissing = new System.Data.DataException(Rennerex.Devices.Properties.Resources.RF2MonitorIDMissing); 

        /// <summary>
        /// Holds the reply size and wait in milliseconds for each command. The value -1 marks the
        /// two downloads whose replies arrive as a variable number of packets.
        /// </summary>
        private Dictionary<Command, CommandInfo> commandTable = new Dictionary<Command, CommandInfo>();
        
        /// <summary>
        /// Header values of a DownloadData transfer: the start time already shifted by the startup
        /// delay, the record counts, the sampling rate, and the raw record bytes with the write
        /// position into them.
        /// </summary>
        private DateTime tmpDateTimeBuffer;
        private int tmpStartpDelay;
        private int tmpNumRecByMonitor;
        private int tmpNumRecDownloaded;
        private int tmpSamplingRate;
        private int tmpDownloadIndex;
        private byte[] tmpDownloadBuffer;
        /// <summary>
        /// True between a 16-byte DownloadData header and the next 0xAA packet. While it is set,
        /// every packet longer than one byte, including further 16-byte ones, is appended as record
        /// data.
        /// </summary>
        private Boolean gotHeader = false;
        /// <summary>
        /// Only Start takes this lock, so two Start calls on one instance run one after the other
        /// instead of interleaving requests on the shared reply slot.
        /// </summary>
        private object locker = new object();
        public GLNLog tmpDownloadedGLN;
        /// <summary>
        /// Entry count announced by the GLN header packet. It is compared with the entries actually
        /// added when the 0xFF terminator arrives.
        /// </summary>
        private int tmpRecordedGLN;
        public DownloadedMonitorConfig downloadMonitorConfig= new DownloadedMonitorConfig();

        /// <summary>
        /// Output of the last StartDownload, kept so GetDownloadedMonitorConfig can turn the raw
        /// records into timestamped temperatures.
        /// </summary>
        private DateTime _tempLogStartTime;
        private int _tempLogSamplingRate;
        public List<RemoteTemperatureRecord>  _tempLogTempList;
        public RF2MaximumDataLength _maxDataLength= new RF2MaximumDataLength();


        /// <summary>
        /// Status is preset to success so that only a parser failure below can change it. If the
        /// parser cannot be created, bfp stays null, isConnected reports false and Start finishes
        /// at once with TTRF2CommunicatorInitFailed.
        /// </summary>
        public RF2SerialCommunicator(string portName)
        {
            //Initialize pass by default;
            CommunicationStatus = CommunicationStatus.ExecutionSuccessful;
            ErrorDescription = "Success";

            MonitorID = String.Empty;
            
            commandTable[Command.DownloadData] = new CommandInfo { nExpectedBytes = -1, nWaitTime = 2500 };
            commandTable[Command.SetTagConfig] = new CommandInfo { nExpectedBytes = 1, nWaitTime = 2000 };
            // GetTagConfig and ExtendedDownload expect 109 bytes, the same length the receive
            // handler requires before it decodes a configuration.
            commandTable[Command.GetTagConfig] = new CommandInfo { nExpectedBytes = 109, nWaitTime = 2000 };
            commandTable[Command.DownloadGLN] = new CommandInfo { nExpectedBytes = -1, nWaitTime = 2500 };
            commandTable[Command.ExtendedDownload] = new CommandInfo { nExpectedBytes = 109, nWaitTime = 2000 };
            commandTable[Command.TTMiniClearDataPointer] = new CommandInfo { nExpectedBytes = 1, nWaitTime = 2000 };
            commandTable[Command.SetTagRecord] = new CommandInfo { nExpectedBytes = 1, nWaitTime = 2000 };
            commandTable[Command.TTMiniStop] = new CommandInfo { nExpectedBytes = 1, nWaitTime = 2000 };
            commandTable[Command.TTMiniStart] = new CommandInfo { nExpectedBytes = 1, nWaitTime = 2000 };
            // Created unsignalled before the parser is subscribed, so the handler always has an
            // event to set.
            CmdWorkingResetEvent = new ManualResetEvent(false);
            try
            {
                bfp = new BufferPacketParser(BufferPacketParser.ConnectionType.SerialPort, portName, 38400);
                 // Every reply packet is routed to bfp_ReceivedPacket, the only place where
                 // CmdWorkingResult is filled from device data.
                 bfp.ReceivedPacket += new BufferPacketParser.ReceivedPacketEventHandler(bfp_ReceivedPacket);
            }
            catch (Exception)
            {
                 CommunicationStatus = CommunicationStatus.TTRF2CommunicatorInitFailed;
                ErrorDescription = "TTRF2 Buffer Packet error";
            }
        }
        private byte[] hexMonitorID;
        
        /// <summary>
        /// Requests the monitor ID and keeps it both as text in MonitorID and as bytes in
        /// hexMonitorID. Every command that addresses the monitor copies hexMonitorID into its
        /// payload, so this call has to succeed before those commands in a sequence.
        /// </summary>
        private Boolean GetMonitorID()
        {
            CmdWorkingResetEvent.Reset();
            
            // Sends the bare command byte with an empty payload.
            bfp.sendSerial((byte)Command.GetMonitorID, new byte[0]);
            
            bool ret= CmdWorkingResetEvent.WaitOne(5000);
            // The reply is read as a string even when the wait timed out. A failed hex conversion
            // then forces the result to false, whatever the wait returned.
            MonitorID = (String)CmdWorkingResult;
            try
            {
                // Any exception from the conversion, for example from a non-hex or missing ID,
                // turns the call into a failure.
                hexMonitorID = HexTools.HexStringToByteArray(this.MonitorID);
            }
            catch (Exception)
            {
                ret = false;
            }
            
            return ret;
        }
        public Boolean isConnected
        {
            get
            {
                if (bfp == null)
                    return false;
                return bfp.isConnected;
            }
        }
        /// <summary>
        /// Decodes one reply packet by its command byte. Once a request's answer is complete, it
        /// stores the answer in CmdWorkingResult and signals the waiting sender. Packets that only
        /// carry progress or interim status are absorbed without signalling, so the sender keeps
        /// waiting until its own timeout.
        /// </summary>
        private void bfp_ReceivedPacket(object sender, PacketEventArgs e)
        {
            Command cmd = (Command)e.command;

            switch (cmd)
            {
                case Command.DownloadData:
                    // A single 0xAA packet clears the header flag, so the next 16-byte packet is
                    // taken as a new header.
                    if (e.data.Length == 1 && e.data[0] == 0xAA)
                    {
                        gotHeader = false;
                        break;
                    }

                    // Header layout: bytes 0-1 are the year, big-endian; bytes 2-6 are month, day,
                    // hour, minute and second; 7-10 the startup delay; 11-12 the records held by
                    // the monitor; 13-14 the records being sent; 15 the sampling rate.
                    if (e.data.Length == 16 && !gotHeader)
                    {
                        int year = e.data[0] << 8 | e.data[1];
                        int month = e.data[2];
                        int day = e.data[3];
                        int hour = e.data[4];
                        int min = e.data[5];
                        int sec = e.data[6];

                        // Big-endian assembly: for example, bytes 0x00,0x00,0x0E,0x10 give 3600,
                        // which shifts the start time forward by one hour.
                        tmpStartpDelay = (e.data[7] << 24) | (e.data[8] << 16) | (e.data[9] << 8) | e.data[10];
                        // Two bytes combine high byte first: for example, 0x01,0x2C gives 300.
                        tmpNumRecByMonitor = (e.data[11] << 8) | e.data[12];
                        tmpNumRecDownloaded = (e.data[13] << 8) | e.data[14];
                        tmpSamplingRate = e.data[15];
                        try
                        {
                            // The startup delay is added in seconds. An impossible date, such as
                            // month 0, throws, and the start time falls back to tick zero.
                            tmpDateTimeBuffer = new DateTime(year, month, day, hour, min, sec).AddSeconds(tmpStartpDelay);
                        }
                        catch (Exception)
                        {
                            tmpDateTimeBuffer = new DateTime(0);
                        }
                        // Two bytes are reserved per record, so 300 records reserve 600 bytes, and
                        // the write index restarts at 0.
                        tmpDownloadBuffer = new byte[tmpNumRecDownloaded * 2];
                        tmpDownloadIndex = 0;
                        gotHeader = true;
                    }
                    else if (e.data.Length == 1)
                    {
                        // 0x00 reports an empty log. The result then uses the last header's time
                        // and rate with an empty record list.
                        if (e.data[0] == 0x00)
                        {
                            //no records;
                            List<RemoteTemperatureRecord> ll = new List<RemoteTemperatureRecord>();
                            CmdWorkingResult = new object[] { tmpDateTimeBuffer, tmpSamplingRate, ll };
                            CmdWorkingResetEvent.Set();
                        }
                        else if (e.data[0] == 0xff && (tmpDownloadIndex == tmpNumRecDownloaded * 2))
                        {
                            // The 0xFF terminator completes the download only when exactly the
                            // announced number of bytes has arrived. Otherwise nothing is
                            // signalled and StartDownload times out.
                            List<RemoteTemperatureRecord> ll = new List<RemoteTemperatureRecord>();
                            for (int i = 0; i < tmpNumRecDownloaded; i++)
                            {
                                // Each record is two big-endian bytes: the top bit is the
                                // in-network flag and the low 15 bits are the digital temperature.
                                // For example, 0x85,0x10 gives InNetwork true and DigitalValue
                                // 0x0510 = 1296.
                                bool inNetwork = ((tmpDownloadBuffer[i * 2] & 0x80) == 0x80);
                                UInt16 digiTemp = (UInt16)(((tmpDownloadBuffer[i * 2] & 0x07F) << 8) | (tmpDownloadBuffer[i * 2 + 1]));
                                RemoteTemperatureRecord r = new RemoteTemperatureRecord { 
                                    InNetwork=inNetwork, DigitalValue = digiTemp };
                                
                                ll.Add(r);
                            }
                            // The result is an object array of start time, sampling rate and
                            // record list, which StartDownload unpacks by position.
                            CmdWorkingResult = new object[] { tmpDateTimeBuffer, tmpSamplingRate, ll };
                            CmdWorkingResetEvent.Set();
                        }
                    }
                    else
                    {
                        // Data packets are appended at the running index. The buffer size taken
                        // from the header bounds how many data bytes can be appended.
                        Array.Copy(e.data, 0, tmpDownloadBuffer, tmpDownloadIndex, e.data.Length);
                        tmpDownloadIndex += e.data.Length;
                    }
                    break;

                case Command.TTMiniInitialize:
                    // The result is the first payload byte as text: for example, 0x03 becomes
                    // "0x03".
                    CmdWorkingResult = "0x" + e.data[0].ToString("X2");
                    CmdWorkingResetEvent.Set();
                    break;

                case Command.TTMiniStop:
                    // Only a two-byte reply is accepted. It is read as a big-endian 16-bit value,
                    // for example 0x01,0x00 gives 256, and GetMaxDataLength reads it back as the
                    // maximum data length.
                    if (e.data.Length != 2) break;
                    int nStopCrc  = Convert.ToInt32(((e.data[0] << 8) | e.data[1]));
                    CmdWorkingResult = nStopCrc;
                    CmdWorkingResetEvent.Set();
                    break;

                case Command.TTMiniStart:
                    // Status byte 1 signals success and leaves the result as the sender set it.
                    // 0xAA is an interim reply that keeps the sender waiting, and any other value
                    // is reported as the string "Failed". RestartDevice and SetMaxDataLength both
                    // send this command and treat a String result as failure.
                    if (e.data[0] == 1)
                    {
                        CmdWorkingResetEvent.Set();
                    }
                    else if (e.data[0] == 0xaa)
                    {
                    }
                    else
                    {
                        CmdWorkingResult = "Failed";
                        CmdWorkingResetEvent.Set();
                    }
                    break;

                case Command.SetTagConfig:
                    // Reply 1 yields MonitorResponse.Sleeping. Replies 0 and 2 yield strings,
                    // which SetMonitorConfiguration treats as write failures. Any other value is
                    // not signalled, so the write times out.
                    if (e.data[0] == 0)
                    {
                        CmdWorkingResult = "Failed";
                        CmdWorkingResetEvent.Set();
                    }
                    else if (e.data[0] == 1)
                    {
                        CmdWorkingResult = MonitorResponse.Sleeping;
                        CmdWorkingResetEvent.Set();
                    }
                    else if (e.data[0] == 2)
                    {
                        CmdWorkingResult = "Already Started Recording";
                        CmdWorkingResetEvent.Set();
                    }
                    break;

                case Command.GetTagConfig:
                    // A one-byte reply is ignored and any length other than 109 is dropped, both
                    // without signalling, so GetMonitorConfiguration fails only by timing out.
                    if (e.data.Length == 1)
                    {
                        return;
                    }
                    if (e.data.Length != 109)
                    {
                        break;
                    }
                    // Fields sit at fixed offsets, big-endian: sampling rate at 0, low thresholds
                    // at 1-14, high thresholds at 15-28, AlarmType at 29, ResetCount at 30-31,
                    // StartupDelayInterval at 32-35, MinDeptTime at 36-39, AppID and CusID at
                    // 40-41, TripNumber at 42-45, 48 note bytes at 46, 10 serial bytes at 94, then
                    // status, record count and firmware bytes at 104-108.
                    MonitorConfiguration config = new MonitorConfiguration();
                    config.SamplingRate = e.data[0];
                    config.LowDegreeMinuteCumulativeThreshold = (UInt32)e.data[1] << 24 | (UInt32)e.data[2] << 16 | (UInt32)e.data[3] << 8 | e.data[4];
                    config.LowDegreeMinuteContinuousThreshold = (UInt32)e.data[5] << 24 | (UInt32)e.data[6] << 16 | (UInt32)e.data[7] << 8 | e.data[8];
                    config.LowAlarmCumulativeThreshold = (UInt16)((e.data[9] << 8) | e.data[10]);
                    config.LowAlarmContinuousThreshold = (UInt16)((e.data[11] << 8) | e.data[12]);
                    config.LowAlarmTemperature = (UInt16)((e.data[13] << 8) | e.data[14]);

                    config.HighDegreeMinuteCumulativeThreshold = (UInt32)e.data[15] << 24 | (UInt32)e.data[16] << 16 | (UInt32)e.data[17] << 8 | e.data[18];
                    config.HighDegreeMinuteContinuousThreshold = (UInt32)e.data[19] << 24 | (UInt32)e.data[20] << 16 | (UInt32)e.data[21] << 8 | e.data[22];
                    config.HighAlarmCumulativeThreshold = (UInt16)((e.data[23] << 8) | e.data[24]);
                    config.HighAlarmContinuousThreshold = (UInt16)((e.data[25] << 8) | e.data[26]);
                    config.HighAlarmTemperature = (UInt16)((e.data[27] << 8) | e.data[28]);
                    config.AlarmType = e.data[29];
                    config.ResetCount = (UInt16)((e.data[30] << 8) | e.data[31]);
                    config.StartupDelayInterval = (UInt32)e.data[32] << 24 | (UInt32)e.data[33] << 16 | (UInt32)e.data[34] << 8 | e.data[35];
                    config.MinDeptTime = (UInt32)e.data[36] << 24 | (UInt32)e.data[37] << 16 | (UInt32)e.data[38] << 8 | e.data[39];
                    config.AppID = e.data[40];
                    config.CusID = e.data[41];
                    config.TripNumber = (UInt32)e.data[42] << 24 | (UInt32)e.data[43] << 16 | (UInt32)e.data[44] << 8 | e.data[45];
                    // The fixed-width ASCII fields keep any padding bytes;
                    // GetDownloadedMonitorConfig strips them from the serial number.
                    config.OriginatorNotes = System.Text.Encoding.ASCII.GetString(e.data, 46, 48);
                    config.SerialNumber = System.Text.Encoding.ASCII.GetString(e.data, 94, 10);
                    config.AlarmStatus = e.data[104];
                    config.RecordStatus = e.data[105];
                    config.NumOfRecordedData = (e.data[106] << 8) | e.data[107];
                    config.FirmVer = e.data[108];

                    CmdWorkingResult = config;
                    CmdWorkingResetEvent.Set();
                    break;

                case Command.ExtendedDownload:
                    // The whole payload is returned as a hex string.
                    CmdWorkingResult = HexTools.ByteArrayToHexString(e.data);
                    CmdWorkingResetEvent.Set();
                    break;
                case Command.RFDownload:
                    // Signals without setting a result, so the waiting sender sees whatever it
                    // last stored there.
                    CmdWorkingResetEvent.Set();
                    break;
                case Command.GetLEDPatter:
                    // The first payload byte as an int, read by GetLEDFlashPattern.
                    CmdWorkingResult = Convert.ToInt32(e.data[0]);
                    CmdWorkingResetEvent.Set();
                    break;
                case Command.DownloadGLN:
                    // Single-byte packets control the transfer. 0xAA is ignored, and 0x00
                    // completes with an empty log. 0xFF completes with the log when the entries
                    // received match the header count, or with a String otherwise.
                    if (e.data.Length == 1)
                    {
                        if (e.data[0] == 0xAA)
                        {
                            break;
                        }
                        if (e.data[0] == 0x00)
                        {
                            //no records
                            tmpDownloadedGLN = new GLNLog();
                            CmdWorkingResult = tmpDownloadedGLN;
                            CmdWorkingResetEvent.Set();
                        }
                        else if(e.data[0]==0xFF)
                        {
                             if (tmpRecordedGLN == tmpDownloadedGLN.GLNLogCount)
                            {
                               CmdWorkingResult = tmpDownloadedGLN;
                                CmdWorkingResetEvent.Set();
                            }
                            else
                            {
                                CmdWorkingResult = "Not complete download";
                                CmdWorkingResetEvent.Set();
                            }
                        }
                    }
                    else if (e.data.Length == 8)
                    {
                        // Eight-byte header: the entry count in byte 0, then the start time as a
                        // big-endian year and five single bytes. A new GLNLog is started here,
                        // replacing any earlier one.
                        tmpRecordedGLN = e.data[0];
                        tmpDownloadedGLN = new GLNLog();
                       
                        int year = e.data[1] << 8 | e.data[2];
                        int month = e.data[3];
                        int day = e.data[4];
                        int hour = e.data[5];
                        int min = e.data[6];
                        int sec = e.data[7];
                        try
                        {
                            DateTime t = new DateTime(year, month, day, hour, min, sec);
                            tmpDownloadedGLN.StartTime= t;
                         }
                        catch (Exception)
                        {
                            // An invalid date falls back to tick zero, and CheckIn and CheckOut
                            // are later counted from that base.
                            tmpDownloadedGLN.StartTime = new DateTime(0);
                        }
                    }
                    else if (e.data.Length == 15)
                    {

                        // Fifteen-byte entry: bytes 0-5 are the GLN as a 48-bit big-endian number,
                        // byte 6 the entry kind, bytes 7-10 the in token and bytes 11-14 the out
                        // token.
                        UInt64 gln = (((UInt64)e.data[0]) << 40) + (((UInt64)e.data[1]) << 32) + (((UInt64)e.data[2]) << 24) + (((UInt64)e.data[3]) << 16) + (((UInt64)e.data[4]) << 8) + (((UInt64)e.data[5]) << 0);
                        UInt32 intoken = (UInt32)(e.data[7] << 24 | e.data[8] << 16 | e.data[9] << 8 | e.data[10]);
                        UInt32 outtoken = (UInt32)(e.data[11] << 24 | e.data[12] << 16 | e.data[13] << 8 | e.data[14]);
                        UInt32 entrytype = 0;

                        // 0xBC maps to type 0 and 0xFF to type 1; any other byte leaves the type
                        // at 0.
                        switch (e.data[6])
                        {
                            case 0xBC:
                                entrytype = 0;
                                break;
                            case 0xFF:
                                entrytype = 1;
                                break;
                        }

                        // Entries can only be added after a header packet has created
                        // tmpDownloadedGLN for this transfer.
                        tmpDownloadedGLN.AddGLNEntry(gln, intoken, outtoken, entrytype);
                    }
                    break;

                case Command.SetTagRecord:
                    // Status 1 gives "Success" and every other value gives "Fail". Both cases
                    // signal, so the sender has to inspect the string.
                    if (e.data[0] == 1)
                    {
                        CmdWorkingResult = "Success";
                        CmdWorkingResetEvent.Set();
                    }
                    else
                    {
                        CmdWorkingResult = "Fail";
                        CmdWorkingResetEvent.Set();
                    }
                    break;
                case Command.BroadcastCommand:
                    // Here 0xAA is the success reply and 0x01 the interim one, the reverse of the
                    // TTMiniStart handling; any other value yields "Failed".
                    if (e.data[0] == 0xAA)
                    {
                        CmdWorkingResetEvent.Set();
                    }
                    else if (e.data[0] == 0x01)
                    {
                    }
                    else
                    {
                        CmdWorkingResult = "Failed";
                        CmdWorkingResetEvent.Set();
                    }
                    break;
                case Command.TTMiniClearDataPointer:
                    // Status 1 yields MonitorResponse.Stopped. Anything else yields a String,
                    // which StopTagRf reports as failure.
                    if (e.data[0] == 0x01)
                    {
                        CmdWorkingResult = MonitorResponse.Stopped;
                        CmdWorkingResetEvent.Set();
                    }
                    else
                    {
                        CmdWorkingResult = "Fail to stop monitor";
                        CmdWorkingResetEvent.Set();
                    }
                    break;
                case Command.ScratchToRFConfig:
                    // Only the first two payload bytes are kept.
                    CmdWorkingResult = new byte[] { e.data[0], e.data[1] };
                    CmdWorkingResetEvent.Set();
                    break;
                case Command.ReadRFConfig:
                    CmdWorkingResult = new byte[] { e.data[0], e.data[1] };
                    CmdWorkingResetEvent.Set();
                    break;
                case Command.ReadRFLocations:
                    // Copies the first 16 payload bytes in order.
                    CmdWorkingResult = new byte[] { e.data[0], e.data[1], e.data[2], e.data[3], e.data[4], e.data[5], e.data[6], e.data[7],
                                                    e.data[8], e.data[9], e.data[10], e.data[11],e.data[12], e.data[13], e.data[14], e.data[15]};
                    CmdWorkingResetEvent.Set();
                    break;
                
                // These commands are recognised, but their replies are discarded without
                // signalling.
                case Command.TTMiniTerminate:
                case Command.TTMiniSetClock:
                case Command.ExitUartMode:
                case Command.SetMonitorID:
                case Command.TTMiniForceTemperature:
                case Command.TTMiniGetTime:
                case Command.TTMiniReadEeprom:
                case Command.TTMiniWriteEeprom:
                    break;

            }
        }
        /// <summary>
        /// Sends DownloadData addressed to hexMonitorID and waits for the handler to assemble the
        /// full multi-packet reply. On timeout the outputs are tick zero, 0 and null.
        /// </summary>
        private bool StartDownload(string MonitorID, out DateTime StartTime, out int SamplingRate, out List<RemoteTemperatureRecord> TempRecList)
        {
            // Seven-byte payload: the ID copied from offset 0, then zeros at offsets 5 and 6.
            byte[] sendBytes = new byte[7];
            
            byte[] key = hexMonitorID;
            System.Array.Copy(key, sendBytes, key.Length);

            sendBytes[5] = 0x00;
            sendBytes[6] = 0x00;

            CmdWorkingResetEvent.Reset();
            bfp.sendSerial((byte)Command.DownloadData, sendBytes);

            // The 12-second wait leaves room for the header, the data packets and the terminator
            // to arrive.
            bool ret = CmdWorkingResetEvent.WaitOne(12000);
            
            if (ret)
            {
                // Unpacks the object array built by the handler by position: time, rate, records.
                object[] ret1 = (object[])CmdWorkingResult;
                StartTime = (DateTime)ret1[0];
                SamplingRate = (int)ret1[1];
                TempRecList = (List<RemoteTemperatureRecord>)ret1[2];
                return ret;
            }
            else
            {
                StartTime = new DateTime(0L);
                SamplingRate = 0;
                TempRecList = null;
                return ret;
            }

        }
        
        /// <summary>
        /// Fails without sending while MonitorID is still empty, which is the case until
        /// GetMonitorID succeeds. Otherwise the decoded reply replaces monitorConfiguration, which
        /// GetDownloadedMonitorConfig reads later.
        /// </summary>
        private Boolean GetMonitorConfiguration(String MonitorID)
        {
            if (MonitorID.Length == 0)
            {
                return false;
            }
            
            CmdWorkingResetEvent.Reset();
            // Cleared so that a result left by an earlier command is not read as this one's.
            CmdWorkingResult = null;
            
            //return object result will be gotten at RF2SerialCommunicator.bfp_ReceivedPacket method
            bfp.sendSerial((byte)Command.GetTagConfig, hexMonitorID);
            
            if (!CmdWorkingResetEvent.WaitOne(5000))   //wait for bfp.ReceivedPacket to fire, up to 5 seconds.
            {
                return false;

            }
            monitorConfiguration = (MonitorConfiguration)CmdWorkingResult;
            return true;
        }
         /// <summary>
         /// Serialises the configuration in the reply's field order, with seven bytes of the
         /// current UTC time inserted between the notes and the serial number. Failure is reported
         /// only through CommunicationStatus and ErrorDescription, not through a return value.
         /// </summary>
         private void SetMonitorConfiguration(String MonitorID, MonitorConfiguration MonitorConfig)
        {
            // With the five-byte ID that the other senders assume, the 111 bytes written after it
            // fill the 116-byte buffer exactly: 46 bytes of numeric fields, 48 of notes, 7 of time
            // and 10 of serial.
            byte[] data = new byte[6 + 110];
            int index = 0;

            Array.Copy(hexMonitorID, 0, data, index, hexMonitorID.Length);  
            index += hexMonitorID.Length;

            // Each multi-byte field is written big-endian: for example, a threshold of 0x00012345
            // becomes 0x00,0x01,0x23,0x45.
            data[index++] = (byte)(MonitorConfig.SamplingRate);

            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteCumulativeThreshold >> 24) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteCumulativeThreshold >> 16) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteCumulativeThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteCumulativeThreshold) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteContinuousThreshold >> 24) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteContinuousThreshold >> 16) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteContinuousThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowDegreeMinuteContinuousThreshold) & 0xFF);

            data[index++] = (byte)((MonitorConfig.LowAlarmCumulativeThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowAlarmCumulativeThreshold) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowAlarmContinuousThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowAlarmContinuousThreshold) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowAlarmTemperature >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.LowAlarmTemperature) & 0xFF);

            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteCumulativeThreshold >> 24) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteCumulativeThreshold >> 16) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteCumulativeThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteCumulativeThreshold) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteContinuousThreshold >> 24) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteContinuousThreshold >> 16) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteContinuousThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighDegreeMinuteContinuousThreshold) & 0xFF);

            data[index++] = (byte)((MonitorConfig.HighAlarmCumulativeThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighAlarmCumulativeThreshold) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighAlarmContinuousThreshold >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighAlarmContinuousThreshold) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighAlarmTemperature >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.HighAlarmTemperature) & 0xFF);

            data[index++] = MonitorConfig.AlarmType;
            data[index++] = (byte)((MonitorConfig.ResetCount >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.ResetCount) & 0xFF);
            data[index++] = (byte)((MonitorConfig.StartupDelayInterval >> 24) & 0xFF);
            data[index++] = (byte)((MonitorConfig.StartupDelayInterval >> 16) & 0xFF);
            data[index++] = (byte)((MonitorConfig.StartupDelayInterval >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.StartupDelayInterval) & 0xFF);

            data[index++] = (byte)((MonitorConfig.MinDeptTime >> 24) & 0xFF);
            data[index++] = (byte)((MonitorConfig.MinDeptTime >> 16) & 0xFF);
            data[index++] = (byte)((MonitorConfig.MinDeptTime >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.MinDeptTime) & 0xFF);

            data[index++] = (byte)((MonitorConfig.AppID));

            data[index++] = (byte)((MonitorConfig.CusID));

            data[index++] = (byte)((MonitorConfig.TripNumber >> 24) & 0xFF);
            data[index++] = (byte)((MonitorConfig.TripNumber >> 16) & 0xFF);
            data[index++] = (byte)((MonitorConfig.TripNumber >> 8) & 0xFF);
            data[index++] = (byte)((MonitorConfig.TripNumber) & 0xFF);

            // Notes longer than 48 characters are cut to 48, and shorter ones are zero-padded. If
            // the notes are null, the exception is swallowed and the slot stays zero. The index
            // still advances 48, so later fields keep their offsets.
            byte[] originatorNote = new Byte[48];
            try
            {
                System.Text.Encoding.ASCII.GetBytes(MonitorConfig.OriginatorNotes, 0, (MonitorConfig.OriginatorNotes.Length > 48) ? 48 : MonitorConfig.OriginatorNotes.Length, originatorNote, 0);
                Array.Copy(originatorNote, 0, data, index, 48);    
            }
            catch
            {
            }
            index += 48;

            // Current UTC time: the year big-endian, then one byte each for month, day, hour,
            // minute and second.
            DateTime utcnow = DateTime.UtcNow;
            int builder_Datetime_Year = utcnow.Year;
            int builder_Datetime_Month = utcnow.Month;
            int builder_Datetime_Day = utcnow.Day;
            int builder_Datetime_Hour = utcnow.Hour;
            int builder_Datetime_Minute = utcnow.Minute;
            int builder_Datetime_Sencond = utcnow.Second;
            data[index++] = (byte)(builder_Datetime_Year >> 8 & 0xFF);
            data[index++] = (byte)(builder_Datetime_Year & 0xFF);
            data[index++] = (byte)(builder_Datetime_Month & 0xFF);
            data[index++] = (byte)(builder_Datetime_Day & 0xFF);
            data[index++] = (byte)(builder_Datetime_Hour & 0xFF);
            data[index++] = (byte)(builder_Datetime_Minute & 0xFF);
            data[index++] = (byte)(builder_Datetime_Sencond & 0xFF);

            // Same truncate-and-pad handling as the notes, for a 10-byte slot.
            byte[] SerialNumberBytes = new Byte[10];
            try
            {
                System.Text.Encoding.ASCII.GetBytes(MonitorConfig.SerialNumber, 0, (MonitorConfig.SerialNumber.Length > 10) ? 10 : MonitorConfig.SerialNumber.Length, SerialNumberBytes, 0);
                Array.Copy(SerialNumberBytes, 0, data, index, 10);
            }
            catch
            {
            }
            index += 10;


            CmdWorkingResetEvent.Reset();
          
            CmdWorkingResult = null;
            bfp.sendSerial((byte)Command.SetTagConfig, data);
            // The wait here is only one second. A timeout or any String reply sets
            // MonitorNotResponding, which makes Start stop before the next command.
            if (!CmdWorkingResetEvent.WaitOne(1000))
            {
                this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                 ErrorDescription = "Error writing monitor configuration";
            }
            else if (CmdWorkingResult is String)
            {
                this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                ErrorDescription = "Error writing monitor configuration";
            }
           
        }

        /// <summary>
        /// Sends TTMiniClearDataPointer with the ID. It succeeds only if a reply arrives within 5
        /// seconds and is not a String, meaning the handler stored MonitorResponse.Stopped.
        /// </summary>
        public Boolean StopTagRf()
        {
            CmdWorkingResetEvent.Reset();
            CmdWorkingResult = null;
            byte[] MoID = hexMonitorID;
            bfp.sendSerial((byte)Command.TTMiniClearDataPointer, MoID);

            return CmdWorkingResetEvent.WaitOne(5000) && !(CmdWorkingResult is String);
        }

        /// <summary>
        /// Builds a 13-byte TTMiniStart payload: five ID bytes, the byte 0x02, then the current UTC
        /// time with the year first and big-endian. It returns true only if a status-1 reply
        /// arrives within 5 seconds.
        /// </summary>
        public Boolean RestartDevice()
        {
            DateTime UTC_Now = DateTime.UtcNow;

            CmdWorkingResetEvent.Reset();
            byte[] MoID = hexMonitorID;

            byte Comm = 0x02;


            byte[] dateTime = new byte[7];

            dateTime[0] = (byte)((UTC_Now.Year >> 8) & 0xFF);
            dateTime[1] = (byte)(UTC_Now.Year & 0xFF);
            dateTime[2] = (byte)(UTC_Now.Month & 0xFF);
            dateTime[3] = (byte)(UTC_Now.Day & 0xFF);
            dateTime[4] = (byte)(UTC_Now.Hour & 0xFF);
            dateTime[5] = (byte)(UTC_Now.Minute & 0xFF);
            dateTime[6] = (byte)(UTC_Now.Second & 0xFF);
           
            byte[] data = new byte[] { MoID[0], MoID[1], MoID[2], MoID[3], MoID[4], Comm,
                                       dateTime[0], dateTime[1], dateTime[2], dateTime[3], dateTime[4], dateTime[5], dateTime[6] };

            // Cleared after the reset so that a success reply, which stores nothing, leaves null
            // rather than an earlier String.
            CmdWorkingResult = null;
            bfp.sendSerial((byte)Command.TTMiniStart, data);

            return CmdWorkingResetEvent.WaitOne(5000) && !(CmdWorkingResult is String);
        }

        /// <summary>
        /// Requests the GLN log for hexMonitorID and keeps the completed log in glnlog, where
        /// GetDownloadedMonitorConfig attaches it to the download result.
        /// </summary>
        public Boolean DownloadGLN(string MonitorID)
        {
            // Five-byte payload holding the ID.
            byte[] data = new byte[5];
            Array.Copy(hexMonitorID, data, hexMonitorID.Length);

            CmdWorkingResetEvent.Reset();
            bfp.sendSerial((byte)Command.DownloadGLN, data);
            bool ret = CmdWorkingResetEvent.WaitOne(5000);
            if (!ret)
            {
                return false;
            }

            glnlog = (GLNLog)CmdWorkingResult;

            return ret;

        }

        /// <summary>
        /// Runs CommandsToExecute in order under locker, mapping each queued command to a request
        /// method and appending its output to Result. The first failure sets CommunicationStatus
        /// and ends the loop on the next pass. Every path, including the early return for a missing
        /// parser, raises OnSerialCommunicatorFinished once.
        /// </summary>
        public override void Start()
        {
            if (bfp == null)
            {
                CommunicationStatus = CommunicationStatus.TTRF2CommunicatorInitFailed;
                ErrorDescription = "TTRF2 Buffer Packet error";
                OnSerialCommunicatorFinished(new EventArgs());
                return;
            }


            // Status and Result are reset for each run, so the loop's status check sees only
            // failures from this run.
            this.Result = new List<Object>();
            this.CommunicationStatus = CommunicationStatus.ExecutionSuccessful;
            ErrorDescription = "";
            
            lock (locker)	 //locker is a object
            {
                String commName = GetType().Name + ".Execute() <" + bfp.serialport.PortName + "> ";


                
                try
                {
                    bfp.Connect();

                    
                    Boolean ret = false;

                    foreach (System.Tuple<Command, byte[]> comm in CommandsToExecute)
                    {
                        // A failed command leaves a status other than ExecutionSuccessful, and the
                        // loop stops here before the next command. The continue statements in the
                        // failure branches just jump to this check.
                        if (CommunicationStatus != CommunicationStatus.ExecutionSuccessful)
                        {
                            break;
                        }
                        switch (comm.Item1)
                        {
                            case Command.ExtendedDownload:
                                // ExtendedDownload reads the monitor ID that every later request
                                // in the list depends on. It returns the ID left-padded with zeros
                                // to 16 characters, so "1A2B" becomes "0000000000001A2B".
                                if (!GetMonitorID())
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Failed to read Monitor ID";
                                    ret = false;
                                    continue;
                                }

                                String mo_ID = MonitorID.PadLeft(16, '0');
                                                               
                                Result.Add(mo_ID);
                                break;
                            case Command.DownloadData:
                                // DownloadData fetches the temperature records, then builds the
                                // combined result from monitorConfiguration and glnlog.
                                // GetTagConfig must have run earlier on this instance so that
                                // monitorConfiguration is set. GLN entries are included only if
                                // DownloadGLN ran before.
                                if (!StartDownload(MonitorID, out _tempLogStartTime, out _tempLogSamplingRate, out _tempLogTempList))
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Download failed";
                                    ret = false;
                                    continue;
                                }
                                downloadMonitorConfig = GetDownloadedMonitorConfig();
                                downloadMonitorConfig.glnLog = glnlog;
                                
                                Result.Add(downloadMonitorConfig);
                                break;
                           
                            case Command.DownloadGLN:
                                if (!DownloadGLN(MonitorID))
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Error reading GLN Locations";
                                    ret = false;
                                    continue;
                                }
                                break;
                            case Command.TTMiniStop:
                                // TTMiniStop in the list reads the maximum data length through
                                // GetMaxDataLength and appends the shared _maxDataLength object.
                                if (!GetMaxDataLength(MonitorID))
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Download failed - MaxDataLength";
                                    ret = false;
                                    continue;

                                }
                                Result.Add(this._maxDataLength);
                                break;
                            case Command.GetTagConfig:
                                // On failure the status is set, but there is no continue, so
                                // monitorConfiguration as it stands is still appended before the
                                // loop stops.
                                if (!GetMonitorConfiguration(MonitorID))
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Error reading monitor configuration";
                                    ret = false;
                                }
                                Result.Add(monitorConfiguration);
                                break;
                            case Command.SetTagConfig:
                                // Item2 carries a BinaryFormatter-serialised MonitorConfiguration.
                                // The binder throws for any other type name, and the general catch
                                // below reports that as UnknownException.
                                byte[] objAsBytes = comm.Item2;
                                IFormatter formatter2 = new BinaryFormatter();
                                formatter2.Binder = new SingleTypeBinder(typeof(MonitorConfiguration));
                                MemoryStream ms2 = new MemoryStream(objAsBytes);
                                ms2.Position = 0;
                                MonitorConfiguration mc = (MonitorConfiguration)formatter2.Deserialize(ms2);
                                
                                // Failures are recorded by SetMonitorConfiguration itself in
                                // CommunicationStatus, which the loop checks next.
                                SetMonitorConfiguration(MonitorID, mc);
                                break;
                            case Command.TTMiniStart:
                                // Item2 carries a serialised RF2MaximumDataLength, whose
                                // MaxDataLength is written to the monitor.
                                byte[] objAsBytes2 = comm.Item2;
                                IFormatter formatter = new BinaryFormatter();
                                formatter.Binder = new SingleTypeBinder(typeof(RF2MaximumDataLength));
                                MemoryStream ms = new MemoryStream(objAsBytes2);
                                ms.Position = 0;
                                RF2MaximumDataLength mdl = (RF2MaximumDataLength)formatter.Deserialize(ms);
                               

                                if (!SetMaxDataLength(MonitorID, mdl.MaxDataLength))
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Error writing MaxDataLength";
                                    ret = false;
                                    continue;
                                }
                                break;
                            case Command.TTMiniClearDataPointer:
                                // TTMiniClearDataPointer in the list stops the device through
                                // StopTagRf and appends MonitorResponse.Stopped.
                                if (!StopTagRf())
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Stop Device Failed";
                                    ret = false;
                                    continue;
                                }
                                Result.Add(MonitorResponse.Stopped);
                                break;
                            case Command.SetTagRecord:
                                // SetTagRecord in the list restarts the device through
                                // RestartDevice and appends MonitorResponse.Sleeping.
                                if (!RestartDevice())
                                {
                                    this.CommunicationStatus = CommunicationStatus.MonitorNotResponding;
                                    ErrorDescription = "Start device failed";
                                    ret = false;
                                    continue;
                                }
                                Result.Add(MonitorResponse.Sleeping);
                                break;
                            // Any command without its own case, including these, marks the run as
                            // MonitorUnknownCommand, so the loop stops before the next one.
                            case Command.BroadcastCommand:
                            case Command.TTMiniTerminate:
                            case Command.TTMiniSetClock:
                            case Command.TTMiniInitialize:
                            default:
                                this.CommunicationStatus = CommunicationStatus.MonitorUnknownCommand;
                                ErrorDescription = "TTRF2 Command not recognized";
                                ret = false;
                                break;
                                         
                        }
                    }

                    if (!ret)
                    {
                        bfp.Disconnect();
                    }
                 
                }
                catch (InterfaceException ex)
                {
                    // An InterfaceException keeps any failure status already set and otherwise
                    // becomes UnknownException. The port is disconnected here only when the status
                    // is MonitorUnknownCommand.
                    ErrorDescription = ex.Message;
                    if (this.CommunicationStatus == CommunicationStatus.ExecutionSuccessful)
                    {
                        this.CommunicationStatus = CommunicationStatus.UnknownException;
                    }
                    if (this.CommunicationStatus == CommunicationStatus.MonitorUnknownCommand)
                    {
                        try
                        {
                            bfp.Disconnect();
                        }
                        catch (InterfaceException iex)
                        {
                            bfp.Disconnect();
                            ErrorDescription = iex.Message;
                        }
                        catch (Exception gex)
                        {

                            bfp.Disconnect();
                            ErrorDescription = gex.Message;
                            CommunicationStatus = CommunicationStatus.UnknownException;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception, such as a deserialisation or cast failure, disconnects
                    // the port and reports UnknownException with the exception message.
                    bfp.Disconnect();
                    CommunicationStatus = CommunicationStatus.UnknownException;
                    
                    ErrorDescription = ex.Message;
                }
                finally
                {
                    // Raised after every outcome, so the caller always learns that the run has
                    // ended.
                    OnSerialCommunicatorFinished(new EventArgs());
                }
            }
        }

      
        /// <summary>
        /// Runs the reset-send-wait handshake for an arbitrary command byte, blocking for up to
        /// waitTime milliseconds.
        /// </summary>
        protected void SendData(byte cmd, byte[] buffer, int expectedBytes, int waitTime)
        {
            CmdWorkingResetEvent.Reset();
            bfp.sendSerial(cmd, buffer);
            bool ret = CmdWorkingResetEvent.WaitOne(waitTime);
        }
        
        private String GetCommandString(byte b)
        {
            // Formats a command byte for messages: for example, byte 26 gives the enum name
            // followed by " [0x1A (26)]".
            return ((Command)b).ToString() + " [0x" + b.ToString("X") + " (" + b.ToString() + ")]";
        }
        
        /// <summary>
        /// Returns the first byte of the GetLEDPatter reply as an int, or -1 if no reply arrives
        /// within 5 seconds.
        /// </summary>
        public int GetLEDFlashPattern()
        {
             CmdWorkingResetEvent.Reset();
             CmdWorkingResult = null;
             
            bfp.sendSerial((byte)Command.GetLEDPatter, new byte[0]);
            if (CmdWorkingResetEvent.WaitOne(5000)) {
                return (int)CmdWorkingResult;
            }
            else
            {
                return -1;
            }
            
        }
        public Boolean SetLEDFlashPattern(int interval)
        {
            CmdWorkingResetEvent.Reset();
            CmdWorkingResult = null;
            byte[] commData = new byte[1];
            // The interval is cast to a byte, so only its low eight bits are sent; 300 goes out as
            // 44. A true result only means that some reply was signalled within 5 seconds.
            commData[0] = (byte)interval;
            bfp.sendSerial((byte)Command.SetLEDPattern, commData);
            return CmdWorkingResetEvent.WaitOne(5000);
        }
        
        /// <summary>
        /// Clears the reply slot and leaves the event signalled. A wait that does not reset first
        /// therefore returns at once with a null result; every sender in this class resets before
        /// sending.
        /// </summary>
        public void RefreshBuff()
        {
            CmdWorkingResetEvent.Reset();
            CmdWorkingResult = null;
            CmdWorkingResetEvent.Set();
        }
        
        /// <summary>
        /// Sends TTMiniStop with the ID. The handler signals only for a two-byte reply, converting
        /// it to the int stored in _maxDataLength; otherwise the call fails after 1 second.
        /// </summary>
        public Boolean GetMaxDataLength(string MonitorID)
        {
            CmdWorkingResetEvent.Reset();
            
            bfp.sendSerial((byte)Command.TTMiniStop, hexMonitorID);
            
            if(!CmdWorkingResetEvent.WaitOne(1000))
            {
                return false;
            }
            _maxDataLength.MaxDataLength = (int)CmdWorkingResult;

            return true;
        }

        public Boolean SetMaxDataLength(string MonitorID, int DataLength)
        {
            // Seven-byte TTMiniStart payload: the first five ID bytes, then DataLength as a
            // big-endian 16-bit value. For example, 1000 becomes 0x03,0xE8, and values above 65535
            // lose their upper bits.
            byte[] data = new byte[5 + 2];
            Array.Copy(hexMonitorID, data, 5);
            data[5] = (byte)((DataLength >> 8) & 0xff);
            data[6] = (byte)(DataLength & 0xff);

            CmdWorkingResetEvent.Reset();
            CmdWorkingResult = null;
            bfp.sendSerial((byte)Command.TTMiniStart, data);

            return CmdWorkingResetEvent.WaitOne(1000) && !(CmdWorkingResult is String);

        }
       
        public void Connect()
        {
            bfp.Connect();
        }
        public void Disconnect()
        {
            bfp.Disconnect();
        }

        /// <summary>
        /// This method will use the monitorConfiguration to create the
        /// DownloadedMonitorConfig object.
        /// </summary>
        /// <returns></returns>
        public DownloadedMonitorConfig GetDownloadedMonitorConfig()
        {
            // Needs monitorConfiguration to have been set by GetMonitorConfiguration. glnlog and
            // the temperature list are optional and skipped when null.
            DownloadedMonitorConfig ret = new DownloadedMonitorConfig();

            ret.AppId = this.monitorConfiguration.AppID;
            ret.CltId = (int?)(this.monitorConfiguration.CusID);
            ret.MonitorId = this.MonitorID;
            ret.SamplingRate = this.monitorConfiguration.SamplingRate;
            ret.TripNo = this.monitorConfiguration.TripNumber;
            ret.StartupDelay = (int)this.monitorConfiguration.StartupDelayInterval;
            ret.ResetCnt = (int?)this.monitorConfiguration.ResetCount;
            ret.MinDeptTime = (int)this.monitorConfiguration.MinDeptTime;
            ret.OriginatorNotes = this.monitorConfiguration.OriginatorNotes;

            // Removes the surrounding spaces and NUL padding left by the fixed 10-byte field.
            ret.SerialNumber = this.monitorConfiguration.SerialNumber.Trim().Trim('\0').Trim();
            // The low nibble of AlarmStatus marks a high alarm and the high nibble a low alarm;
            // 0x10, for example, gives LowAlarmed only.
            ret.HighAlarmed = (this.monitorConfiguration.AlarmStatus & 0x0F) != 0;
            ret.LowAlarmed = (this.monitorConfiguration.AlarmStatus & 0xF0) != 0;
            // Local time, unlike the UTC times written to the monitor.
            ret.ReadTime = DateTime.Now;
            ret.Version = (int)this.monitorConfiguration.FirmVer;
            ret.IsRunning = (this.monitorConfiguration.RecordStatus == 0x01);

            // -1 means no high-alarm bit is set. Bits are checked in the order 0x04, 0x08, 0x01,
            // 0x02, giving types 0 to 3, and the first match wins, so 0x05 yields type 0.
            ret.HighAlarmType = Convert.ToInt32(-1);
            if ((this.monitorConfiguration.AlarmType & 0x04) != 0x00)
            {
                ret.HighAlarmType = Convert.ToInt32(0);
                // Limits are rounded to whole degrees with Math.Round's default midpoint-to-even
                // rule. Types 0 and 1 pass the degree-minute threshold and the sampling rate
                // through Converter.
                ret.HighAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.HighAlarmTemperature)));
                ret.HighAlarmThd = Converter.DigitalValueToFahrenheitDegMinThd((int)(this.monitorConfiguration.HighDegreeMinuteContinuousThreshold), this.monitorConfiguration.SamplingRate);
            }
            else if ((this.monitorConfiguration.AlarmType & 0x08) != 0x00)
            {
                ret.HighAlarmType = Convert.ToInt32(1);
                ret.HighAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.HighAlarmTemperature)));
                ret.HighAlarmThd = Converter.DigitalValueToFahrenheitDegMinThd((int)(this.monitorConfiguration.HighDegreeMinuteCumulativeThreshold), this.monitorConfiguration.SamplingRate);
            }
            else if ((this.monitorConfiguration.AlarmType & 0x01) != 0x00)
            {
                ret.HighAlarmType = Convert.ToInt32(2);
                ret.HighAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.HighAlarmTemperature)));
                // Types 2 and 3 scale the alarm count by SamplingRate*30, the same factor that
                // spaces records in seconds below; a count of 4 at rate 2 gives 240.
                ret.HighAlarmThd = this.monitorConfiguration.HighAlarmContinuousThreshold * this.monitorConfiguration.SamplingRate * 30;
            }
            else if ((this.monitorConfiguration.AlarmType & 0x02) != 0x00)
            {
                ret.HighAlarmType = Convert.ToInt32(3);
                ret.HighAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.HighAlarmTemperature)));
                ret.HighAlarmThd = this.monitorConfiguration.HighAlarmCumulativeThreshold * this.monitorConfiguration.SamplingRate * 30;
            }


            // The low-alarm type uses bits 0x40, 0x80, 0x10, 0x20 in that order, mirroring the
            // high-alarm mapping in the upper nibble.
            ret.LowAlarmType = Convert.ToInt32(-1);
            if ((this.monitorConfiguration.AlarmType & 0x40) != 0x00)
            {
                ret.LowAlarmType = Convert.ToInt32(0);
                ret.LowAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.LowAlarmTemperature)));
                ret.LowAlarmThd = Converter.DigitalValueToFahrenheitDegMinThd(
                    (int)(this.monitorConfiguration.LowDegreeMinuteContinuousThreshold), this.monitorConfiguration.SamplingRate);
            }
            else if ((this.monitorConfiguration.AlarmType & 0x80) != 0x00)
            {
                ret.LowAlarmType = Convert.ToInt32(1);
                ret.LowAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.LowAlarmTemperature)));
                ret.LowAlarmThd = Converter.DigitalValueToFahrenheitDegMinThd(
                    (int)(this.monitorConfiguration.LowDegreeMinuteCumulativeThreshold), this.monitorConfiguration.SamplingRate);

            }
            else if ((this.monitorConfiguration.AlarmType & 0x10) != 0x00)
            {
                ret.LowAlarmType = Convert.ToInt32(2);
                ret.LowAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.LowAlarmTemperature)));
                ret.LowAlarmThd = this.monitorConfiguration.LowAlarmContinuousThreshold * this.monitorConfiguration.SamplingRate * 30;
            }
            else if ((this.monitorConfiguration.AlarmType & 0x20) != 0x00)
            {
                ret.LowAlarmType = Convert.ToInt32(3);
                ret.LowAlarmLim = (Decimal)Math.Round(Converter.DigitalValueToFahrenheit((int)(this.monitorConfiguration.LowAlarmTemperature)));
                ret.LowAlarmThd = this.monitorConfiguration.LowAlarmCumulativeThreshold * this.monitorConfiguration.SamplingRate * 30;

            }

            // Each GLN entry's tokens are seconds from the log start, so an InToken of 3600 puts
            // CheckIn one hour after StartTime. An in token above the out token is kept but
            // flagged in Remark.
            if (this.glnlog != null)
            {
                foreach (GLNLog.GLN_entry item in this.glnlog.GLNLogList)
                {
                    DownloadedMonitorGln gln = new DownloadedMonitorGln();
                    gln.Gln = item.GLN;
                    gln.StartTime = this.glnlog.StartTime;
                    gln.InToken = item.InToken;
                    gln.OutToken = item.OutToken;
                    gln.CheckIn = this.glnlog.StartTime.AddSeconds(item.InToken);
                    gln.CheckOut = this.glnlog.StartTime.AddSeconds(item.OutToken);
                    if (item.InToken > item.OutToken)
                    {
                        gln.Remark = "Warning: In token large than out token";
                    }
                    ret.AddGln(gln);
                }
            }


            if (this._tempLogTempList != null)
            {
                // Records are evenly spaced: record i is stamped StartTime + i*SamplingRate*30
                // seconds, so record 3 at rate 2 lies 180 seconds after the start.
                int i = 0;
                foreach (RemoteTemperatureRecord item in this._tempLogTempList)
                {
                    DownloadedMonitorTemp temp = new DownloadedMonitorTemp();
                    temp.StartTime = this._tempLogStartTime;
                    temp.SamplingRate = (uint)this._tempLogSamplingRate;
                    temp.RecordTime = this._tempLogStartTime.AddSeconds(i * this._tempLogSamplingRate * 30);
                    temp.Order = i;
                    temp.DigitalValue = item.DigitalValue;
                    if (item.InNetwork)
                    {
                        // The device's in-network bit is kept only if some GLN window covers the
                        // record time. GlnList must therefore be filled first, which the loop
                        // above does.
                        temp.InNetwork = checkInNetworkYet(ret.GlnList, (DateTime)temp.RecordTime);
                    }
                    else
                    {
                        temp.InNetwork = false;
                    }

                    ret.AddTemp(temp);
                    i++;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns true if the time lies within any entry's CheckIn..CheckOut range, inclusive at
        /// both ends; an empty list gives false.
        /// </summary>
        private bool checkInNetworkYet(List<DownloadedMonitorGln> glnList, DateTime timeForThisRecord)
        {
            bool retBool = false;
            foreach (DownloadedMonitorGln tmpGln in glnList)
            {
                DateTime regTime = (DateTime)tmpGln.CheckIn;
                DateTime dergTime = (DateTime)tmpGln.CheckOut;
                // An OutToken of 0 marks an open window with no checkout, so any time from CheckIn
                // on matches. A null OutToken is not treated as open.
                bool infinite = ((tmpGln.OutToken == 0) ? (tmpGln.OutToken == null ? false : true) : false);
                if (timeForThisRecord.Ticks >= regTime.Ticks && (infinite || timeForThisRecord.Ticks <= dergTime.Ticks))
                {
                    retBool = true;
                }
            }
            return retBool;
        }
         ~RF2SerialCommunicator()
        {
            // Calls the base Dispose with false, the finaliser path.
            Dispose(false);
        }

        /// <summary>
        /// Restricts BinaryFormatter to one type. BindToType returns the allowed type when the
        /// serialised type name equals its full name, and throws SerializationException for any
        /// other name, which aborts Deserialize.
        /// </summary>
        private sealed class SingleTypeBinder : SerializationBinder
        {
            private readonly Type allowedType;

            public SingleTypeBinder(Type allowedType)
            {
                this.allowedType = allowedType;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == allowedType.FullName)
                {
                    return allowedType;
                }
                throw new SerializationException("Unexpected type in command data: " + typeName);
            }
        }

    }
}
