/*
 * Runs a command session with a monitor over a serial port. The constructor opens the port,
 * retrying for USB interface types, and may run a wake-up handshake; receive notifications are
 * turned on only when the port is kept open. Start holds a lock and calls Connect, which pings for
 * the protocol, checks the baud rate and sends the code. It then sends each queued command through
 * SendCommand and ends with the terminate command unless a Reset went out. SendCommand reads reply
 * lengths and waits from the current command table, which a successful protocol ping can swap for
 * a monitor-specific one.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using Rennerex.Devices;
using Rennerex.Devices.Modular;

namespace Rennerex.Interfaces
{
    internal class SerialCommunicator : AbstractSerialCommunicator
    {
        /// <summary>
        /// Serialises whole Start sessions so two callers never interleave bytes on the same port.
        /// </summary>
        private object locker = new object();

        /// <summary>
        /// Guards the protocol ping separately, so PingForProtocol and Connect can share the
        /// double-checked ping in PingForProtocolInternal.
        /// </summary>
        private object pingLock = new object();

        /// <summary>
        /// Drives SendCommand's reply lengths, wait times and repeat/reset handling; it stays in
        /// use until ReplaceCommandTable swaps it, and the swap persists for later sessions.
        /// </summary>
        protected ICommandTable commandTable = new DefaultCommandTable();

        /// <summary>
        /// True once a ping has produced a protocol number; Connect clears it in its finally block
        /// so every session pings afresh.
        /// </summary>
        private bool hasPingedForProtocol = false;

        public UInt16 Protocol { get; private set; }
        
        /// <summary>
        /// Builds a log label from the Command enum name plus hex and decimal forms; for byte 26
        /// the bracket part reads "[0x1A (26)]".
        /// </summary>
        private string GetCommandString(byte b)
        {
            return (Command)b + " [0x" + b.ToString("X") + " (" + b + ")]";
        }

        /// <summary>
        /// Forces a fresh ping by clearing the flag and Protocol first, so an earlier result is
        /// never reused; success is reported only when a nonzero protocol came back.
        /// </summary>
        public void PingForProtocol()
        {
            string sPrefix = GetType().Name + ".Execute() <" + serialPort.PortName + "> ";
            this.CommunicationStatus = CommunicationStatus.NoCommunication;
            hasPingedForProtocol = false;
            Protocol = 0;
            PingForProtocolInternal(sPrefix);
            if (Protocol != 0)
            {
                this.CommunicationStatus = CommunicationStatus.ExecutionSuccessful;
            }
        }

        /// <summary>
        /// Double-checked flag: the outer test skips the lock in the common case, and the inner
        /// test stops a second thread from pinging again once the first finished.
        /// </summary>
        private void PingForProtocolInternal(string sPrefix)
        {
            if (!hasPingedForProtocol)
            {
                lock (pingLock)
                {
                    if (!hasPingedForProtocol)
                    {
                        // Both buffers are emptied so the two-byte reply cannot be mixed with
                        // leftovers from an earlier exchange.
                        serialPort.DiscardInBuffer();
                        serialPort.DiscardOutBuffer();
                        serialPort.SendData(new byte[1]);
                        // On a full reply, WaitForData may hand back more than two bytes if more
                        // had arrived; only the first two are used.
                        List<byte> bytes = WaitForData(sPrefix, 2);
                        serialPort.DiscardInBuffer();

                        ushort protocolNumber = 0;

                        // A short reply leaves the flag false, so the next Connect will ping
                        // again.
                        if (bytes.Count < 2)
                        {
                            SetCommunicationStatus(CommunicationStatus.InvalidResponse);
                            this.hasPingedForProtocol = false;
                            return;
                        }
                        else
                        {
                            // Little-endian: reply bytes 0x03, 0x01 give (0x01 << 8) | 0x03 =
                            // 0x0103 = 259.
                            protocolNumber = (UInt16)((bytes[1] << 8) | bytes[0]);
                        }
                        this.hasPingedForProtocol = true;
                        this.Protocol = protocolNumber;
                        // When no monitor is built for this protocol, the current command table is
                        // kept unchanged.
                        IModularSerialMonitor newMonitor = MonitorDetector.Instance.BuildNewMonitorWithProtocol(this.Protocol);
                        if (newMonitor != null)
                        {
                            ReplaceCommandTable(newMonitor.GetCommandTable());
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Handshake before any command. The order is fixed: protocol ping, one 0x55 byte that must
        /// be answered by a single 0, then four code bytes that must also be answered by a single
        /// 0.
        /// </summary>
        protected virtual void Connect(string sPrefix)
        {
            try
            {
                sPrefix += "Connect() ";                

                byte[] sendData = new byte[1];
                List<byte> bytes = null;

                // Pings only if no ping has succeeded since the last Connect, because the flag is
                // checked inside.
                PingForProtocolInternal(sPrefix);
                sendData[0] = 0x55;
                serialPort.SendData(sendData);
                bytes = WaitForData(sPrefix, 1);

                // Any reply other than exactly one zero byte, including no reply, is reported as a
                // baud rate error.
                if (bytes.Count != 1 || bytes[0] != 0)
                {
                    SetCommunicationStatus(CommunicationStatus.BaudRateError);
                }

                serialPort.DiscardInBuffer();

                // Send Secret Code 
                 serialPort.SendData(new byte[]{0x7a});      //122
                 serialPort.SendData(new byte[]{0x5e});      //94
                 serialPort.SendData(new byte[]{0x8a});      //138
                 serialPort.SendData(new byte[]{0xa1});      //161

                // A 1200 ms wait with sendingPassword set, so a timeout is reported as
                // PasswordMismatch rather than MonitorNotResponding.
                bytes = WaitForData(sPrefix, 1, 1200, 0, true, true);

                if (bytes.Count != 1 || bytes[0] != 0)
                {
                    SetCommunicationStatus(CommunicationStatus.PasswordMismatch);
                }
            }
            finally
            {
                // Runs even when the handshake fails, so the next session always starts with a
                // fresh protocol ping.
                hasPingedForProtocol = false;
            }
        }
                
        /// <summary>
        /// Passes through to the port's wait and returns whatever bytes arrived. Only a
        /// non-successful status is forwarded to SetCommunicationStatus, so a successful wait
        /// leaves the current status alone.
        /// </summary>
        protected List<byte> WaitForData(String sPrefix, int nExpectedBytes, int nDefaultWait = 2000, int nAdditionalWait = 0, bool exit = true, bool sendingPassword = false)
        {
            Tuple<CommunicationStatus, List<byte>> tpResults = serialPort.WaitForData(sPrefix, nExpectedBytes, nDefaultWait, nAdditionalWait, exit, sendingPassword);
            if ((int)tpResults.Item1 != (int)CommunicationStatus.ExecutionSuccessful)
            {
                SetCommunicationStatus(tpResults.Item1);
            }
            return tpResults.Item2;
        }

        /// <summary>
        /// Later SendCommand calls use the new table's lengths, waits and repeat rules; there is no
        /// lock around the swap.
        /// </summary>
        public void ReplaceCommandTable(ICommandTable newTable)
        {
            this.commandTable = newTable;
        }

        /// <summary>
        /// Sends one command byte, checks that the monitor echoes it, then sends the parameters and
        /// reads the reply. A table length above zero means a fixed-size reply. Otherwise a 4-byte
        /// header carries a 24-bit length. Repeated commands loop until a header reports zero
        /// length.
        /// </summary>
        protected void SendCommand(String sPrefix, byte command, byte[] parameters)
        {
            bool bRepeat = commandTable.IsRepeatedCommand(command);
            List<byte> allBytesReceived = new List<byte>();

            do
            {
                // The reset test comes from the table; the default table treats only 83 as reset.
                bool bReset = commandTable.IsResetCommand(command);

                // Appended on every pass, so a repeated command's log prefix grows each loop.
                sPrefix += "SendCommand() ";
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                serialPort.SendData(new byte[] { command });
                // exit is false, so a timeout here sets no status inside WaitForData; the
                // empty-reply check below handles it.
                List<byte> bytes = WaitForData(sPrefix, 1, 1000, 0, false);
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();

                if (bytes.Count == 0)    // last resort
                {
                    SetCommunicationStatus(CommunicationStatus.MonitorNotResponding);
                }

                if (bytes[0] != command)
                {
                    // An echo of 2 instead of the command byte is the monitor's unknown-command
                    // answer; any other mismatch is a plain byte mismatch. Both record the sent
                    // and received bytes.
                    if (bytes[0] == 2)  // unknown command    
                    {
                        SetCommunicationStatus(CommunicationStatus.MonitorUnknownCommand, new byte[] { command, bytes[0] });
                    }
                    else
                    {
                        SetCommunicationStatus(CommunicationStatus.CommandByteMismatch, new byte[] { command, bytes[0] });
                    }
                }

                serialPort.SendData(parameters);

                // A reset command gets no reply read; continue jumps to the loop condition, which
                // ends the loop unless the table also marks it as repeated.
                if (bReset)
                {
                    continue;
                }

                // Unknown commands return -1 from the default table and therefore take the
                // length-prefixed branch.
                if (commandTable.ExpectedBytesReturned(command) > 0)
                {
                    bytes = WaitForData(sPrefix, commandTable.ExpectedBytesReturned(command), commandTable.WaitTime(command));
                }
                else
                {
                    bytes = WaitForData(sPrefix, 4, commandTable.WaitTime(command));
                    // Bytes 1 to 3 form a 24-bit little-endian payload length, and byte 0 is the
                    // response code checked below. Header [x, 0x10, 0x02, 0x00] gives 0x10 | 0x02
                    // << 8 = 528.
                    int nExpectedBytes = (bytes[1] & 0xFF) | ((bytes[2] & 0xFF) << 8) | ((bytes[3] & 0xFF) << 16);

                    // A zero length ends a repeated command. Its accumulated chunks, headers
                    // included, go into Result as one array. For a non-repeated command the array
                    // is empty.
                    if (nExpectedBytes <= 0)
                    {
                        // Received nothing
                        this.Result.Add(allBytesReceived.ToArray());
                        bRepeat = false;
                        serialPort.DiscardOutBuffer();
                        break;
                    }

                    bool isChecksumByteKnown = commandTable.HasKnownChecksumByte(command);
                    // Subtracts any extra bytes already read past the header. If 10 bytes came
                    // back for a 528-byte payload, 528 - 10 + 4 = 522 are still needed, for a
                    // total of 532 = 4 + 528. One is added when the table says a checksum byte
                    // follows.
                    int numberOfBytesRemaining = nExpectedBytes - bytes.Count + 4 + (isChecksumByteKnown ? 1 : 0);
                    // The 20 ms additional wait drains trailing bytes that arrive right after the
                    // expected count.
                    bytes.AddRange(WaitForData(sPrefix, numberOfBytesRemaining,  1000, 20));
                }

                // Repeated commands gather every chunk and store them together on the final
                // zero-length header; other commands store each reply as its own Result entry.
                if (bRepeat)
                {
                    allBytesReceived.AddRange(bytes);
                }
                else
                {
                    this.Result.Add(bytes.ToArray());
                }


                // The response code is the first reply byte in both branches; a value outside
                // MonitorResponse is recorded as an invalid response.
                if (!Enum.IsDefined(typeof(MonitorResponse), (MonitorResponse)bytes[0]))
                {
                    SetCommunicationStatus(CommunicationStatus.InvalidResponse, new byte[] { command, bytes[0] });
                }
            } while (bRepeat);
        }

        /// <summary>
        /// Command 56 with one zero parameter byte; the default table expects a one-byte reply.
        /// </summary>
        protected virtual void SendTerminateCommand(string sPrefix)
        {
            SendCommand(sPrefix, 56, new byte[1]);
        }

        /// <summary>
        /// Opens the port and decides whether to keep it. The port is closed again unless the
        /// interface-plus handshake succeeds or the type falls to the default case. The
        /// DataReceived handler is attached only when the port stays open.
        /// </summary>
        public SerialCommunicator(string sPortName, RennerexInterfaceType infType)
        {
            if (string.IsNullOrEmpty(sPortName))
            {
                // With no port name, serialPort is not assigned here.
                return;
            }
            this.serialPort = new SerialPortEx(sPortName);

            
            bool hasStartedPacheMonitor = true;
            
            // USB interface types start the counter at 1 and get up to ten attempts; all others
            // start at 10 and get a single attempt. Each failure is logged after a 500 ms pause.
            for (int retryCount = infType.ToString().Contains("USB") ? 1 : 10; retryCount <= 10; retryCount++)
            {
                try
                {
                    this.serialPort.Open();
                    break;
                }
                catch (Exception e)
                {
                    Thread.Sleep(500);
                    InterfaceEventNotifier.Error(String.Format("Exception caught while opening serial port {0} on try {1} - {2}", serialPort.PortName, retryCount, e.Message));
                    // After the last failed attempt the constructor returns with the port unopened
                    // and no handler attached.
                    if (retryCount == 10)
                    {
                        return;
                    }
                }
            }

            switch (infType)
            {
                // Toggles RTS low for 400 ms, then high, waits 200 ms, sends 160 and expects 160
                // echoed followed by the 8 characters "TEMPTALE". It then sends 164 and expects
                // 164, 0. Only that full sequence clears the flag and keeps the port open.
                case RennerexInterfaceType.SERIAL_INTERFACE_PLUS:
                    {
                        serialPort.RtsEnable = false;
                        Thread.Sleep(400);
                        serialPort.RtsEnable = true;

                        Thread.Sleep(200);

                        serialPort.DiscardInBuffer();
                        byte[] msg = new byte[] { 160 };
                        serialPort.SendData(msg);

                        Thread.Sleep(30);

                        // Each step reads only what is already buffered after the 30 ms pauses; if
                        // too few bytes have arrived, the check fails and the flag stays set.
                        if (serialPort.BytesToRead > 0)
                        {
                            if (Convert.ToByte(serialPort.ReadByte()) == 160)
                            {
                                if (serialPort.BytesToRead >= "TEMPTALE".Length)
                                {
                                    byte[] recbuf = new byte["TEMPTALE".Length];
                                    serialPort.Read(recbuf, 0, recbuf.Length);

                                    string str = "";
                                    for (int i = 0; i < recbuf.Length; i++)
                                    {
                                        str += Convert.ToChar(recbuf[i]).ToString();
                                    }

                                    if (str == "TEMPTALE")
                                    {
                                        serialPort.DiscardInBuffer();
                                        serialPort.SendData(new byte[] { 164 });

                                        Thread.Sleep(30);

                                        if (serialPort.BytesToRead >= 2)
                                        {
                                            // Reuses the 8-byte buffer for the two-byte reply, so
                                            // only its first two entries matter here.
                                            serialPort.Read(recbuf, 0, 2);

                                            if (recbuf[0] == 164 && recbuf[1] == 0)
                                            {
                                                hasStartedPacheMonitor = false;
                                            }

                                            serialPort.DiscardInBuffer();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // These three types keep the flag set, so the port is closed again after opening.
                case RennerexInterfaceType.UNKNOWN:
                    break;
                case RennerexInterfaceType.TT_MINI:
                    break;
                case RennerexInterfaceType.USB_TT_MINI_CABLE:
                    break;

                // Any other type only raises RTS and keeps the port open without a handshake.
                default:
                    serialPort.RtsEnable = true;
                    hasStartedPacheMonitor = false;
                    break;
            }
            if (hasStartedPacheMonitor)
            {
                serialPort.Close();
            }
            else
            {
                this.serialPort.SetDataReceivedHandler();
            }
        }

        /// <summary>
        /// Passes false to the base Dispose, the usual pattern for a call made from a finalizer.
        /// </summary>
        ~SerialCommunicator()
        {
            Dispose(false);
        }

        /// <summary>
        /// Resets Result, status and error text before taking the lock, then runs one full session.
        /// A successful status is set only after every command and the terminate command completed
        /// without an exception. The finished event is raised in every case.
        /// </summary>
        public override void Start()
        {
            this.Result = new List<byte[]>();
            this.CommunicationStatus = CommunicationStatus.NoCommunication;
            ErrorDescription = "";

            lock (locker)
            {
                string sPrefix = GetType().Name + ".Execute() <" + serialPort.PortName + "> ";

                try
                {
                    Connect(sPrefix);

                    bool bDoTerminateCommand = true;

                    foreach (Tuple<Command, byte[]> commandAndParameters in this.CommandsToExecute)
                    {
                        SendCommand(sPrefix, (byte)commandAndParameters.Item1, commandAndParameters.Item2);

                        // Commands after a Reset are skipped, and the terminate command is not
                        // sent.
                        if (commandAndParameters.Item1 == Command.Reset)
                        {
                            bDoTerminateCommand = false;
                            break;
                        }
                    }

                    if (bDoTerminateCommand)
                    {
                        SendTerminateCommand(sPrefix);
                    }

                    this.CommunicationStatus = CommunicationStatus.ExecutionSuccessful;
                }
                catch (InterfaceException e)
                {
                    ErrorDescription = e.Message;

                    // After an unknown-command failure the terminate command is still sent; a
                    // failure it raises only replaces the error text, except a non-interface
                    // exception, which also sets UnknownException.
                    if (this.CommunicationStatus == CommunicationStatus.MonitorUnknownCommand)
                    {
                        try
                        {
                            //For unknown monitors try to send again the invalid command and expect a failure
                            //on the terminate command byte.
                            SendTerminateCommand(sPrefix);
                        }
                        catch (InterfaceException e1)
                        {
                            ErrorDescription = e1.Message;
                        }
                        catch (Exception e2)
                        {
                            ErrorDescription = e2.Message;
                            this.CommunicationStatus = CommunicationStatus.UnknownException;
                        }
                        
                    }
                }
                catch (Exception e)
                {
                    this.CommunicationStatus = CommunicationStatus.UnknownException;
                    ErrorDescription = e.Message;
                }
                finally
                {
                    OnSerialCommunicatorFinished(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Default per-command reply sizes and wait times in milliseconds. -1 marks a
        /// length-prefixed reply. Only 145 is a repeated command.
        /// </summary>
        private class DefaultCommandTable : ICommandTable
        {   
            private Dictionary<byte, CommandInfo> commandTable = new Dictionary<byte,CommandInfo>();
            public DefaultCommandTable()
            {
                commandTable[(byte)68]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)106]= new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)97]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)99]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)84]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)86]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)88]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)145]= new CommandInfo {nExpectedBytes=-1,  nWaitTime=6000, bRepeatCommand=true};
                commandTable[(byte)26]=  new CommandInfo {nExpectedBytes=3,   nWaitTime=2500};
                commandTable[(byte)27]=  new CommandInfo {nExpectedBytes=5,   nWaitTime=2000};
                commandTable[(byte)18]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)29]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)19]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)20]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)21]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)22]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)23]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)118]= new CommandInfo {nExpectedBytes=66,  nWaitTime=2000};
                commandTable[(byte)101]= new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)102]= new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)74]=  new CommandInfo {nExpectedBytes=2,   nWaitTime=2000};
                commandTable[(byte)44]=  new CommandInfo {nExpectedBytes=325, nWaitTime=2000};
                commandTable[(byte)70]=  new CommandInfo {nExpectedBytes=33,  nWaitTime=2000};
                commandTable[(byte)69]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)32]=  new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)42]=  new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)45]=  new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)33]=  new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)35]=  new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)37]=  new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)116]= new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)28]=  new CommandInfo {nExpectedBytes=-1,  nWaitTime=2000};
                commandTable[(byte)56]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)104]= new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)105]= new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)103]= new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)43]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)117]= new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)83]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=3000};
                commandTable[(byte)80]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)96]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)98]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)85]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)87]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)36]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)89]=  new CommandInfo {nExpectedBytes=1,   nWaitTime=2000};
                commandTable[(byte)144]= new CommandInfo {nExpectedBytes=1,   nWaitTime=6000};
            }

            public bool IsRepeatedCommand(byte command)
            {
                return commandTable.ContainsKey(command) && commandTable[command].bRepeatCommand;
            }

            public int ExpectedBytesReturned(byte command)
            {
                if (!commandTable.ContainsKey(command))
                {
                    // -1 sends unlisted commands down SendCommand's length-prefixed branch.
                    return -1;
                }
                return commandTable[command].nExpectedBytes;
            }

            public bool IsResetCommand(byte command)
            {
                // Fixed to 83 whatever the dictionary holds.
                return command == 83;
            }

            public int WaitTime(byte command)
            {
                if (!commandTable.ContainsKey(command))
                {
                    // Unlisted commands wait 2000 ms, the same as most listed entries.
                    return 2000;
                }
                return commandTable[command].nWaitTime;
            }

            public bool HasKnownChecksumByte(byte command)
            {
                // With no checksum byte, the length-prefixed read asks for exactly the header's
                // payload length.
                return false;
            }
        }
    }
}
