using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Rennerex.Devices;
using static Rennerex.Devices.DnILogger;
using Rennerex.Interfaces.Properties;

namespace Rennerex.Interfaces
{
    // ReSharper restore InconsistentNaming
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// Not yet fully ready to be made internal so it is internal for now. Ideally basically like the same
    /// interface as SerialCommunicator but each AbstractSerialCommunicator would do different things with
    /// different error status assessments aggregated in Temptale.cs
    /// </summary>
    internal abstract class AbstractSerialCommunicator :  IDisposable
    {
        // ReSharper disable InconsistentNaming
        public struct CommandInfo
        {
            internal const int DEFAULT_WAIT = 2000;
            internal const int EXTENDED_WAIT = 2500;
            internal const int RESET_WAIT = 3000;
            internal const int RADIO_WAIT = 6000;

            internal int nExpectedBytes;
            internal int nWaitTime;
            internal bool bRepeatCommand;
        }

        protected SerialPortEx serialPort;

        protected AbstractSerialCommunicator() { }

        public abstract void Start();

        private event SerialCommunicatorFinished finished;

        // This function converts bytes to a string, that contains the decimal number and its corresponding enum.
        private string GetCommandString(byte b)
        {
            // For b = 26 this gives "<name> [0x1A (26)]", where the name is the matching Command
            // member; a byte with no member prints its number in place of the name.
            return ((Command) b) + " [0x" + b.ToString("X") + " (" + b + ")]";
        }

        protected List<System.Tuple<Command, byte[]>> CommandsToExecute { get; set; }

        protected virtual void Dispose(bool disposing)
        {
            // serialPort is cleared in the finally even when its Dispose throws. IsReady then
            // reports false, and a second Dispose does nothing. An IOException is swallowed; any
            // other exception still propagates.
            if (serialPort != null)
            {
                try
                {
                    serialPort.Dispose();
                }
                catch (IOException)
                {
                    return;
                }
                finally
                {
                    serialPort = null;
                }
            }
            return;
        }

        /// <summary>
        /// Sets the comms status internally and for some also creates actual exceptions
        /// </summary>
        protected void SetCommunicationStatus(CommunicationStatus status, object parameter = null)
        {
            // The status is stored before the switch, so it stays readable after one of the
            // exceptions below is thrown.
            CommunicationStatus = status;
            switch (status)
            {
                case CommunicationStatus.MonitorUnknownCommand:
                    // For MonitorUnknownCommand, InvalidResponse and CommandByteMismatch,
                    // parameter must be a byte[] of at least two elements. Otherwise the cast or
                    // the index throws in place of an InterfaceException.
                    throw new InterfaceException(string.Format(Resources.MonitorCommandError, GetCommandString(((byte[]) (parameter))[0]),
                                                   GetCommandString(((byte[]) (parameter))[1])));
                case CommunicationStatus.BaudRateError: // Baud rate did not change communication can not longer be made
                    throw new InterfaceException(Resources.BaudRateError);
                case CommunicationStatus.PasswordMismatch:
                    throw new InterfaceException(Resources.PasswordMistmatch);
                case CommunicationStatus.MonitorNotResponding:
                    throw new InterfaceException(Resources.MonitorNotResponding);
                case CommunicationStatus.InvalidResponse:
                    throw new InterfaceException(string.Format(Resources.InvalidResponse, GetCommandString(((byte[]) (parameter))[0]),
                                                   GetCommandString(((byte[]) (parameter))[1])));
                case CommunicationStatus.CommandByteMismatch:
                    // The arguments go in the order [1] then [0], unlike the two cases above.
                    throw new InterfaceException(string.Format(Resources.CommandByteMismatched, ((byte[]) (parameter))[1],
                                                   ((byte[]) (parameter))[0]));
                case CommunicationStatus.ExecutionSuccessful:
                    break;
                default:
                    // Any status without a case here throws a plain Exception, so each new
                    // CommunicationStatus member that is not an error needs its own case.
                    throw new Exception(string.Format(Resources.UnknownCommunicationStatus, status));
            }
        }

        protected virtual void OnSerialCommunicatorFinished(EventArgs e)
        {
            // Nothing happens when SetData has not set a handler or was given null.
            if (finished != null) finished();
        }

        internal void SetData(ArrayList commandList, SerialCommunicatorFinished onFinished)
        {
            var lftd = commandList;
            
			//the list that needs to be transformed back 
            CommandsToExecute = new List<System.Tuple<Command, byte[]>>();

            // This loop transforms the list of tuples of enums to a list of tuples of bytes.
            for (int i = 0; i < lftd.Count; i++)
            {
                // Entries may be Tuple<byte, byte[]>, which is cast to Command without a range
                // check, or Tuple<Command, byte[]>. Any other type makes the cast below throw
                // InvalidCastException, and a null entry is added as null.
                if (lftd[i] is System.Tuple<byte, byte[]>)
                {
                    System.Tuple<byte, byte[]> tmp = (System.Tuple<byte, byte[]>)lftd[i];
                    CommandsToExecute.Add(System.Tuple.Create<Command, byte[]>(
                       (Command)tmp.Item1, tmp.Item2));
                }
                else
                {
                    CommandsToExecute.Add((System.Tuple<Command, byte[]>)lftd[i]);
                }
            }

            // The handler replaces the one given earlier; handlers are not combined.
            finished = onFinished;
        }

        public string ErrorDescription { get; protected set; }
        public CommunicationStatus CommunicationStatus { get; protected set; }

        public List<byte[]> Result { get; protected set; }

        public bool IsReady { get { return serialPort != null && serialPort.IsOpen; } }


        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        private Object locker = new Object();
    }
}
