/*
 * Extends SerialPort with a fixed line setup and a reply wait built on a ManualResetEvent.
 * SendData resets the event before writing, the DataReceived handler sets it, and WaitForData
 * loops on it until enough bytes arrived or a wait times out. The event starts signalled, and
 * incoming data sets it only after SetDataReceivedHandler attaches the handler.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using Rennerex.Devices;

namespace Rennerex.Interfaces
{
    internal class SerialPortEx : SerialPort
    {
        private ManualResetEvent allDataRead = new ManualResetEvent(true);

        private void SerialPortEx_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            allDataRead.Set();
        }

        /// <summary>
        /// Reads everything buffered at this moment, which may exceed what the caller asked for.
        /// </summary>
        private byte[] ReadSerialPort()
        {
            byte[] buffer = new byte[BytesToRead];
            Read(buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// Writes the threshold only when it changes.
        /// </summary>
        private void UpdateReceivedBytesThreshold(int newValue)
        {
            if (this.ReceivedBytesThreshold != newValue)
            {
                ReceivedBytesThreshold = newValue;
            }
        }

        public SerialPortEx(string sPortName)
        {
            PortName = sPortName;
            BaudRate = 9600;
            Handshake = Handshake.None;
            DtrEnable = false;
            RtsEnable = false;

            DataBits = 8;
            StopBits = StopBits.Two;
            Parity = Parity.None;
            //Sets the size of the read buffer

            ReadBufferSize = 66000;

            //Sets the time out period when a Write does not get sent
            WriteTimeout = 3000;
        }

        internal void SetDataReceivedHandler()
        {
            DataReceived += SerialPortEx_DataReceived;
        }

        internal void SendData(byte[] buffer)
        {
            // Reset comes before the write, so a reply arriving during the write still sets the
            // event for the next wait.
            allDataRead.Reset();
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// nDefaultWait limits each single wait rather than the total, so a steady trickle of data
        /// can keep the loop running longer. With exit false, a short reply still returns
        /// ExecutionSuccessful with fewer bytes.
        /// </summary>
        internal Tuple<CommunicationStatus, List<byte>> WaitForData(String sPrefix, int nExpectedBytes, int nDefaultWait, int nAdditionalWait = 0, bool exit = true, bool sendingPassword = false)
        {
            CommunicationStatus cs = CommunicationStatus.ExecutionSuccessful;
            List<byte> allBytesReceived = new List<byte>();

            try
            {
                while (allBytesReceived.Count < nExpectedBytes)
                {
                    bool dataRead = allDataRead.WaitOne(nDefaultWait);
                    // The reset lets the next pass block until fresh data arrives.
                    allDataRead.Reset();
                    if (!dataRead)
                    {
                        break;
                    }
                    else if (BytesToRead + allBytesReceived.Count >= nExpectedBytes)
                    {
                        byte[] buffer = ReadSerialPort();
                        allBytesReceived.AddRange(buffer);
                        break;
                    }
                    else if (BytesToRead >= 10000)
                    {
                        byte[] buffer = ReadSerialPort();
                        allBytesReceived.AddRange(buffer);
                    }

                    // With over 1000 bytes still missing, events fire every 200 bytes to cut
                    // wakeups; near the end they fire per byte so the last bytes are not missed.
                    if (nExpectedBytes - allBytesReceived.Count - BytesToRead > 1000)
                    {
                        UpdateReceivedBytesThreshold(200);
                    }
                    else
                    {
                        UpdateReceivedBytesThreshold(1);
                    }
                }

                if (nExpectedBytes > allBytesReceived.Count)
                {
                    // The logged count includes bytes still unread in the port buffer.
                    int nReceivedBytes = allBytesReceived.Count + BytesToRead;
                    InterfaceEventNotifier.Information(sPrefix + "Timed out. Expecting " + nExpectedBytes + " bytes. Received " + nReceivedBytes + " bytes.");
                    if (exit)
                    {
                        if (sendingPassword)
                        {
                            cs = CommunicationStatus.PasswordMismatch;
                        }
                        else
                        {
                            cs = CommunicationStatus.MonitorNotResponding;
                        }
                    }
                }
                else
                {
                    if (nAdditionalWait > 0)
                    {
                        System.Threading.Thread.Sleep(nAdditionalWait);
                        if (BytesToRead > 0)
                        {
                            allBytesReceived.AddRange(ReadSerialPort());
                        }
                    }
                }
            }
            finally
            {
                // Restored in every case, so the next wait starts with per-byte notification.
                this.ReceivedBytesThreshold = 1;
            }

            return Tuple.Create(cs, allBytesReceived);
        }
    }
}
