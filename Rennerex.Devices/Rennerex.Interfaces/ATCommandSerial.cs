using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO.Ports;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// This class provides an AT command processing interface that performs the overhead of serial communication with
    /// command/response communication.
    /// </summary>
    public class ATCommandSerial : IDisposable
    {
        #region Enums
        /// <summary>
        /// Query Completion State
        /// </summary>
        public enum QueryState
        { 
            /// <summary>
            /// The query is still processing
            /// </summary>
            Processing,
            
            /// <summary>
            /// The completion predicate returned true
            /// </summary>
            Completed,
            
            /// <summary>
            /// The completion predicate returned an error, or a general error was encountered during the query
            /// </summary>
            Error,
            
            /// <summary>
            /// No completion predicate was detected under the specified delay
            /// </summary>
            Timeout
        };
        #endregion

        #region Properties
        /// <summary>
        /// use a char array to delimit lines intead of assuming \r and \n between lines
        /// </summary>
        public char[] ReadLineDelimiters { get; set; }
        /// <summary>
        /// support non-default \r\n writeLineDelimiters
        /// </summary>
        public string WriteLineDelimiter { get; set; }

        public QueryState QueryCompletionState { get; private set; }
        #endregion

        /// <summary>
        /// queryLock makes whole queries run one at a time; readLock guards the buffers, detectors
        /// and QueryCompletionState shared with the DataReceived thread.
        /// </summary>
        private object queryLock = new object();
        private object readLock = new object();

        // Make the events manual reset
        private ManualResetEvent queryDataEvent = new ManualResetEvent(false);

        private SerialPort serialPort;

        private List<String> inboundQueryData = new List<String>();
        private StringBuilder inboundText = new StringBuilder();

        /// <summary>
        /// These defaults apply to data that arrives before the first query sets its own detectors.
        /// </summary>
        private Func<String, QueryState> queryCompletionDetector = BasicCompletionHandler;
        private Func<String, bool> queryIgnoreDetector = BasicIgnoreHandler;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ATCommandSerial"/> class.
        /// </summary>
        /// <param name="comPort"> port to open</param>
        /// <param name="baud"> baud rate </param>
        /// <param name="dataBits">number of data bits</param>
        /// <param name="parity"> type of parity</param>
        /// <param name="stopBits">number of stop bits</param>
        /// <param name="readLineDelimiters"> lines we are reading will be delimited by... </param>
        /// <param name="writeLineDelimiters">lines we are writing will be delimited by... </param>
        /// <param name="handshake">handshake type</param>
        /// <param name="dtrEnable">dtr pin enable</param>
        /// <param name="rtsEnable">rts pin enable</param>
        public ATCommandSerial(string comPort,
                               int baud            = 9600,
                               int dataBits        = 8,
                               Parity parity       = Parity.None,
                               StopBits stopBits   = StopBits.Two,
                               string readLineDelimiters = "\r\n",
                               string writeLineDelimiters = "\r\n",
                               Handshake handshake = Handshake.None,
                               bool dtrEnable      = false,
                               bool rtsEnable      = false)
        {
            serialPort = new SerialPort(comPort);
            // Subscribed before Open, so the handler is in place from the moment the port starts
            // receiving.
            serialPort.DataReceived += serialPort_DataReceived;

            ReadLineDelimiters = readLineDelimiters.ToCharArray();
            WriteLineDelimiter = writeLineDelimiters;
            
            serialPort.BaudRate = baud;
            serialPort.DataBits = dataBits;
            serialPort.Parity = parity;
            serialPort.StopBits = stopBits;
            serialPort.Handshake = handshake;
            serialPort.DtrEnable = dtrEnable;
            serialPort.RtsEnable = rtsEnable;
            serialPort.Open();
        }

        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // There is no finalizer, so only the disposing path does work; nulling serialPort
            // makes a second Dispose a no-op.
            if (disposing && serialPort != null)
            {
                if(serialPort.IsOpen) serialPort.Close();
                serialPort.Dispose();
                serialPort = null;
            }
        }
        #endregion

        #region Find first index of characters in StringBuilder for read line extraction
        // Find first indexOf any Character ONLY as .NET framework version is not up to date :P
        // enjoy the reinvented wheel...
        private static int StringBuilderIndexOfAny(StringBuilder sb, char[] value, int startIndex = 0)
        {
            for (int stringIndex = startIndex; stringIndex < sb.Length; ++stringIndex)
            {
                for (int valueIndex = 0; valueIndex < value.Length; ++valueIndex)
                {
                    if (sb[stringIndex] == value[valueIndex]) return stringIndex;                    
                }
            }
            return -1;
        }
        #endregion

        #region Query Method

        /// <summary>
        /// This event handler will be executed every time the serial port receives data.
        /// This implementation tested with data bursts up to 512 bytes, it was determined that it was
        /// able to reas the .ReadExisting() call before the Serial Port's Handler Queue was ""saturated""
        /// and data was missed.
        /// 
        /// We still should disconnect this event handler in this library in the event that we switch to
        /// a reading loop
        /// </summary>
        /// <param name="sender">serial port object that fired this</param>
        /// <param name="e">event arguments</param>
        void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // SerialPort raises this on a worker thread; readLock keeps it from interleaving with
            // the reset and the result snapshot in Query.
            lock (readLock)
            {
                try
                {
                    // Attempt to read all pending characters from the COM port.
                    String readData = serialPort.ReadExisting();

                    // Append all read data to the local character buffer.
                    inboundText.Append(readData);
                }
                catch (Exception ex)
                {
                 
                }

                // Extract all complete lines from the buffer, minus the termination characters.
                List<String> newInboundLines = new List<String>();
                // Every delimiter character ends a line on its own, so "OK\r\n" yields "OK" and
                // then an empty line from the "\n", which the ignore detector drops. Trim removes
                // the delimiter itself.
                int firstCrCharIndex = StringBuilderIndexOfAny(inboundText, ReadLineDelimiters);
                while (0 <= firstCrCharIndex)
                {
                    // We want +1 because of zero index
                    String line = inboundText.ToString(0, firstCrCharIndex + 1).Trim();
                    // A fragment with no delimiter yet stays in inboundText until a later event
                    // completes it.
                    inboundText.Remove(0, firstCrCharIndex + 1);

                    // If the extracted line is not empty, add it to the return value.
                    if (!queryIgnoreDetector(line))
                    {
                        newInboundLines.Add(line);
                    }

                    // Find next terminating character from the new buffer start position.
                    firstCrCharIndex = StringBuilderIndexOfAny(inboundText, ReadLineDelimiters);
                }

                // Lines keep accumulating after completion, including later lines of the same
                // burst, until the next Query clears them.
                inboundQueryData.AddRange(newInboundLines);

                // If the query is no longer processing, the following code is worthless
                if (QueryCompletionState != QueryState.Processing) return;

                #region Detect completion marker
                { // we only end up here if we are still processing
                    foreach (String line in newInboundLines)
                    {
                        // The first non-Processing line decides the outcome; later lines in this
                        // batch are not examined.
                        QueryState detectedState = queryCompletionDetector(line);
                        if (detectedState == QueryState.Processing) continue;

                        // If we did not get a processing state mean's we're no longer processing
                        // so set the state and notify the process thread to continue.
                        QueryCompletionState = detectedState;
                        queryDataEvent.Set();
                        return;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Simple text based query interface for AT command based communications.
        /// Uses default delimiters to detect new line to detect and process \r and \n CRLF terminations
        /// Uses basicCompletionHandler / and basicIgnoreHandler to detect and detect command completion and
        /// ignore Carriage Returns
        /// Uses a 5 second (5000ms) timeout
        /// </summary>
        /// <param name="atCommand"> AT Command to send to device </param>
        /// <param name="timeout"> </param>
        /// <param name="completionDetector"> completion detection function </param>
        /// <param name="ignoreDetector"> line filter detection function </param>
        /// <returns>Empty string on failure, last data line received on completion detector success</returns>
        public string BasicQuery(
            string atCommand,
            int timeout = 5000,
            Func<string, QueryState> completionDetector = null,
            Func<string, bool> ignoreDetector = null)
        {
            // Defaulted here because the loop below calls it directly; a null ignoreDetector is
            // defaulted inside Query.
            if (completionDetector == null) completionDetector = BasicCompletionHandler;

            string value = string.Empty;
            foreach (String line in Query(atCommand, timeout, completionDetector, ignoreDetector))
            {
                // value ends as the last line before the first completion line: "+X: 1" then "OK"
                // gives "+X: 1".
                if (completionDetector(line) == QueryState.Completed) break;
                value = line;
            }

            // Error and Timeout return empty, and so does a bare "OK" with no preceding line.
            return (QueryCompletionState != QueryState.Completed) ? String.Empty : value;
        }

        /// <summary>
        /// More powerful processing query interface
        /// </summary>
        /// <param name="atCommand"></param>
        /// <param name="timeout"></param>
        /// <param name="completionDetector"></param>
        /// <param name="ignoreDetector"></param>
        /// <returns></returns>
        public IEnumerable<String> Query(
            string atCommand,
            int timeout = 5000,
            Func<string, QueryState> completionDetector = null,
            Func<string, bool> ignoreDetector = null)
        {
            if (completionDetector == null) completionDetector = BasicCompletionHandler;
            if (ignoreDetector == null) ignoreDetector = BasicIgnoreHandler;

            // A second caller blocks here until the first query, including its full timeout wait,
            // has finished.
            lock (queryLock)
            {
                // use lock to set collection mode and data before rcv async func thread process it...
                lock (readLock)
                {
                    // State is reset and stale input discarded before the command is written, so
                    // no reply to it can be lost or judged by the previous query's detectors.
                    queryCompletionDetector = completionDetector;
                    queryIgnoreDetector = ignoreDetector;

                    QueryCompletionState = QueryState.Processing;
                    inboundQueryData.Clear();
                    inboundText.Clear();
                    queryDataEvent.Reset();
                    serialPort.DiscardInBuffer();
                }

                // Query Write
                serialPort.Write(atCommand + WriteLineDelimiter);

                // Query Read Spin
                queryDataEvent.WaitOne(timeout);

                lock (readLock)
                {
                    // Timeout Handler
                    if (QueryCompletionState == QueryState.Processing)
                        QueryCompletionState = QueryState.Timeout;

                    // results list
                    return inboundQueryData.ToArray();
                }
            }
        }

        #endregion

        #region AT Command Completion / Detection / Handler Methods

        /// <summary>
        /// ignores \r \n lines and variants of finishing lines.
        /// </summary>
        /// <param name="input">inbound data line</param>
        /// <returns>true = discard inbound line, false = keep data line</returns>
        public static bool BasicIgnoreHandler(string input)
        {
            return String.IsNullOrEmpty(input.Trim());
        }

        /// <summary>
        /// Basic completion detection for Attachement Products AT Commands
        /// </summary>
        /// <param name="input">inbound data line</param>
        /// <returns>state</returns>
        public static QueryState BasicCompletionHandler(string input)
        {
            input = input.Trim();
            if (String.IsNullOrEmpty(input))
            {
                return QueryState.Processing;
            }

            // ERROR is tested first and by substring, so "+CME ERROR: 10" is Error; OK must match
            // the whole trimmed line, so "OKAY" keeps processing.
            if (input.Contains("ERROR"))
            {
                return QueryState.Error;
            }

            if (input == "OK")
            {
                return QueryState.Completed;
            }

            return QueryState.Processing;
        }
        #endregion
    };
}
