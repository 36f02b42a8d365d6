/*
 * Maps a multi-alarm monitor's configuration onto fixed 32-byte pages held in dictionaries, and
 * exposes those bytes as alarms, alarm status, certificate data, passwords and bit-flag settings.
 * Device responses are copied into the pages in a fixed order by CopyConfigurationPages, which
 * then decodes the certificate pages into Certificate; GenerateCertificatePages does the reverse.
 * GetAlarm, SetAlarm, GetAlarmStatus and SetAlarmStatus turn an AlarmID into a page and byte
 * offset, and act only on IDs the subclass lists in GetSupportedAlarmIDs. Most properties keep no
 * state of their own and read and write page bytes directly, so the XML, old XML and TTV readers
 * and writers all go through those same bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Rennerex.Devices
{
  /// <summary>
  /// AbstractMultiAlarm is the parent class for all the multi alarm devices and adds functionality
  /// for programming alarms that the alarm supports.  Data structures used with Temptales, data points,
  /// start simply and sample interval, are not included in this class and will be in specific class(es)
  /// that will target specific alarm model(s).
  /// For functionality available on all Temptale models, inherit from Temptale.
  /// </summary>
  public abstract class AbstractMultiAlarm : Temptale
  {
    #region Structures/Classes

    /// <summary>
    /// Defines the options for creating the PDF report file.
    /// </summary>
    public enum PdfFileCreationOption
    {
      /// <summary>
      /// Values 0 to 4 are stored in bits 5-7 of byte 26 of the first configuration page by
      /// PdfFileCreation; any other three-bit value read back is treated as NoCreation.
      /// </summary>
      NoCreation,
      CreateFull,
      CreateWithoutAlarmConditions,
      CreateWithoutAlarmConditionStatus,
      CreateWithoutAlarmConditionStatusLog,
    }

    /// <summary>
    /// Defines all possible alarm types.
    /// </summary>
    public enum AlarmType
    {
      /// <summary>
      /// Each value is stored in the high nibble of an alarm's flag byte, so values must stay
      /// within 1-15; a nibble of 0, as in a zeroed page, is not defined here and GetAlarmType maps
      /// it to HighTempLimitSingle.
      /// </summary>
      HighTempLimitSingle = 1,
      HighTempLimitCumulative = 2,
      LowTempLimitSingle = 3,
      LowTempLimitCumulative = 4,
      SingleTempRangeSingle = 5,
      SingleTempRangeCumulative = 6,
      DualTempRangeSingle = 7,
      DualTempRangeCumulative = 8,
      TimeOnly = 9,
      MktHighAlarmLimit = 10,
      MktLowAlarmLimit = 11,
      HighDegreeMinuteSingle = 12,
      HighDegreeMinuteCumulative = 13,
      LowDegreeMinuteSingle = 14,
      LowDegreeMinuteCumulative = 15,
    }

    /// <summary>
    /// Defines the possible alarms.
    /// </summary>
    public enum AlarmID
    {
      /// <summary>
      /// The zero-based numeric value selects the storage slot: value / 2 picks the alarm page and
      /// an odd value uses the page's second 16-byte half, so Alarm1 and Alarm2 share page 0 and
      /// Alarm6 lands in page 2 at offset 16. The same value selects the status bit and the
      /// trigger-time slot in userConfigPages[1].
      /// </summary>
      Alarm1 = 0,
      Alarm2,
      Alarm3,
      Alarm4,
      Alarm5,
      Alarm6,
    }

    /// <summary>
    /// Value copy of one alarm's settings, decoded by GetAlarm and encoded by SetAlarm. Setpoints
    /// are floats here but two bytes each in the page; Counter is read from the page and SetAlarm
    /// never writes it.
    /// </summary>
    public struct Alarm
    {
      /// <summary>
      /// Gets or sets whether the alarm is enabled.
      /// </summary>
      public Boolean IsEnabled { get; set; }

      /// <summary>
      /// Gets or sets whether the alarm logic is equal.
      /// </summary>
      public bool LogicEqual { get; set; }

      /// <summary>
      /// Gets or sets the type of alarm.
      /// </summary>
      public AlarmType Type { get; set; }

      /// <summary>
      /// Gets or sets the high setpoint when used as the first pair of alarm setpoint.
      /// </summary>
      public float HiSetpoint1 { get; set; }

      /// <summary>
      /// Gets or sets the low setpoint when used as the first pair of alarm setpoint.
      /// </summary>
      public float LoSetpoint1 { get; set; }

      /// <summary>
      /// Gets or sets the high setpoint when used as the second pair of alarm setpoint.
      /// </summary>
      public float HiSetpoint2 { get; set; }

      /// <summary>
      /// Gets or sets the low setpoint when used as the second pair of alarm setpoint.
      /// </summary>
      public float LoSetpoint2 { get; set; }

      /// <summary>
      /// Gets the alarm counter.
      /// </summary>
      public UInt32 Counter { get; internal set; }

      /// <summary>
      /// Gets or sets the threshold amount for the alarm.
      /// </summary>
      public UInt32 TimeThreshold { get; set; }

      /// <summary>
      /// Chaining to this() zero-initializes the struct so its auto-properties can be assigned in
      /// the body. Counter always starts at 0 here because only the stored page supplies a real
      /// count.
      /// </summary>
      public Alarm(bool en = false, bool eq = false, AlarmType type = AlarmType.HighTempLimitSingle,
        float hisp1 = 0.0f, float losp1 = 0.0f, float hisp2 = 0.0f, float losp2 = 0.0f, UInt32  threshold = 0)
        : this()
      {
        IsEnabled = en;
        LogicEqual = eq;
        Type = type;
        HiSetpoint1 = hisp1;
        LoSetpoint1 = losp1;
        HiSetpoint2 = hisp2;
        LoSetpoint2 = losp2;
        Counter = 0;
        TimeThreshold = threshold;
      }

      /// <summary>
      /// Truncates the sum of the four setpoints to an integer and XORs it with Counter plus
      /// TimeThreshold; the flags and Type are not included, so alarms differing only there hash
      /// alike. Example: setpoints 10, 5, 0, 0 give 15, counter 0 with threshold 60 gives 60, and
      /// 15 ^ 60 = 51.
      /// </summary>
      public override Int32 GetHashCode()
      {
        return (Int32)(HiSetpoint1 + LoSetpoint1 + HiSetpoint2 + LoSetpoint2) ^
            (Int32)(Counter + TimeThreshold);
      }
    }

    /// <summary>
    /// Whether an alarm has fired and when, as kept in userConfigPages[1]: one bit per alarm in
    /// byte 4 and a four-byte seconds value per alarm from byte 5.
    /// </summary>
    public struct AlarmStatus
    {
      public Boolean isTriggered;
      public DateTime triggerTime;
    }

    /// <summary>
    /// Snapshot decoded from a 61-byte device response by SetMonitorInformation; it keeps default
    /// values until a response of exactly that length arrives.
    /// </summary>
    public struct MonitorInformation
    {
      public ushort ProductID { get; internal set; }
      public ushort FirmwareVersion { get; internal set; }
      public string SerialNumber { get; internal set; }
      public string TripNumber { get; internal set; }
      public EepromSize EepromSize { get; internal set; }
      public AbstractTemptale.State CommandByte { get; internal set; }
      public ushort CustomerResets { get; internal set; }
      public UInt32 MeasurementInterval { get; internal set; } // 3 bytes
      public UInt32 StartUpDelay { get; internal set; } // 3 bytes
      public ushort NumberOfDataPoints { get; internal set; }
      public byte AlarmStatus { get; internal set; }
      public string ConfigPassword { get; internal set; }
      public string DownloadPassword { get; internal set; }
      public DateTime CurrentTime { get; internal set; }
    }

    /// <summary>
    /// Snapshot decoded from a 32-byte status response by SetMultiAlarmStatus; a response of any
    /// other length leaves the previous value in place.
    /// </summary>
    public struct AbstractMultiAlarmStatus
    {
      public ushort ProductID { get; internal set; }
      public ushort FirmwareVersion { get; internal set; }
      public string NumericSerialNumber { get; internal set; }
      public DateTime CurrentTime { get; internal set; }
      public float LastTemperature { get; internal set; }
      public AbstractTemptale.State CommandByte { get; internal set; }
      public byte AlarmStatus { get; internal set; }
      public ushort NumberOfDataPoints { get; internal set; }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Stores the configuration pages for the alarms of the monitor.
    /// </summary>
    protected Dictionary<uint, byte[]> alarmConfigPages = new Dictionary<uint, byte[]>();

    /// <summary>
    /// Stores data pages regarding passwords used in the monitor.
    /// </summary>
    protected Dictionary<uint, byte[]> passwordPages = new Dictionary<uint, byte[]>();

    /// <summary>
    /// Stores programmer name read by the monitor.
    /// </summary>
    protected Dictionary<uint, byte[]> programmerNamePage = new Dictionary<uint, byte[]>();

    /// <summary>
    /// Stores certification information of the device.
    /// </summary>
    protected Dictionary<uint, byte[]> certificatePages = new Dictionary<uint, byte[]>();

    #endregion

    #region Constructor, destructor, dispose

    /// <summary>
    /// Initialize an instance of AbstractMultiAlarm.
    /// </summary>
    public AbstractMultiAlarm()
      : base()
    {
      // Every page is a zero-filled 32-byte array, and the page counts set here fix how many bytes
      // GetConfigurationAreaLength reports and CopyConfigurationPages consumes. Three alarm pages
      // hold six 16-byte alarm slots, and ten certificate pages hold two five-page sensor blocks.
      for (uint nIndex = 0; nIndex < 2; ++nIndex)
        rennerexConfigPages[nIndex] = new byte[32];
      for (uint nIndex = 0; nIndex < 3; ++nIndex)
        userConfigPages[nIndex] = new byte[32];
      for (uint nIndex = 0; nIndex < 4; ++nIndex)
        userInfoPages[nIndex] = new byte[32];
      for (uint nIndex = 0; nIndex < 3; ++nIndex)
        alarmConfigPages[nIndex] = new byte[32];
      for (uint nIndex = 0; nIndex < 1; ++nIndex)
        passwordPages[nIndex] = new byte[32];
      for (uint nIndex = 0; nIndex < 1; ++nIndex)
        programmerNamePage[nIndex] = new byte[32];
      for (uint nIndex = 0; nIndex < 10; ++nIndex)
        certificatePages[nIndex] = new byte[32];
      // Both snapshots start as default structs, so Information.CurrentTime holds DateTime's
      // default until SetMonitorInformation succeeds.
      Information = new MonitorInformation();
      MultiAlarmStatus = new AbstractMultiAlarmStatus();
    }
    #endregion

    #region Alarm Methods

    // multi alarm device doesn't store alarm enable, logic, and type in same byte as its setpoints so
    // we need to break this down
    private bool GetAlarmEnable(AlarmID alarmID)
    {
      // Each alarm owns a 16-byte half of a 32-byte page, and byte 0 of that half is a flag byte
      // whose bit 0 is the enable flag. Example: Alarm3 (value 2) gives page 1, offset 0; Alarm4
      // (value 3) gives page 1, offset 16.
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 0 : 16;
      return (alarmConfigPages[pageNumber][byteOffset] & 0x01) != 0;
    }

    /// <summary>
    /// Sets or clears only bit 0, leaving the logic flag in bit 1 and the type nibble as they were.
    /// </summary>
    private void SetAlarmEnable(AlarmID alarmID, bool enable)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 0 : 16;
      if (enable)
        alarmConfigPages[pageNumber][byteOffset] |= 0x01;
      else
        alarmConfigPages[pageNumber][byteOffset] &= 0xFE;
    }

    /// <summary>
    /// Bit 1 of the same flag byte used by GetAlarmEnable holds the logic-equal flag.
    /// </summary>
    private bool GetAlarmLogicalEqual(AlarmID alarmID)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 0 : 16;
      return (alarmConfigPages[pageNumber][byteOffset] & 0x02) != 0;
    }

    /// <summary>
    /// Masks 0x02 in or out, so the enable bit and the type nibble in the shared flag byte keep
    /// their values.
    /// </summary>
    private void SetAlarmLogicalEqual(AlarmID alarmID, bool equal)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 0 : 16;
      if (equal)
        alarmConfigPages[pageNumber][byteOffset] |= 0x02;
      else
        alarmConfigPages[pageNumber][byteOffset] &= 0xFD;
    }

    private AlarmType GetAlarmType(AlarmID alarmID)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 0 : 16;
      // The type lives in the high nibble of the flag byte; a value outside AlarmType, such as 0
      // in a freshly zeroed page, reads back as HighTempLimitSingle, so callers always receive a
      // defined type.
      Int32 data = (alarmConfigPages[pageNumber][byteOffset] & 0xF0) >> 4;
      if (Enum.IsDefined(typeof(AlarmType), data))
        return (AlarmType)data;
      else
        return AlarmType.HighTempLimitSingle;
    }

    private void SetAlarmType(AlarmID alarmID, AlarmType alarmType)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 0 : 16;
      // Clears the old type nibble first, since ORing alone would merge the old and new types'
      // bits. Example: type 13 shifted left by 4 is 0xD0, while the low nibble of flags survives
      // the 0x0F mask.
      alarmConfigPages[pageNumber][byteOffset] &= 0x0F;
      alarmConfigPages[pageNumber][byteOffset] |= (byte)((Int32)alarmType << 4);
    }

    /// <summary>
    /// The counter is a 24-bit little-endian value at bytes 10-12 of the alarm's half (26-28 for
    /// odd IDs), so it ranges from 0 to 16,777,215.
    /// </summary>
    private UInt32 GetAlarmCounter(AlarmID alarmID)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 10 : 26;
      return (UInt32)(alarmConfigPages[pageNumber][byteOffset] |
                     (alarmConfigPages[pageNumber][byteOffset + 1] << 8) |
                     (alarmConfigPages[pageNumber][byteOffset + 2] << 16));
    }

    /// <summary>
    /// The threshold follows the counter at bytes 13-15 of the alarm's half (29-31 for odd IDs),
    /// also 24-bit little-endian; for odd IDs it ends at the page's last byte.
    /// </summary>
    private UInt32 GetAlarmThreshold(AlarmID alarmID)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 13 : 29;
      return (UInt32)(alarmConfigPages[pageNumber][byteOffset] |
                     (alarmConfigPages[pageNumber][byteOffset + 1] << 8) |
                     (alarmConfigPages[pageNumber][byteOffset + 2] << 16));
    }

    /// <summary>
    /// Only the low 24 bits are stored, so a value such as 0x01000005 reads back from
    /// GetAlarmThreshold as 5.
    /// </summary>
    private void SetAlarmThreshold(AlarmID alarmID, UInt32 value)
    {
      UInt32 id = (UInt32)alarmID;
      UInt32 pageNumber = id / 2;
      Int32 byteOffset = (id % 2 == 0) ? 13 : 29;
      alarmConfigPages[pageNumber][byteOffset] = (byte)value;
      alarmConfigPages[pageNumber][byteOffset + 1] = (byte)(value >> 8);
      alarmConfigPages[pageNumber][byteOffset + 2] = (byte)(value >> 16);
    }

    /// <summary>
    /// Sets the status of the alarm at the given ID.
    /// </summary>
    protected void SetAlarmStatus(AlarmID alarmID, AlarmStatus alarmStatus)
    {
      // Undefined or unsupported IDs are ignored silently here, whereas SetAlarm reports them
      // through its return value.
      if (Enum.IsDefined(typeof(AlarmID), alarmID) &&
          GetSupportedAlarmIDs().Contains(alarmID))
      {
        Int32 id = (Int32)alarmID;
        // Byte 4 of userConfigPages[1] is a bitmask with one bit per alarm ID. Example: Alarm6
        // (value 5) uses mask 0x20.
        if (alarmStatus.isTriggered)
          userConfigPages[1][4] |= (byte)(1 << id);
        else
          userConfigPages[1][4] &= (byte)~(1 << id);
        // Trigger times are four-byte slots starting at byte 5, so Alarm1 uses bytes 5-8 and
        // Alarm6 bytes 25-28; InitializeForConfiguration clears exactly this span together with
        // the mask byte.
        Int32 baseIndex = 5 + id * 4;
        Utilities.AssignBytes(userConfigPages[1], baseIndex, Utilities.DateTimeToSeconds(alarmStatus.triggerTime), 4);
      }
    }

    #endregion

    #region Certificate Methods

    /// <summary>
    /// Helper method to assign certificate data to the monitor.
    /// </summary>
    private void GenerateCertificate()
    {
      // Decodes each sensor's five-page certificate block into Certificate, the inverse of
      // GenerateCertificatePages. Page 0 of a block holds the tester name and date; page 1 the
      // time, tolerances and setpoints; page 2 the data file name and pass flag; page 3 the
      // station, chamber serial and logger name; page 4 three setpoint times.
      // CopyConfigurationPages calls it once fresh pages are in place.
      ASCIIEncoding ascii = new ASCIIEncoding();
      UInt32 pageNumber = 0;

      // reminder: SensorIndex is a zero based index starting at Sensor1 which is zero
      foreach (SensorIndex sensorIndex in Enum.GetValues(typeof(SensorIndex)))
      {
        // The tester name occupies bytes 0-21 of the block's first page.
        Certificate.SetTesterName(sensorIndex, Utilities.BytesToString(
          certificatePages[pageNumber], 0, 22, ascii));
        // The date (bytes 22-31 of page 0) and the 11-character time (bytes 0-10 of the next page)
        // are joined with a space into the same format that GenerateCertificatePages writes.
        string dateTimeStr = ascii.GetString(certificatePages[pageNumber], 22, 10) +
          " " + ascii.GetString(certificatePages[pageNumber + 1], 0, 11);
        try
        {
          // ParseExact fails on a block that was never written, such as all zeros, and the catch
          // records DateTime.MinValue instead of abandoning the rest of the decode.
          Certificate.SetTestDateTime(sensorIndex, DateTime.ParseExact(dateTimeStr,
            "MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture));
        }
        catch (Exception)
        { // possibly parsing fouled, so record the worst possible time
          Certificate.SetTestDateTime(sensorIndex, DateTime.MinValue);
        }
        // Tolerances are single bytes counting tenths, so byte value 5 becomes 0.5 and the range
        // is 0.0 to 25.5.
        Certificate.SetStandardTolerances(sensorIndex, new float[] {
            certificatePages[pageNumber + 1][11] / 10.0f,
            certificatePages[pageNumber + 1][12] / 10.0f,
            certificatePages[pageNumber + 1][13] / 10.0f,
          });
        Certificate.SetMonitorTolerances(sensorIndex, new float[]{
            certificatePages[pageNumber + 1][14] / 10.0f,
            certificatePages[pageNumber + 1][15] / 10.0f,
            certificatePages[pageNumber + 1][16] / 10.0f,
          });
        // Each setpoint is a byte pair whose higher-indexed byte is passed first, mirroring the
        // argument order GenerateCertificatePages uses with SetpointToBytes.
        Certificate.SetNistSetpoints(sensorIndex, new float[]{
            Utilities.BytesToSetpoint(certificatePages[pageNumber + 1][18],
              certificatePages[pageNumber + 1][17]),
            Utilities.BytesToSetpoint(certificatePages[pageNumber + 1][20],
              certificatePages[pageNumber + 1][19]),
            Utilities.BytesToSetpoint(certificatePages[pageNumber + 1][22],
              certificatePages[pageNumber + 1][21]),
          });
        Certificate.SetMonitorSetpoints(sensorIndex, new float[]{
            Utilities.BytesToSetpoint(certificatePages[pageNumber + 1][24],
              certificatePages[pageNumber + 1][23]),
            Utilities.BytesToSetpoint(certificatePages[pageNumber + 1][26],
              certificatePages[pageNumber + 1][25]),
            Utilities.BytesToSetpoint(certificatePages[pageNumber + 1][28],
              certificatePages[pageNumber + 1][27]),
          });
        // Page 2 holds a 30-byte file name, and byte 30 equal to 1 marks a pass; any other value
        // counts as failed.
        Certificate.SetNistDataFileName(sensorIndex, Utilities.BytesToString(
          certificatePages[pageNumber + 2], 0, 30, ascii));
        Certificate.SetPassed(sensorIndex, certificatePages[pageNumber + 2][30] == 1);
        // Page 3 holds the station number at byte 0, the chamber serial at bytes 1-8 and the
        // logger name at bytes 9-28.
        Certificate.SetChamberStationNumber(sensorIndex, certificatePages[pageNumber + 3][0]);
        Certificate.SetChamberSerialNumber(sensorIndex, Utilities.BytesToString(
          certificatePages[pageNumber + 3], 1, 8, ascii));
        Certificate.SetLoggerName(sensorIndex, Utilities.BytesToString(
          certificatePages[pageNumber + 3], 9, 20, ascii));
        DateTime[] setpointTimes = new DateTime[3];
        // Page 4 holds three eight-character HH:mm:ss times at offsets 0, 8 and 16; a time that
        // fails to parse becomes DateTime.MinValue without affecting the other two.
        for (Int32 i = 0, byteOffset = 0; i < 3; ++i, byteOffset += 8)
        {
          try
          {
            dateTimeStr = Utilities.BytesToString(certificatePages[pageNumber + 4],
              byteOffset, 8, ascii);
            setpointTimes[i] = DateTime.ParseExact(dateTimeStr, "HH:mm:ss",
              CultureInfo.InvariantCulture);
          }
          catch (Exception)
          {
            setpointTimes[i] = DateTime.MinValue;
          }
        }
        Certificate.SetSetpointTimes(sensorIndex, setpointTimes);
        // Blocks are consecutive, so the second sensor starts at page 5.
        pageNumber += 5;
      }
    }

    /// <summary>
    /// Helper method to write the monitor's certificate data into the certificate pages.
    /// </summary>
    internal void GenerateCertificatePages()
    {
      // Writes Certificate's data for each sensor into the certificate pages, using the layout
      // GenerateCertificate reads. A sensor with no data gets its five pages replaced with zeroed
      // arrays.
      UInt32 pageNumber = 0;
      ASCIIEncoding ascii = new ASCIIEncoding();

      foreach (SensorIndex sensorIndex in Enum.GetValues(typeof(SensorIndex)))
      {
        CertificateData certData = Certificate.GetCertificateData(sensorIndex);
        if (certData != null)
        {
          // Padding with NULs and then copying exactly 22 characters keeps the field fixed-width:
          // shorter names are NUL-filled and longer names are cut at 22.
          string text = certData.TesterName.PadRight(22, '\0');
          ascii.GetBytes(text, 0, 22, certificatePages[pageNumber], 0);
          // Invariant culture keeps the date at ten characters and the time at eleven ('hh:mm:ss
          // tt' with AM or PM), matching the spans GenerateCertificate parses.
          text = certData.TestDateTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
          ascii.GetBytes(text, 0, 10, certificatePages[pageNumber], 22);
          text = certData.TestDateTime.ToString("hh:mm:ss tt", CultureInfo.InvariantCulture);
          ascii.GetBytes(text, 0, 11, certificatePages[pageNumber + 1], 0);

          float[] standardTolerances = certData.StandardTolerances.ToArray();
          float[] monitorTolerances = certData.MonitorTolerances.ToArray();
          float[] nistSetpoints = certData.NistSetpoints.ToArray();
          float[] monitorSetpoints = certData.MonitorSetpoints.ToArray();
          // Example: a tolerance of 0.5 becomes (0.5 + 0.005) * 10 = 5.05, cast to 5. The added
          // 0.005 lifts a value like 0.29999 to 3 rather than 2, because the cast truncates toward
          // zero.
          for (Int32 i = 0; i < 3; ++i)
          {
            certificatePages[pageNumber + 1][11 + i] = (byte)((standardTolerances[i] + 0.005) * 10.0);
            certificatePages[pageNumber + 1][14 + i] = (byte)((monitorTolerances[i] + 0.005) * 10.0);
            // SetpointToBytes fills the pair with the higher index passed by ref and the lower by
            // out, the same pairing GenerateCertificate decodes.
            Utilities.SetpointToBytes(nistSetpoints[i], ref certificatePages[pageNumber + 1][18 + 2 * i],
              out certificatePages[pageNumber + 1][17 + 2 * i]);
            Utilities.SetpointToBytes(monitorSetpoints[i], ref certificatePages[pageNumber + 1][24 + 2 * i],
              out certificatePages[pageNumber + 1][23 + 2 * i]);
          }

          text = certData.NistDataFileName.PadRight(30, '\0');
          ascii.GetBytes(text, 0, 30, certificatePages[pageNumber + 2], 0);
          // Passed is stored as 1 or 0 in byte 30 of page 2.
          certificatePages[pageNumber + 2][30] = (byte)(certData.Passed ? 1 : 0);
          certificatePages[pageNumber + 3][0] = certData.ChamberStationNumber;
          text = certData.ChamberSerialNumber.PadRight(8, '\0');
          ascii.GetBytes(text, 0, 8, certificatePages[pageNumber + 3], 1);
          text = certData.LoggerName.PadRight(20, '\0');
          ascii.GetBytes(text, 0, 20, certificatePages[pageNumber + 3], 9);

          DateTime[] setpointTimes = certData.SetpointTimes.ToArray();
          // Each setpoint time is formatted to exactly eight characters and written at offsets 0,
          // 8 and 16 of the block's last page; the date part is dropped.
          for (Int32 i = 0, byteOffset = 0; i < 3; ++i, byteOffset += 8)
          {
            text = setpointTimes[i].ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            ascii.GetBytes(text, 0, 8, certificatePages[pageNumber + 4], byteOffset);
          }
        }
        else
        { // no certificate for this sensor, so clear its pages
          // Replacing the arrays keeps every page at 32 bytes, so the length and copy arithmetic
          // in GetConfigurationAreaLength and CopyConfigurationPages stays unchanged.
          for (UInt32 page = pageNumber; page < pageNumber + 5; ++page)
            certificatePages[page] = new byte[32];
        }
        // The block index advances even for cleared sensors, so each sensor keeps its fixed five
        // pages.
        pageNumber += 5;
      }
    }
    #endregion

    #region Page Methods

    /// <summary>
    /// These four accessors expose the page groups through GetPage, in the same groups that
    /// CopyConfigurationPages fills.
    /// </summary>
    internal List<byte[]> GetAlarmConfigPages()
    {
      return GetPage(alarmConfigPages);
    }

    internal List<byte[]> GetPasswordConfigPages()
    {
      return GetPage(passwordPages);
    }

    internal List<byte[]> GetProgrammerNamePages()
    {
      return GetPage(programmerNamePage);
    }

    internal List<byte[]> GetCertificatePages()
    {
      return GetPage(certificatePages);
    }
    #endregion

    #region Overriden Methods

    /// <summary>
    /// Adds the 32-byte pages of all four groups to the base length: with the constructor's counts
    /// that is (3 + 1 + 1 + 10) × 32 = 480 bytes. CopyConfigurationPages must consume exactly this
    /// many bytes after the base pages.
    /// </summary>
    protected override Int32 GetConfigurationAreaLength()
    {
      Int32 length = base.GetConfigurationAreaLength();
      foreach (byte[] page in alarmConfigPages.Values)
        length += page.Length;
      foreach (byte[] page in passwordPages.Values)
        length += page.Length;
      foreach (byte[] page in programmerNamePage.Values)
        length += page.Length;
      foreach (byte[] page in certificatePages.Values)
        length += page.Length;
      return length;
    }
    #endregion

    #region XML Reading/Writing Methods

    /// <summary>
    /// Copies response bytes into the pages starting at nStart: the base pages first, then the
    /// alarm, password, programmer name and certificate pages in that order. Returns the offset
    /// just past the last byte consumed. The response must be long enough for every page, or
    /// Array.Copy throws.
    /// </summary>
    protected override Int32 CopyConfigurationPages(byte[] response, Int32 nStart, Object parameter = null)
    {
      nStart = base.CopyConfigurationPages(response, nStart);
      // The loops walk each dictionary's values, so the page order in the response must match the
      // order these loops visit them; GetConfigurationAreaLength counts the same groups.
      foreach (byte[] page in alarmConfigPages.Values)
      {
        Array.Copy(response, nStart, page, 0, page.Length);
        nStart += page.Length;
      }
      foreach (byte[] page in passwordPages.Values)
      {
        Array.Copy(response, nStart, page, 0, page.Length);
        nStart += page.Length;
      }
      foreach (byte[] page in programmerNamePage.Values)
      {
        Array.Copy(response, nStart, page, 0, page.Length);
        nStart += page.Length;
      }
      foreach (byte[] page in certificatePages.Values)
      {
        Array.Copy(response, nStart, page, 0, page.Length);
        nStart += page.Length;
      }

      // Decoding runs only after every certificate page is filled, because each sensor's fields
      // span five pages.
      GenerateCertificate(); // this should be done here so all collected certificates are type of this device
      return nStart;
    }

    /// <summary>
    /// Extends the base XML with the flag settings, passwords, programmer name, per-alarm data and
    /// current time; PopulateFromXml reads the same element names back.
    /// </summary>
    protected override XDocument GetXDocument(CultureInfo xmlCulture)
    {
      XDocument xdoc = base.GetXDocument(xmlCulture);

      // Each flag is written as a bool read from its bit in the page bytes; PdfFileCreation is
      // written by enum name.
      xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration").Add(
        new XElement("TimeZoneOffset", TimeZoneOffset),
        new XElement("Add1PercentRH", Add1PercentRH),
        new XElement("Add2PercentRH", Add2PercentRH),
        new XElement("TemperatureCompensationDisable", TempCompensationDisable),
        new XElement("IdealTemperatureRangeEnable", IdealTempRangeEnable),
        new XElement("PrintCertificateEnable", PrintCertificateEnable),
        new XElement("LcdHeartbeatIcon", LcdHeartbeatIcon),
        new XElement("TtvFileCreationDisable", TtvFileCreationDisable),
        new XElement("TimeZoneShiftEnable", TimeZoneShiftEnable),
        new XElement("TimeZoneDaylightEnable", TimeZoneDaylightEnable),
        new XElement("PdfFileCreationOption", PdfFileCreation));

      // Activation energy is held as an integer in thousandths and written as a decimal in the XML
      // culture, so 83144 becomes 83.144, which PopulateFromXml multiplies back by 1000.
      xdoc.Element("Data").Element("Configuration").Element("UserConfiguration").Add(
       new XElement("LcdStartupDelayIconEnable", LcdStartupDelayIconEnable),
       new XElement("StopButtonReconfigureEnable", StopButtonReconfigureEnable),
       new XElement("ShippingInformationEnable", ShippingInformationEnable),
       new XElement("MktActivationEnergy", string.Format(xmlCulture, "{0}", MktActivationEnergy / 1000.0)),
       new XElement("IdealRangeHigh", IdealRangeHigh),
       new XElement("IdealRangeLow", IdealRangeLow));

      xdoc.Element("Data").Element("Configuration").Add(
        new XElement("Passwords",
          new XElement("ConfigurationPassword", ConfigurationPassword),
          new XElement("DownloadPassword", DownloadPassword)));

      xdoc.Element("Data").Element("UserInformation").AddAfterSelf(
        new XElement("ProgrammerName", this.ProgrammerName));

      // The sensor unit is %RH for humidity and F otherwise; setpoints are kept in Fahrenheit, and
      // old XML readings in Celsius are converted on input.
      xdoc.Element("Data").Element("Sensor").Add(
        new XElement("SensorType", PrimarySensorTypeID),
        new XElement("SensorUnit", (PrimarySensorTypeID == SensorTypeID.HUMIDITY) ? "%RH" : "F"),
        new XElement("Alarms"));

      // Alarm elements are numbered from 1 in the order GetSupportedAlarmIDs returns, and
      // PopulateFromXml matches on that same number. The Value calls succeed because every listed
      // ID is supported.
      int count = 1;
      foreach (AlarmID alarmID in GetSupportedAlarmIDs())
      {
        Alarm alarm = GetAlarm(alarmID).Value;
        xdoc.Element("Data").Element("Sensor").Element("Alarms").Add(
          new XElement("Alarm", new XAttribute("number", count),
            new XElement("AlarmEnabled", alarm.IsEnabled),
            new XElement("LogicEqual", alarm.LogicEqual),
            new XElement("AlarmType", alarm.Type),
            new XElement("AlarmTriggered", GetAlarmStatus(alarmID).Value.isTriggered),
            new XElement("AlarmTriggerTime", GetAlarmStatus(alarmID).Value.triggerTime.ToString(xmlCulture)),
            new XElement("AlarmSetpoints",
              new XElement("HiSetpoint1", alarm.HiSetpoint1),
              new XElement("LoSetpoint1", alarm.LoSetpoint1),
              new XElement("HiSetpoint2", alarm.HiSetpoint2),
              new XElement("LoSetpoint2", alarm.LoSetpoint2)),
            new XElement("AlarmCounter", alarm.Counter),
            new XElement("AlarmTimeThreshold", alarm.TimeThreshold)));
        ++count;
      }

      // Rewrites each SetpointTime element to a time-only HH:mm:ss value parsed with the same
      // culture; text that doesn't parse makes DateTime.Parse throw.
      string descDateFormat = "HH:mm:ss";
      foreach (XElement el in xdoc.Descendants("SetpointTime"))
      {
        DateTime setpointTime = DateTime.Parse(el.Value, xmlCulture);
        el.Value = setpointTime.ToString(descDateFormat, xmlCulture);
      }

      // add current time
      xdoc.Element("Data").Element("StatusWhenRead").Element("CurrentTime").SetValue(Information.CurrentTime.ToString(xmlCulture));
      return xdoc;
    }

    #endregion

    #region TTV/TTX Methods

    /// <summary>
    /// Extends the base TTV/TTX document with the programmer name, the ideal range, per-alarm
    /// ranges and certificate data; PopulateFromTtv reads these attributes back.
    /// </summary>
    protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
    {
      XDocument xml = base.CreateTtxTtv(xmlCulture);

      // add stuff before monitor sensors element
      xml.Element("MonitorData").Element("Monitor").Element("ConfigurationNotes").AddAfterSelf(
          new XElement("ProgrammerName",
            new XAttribute("V", this.ProgrammerName)));

      // The format '###.0' gives one decimal but no leading zero, so 0 becomes ".0" and -2 becomes
      // "-2.0". ActEnergy is the raw thousandths integer, unlike the XML export, which divides by
      // 1000.
      XElement multiAlarms = new XElement("MultiAlarms",
        new XAttribute("IdealLow", IdealRangeLow.ToString("###.0", xmlCulture)),
        new XAttribute("IdealHigh", IdealRangeHigh.ToString("###.0", xmlCulture)),
        new XAttribute("IdealEnable", IdealTempRangeEnable.ToString()),
        new XAttribute("ActEnergy", MktActivationEnergy));

      // add xml for note alarms for monitor
      int count = 1;
      foreach (AlarmID alarmID in GetSupportedAlarmIDs())
      {
        Alarm alarm = GetAlarm(alarmID).Value;
        XElement multiAlarm = new XElement("MultiAlarm",
          new XAttribute("AlarmNumber", count),
          new XAttribute("Type", Convert.ToInt16(alarm.Type)),
          new XAttribute("Threshold", alarm.TimeThreshold),
          new XAttribute("Enabled", alarm.IsEnabled),
          new XAttribute("LogicalEqual", alarm.LogicEqual),
          new XAttribute("Triggered", GetAlarmStatus(alarmID).Value.isTriggered),
          new XAttribute("TriggerTime", GetAlarmStatus(alarmID).Value.triggerTime.ToString(xmlCulture)));

        // Range strings default to empty, so types with no case below, such as the degree-minute
        // types 12-15, write empty LowRange and HighRange attributes, which PopulateFromTtv reads
        // back as 0.
        string hiRange1, loRange1;
        hiRange1 = loRange1 = string.Empty;

        // High-limit types export only the high setpoint, low-limit types only the low one, and
        // range types both; the case numbers are AlarmType values.
        switch (Convert.ToInt16(alarm.Type))
        {
          case 1: //HighTempLimitSingle
          case 2: //HighTempLimitCumulative
          case 10: //MktHighAlarmLimit
            hiRange1 = alarm.HiSetpoint1.ToString("###.0", xmlCulture);
            break;

          case 3: //LowTempLimitSingle
          case 4: //LowTempLimitCumulative
          case 11: //MktLowAlarmLimit
            loRange1 = alarm.LoSetpoint1.ToString("###.0", xmlCulture);
            break;

          case 5: //SingleTempRangeSingle
          case 6: //SingleTempRangeCumulative
          case 7: //DualTempRangeSingle
          case 8: //DualTempRangeCumulative
            hiRange1 = alarm.HiSetpoint1.ToString("###.0", xmlCulture);
            loRange1 = alarm.LoSetpoint1.ToString("###.0", xmlCulture);
            break;

          case 9: //TimeOnly
            break;
        }

        // Time-only alarms (type 9) get no AlarmRanges element; every other type gets range 1, and
        // the dual-range types also get range 2 from the second setpoint pair.
        if (!(Convert.ToInt16(alarm.Type) == 9))
        {
          XElement alarmRanges = new XElement("AlarmRanges",
              new XElement("AlarmRange", new XAttribute("RangeNumber", "1"),
                new XAttribute("LowRange", loRange1),
                new XAttribute("HighRange", hiRange1)));
          if (alarm.Type == AlarmType.DualTempRangeSingle || //DualTempRangeSingle
              alarm.Type == AlarmType.DualTempRangeCumulative) //DualTempRangeCumulative
          {
            alarmRanges.Add(new XElement("AlarmRange", new XAttribute("RangeNumber", "2"),
                new XAttribute("LowRange", alarm.LoSetpoint2.ToString("###.0", xmlCulture)),
                new XAttribute("HighRange", alarm.HiSetpoint2.ToString("###.0", xmlCulture))));
          }
          multiAlarm.Add(alarmRanges);
        }
        multiAlarms.Add(multiAlarm);
        ++count;
      }
      // The MultiAlarms element goes under the first Sensor element of the Sensors list in the
      // base document.
      xml.Element("MonitorData").Element("Monitor").Element("Sensors").Element("Sensor").Add(multiAlarms);

      // add certificate data
      CertificateData certData = Certificate.GetCertificateData(SensorIndex.Sensor1);
      // Certificate data for the first sensor is always exported, and each calibration array is
      // indexed 0-2, matching the three points stored per sensor in the certificate pages.
      XElement monitorCertification = new XElement("MonitorCertification",
          new XAttribute("Enabled", PrintCertificateEnable),
          new XElement("Sensors",
              new XElement("Sensor",
                new XAttribute("number", 1),
                new XAttribute("SensorType", GetSensorType(PrimarySensorTypeID)),
                new XAttribute("TesterName", certData.TesterName),
                new XAttribute("DateValidated", DateTimeConvertToDesc(certData.TestDateTime)),
                new XAttribute("NistDataName", "NIST Chamber# " + certData.ChamberStationNumber +
                  " Logger Name: Logger# " + certData.LoggerName + " Probe# " + certData.ChamberSerialNumber),
                new XAttribute("Passed", certData.Passed),
                new XElement("StandardReading",
                  new XAttribute("Point1", certData.NistSetpoints.ToArray()[0]),
                  new XAttribute("Point2", certData.NistSetpoints.ToArray()[1]),
                  new XAttribute("Point3", certData.NistSetpoints.ToArray()[2])),
                new XElement("Tolerance",
                  new XAttribute("Point1", certData.StandardTolerances.ToArray()[0]),
                  new XAttribute("Point2", certData.StandardTolerances.ToArray()[1]),
                  new XAttribute("Point3", certData.StandardTolerances.ToArray()[2])),
                new XElement("TestResult",
                  new XAttribute("Point", 1),
                  new XAttribute("Reading", certData.MonitorSetpoints.ToArray()[0]),
                  new XAttribute("Variance", certData.MonitorTolerances.ToArray()[0])),
                new XElement("TestResult",
                  new XAttribute("Point", 2),
                  new XAttribute("Reading", certData.MonitorSetpoints.ToArray()[1]),
                  new XAttribute("Variance", certData.MonitorTolerances.ToArray()[1])),
                new XElement("TestResult",
                  new XAttribute("Point", 3),
                  new XAttribute("Reading", certData.MonitorSetpoints.ToArray()[2]),
                  new XAttribute("Variance", certData.MonitorTolerances.ToArray()[2])))));

      // A second certificate sensor is added only when the secondary sensor is enabled.
      if (SecondarySensorEnabled)
      {
        certData = Certificate.GetCertificateData(SensorIndex.Sensor2);
        XElement sensorCertSensor2 = new XElement("Sensor",
            new XAttribute("number", 2),
            new XAttribute("SensorType", GetSensorType(PrimarySensorTypeID)),
            new XAttribute("TesterName", certData.TesterName),
            new XAttribute("DateValidated", DateTimeConvertToDesc(certData.TestDateTime)),
            new XAttribute("NistDataName", "NIST Chamber# " + certData.ChamberStationNumber +
              " Logger Name: Logger# " + certData.LoggerName + " Probe# " + certData.ChamberSerialNumber),
            new XAttribute("Passed", certData.Passed),
            new XElement("StandardReading",
                new XAttribute("Point1", certData.NistSetpoints.ToArray()[0]),
                new XAttribute("Point2", certData.NistSetpoints.ToArray()[1]),
                new XAttribute("Point3", certData.NistSetpoints.ToArray()[2])),
            new XElement("Tolerance",
                new XAttribute("Point1", certData.StandardTolerances.ToArray()[0]),
                new XAttribute("Point2", certData.StandardTolerances.ToArray()[1]),
                new XAttribute("Point3", certData.StandardTolerances.ToArray()[2])),
            new XElement("TestResult",
                new XAttribute("Point", 1),
                new XAttribute("Reading", certData.MonitorSetpoints.ToArray()[0]),
                new XAttribute("Variance", certData.MonitorTolerances.ToArray()[0])),
            new XElement("TestResult",
                new XAttribute("Point", 2),
                new XAttribute("Reading", certData.MonitorSetpoints.ToArray()[1]),
                new XAttribute("Variance", certData.MonitorTolerances.ToArray()[1])),
            new XElement("TestResult",
                new XAttribute("Point", 3),
                new XAttribute("Reading", certData.MonitorSetpoints.ToArray()[2]),
                new XAttribute("Variance", certData.MonitorTolerances.ToArray()[2])));
        monitorCertification.Element("Sensors").Add(sensorCertSensor2);
      }

      // The certification element is placed right after Sensors, under Monitor, where
      // PopulateFromTtv looks it up.
      xml.Element("MonitorData").Element("Monitor").Element("Sensors").AddAfterSelf(monitorCertification);

      return xml;
    }

    /// <summary>
    /// Reads the older XML layout, where values sit under ConfigData and temperatures may be in
    /// Celsius. Missing values fall back to defaults through ExtractValueOrDefault, but the element
    /// lookups and Single calls require the config, sensor and alarm nodes to exist.
    /// </summary>
    internal override void PopulateFromOldXml(XDocument xdoc, CultureInfo xmlCulture)
    {
      base.PopulateFromOldXml(xdoc, xmlCulture);
      XElement config = xdoc.Element("Data").Element("ConfigData").Element("RennerexCfg");
      XElement configUser = xdoc.Element("Data").Element("ConfigData").Element("UserConfig");
      // Single throws unless exactly one Sensor element has SensorNum 1.
      XElement sensor = xdoc.Root.Descendants("Sensor").Single(e => e.Element("SensorNum").Value == "1");

      TimeZoneOffset = Utilities.ExtractValueOrDefault(config, "TimeZoneOffset", xmlCulture, Convert.ToSByte);
      TtvFileCreationDisable = Utilities.ExtractValueOrDefault(config, "DisableTTVCreation_Enabled", xmlCulture, Convert.ToBoolean);
      TimeZoneShiftEnable = Utilities.ExtractValueOrDefault(config, "PDF_TimeZoneShiftEnabled", xmlCulture, Convert.ToBoolean);
      TimeZoneDaylightEnable = Utilities.ExtractValueOrDefault(config, "PDF_DaylightSavingsShiftEnabled", xmlCulture, Convert.ToBoolean);
      PdfFileCreation = (PdfFileCreationOption)Utilities.FindEnumFromXml(config, "PDFReportCreationConfig", xmlCulture, typeof(PdfFileCreationOption));
      StopButtonReconfigureEnable = Utilities.ExtractValueOrDefault(config, "MonitorResetEnable", xmlCulture, Convert.ToBoolean);
      ShippingInformationEnable = Utilities.ExtractValueOrDefault(configUser, "EnableShipmentDetails", xmlCulture, Convert.ToBoolean);
      LcdHeartbeatIcon = Utilities.ExtractValueOrDefault(config, "DisplayHeartbeatIcon", xmlCulture, Convert.ToBoolean);
      LcdStartupDelayIconEnable = Utilities.ExtractValueOrDefault(configUser, "DisplayStartupDelayIcon", xmlCulture, Convert.ToBoolean);
      float activationEnergy = Utilities.ExtractValueOrDefault(configUser, "MKTActivationEnergy", xmlCulture, Convert.ToSingle);
      // Example: 83.144 becomes 83144, the thousandths unit that MktActivationEnergy stores.
      MktActivationEnergy = Convert.ToUInt32(activationEnergy * 1000, xmlCulture);
      IdealTempRangeEnable = Utilities.ExtractValueOrDefault(sensor, "IdealRangeEnabled", xmlCulture, Convert.ToBoolean);
      PrintCertificateEnable = Utilities.ExtractValueOrDefault(config, "PrintCov", xmlCulture, Convert.ToBoolean);
      // The ideal range and alarm setpoints are converted from Celsius to Fahrenheit when the
      // sensor's unit says Celsius, because the pages hold Fahrenheit values.
      bool isCelsiusUnit = Utilities.IsCelsiusInXml(sensor.Element("Units").Value, "sensor temperature unit");
      // activationEnergy is reused here as a scratch float for the ideal range values.
      activationEnergy = Utilities.ExtractValueOrDefault(sensor, "IdealRangeHigh", xmlCulture, Convert.ToSingle);
      IdealRangeHigh = (isCelsiusUnit) ? Utilities.CelsiusToFahrenheit(activationEnergy) : activationEnergy;
      activationEnergy = Utilities.ExtractValueOrDefault(sensor, "IdealRangeLow", xmlCulture, Convert.ToSingle);
      IdealRangeLow = (isCelsiusUnit) ? Utilities.CelsiusToFahrenheit(activationEnergy) : activationEnergy;

      XElement alarmsXml = sensor.Element("Alarms");
      uint nCount = 1; // alarm numbering starts at 1 in xml
      // Single-limit and range-1 nodes share setpoint slots: the index logic below maps
      // SingleHighTemp and HighRange1 to slot 0 (high 1), SingleLowTemp and LowRange1 to slot 1
      // (low 1), HighRange2 to slot 2 and LowRange2 to slot 3.
      string[] alarmParamNode = new string[] {"SingleHighTemp", "SingleLowTemp",
                                              "HighRange1", "LowRange1",
                                              "HighRange2", "LowRange2",};
      foreach (AlarmID alarmID in GetSupportedAlarmIDs())
      {
        string sAlarmNumberNode = "AlarmNumber";
        XElement alarm = null;

        // Old XML numbers alarms from 1 in an AlarmNumber child, and Single throws when that
        // number is absent or repeated.
        alarm = alarmsXml.Descendants("Alarm").Single(e => e.Element(sAlarmNumberNode).Value == nCount.ToString(xmlCulture));
        AlarmType type = (AlarmType)Utilities.FindEnumFromXml(alarm, "AlarmType", xmlCulture, typeof(AlarmType));
        bool en = Utilities.ExtractValueOrDefault(alarm, "AlarmEnabled", xmlCulture, Convert.ToBoolean);
        bool eq = Utilities.ExtractValueOrDefault(alarm, "LogicalEqualEnabled", xmlCulture, Convert.ToBoolean);
        UInt32 threshold = Utilities.ExtractValueOrDefault(alarm, "Threshold", xmlCulture, Convert.ToUInt32);

        float[] sp = new float[4];
        int originalIndex = 0;
        int adjustedIndex = -2;
        foreach (string node in alarmParamNode)
        {
          // adjustedIndex starts two behind, so the first two nodes use originalIndex 0 and 1, and
          // from the third node on adjustedIndex (0 to 3) is used. Empty text leaves a slot alone,
          // so a non-empty HighRange1 replaces SingleHighTemp in slot 0 because it is read later.
          int index = (adjustedIndex >= 0) ? adjustedIndex : originalIndex;
          // Each of the six node names must exist as a child, or .Value throws.
          string s = alarm.Element(node).Value;
          if (!string.IsNullOrEmpty(s))
          {
            sp[index] = Utilities.ExtractValueOrDefault(alarm, node, xmlCulture, Convert.ToSingle);
            sp[index] = (isCelsiusUnit) ? Utilities.CelsiusToFahrenheit(sp[index]) : sp[index];
          }
          ++originalIndex;
          ++adjustedIndex;
        }

        // SetAlarm returns false for unsupported IDs, but this loop visits only supported ones.
        SetAlarm(alarmID, new Alarm(en, eq, type, sp[0], sp[1], sp[2], sp[3], threshold));

        // alarm status
        bool isTriggered = Utilities.ExtractValueOrDefault(alarm, "AlarmTriggered", xmlCulture, Convert.ToBoolean);
        // Trigger status goes through SetAlarmStatus, which writes the mask bit and the four-byte
        // time in userConfigPages[1].
        DateTime triggerTime = Utilities.ExtractValueOrDefault(alarm, "TimeTriggered", xmlCulture, Convert.ToDateTime);
        SetAlarmStatus(alarmID, new AlarmStatus { isTriggered = isTriggered, triggerTime = triggerTime });
        ++nCount;
      }
    }

    /// <summary>
    /// Reads back what GetXDocument writes. Every element must be present and parsable, since each
    /// value goes straight to Convert without a default. Only configuration is restored here: alarm
    /// trigger status and counters keep whatever the pages already hold.
    /// </summary>
    internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
    {
      base.PopulateFromXml(xdoc, xmlCulture);
      XElement config = xdoc.Element("Data").Element("Configuration").Element("RennerexConfiguration");
      TimeZoneOffset = Convert.ToSByte(config.Element("TimeZoneOffset").Value, xmlCulture);
      Add1PercentRH = Convert.ToBoolean(config.Element("Add1PercentRH").Value, xmlCulture);
      Add2PercentRH = Convert.ToBoolean(config.Element("Add2PercentRH").Value, xmlCulture);
      TempCompensationDisable = Convert.ToBoolean(config.Element("TemperatureCompensationDisable").Value, xmlCulture);
      IdealTempRangeEnable = Convert.ToBoolean(config.Element("IdealTemperatureRangeEnable").Value, xmlCulture);
      PrintCertificateEnable = Convert.ToBoolean(config.Element("PrintCertificateEnable").Value, xmlCulture);
      LcdHeartbeatIcon = Convert.ToBoolean(config.Element("LcdHeartbeatIcon").Value, xmlCulture);
      TtvFileCreationDisable = Convert.ToBoolean(config.Element("TtvFileCreationDisable").Value, xmlCulture);
      TimeZoneShiftEnable = Convert.ToBoolean(config.Element("TimeZoneShiftEnable").Value, xmlCulture);
      TimeZoneDaylightEnable = Convert.ToBoolean(config.Element("TimeZoneDaylightEnable").Value, xmlCulture);
      PdfFileCreation = (PdfFileCreationOption)Utilities.FindEnum(typeof(PdfFileCreationOption), config.Element("PdfFileCreationOption").Value);

      config = xdoc.Element("Data").Element("Configuration").Element("UserConfiguration");
      LcdStartupDelayIconEnable = Convert.ToBoolean(config.Element("LcdStartupDelayIconEnable").Value, xmlCulture);
      StopButtonReconfigureEnable = Convert.ToBoolean(config.Element("StopButtonReconfigureEnable").Value, xmlCulture);
      ShippingInformationEnable = Convert.ToBoolean(config.Element("ShippingInformationEnable").Value, xmlCulture);
      double activationEnergy = Convert.ToDouble(config.Element("MktActivationEnergy").Value, xmlCulture);
      // Convert.ToUInt32 rounds the product to the nearest integer, so 83.144 returns to 83144
      // despite the small error of double arithmetic.
      MktActivationEnergy = Convert.ToUInt32(activationEnergy * 1000);
      IdealRangeHigh = Convert.ToSingle(config.Element("IdealRangeHigh").Value, xmlCulture);
      IdealRangeLow = Convert.ToSingle(config.Element("IdealRangeLow").Value, xmlCulture);

      // The password setters keep 16 characters each, and the ProgrammerName setter keeps 30.
      config = xdoc.Element("Data").Element("Configuration").Element("Passwords");
      ConfigurationPassword = config.Element("ConfigurationPassword").Value;
      DownloadPassword = config.Element("DownloadPassword").Value;

      // programmer name
      ProgrammerName = xdoc.Element("Data").Element("ProgrammerName").Value;

      // alarms
      XElement alarmsXml = xdoc.Element("Data").Descendants("Sensor")
                                .Where(e => e.Attribute("index").Value == SensorIndex.Sensor1.ToString()).Single()
                                  .Element("Alarms");
      // Alarms are matched by the number attribute GetXDocument assigned, in the same
      // GetSupportedAlarmIDs order; the sensor is chosen by an index attribute equal to Sensor1's
      // name.
      int count = 1;
      foreach (AlarmID alarmID in GetSupportedAlarmIDs())
      {
        XElement alarm = alarmsXml.Descendants("Alarm").Single(e => e.Attribute("number").Value == count.ToString());
        // A fresh Alarm has Counter 0, but SetAlarm does not write counters, so the stored counter
        // bytes stay as they are.
        Alarm alarmStruct = new Alarm();
        alarmStruct.IsEnabled = Convert.ToBoolean(alarm.Element("AlarmEnabled").Value, xmlCulture);
        alarmStruct.LogicEqual = Convert.ToBoolean(alarm.Element("LogicEqual").Value, xmlCulture);
        alarmStruct.Type = (AlarmType)Utilities.FindEnum(typeof(AlarmType), alarm.Element("AlarmType").Value);
        alarmStruct.HiSetpoint1 = Convert.ToSingle(alarm.Element("AlarmSetpoints").Element("HiSetpoint1").Value, xmlCulture);
        alarmStruct.LoSetpoint1 = Convert.ToSingle(alarm.Element("AlarmSetpoints").Element("LoSetpoint1").Value, xmlCulture);
        alarmStruct.HiSetpoint2 = Convert.ToSingle(alarm.Element("AlarmSetpoints").Element("HiSetpoint2").Value, xmlCulture);
        alarmStruct.LoSetpoint2 = Convert.ToSingle(alarm.Element("AlarmSetpoints").Element("LoSetpoint2").Value, xmlCulture);
        alarmStruct.TimeThreshold = Convert.ToUInt32(alarm.Element("AlarmTimeThreshold").Value, xmlCulture);

        SetAlarm(alarmID, alarmStruct);
        ++count;
      }
    }

    /// <summary>
    /// Reads the attributes CreateTtxTtv writes and accepts documents without ProgrammerName,
    /// ActEnergy, LogicalEqual, TriggerTime (TimeTriggered is tried instead) or AlarmRanges.
    /// </summary>
    internal override void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
    {
      base.PopulateFromTtv(xdoc, xmlCulture);

      XElement monitorXml = xdoc.Root.Element("Monitor");

      XElement programmerName = monitorXml.Element("ProgrammerName");
      if (programmerName != null)
        this.ProgrammerName = programmerName.Attribute("V").Value;

      // Single throws unless exactly one Sensor element has Num 1.
      XElement sensorXml1 = monitorXml.Element("Sensors").Elements("Sensor").Single(elem => elem.Attribute("Num").Value == "1");
      XElement alarmsXml = sensorXml1.Element("MultiAlarms");
      IdealRangeHigh = Convert.ToSingle(alarmsXml.Attribute("IdealHigh").Value, xmlCulture);
      IdealRangeLow = Convert.ToSingle(alarmsXml.Attribute("IdealLow").Value, xmlCulture);
      IdealTempRangeEnable = Convert.ToBoolean(alarmsXml.Attribute("IdealEnable").Value, xmlCulture);

      XAttribute actEnergy = alarmsXml.Attribute("ActEnergy");
      // Without ActEnergy, the activation energy already in the pages is kept; when present, the
      // value is the raw thousandths integer.
      if (actEnergy != null)
        MktActivationEnergy = Convert.ToUInt32(actEnergy.Value);

      // multi alarms
      foreach (XElement alarmXml in alarmsXml.Elements("MultiAlarm"))
      {
        // AlarmNumber is 1-based, so 1 maps to AlarmID value 0 (Alarm1); FindEnum is given the
        // numeric string.
        int nAlarmIndex = Convert.ToInt32(alarmXml.Attribute("AlarmNumber").Value, xmlCulture) - 1;
        AlarmID alarmID = (AlarmID)Utilities.FindEnum(typeof(AlarmID), nAlarmIndex.ToString());
        AlarmType type = (AlarmType)Utilities.FindEnum(typeof(AlarmType), alarmXml.Attribute("Type").Value);
        UInt32 threshold = Convert.ToUInt32(alarmXml.Attribute("Threshold").Value, xmlCulture);
        bool enable = Convert.ToBoolean(alarmXml.Attribute("Enabled").Value, xmlCulture);
        XAttribute logicE = alarmXml.Attribute("LogicalEqual"); // may or may not exist
        // A missing or empty LogicalEqual attribute means false.
        bool logicEqual = (logicE == null || (string.IsNullOrEmpty(logicE.Value))) ? false :
          Convert.ToBoolean(logicE.Value, xmlCulture);
        bool isTriggered = Convert.ToBoolean(alarmXml.Attribute("Triggered").Value, xmlCulture);
        // Falls back to the TimeTriggered name when TriggerTime is absent; with neither, or with
        // text that doesn't parse, the time is SecondsToDateTime(0).
        XAttribute triggerTimeAttrib = alarmXml.Attribute("TriggerTime") ?? alarmXml.Attribute("TimeTriggered");
        DateTime triggerTime = Utilities.SecondsToDateTime(0);
        if (triggerTimeAttrib != null)
          if (!DateTime.TryParse(triggerTimeAttrib.Value, xmlCulture, DateTimeStyles.None, out triggerTime))
            triggerTime = Utilities.SecondsToDateTime(0);
        float hiSetpoint1 = 0.0f, loSetpoint1 = 0.0f, hiSetpoint2 = 0.0f, loSetpoint2 = 0.0f;
        XElement setpointsXml = alarmXml.Element("AlarmRanges");
        if (setpointsXml != null)
        {
          foreach (XElement setpoint in setpointsXml.Elements("AlarmRange"))
          {
            float low, high;
            // Range text that doesn't parse, including the empty strings written for types without
            // ranges, becomes 0.
            if (!float.TryParse(setpoint.Attribute("LowRange").Value, NumberStyles.Float, xmlCulture, out low))
              low = 0;
            if (!float.TryParse(setpoint.Attribute("HighRange").Value, NumberStyles.Float, xmlCulture, out high))
              high = 0;
            // Only range numbers 1 and 2 are used; other numbers are skipped, and setpoints
            // without a range stay 0.
            switch (setpoint.Attribute("RangeNumber").Value)
            {
              case "1":
                loSetpoint1 = low;
                hiSetpoint1 = high;
                break;
              case "2":
                loSetpoint2 = low;
                hiSetpoint2 = high;
                break;
            }
          }
        }

        // IDs this device doesn't support are dropped here, because SetAlarm and SetAlarmStatus
        // both ignore them.
        SetAlarm(alarmID, new Alarm(enable, logicEqual, type, hiSetpoint1, loSetpoint1, hiSetpoint2, loSetpoint2, threshold));
        SetAlarmStatus(alarmID, new AlarmStatus { isTriggered = isTriggered, triggerTime = triggerTime });
      }

      // A MonitorCertification element with an Enabled attribute must exist; its sensor entries
      // are loaded by Certificate.PopulateFromTtv.
      XElement monitorCertification = xdoc.Root.Element("Monitor").Element("MonitorCertification");
      PrintCertificateEnable = Convert.ToBoolean(monitorCertification.Attribute("Enabled").Value, xmlCulture);
      Certificate.PopulateFromTtv(xdoc, xmlCulture);
    }
    #endregion

    #region Device Response Methods

    /// <summary>
    /// Processes the monitor's response to get information.
    /// </summary>
    internal void SetMonitorInformation(byte[] response)
    {
      // A response of any other length is ignored, and Information keeps its previous value.
      if (response.Length != 61)
        return;

      // The current time is a 32-bit little-endian seconds count in the last four bytes (57-60),
      // converted by SecondsToDateTime.
      uint timeInSec = (uint)(response[57] | response[58] << 8 |
                              response[59] << 16 | response[60] << 24);

      // Multi-byte fields are little-endian. Serial and trip numbers are 32-bit at bytes 4-7 and
      // 8-11 and become decimal strings; the interval and start-up delay are 24-bit at 16-18 and
      // 19-21. The command byte keeps only its low five bits, and out-of-range EEPROM or state
      // values become UNKNOWN. The passwords are 16-byte ASCII at 25 and 41. Example: bytes 4-7 of
      // 0x39, 0x30, 0, 0 give serial "12345".
      MonitorInformation info = new MonitorInformation
      {
        ProductID = (ushort)((response[1] << 8) | response[0]),
        FirmwareVersion = (ushort)((response[3] << 8) | response[2]),
        SerialNumber = ((uint)(response[7] << 24) | (uint)(response[6] << 16) |
                        (uint)(response[5] << 8) | response[4]).ToString(),
        TripNumber = ((uint)(response[11] << 24) | (uint)(response[10] << 16) |
                      (uint)(response[9] << 8) | response[8]).ToString(),
        EepromSize = (Enum.IsDefined(typeof(EepromSize), (int)response[12])) ?
          (EepromSize)response[12] : EepromSize.UNKNOWN,
        CommandByte = (Enum.IsDefined(typeof(State), (response[13] & 0x1F))) ?
          (State)(response[13] & 0x1F) : State.UNKNOWN,
        CustomerResets = (ushort)((response[15] << 8) | response[14]),
        MeasurementInterval = (UInt32)(response[18] << 16 | response[17] << 8 | response[16]),
        StartUpDelay = (UInt32)(response[21] << 16 | response[20] << 8 | response[19]),
        NumberOfDataPoints = (ushort)(response[23] << 8 | response[22]),
        AlarmStatus = response[24],
        ConfigPassword = Utilities.BytesToString(response, 25, 16, new ASCIIEncoding()),
        DownloadPassword = Utilities.BytesToString(response, 41, 16, new ASCIIEncoding()),
        CurrentTime = Utilities.SecondsToDateTime(timeInSec)
      };

      Information = info;
    }

    /// <summary>
    /// Processes the monitor's response to get all of its multi alarm status.
    /// </summary>
    internal void SetMultiAlarmStatus(byte[] status)
    {
      // Status responses must be exactly 32 bytes; anything else is ignored.
      if (status.Length != 32)
        return;

      // Each byte is widened to ulong before shifting, so byte 7 shifted by 24 cannot turn
      // negative.
      ulong serialNumber = status[4] | ((ulong)status[5] << 8) |
                           ((ulong)status[6] << 16) | ((ulong)status[7] << 24);
      uint timeInSec = (uint)(status[8] | status[9] << 8 |
                              status[10] << 16 | status[11] << 24);
      // Layout: bytes 0-1 product ID, 2-3 firmware, 8-11 time in seconds, 12-13 last temperature
      // as a setpoint pair, 14 state in its low five bits, 15 alarm status, 16-17 data point
      // count, all little-endian.
      AbstractMultiAlarmStatus _status = new AbstractMultiAlarmStatus
      {
        ProductID = (ushort)(status[0] | status[1] << 8),
        FirmwareVersion = (ushort)(status[2] | status[3] << 8),
        NumericSerialNumber = serialNumber.ToString(),
        CurrentTime = Utilities.SecondsToDateTime(timeInSec),
        LastTemperature = Utilities.BytesToSetpoint(status[13], status[12]),
        CommandByte = (Enum.IsDefined(typeof(State), (status[14] & 0x1F))) ?
          (State)(status[14] & 0x1F) : State.UNKNOWN,
        AlarmStatus = status[15],
        NumberOfDataPoints = (ushort)(status[16] | status[17] << 8),
      };
      MultiAlarmStatus = _status;
    }
    #endregion

    #region Prepare Monitor methods

    /// <summary>
    /// Initializes an instance of AbstractMultiAlarm for configuration.
    /// </summary>
    internal override void InitializeForConfiguration()
    {
      // After the base setup, zeroes the alarm status area and the first data point time, so a new
      // configuration starts with no triggered alarms.
      base.InitializeForConfiguration();
      // The zero buffer clears bytes 4-28 of userConfigPages[1], which hold the alarm bitmask and
      // six trigger times, and bytes 0-15 of userConfigPages[2], which include the first data
      // point time at 12-15; a zero there makes FirstDataPointTime fall back to the base start
      // time.
      byte[] data = new byte[32];

      // clear out the known variables to default
      Array.Copy(data, 0, userConfigPages[1], 4, 25);
      Array.Copy(data, 0, userConfigPages[2], 0, 16);
    }

    // clears out programmer name
    internal void ClearProgrammerName()
    {
      // Iterates over a copy of the keys because the loop replaces pages in the dictionary it
      // walks; the new arrays are zero-filled.
      foreach (uint pgIndex in programmerNamePage.Keys.ToList<uint>())
        programmerNamePage[pgIndex] = new byte[32]; // fill with 0x00
    }

    #endregion

    #region Configuration Properties

    /// <summary>
    /// Gets or sets the time zone offset.
    /// </summary>
    public sbyte TimeZoneOffset
    {
      get
      {
        // Stored as one signed byte, so -5 becomes 0xFB and reads back as -5; the range is -128 to
        // 127.
        return (sbyte)rennerexConfigPages[0][23];
      }
      set
      {
        rennerexConfigPages[0][23] = (byte)value;
      }
    }

    /// <summary>
    /// Gets whether humidity 1% should be added.
    /// </summary>
    public bool Add1PercentRH
    {
      get
      {
        // Byte 25 of the first page packs six flags: bit 0 add 1% RH, bit 1 add 2% RH, bit 2
        // temperature compensation disable, bit 3 ideal range, bit 4 certificate, bit 7 heartbeat
        // icon. Each setter here and below masks only its own bit.
        return (rennerexConfigPages[0][25] & 0x01) != 0;
      }
      internal set
      {
        if (value)
          rennerexConfigPages[0][25] |= 0X01;
        else
          rennerexConfigPages[0][25] &= 0xFE;
      }
    }

    /// <summary>
    /// Gets whether humidity 2% should be added.
    /// </summary>
    public bool Add2PercentRH
    {
      get
      {
        return (rennerexConfigPages[0][25] & 0x02) != 0;
      }
      internal set
      {
        if (value)
          rennerexConfigPages[0][25] |= 0X02;
        else
          rennerexConfigPages[0][25] &= 0xFD;
      }
    }

    /// <summary>
    /// Gets whether temperature compensation is disabled.
    /// </summary>
    public bool TempCompensationDisable
    {
      get
      {
        return (rennerexConfigPages[0][25] & 0x04) != 0;
      }
      internal set
      {
        if (value)
          rennerexConfigPages[0][25] |= 0X04;
        else
          rennerexConfigPages[0][25] &= 0xFB;
      }
    }

    /// <summary>
    /// Gets or sets whether the ideal temperature range should be enabled.
    /// </summary>
    public bool IdealTempRangeEnable
    {
      get
      {
        return (rennerexConfigPages[0][25] & 0x08) != 0;
      }
      set
      {
        if (value)
          rennerexConfigPages[0][25] |= 0X08;
        else
          rennerexConfigPages[0][25] &= 0xF7;
      }
    }

    /// <summary>
    /// Gets or sets whether to print a certificate of verification.
    /// </summary>
    public bool PrintCertificateEnable
    {
      get
      {
        return (rennerexConfigPages[0][25] & 0x10) != 0;
      }
      internal set
      {
        if (value)
          rennerexConfigPages[0][25] |= 0x10;
        else
          rennerexConfigPages[0][25] &= 0xEF;
      }
    }

    /// <summary>
    /// Gets or sets whether to display an icon on the LCD to indicate that the monitor is in cycle.
    /// </summary>
    public bool LcdHeartbeatIcon
    {
      get
      {
        return (rennerexConfigPages[0][25] & 0x80) != 0;
      }
      internal set
      {
        if (value)
          rennerexConfigPages[0][25] |= 0x80;
        else
          rennerexConfigPages[0][25] &= 0x7F;
      }
    }

    /// <summary>
    /// Gets disable creation of TTV files.
    /// </summary>
    public bool TtvFileCreationDisable
    {
      get
      {
        // Byte 26 shares its bits with TimeZoneShiftEnable, TimeZoneDaylightEnable and the
        // three-bit PdfFileCreation field, so each setter touches only its own bits.
        return (rennerexConfigPages[0][26] & 0x02) != 0;
      }
      internal set
      {
        if (value)
          rennerexConfigPages[0][26] |= 0X02;
        else
          rennerexConfigPages[0][26] &= 0xFD;
      }
    }

    /// <summary>
    /// Gets whether the time zone shift is enabled for PDF configuration.
    /// </summary>
    public bool TimeZoneShiftEnable
    {
      get
      {
        return (rennerexConfigPages[0][26] & 0x04) != 0;
      }
      internal set
      {
        if (value)
          rennerexConfigPages[0][26] |= 0X04;
        else
          rennerexConfigPages[0][26] &= 0xFB;
      }
    }

    /// <summary>
    /// Gets whether the daylight savings shift is enabled for PDF configuration.
    /// </summary>
    public bool TimeZoneDaylightEnable
    {
      get
      {
        return (rennerexConfigPages[0][26] & 0x08) != 0;
      }
      set
      {
        if (value)
          rennerexConfigPages[0][26] |= 0X08;
        else
          rennerexConfigPages[0][26] &= 0xF7;
      }
    }

    /// <summary>
    /// Gets whether the PDF shows alarm conditions in the report.
    /// </summary>
    public PdfFileCreationOption PdfFileCreation
    {
      get
      {
        // Bits 5-7 hold the option, and stored values 5 to 7 read back as NoCreation. Example:
        // CreateWithoutAlarmConditionStatus (3) is stored as 3 << 5 = 0x60.
        int data = (rennerexConfigPages[0][26] & 0xE0) >> 5;
        if (Enum.IsDefined(typeof(PdfFileCreationOption), data))
          return (PdfFileCreationOption)data;
        else
          return PdfFileCreationOption.NoCreation;
      }
      internal set
      {
        // The 0x1F mask clears the old option while keeping bits 0-4, which the other byte-26
        // flags use.
        rennerexConfigPages[0][26] &= 0x1F;
        rennerexConfigPages[0][26] |= (byte)((int)value << 5);
      }
    }

    /// <summary>
    /// Gets or sets whether to display an icon on the LCD at the end of the star up delay.
    /// </summary>
    public bool LcdStartupDelayIconEnable
    {
      get
      {
        // Byte 6 of the first user page holds three flags: bit 4 start-up icon, bit 5 stop-button
        // reconfigure, bit 7 shipping information.
        return (userConfigPages[0][6] & 0x10) != 0;
      }
      internal set
      {
        if (value)
          userConfigPages[0][6] |= 0X10;
        else
          userConfigPages[0][6] &= 0xEF;
      }
    }

    /// <summary>
    /// Gets or sets whether to allow the device to be reconfigured using the stop
    /// button after the monitor has started.
    /// </summary>
    public bool StopButtonReconfigureEnable
    {
      get
      {
        return (userConfigPages[0][6] & 0x20) != 0;
      }
      internal set
      {
        if (value)
          userConfigPages[0][6] |= 0X20;
        else
          userConfigPages[0][6] &= 0xDF;
      }
    }

    /// <summary>
    /// Gets or sets whether to show the information in the shipping information section of the PDF.
    /// </summary>
    public bool ShippingInformationEnable
    {
      get
      {
        return (userConfigPages[0][6] & 0x80) != 0;
      }
      set
      {
        if (value)
          userConfigPages[0][6] |= 0X80;
        else
          userConfigPages[0][6] &= 0x7F;
      }
    }

    /// <summary>
    /// Gets or sets the activation energy to be used for MKT calculation.
    /// </summary>
    public uint MktActivationEnergy
    {
      get
      {
        // A four-byte little-endian integer in thousandths at bytes 14-17; the XML export divides
        // it by 1000, and the TTV export writes it as is.
        uint data = (uint)(userConfigPages[0][14] | userConfigPages[0][15] << 8 |
                           userConfigPages[0][16] << 16 | userConfigPages[0][17] << 24);
        return data;
      }
      set
      {
        userConfigPages[0][14] = (byte)value;
        userConfigPages[0][15] = (byte)(value >> 8);
        userConfigPages[0][16] = (byte)(value >> 16);
        userConfigPages[0][17] = (byte)(value >> 24);
      }
    }

    /// <summary>
    /// Gets or sets whether flash drive write is enabled.
    /// </summary>
    public override bool FlashDriveWriteEnable
    {
      get
      {
        return (userConfigPages[0][22] & 0x01) != 0;
      }
      internal set
      {
        // Clearing bit 0 first and then setting it as needed gives the requested value without
        // touching the other bits of byte 22.
        userConfigPages[0][22] &= 0xFE;
        if (value)
          userConfigPages[0][22] |= 0X01;
      }
    }

    /// <summary>
    /// Gets or sets the upper ideal range setpoint.
    /// </summary>
    public float IdealRangeHigh
    {
      get
      {
        // Ideal high and low are two-byte setpoints at bytes 0-1 and 2-3 of the second user page,
        // with the higher-indexed byte passed first, as in the alarm setpoints.
        return Utilities.BytesToSetpoint(userConfigPages[1][1], userConfigPages[1][0]);
      }
      set
      {
        Utilities.SetpointToBytes(value, ref userConfigPages[1][1], out userConfigPages[1][0]);
      }
    }

    /// <summary>
    /// Gets or sets the lower ideal range setpoint.
    /// </summary>
    public float IdealRangeLow
    {
      get
      {
        return Utilities.BytesToSetpoint(userConfigPages[1][3], userConfigPages[1][2]);
      }
      set
      {
        Utilities.SetpointToBytes(value, ref userConfigPages[1][3], out userConfigPages[1][2]);
      }
    }

    public override DateTime FirstDataPointTime
    {
      get
      {
        DateTime firstDataPointTime = new DateTime();
        try
        {
          // Bytes 12-15 of the third user page hold the first data point time as little-endian
          // seconds; zero means no time was recorded, so the base start time is used.
          uint firstDataPointTimeInSec = (uint)(userConfigPages[2][12] | userConfigPages[2][13] << 8 |
                                                userConfigPages[2][14] << 16 | userConfigPages[2][15] << 24);
          if (firstDataPointTimeInSec != 0)
          {
            firstDataPointTime = Utilities.SecondsToDateTime(firstDataPointTimeInSec);
          }
          else
          { // if device hasn't recorded first data point time, then just use the start time
            firstDataPointTime = base.FirstDataPointTime;
          }
        }
        catch (Exception) // accessing the first data point page resulted in an error, so use start time
        {
          firstDataPointTime = base.FirstDataPointTime;
        }
        return firstDataPointTime;
      }
    }

    /// <summary>
    /// Gets or sets the configuration password.
    /// </summary>
    public string ConfigurationPassword
    {
      get
      {
        List<byte> temp = new List<byte>(passwordPages[0]).GetRange(0, 16);
        // A first byte of 0xFF reads as no password; otherwise all 16 bytes of the first half are
        // decoded as ASCII.
        if (temp[0] == 0xFF)
          return string.Empty;
        else
          return Utilities.BytesToString(temp.ToArray(), 0, temp.Count, new ASCIIEncoding());
      }
      internal set
      {
        // Writes exactly 16 bytes: characters beyond 16 are dropped and shorter values are
        // zero-padded, so a longer old password leaves no trailing characters. Each character is
        // cast to byte, keeping only its low eight bits.
        for (int i = 0, j = 0; j < 16; ++i, ++j)
          passwordPages[0][i] = (byte)((j < value.Length) ? value[j] : 0);
      }
    }

    /// <summary>
    /// Gets or sets the download password.
    /// </summary>
    public string DownloadPassword
    {
      get
      {
        List<byte> temp = new List<byte>(passwordPages[0]).GetRange(16, 16);
        if (temp[0] == 0xFF)
          return string.Empty;
        else
          return Utilities.BytesToString(temp.ToArray(), 0, temp.Count, new ASCIIEncoding());
      }
      internal set
      {
        // Same fixed 16-byte rule as ConfigurationPassword, in the page's second half at bytes
        // 16-31.
        for (int i = 16, j = 0; j < 16; ++i, ++j)
          passwordPages[0][i] = (byte)((j < value.Length) ? value[j] : 0);
      }
    }

    /// <summary>
    /// Gets or sets the programmer name.
    /// </summary>
    public string ProgrammerName
    {
      get
      {
        // 0xFF in the first byte means no stored name; otherwise the first 30 bytes are decoded.
        if (programmerNamePage[0][0] == 0xFF)
          return string.Empty;
        else
        {
          List<byte> temp = new List<byte>(programmerNamePage[0]);
          return Utilities.BytesToString(temp.ToArray(), 0, 30, new ASCIIEncoding());
        }
      }
      set
      {
        // Null or empty becomes 30 NULs, so the page is cleared rather than keeping an old name.
        // Longer names are cut to 30 characters, and bytes 30-31 are never written.
        if (string.IsNullOrEmpty(value))
        {
          value = new string('\x0', 30);
        }
        for (uint i = 0, j = 0; j < 30; ++i, ++j)
          programmerNamePage[0][i] = (byte)((j < value.Length) ? value[(int)j] : 0);
      }
    }

    /// <summary>
    /// Gets the monitor's information.
    /// </summary>
    public MonitorInformation Information { get; private set; }

    /// <summary>
    /// Gets the monitor's multi alarm status.
    /// </summary>
    public AbstractMultiAlarmStatus MultiAlarmStatus { get; private set; }
    #endregion

    #region Virtual Methods and Properties

    /// <summary>
    /// Returns an enumerable of alarm types the device supports.
    /// </summary>
    public abstract List<AlarmType> GetSupportedAlarmTypes();

    /// <summary>
    /// Returns an enumerable of alarm IDs the device supports.
    /// </summary>
    public abstract List<AlarmID> GetSupportedAlarmIDs();

    /// <summary>
    /// Returns the alarm at the given ID.
    /// </summary>
    public Alarm? GetAlarm(AlarmID alarmID)
    {
      // Returns null for an ID outside AlarmID or not in GetSupportedAlarmIDs. Otherwise the
      // setpoint pairs sit at offsets 2, 4, 6 and 8 of the alarm's 16-byte half (18 to 24 for odd
      // IDs), in the order high 1, low 1, high 2, low 2, each decoded from two bytes.
      if (Enum.IsDefined(typeof(AlarmID), alarmID) &&
          GetSupportedAlarmIDs().Contains(alarmID))
      {
        UInt32 id = (UInt32)alarmID;
        UInt32 pageNumber = id / 2;
        // Example: Alarm4 (value 3) gives page 1 and indexes 18, 20, 22 and 24, so HiSetpoint1 is
        // decoded from bytes 19 and 18.
        Int32 hiSetpoint1Index = (id % 2 == 0) ? 2 : 18;
        Int32 loSetpoint1Index = (id % 2 == 0) ? 4 : 20;
        Int32 hiSetpoint2Index = (id % 2 == 0) ? 6 : 22;
        Int32 loSetpoint2Index = (id % 2 == 0) ? 8 : 24;
        Alarm alarm = new Alarm
                      {
                        IsEnabled = GetAlarmEnable(alarmID),
                        LogicEqual = GetAlarmLogicalEqual(alarmID),
                        Type = GetAlarmType(alarmID),
                        HiSetpoint1 = Utilities.BytesToSetpoint(alarmConfigPages[pageNumber][hiSetpoint1Index + 1],
                                                                          alarmConfigPages[pageNumber][hiSetpoint1Index]),
                        LoSetpoint1 = Utilities.BytesToSetpoint(alarmConfigPages[pageNumber][loSetpoint1Index + 1],
                                                                          alarmConfigPages[pageNumber][loSetpoint1Index]),
                        HiSetpoint2 = Utilities.BytesToSetpoint(alarmConfigPages[pageNumber][hiSetpoint2Index + 1],
                                                                          alarmConfigPages[pageNumber][hiSetpoint2Index]),
                        LoSetpoint2 = Utilities.BytesToSetpoint(alarmConfigPages[pageNumber][loSetpoint2Index + 1],
                                                                          alarmConfigPages[pageNumber][loSetpoint2Index]),
                        Counter = GetAlarmCounter(alarmID),
                        TimeThreshold = GetAlarmThreshold(alarmID),
                      };
        return alarm;
      }
      return null;
    }

    /// <summary>
    /// Returns whether the supplied alarm was set for the speified alarm ID.
    /// </summary>
    public bool SetAlarm(AlarmID alarmID, Alarm alarm)
    {
      // Writes the flags, type, four setpoints and threshold into the alarm's half-page and
      // returns true; an unsupported ID writes nothing and returns false. Counter is never
      // written, so the stored count survives a change made through this method.
      if (Enum.IsDefined(typeof(AlarmID), alarmID) &&
          GetSupportedAlarmIDs().Contains(alarmID))
      {
        UInt32 id = (UInt32)alarmID;
        UInt32 pageNumber = id / 2;
        Int32 hiSetpoint1Index = (id % 2 == 0) ? 2 : 18;
        Int32 loSetpoint1Index = (id % 2 == 0) ? 4 : 20;
        Int32 hiSetpoint2Index = (id % 2 == 0) ? 6 : 22;
        Int32 loSetpoint2Index = (id % 2 == 0) ? 8 : 24;
        // Enable, logic and type all share the flag byte; each helper masks only its own bits, so
        // their order doesn't matter.
        SetAlarmEnable(alarmID, alarm.IsEnabled);
        SetAlarmLogicalEqual(alarmID, alarm.LogicEqual);
        SetAlarmType(alarmID, alarm.Type);
        Utilities.SetpointToBytes(alarm.HiSetpoint1, ref alarmConfigPages[pageNumber][hiSetpoint1Index + 1],
          out alarmConfigPages[pageNumber][hiSetpoint1Index]);
        Utilities.SetpointToBytes(alarm.LoSetpoint1, ref alarmConfigPages[pageNumber][loSetpoint1Index + 1],
          out alarmConfigPages[pageNumber][loSetpoint1Index]);
        Utilities.SetpointToBytes(alarm.HiSetpoint2, ref alarmConfigPages[pageNumber][hiSetpoint2Index + 1],
          out alarmConfigPages[pageNumber][hiSetpoint2Index]);
        Utilities.SetpointToBytes(alarm.LoSetpoint2, ref alarmConfigPages[pageNumber][loSetpoint2Index + 1],
          out alarmConfigPages[pageNumber][loSetpoint2Index]);
        SetAlarmThreshold(alarmID, alarm.TimeThreshold);

        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the status of the alarm at the given ID.
    /// </summary>
    public AlarmStatus? GetAlarmStatus(AlarmID alarmID)
    {
      // Returns null for unsupported IDs; otherwise reads the ID's bit in byte 4 and its four-byte
      // little-endian seconds at 5 + 4 × ID. Example: Alarm3 (value 2) checks mask 0x04 and bytes
      // 13-16. A zero time decodes to SecondsToDateTime(0).
      if (Enum.IsDefined(typeof(AlarmID), alarmID) &&
          GetSupportedAlarmIDs().Contains(alarmID))
      {
        UInt32 id = (UInt32)alarmID;
        AlarmStatus alarmStatus = new AlarmStatus();
        uint baseIndex = 5 + id * 4;
        alarmStatus.isTriggered = (userConfigPages[1][4] & (1 << (int)id)) != 0;
        uint secondsSinceEpoch = (uint)(userConfigPages[1][(int)baseIndex] | (userConfigPages[1][(int)baseIndex + 1] << 8) |
          (userConfigPages[1][(int)baseIndex + 2] << 16) | (userConfigPages[1][(int)baseIndex + 3] << 24));
        alarmStatus.triggerTime = Utilities.SecondsToDateTime(secondsSinceEpoch);
        return alarmStatus;
      }
      return null;
    }

    // method used for comparing configuration settings
    public override XDocument DiffConfiguration(AbstractTemptale other)
    {
      // Builds on the base comparison and adds entries only when the base result carries no
      // Comment element.
      XDocument diff = base.DiffConfiguration(other);
      if (diff.Root.Element("Comment") == null) // continue only base class compare is successful
      {
        // These settings are compared by name through CompareProperties, so each string must match
        // a property name exactly.
        List<string> properties = new List<string>
        {
          "TimeZoneOffset", "Add1PercentRH", "Add2PercentRH", "TempCompensationDisable", "IdealTempRangeEnable", "PrintCertificateEnable",
          "LcdHeartbeatIcon", "TtvFileCreationDisable", "TimeZoneShiftEnable", "TimeZoneDaylightEnable", "PdfFileCreation", "LcdStartupDelayIconEnable",
          "StopButtonReconfigureEnable", "ShippingInformationEnable", "MktActivationEnergy", "ConfigurationPassword", "DownloadPassword", "ProgrammerName",
        };
        CompareProperties(properties, other, diff);
        var otherAlarm = other as AbstractMultiAlarm;

        // IdealRangeHigh
        if (Math.Abs(IdealRangeHigh - otherAlarm.IdealRangeHigh) > 0.0001){
          AddConfigurationDiff(diff, "IdealRangeHigh", IdealRangeHigh.ToString(), otherAlarm.IdealRangeHigh.ToString());
        }

        // IdealRangeLow
        if (Math.Abs(IdealRangeLow - otherAlarm.IdealRangeLow) > 0.0001){
          AddConfigurationDiff(diff, "IdealRangeLow", IdealRangeLow.ToString(), otherAlarm.IdealRangeLow.ToString());
        }

        // Setpoints count as different only beyond 0.0001, so tiny float differences add no
        // entries. Each entry name is the alarm ID plus the field, for example Alarm3HiSetpoint1.
        // Counters are not compared.
        foreach(AlarmID alarmID in GetSupportedAlarmIDs()){
          Alarm thisAlarm = GetAlarm(alarmID).Value;
          // Both monitors are read with this monitor's list of supported IDs.
          Alarm otherAlarmGet = otherAlarm.GetAlarm(alarmID).Value;
          if (thisAlarm.IsEnabled != otherAlarmGet.IsEnabled){
            AddConfigurationDiff(diff, alarmID.ToString() + "IsEnabled", thisAlarm.IsEnabled.ToString(),
                                    otherAlarmGet.IsEnabled.ToString());
          }

          if (thisAlarm.LogicEqual != otherAlarmGet.LogicEqual){
            AddConfigurationDiff(diff, alarmID.ToString() + "LogicEqual", thisAlarm.LogicEqual.ToString(),
                                    otherAlarmGet.LogicEqual.ToString());
          }

          if (thisAlarm.Type != otherAlarmGet.Type){
            AddConfigurationDiff(diff, alarmID.ToString() + "Type", thisAlarm.Type.ToString(),
                                    otherAlarmGet.Type.ToString());
          }

          if (Math.Abs(thisAlarm.HiSetpoint1 - otherAlarmGet.HiSetpoint1) > 0.0001){
            AddConfigurationDiff(diff, alarmID.ToString() + "HiSetpoint1", thisAlarm.HiSetpoint1.ToString(),
                                    otherAlarmGet.HiSetpoint1.ToString());
          }

          if (Math.Abs(thisAlarm.LoSetpoint1 - otherAlarmGet.LoSetpoint1) > 0.0001){
            AddConfigurationDiff(diff, alarmID.ToString() + "LoSetpoint1", thisAlarm.LoSetpoint1.ToString(),
                                    otherAlarmGet.LoSetpoint1.ToString());
          }

          if (Math.Abs(thisAlarm.HiSetpoint2 - otherAlarmGet.HiSetpoint2) > 0.0001){
            AddConfigurationDiff(diff, alarmID.ToString() + "HiSetpoint2", thisAlarm.HiSetpoint2.ToString(),
                                    otherAlarmGet.HiSetpoint2.ToString());
          }

          if (Math.Abs(thisAlarm.LoSetpoint2 - otherAlarmGet.LoSetpoint2) > 0.0001){
            AddConfigurationDiff(diff, alarmID.ToString() + "LoSetpoint2", thisAlarm.LoSetpoint2.ToString(),
                                    otherAlarmGet.LoSetpoint2.ToString());
          }

          if (thisAlarm.TimeThreshold != otherAlarmGet.TimeThreshold){
            AddConfigurationDiff(diff, alarmID.ToString() + "TimeThreshold", thisAlarm.TimeThreshold.ToString(),
                                    otherAlarmGet.TimeThreshold.ToString());
          }
        }
      }
      return diff;
    }
    #endregion
  }
}
