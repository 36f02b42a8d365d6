using System;
using System.Collections.Generic;

using Rennerex.Devices;
using System.Threading;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// TT Mini Communicator in this assembly.  Supports communication with a TT Mini.
    /// </summary>
    internal class TTMiniCommunicator : SerialCommunicator
    {
        /// <summary>
        /// Raises DTR, then makes up to three hello attempts. On failure it closes the port and
        /// reports MonitorNotResponding rather than throwing, so callers must check status or
        /// whether the port is open.
        /// </summary>
        protected override void Connect(string sPrefix)
        {
            sPrefix += "Connect() ";
            try
            {
                serialPort.DtrEnable = true;
                // Gives the device 200 ms after DTR goes high before the first hello byte is sent.
                Thread.Sleep(200);

                // It is not yet established in what circumstances 2 commands are needed
                // to correctly establish communication.
                // From experiments we have seen where the state of the device/port is unknown or it is in the middle of
                // a transaction, a simple attempt fails.  A second
                // attempt will then succeed.

                List<byte> received;
                bool need_hello = true;
                // The loop stops at the first attempt whose reply matches, so a device that
                // answers at once gets only one hello.
                for (int attempt = 1; attempt <= 3 && need_hello; attempt++)
                {
                    // discard input and output buffers to reset any existing activity on the port

                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();

                    byte[] cmd = new byte[1];
                    cmd[0] = 0x00;
                    serialPort.SendData(cmd);
                    received = WaitForData(sPrefix, 2, 500, 0, false, false);
                    // Checking Count > 1 first keeps a short or empty reply from being indexed.
                    if (received.Count > 1 && received[0] == 0x02 && received[1] == 0x00)
                        need_hello = false;
                }

                // If unsuccessful, close the port and bail out
                if (need_hello)
                {
                    serialPort.Close();
                    SetCommunicationStatus(CommunicationStatus.MonitorNotResponding, null);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Does nothing when the port is null or closed, which is the case after a failed Connect.
        /// </summary>
        protected override void SendTerminateCommand(string sPrefix)
        {
            if (serialPort != null && serialPort.IsOpen == true)
            {
                SendCommand(sPrefix, 0x12, new byte[1]);  // Terminate

                // Releasing the DTR line at this point leaves the interface mode in streaming (plugged)
                serialPort.DtrEnable = false;
                Thread.Sleep(200);
            }
        }
        #region Constructors...

        /// <summary>
        /// Any failure to open is swallowed here. Detect opens the port again if it is still
        /// closed.
        /// </summary>
        public TTMiniCommunicator(string sPortName, RennerexInterfaceType infType)
            : base(sPortName, infType)
        {
            try
            {
                if (serialPort.IsOpen == false)
                    serialPort.Open();
            }
            catch { }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Any exception closes the port, so a failed probe does not keep it held.
        /// </summary>
        public void Detect()
        { // Determine whether this is a TT Mini - exits silently if not
            string sPrefix = this.GetType().Name + ".Detect() ";

            try
            {
                if (serialPort.IsOpen == false)
                    serialPort.Open();
                Connect(sPrefix);
                Result = new List<byte[]>();
                SendTerminateCommand(sPrefix);
            }
            catch (Exception)
            {
                serialPort.Close();
            }
        }
        #endregion
    }
}
