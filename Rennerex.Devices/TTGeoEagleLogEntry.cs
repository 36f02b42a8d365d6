/*
 * Represents one device event-log record and turns its code and parameter into readable text.
 * Description looks the code up in the shared DESCRIPTIONS table. Plain entries have the parameter
 * formatted into a {0} placeholder, while entries containing %%% pick a sub-message by parameter
 * from a list separated by '|'. Codes not in the table give "Unknown Code". All values are set
 * once, in the constructor.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Devices
{
    public class TTGeoEagleLogEntry
    {
        public DateTime Time { get; private set; }
        public byte Code { get; private set; }
        public byte Parameter { get; private set; }
        public string Description
        {
            get
            {
                if (DESCRIPTIONS.ContainsKey(this.Code))
                {
                    string d = DESCRIPTIONS[this.Code];
                    // Combo entries have the form "prefix %%%||A|B|...". Splitting on '|' gives
                    // [prefix, "", A, B, ...], so parameter n selects parts[n + 1]. For example,
                    // code 19 with Parameter 2 selects "Registration Failure", giving
                    // "Transmission Failed -- Registration Failure".
                    if (d.Contains(COMBO_KEY))
                    {
                        string[] parts = d.Split(COMBO_DELIMITERS);
                        // Parameter is promoted to int here, so 255 + 1 does not wrap; an index
                        // past the list, such as code 19 with Parameter 6, yields "Unknown".
                        string text = (this.Parameter + 1 < parts.Length) ? parts[this.Parameter + 1] : "Unknown";
                        return parts[0].Replace(COMBO_KEY, text);
                    }
                    else
                    {
                        // Entries without {0} come back unchanged; for example, code 11 with
                        // Parameter 30 gives "Battery Level (30) < Battery Alarm".
                        return String.Format(d, this.Parameter);
                    }
                }
                else
                {
                    return "Unknown Code";
                }
            }
        }
        /// <summary>
        /// Marker inside a description that is replaced by the sub-message Parameter chooses.
        /// </summary>
        const string COMBO_KEY = "%%%";
        static readonly char[] COMBO_DELIMITERS = "|".ToCharArray();
        /// <summary>
        /// Keyed by Code. The text before the first '|' is the message, and any later '|' pieces
        /// are the choices for %%%.
        /// </summary>
        public static readonly Dictionary<byte, string> DESCRIPTIONS = new Dictionary<byte, string>()
        {
            { 0, "No Error" },
            { 1, "Power on Reset" },
            { 2, "External Reset" },
            { 3, "Illegal Instruction Reset" },
            { 4, "Watchdog Reset" },
            { 5, "Illegal Memory Access Reset" },
            { 6, "Self-Check Failed -- EEPROM Test Failed" },
            { 7, "Self-Check Failed -- Battery Test Failed. (Battery Level {0} < Battery Start Alarm)" },
            { 8, "Self-Check Failed -- Light Sensor Test Failed ({0})" },
            { 9, "Self-Check Failed -- Temperature Sensor Test Failed ({0})" },
            { 10, "Self-Check Failed -- Modem Test Failed" },
            { 11, "Battery Level ({0}) < Battery Alarm" },
            { 12, "Battery Level ({0}) < Minimum Modem Battery Level" },
            { 13, "Modem Initialization Failed -- %%%||\"AT\" Error|\"AT+IPR\" Set Baud Rate Command Error|\"AT&FO\" Set Modem to Factory Settings Command Error|\"ATI\" Modem Information Request Error|\"AT+QIURC\" Set URC Presentation Command Error|\"AT+CPIN\" SIM PIN Request Error|\"AT+CPIN\" SIM PIN Response Error|\"AT+CSQ\" RSSI Request Error" },
            { 14, "RSSI ({0}) < Minimum RSSI Value." },
            { 15, "Network Registration Failed -- %%%||\"AT+CREG\" Network Registration Request Error|\"AT+CGREG\" Network Registration Status Request Error|\"AT+QENG\" Switch ON Engineering Mode Command Error|\"AT+GSN\" IMEI Request Error|\"AT+QCCID\" ICCID Request Error|\"AT+QENG\" Cell Sector Request Error|\"AT+CNUM\" Subscriber Number Request Error" },
            { 16, "GPRS Network Connect Failed -- %%%||\"AT+QIMODE\" Set TCPIP Transfer Mode Command Error|\"AT+QIREGAPP\" Start TCPIP Task Error|\"AT+QICSGP\" Set GPRS as the Bearer Type Command Error|\"AT+QICSGP\" Response Error|\"AT+QIACT\" GPRS Activation Error|\"AT+QILOCIP\" Get Local IP Address Request Error" },
            { 17, "TCP Server Login Failed -- %%%||\"ATV1\" Set TA Response Format Command Error|\"AT+QIHEAD\" Add an IP Header Command Error|\"AT+QIDNSIP\" Connect With IP Address Command Error|\"AT+QIOPEN\" Start TCP or UDP Connection Command Error" },
            { 18, "TCP Data Send Failed -- %%%||Data length > 1460|\"AT+QISEND\" – Send Data Command Error|Protobuf Send Failure|Ctrl Z Failure|\"Send OK\" Response Failure|\"AT+QISACK\" Message Length Inquiry Failure|Message Length Mismatch|\"AT+QISACK\" – ACK/NAK 1st Inquiry Failure|\"AT+QISACK\" – ACK/NAK 2nd  Inquiry Failure|Incomplete Message Sent" },
            { 19, "Transmission Failed -- %%%||Modem Failure|Registration Failure|GPRS Failure|TCP Failure|Data Send Failure" },
            { 20, "String Memory Error -- %%%||dev_M95_AT_StrValue()  Failure|dev_M95_AT_URCStrColVal() Failure|dev_M95_AT_StrColValue() Failure|dev_M95_AT_CheckStr() Failure|dev_M95_AT_CheckStr2() Failure|dev_M95_AT_StrPosEnd() Failure|dev_M95_AT_StrGetPos() Failure|dev_M95_WaitReceive() Failure|dev_M95_Send_AT() Failure|dev_M95_WaitReceive3() Failure|dev_M95_Send_AT3() Failure|dev_M95_URC() Failure|dev_M95_Send_AT2() Failure|dev_M95_Send_AT_Status() Failure" },
            { 21, "Unknown Error" }
        };
        public TTGeoEagleLogEntry(DateTime time, byte code, byte parameter)
        {
            this.Time = time;
            this.Code = code;
            this.Parameter = parameter;
        }
    }
}
