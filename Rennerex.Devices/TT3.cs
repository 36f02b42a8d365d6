/*
 * Holds a monitor's 96-byte configuration image in SenCfg and exposes its fields as typed
 * properties that read and write fixed byte offsets. Most fields are little-endian integers, while
 * FirstRd and LastAddr are three bytes with the most significant byte first. Temperature fields go
 * through lookup-table objects, which setluts chooses from ThermType, and each table's Offset
 * shifts the stored tenths of a degree. Each field has a private ...Xml property that renders it
 * as one element. The two file constructors walk XML elements in document order, writing settings
 * into SenCfg and samples into TT_TempDataObj, TT_TempDataObj2 or TT_HumidDataObj, so flag,
 * point-count and thermistor elements must come before the samples and alarms that depend on them.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Rennerex.Devices
{
	/// <summary>
	/// This class converts chip image to an xml file and vise versa
	/// </summary>
	public class TT3:Temptale
	{
		public DateTime ReadTime;
		/// <summary>
		/// The fields from TesterName to UserInfoExtended are filled by the XML constructors from
		/// elements of the same name. They live outside SenCfg, so they take no part in the byte
		/// image.
		/// </summary>
		public string TesterName;
		public DateTime TestDateTime;
		public string NistDataFilename;
		public float NistSetPt1;
		public float NistSetPt2;
		public float NistSetPt3;
		public float StandardTol1;
		public float StandardTol2;
		public float StandardTol3;
		public string SetPtTimes1;
		public string SetPtTimes2;
		public string SetPtTimes3;
		public float MonitorSetPt1;
		public float MonitorSetPt2;
		public float MonitorSetPt3;
		public float ResultsTol1;
		public float ResultsTol2;
		public float ResultsTol3;
		public float MonitorSetPt1_2;
		public float MonitorSetPt2_2;
		public float MonitorSetPt3_2;
		public float ResultsTol1_2;
		public float ResultsTol2_2;
		public float ResultsTol3_2;
		public bool PassTest;
		public string UserInfoExtended;

		protected CommTimer tmrComm = new CommTimer();
		/// <summary>
		/// Holds a States value as an int. ClearConfigData sets it to UNKNOWN and updatestate
		/// recomputes it from CmdByte.
		/// </summary>
		protected int monstate;
		/// <summary>
		/// Start and stop times are kept apart from SenCfg. The XML constructors write them
		/// directly, and StopTimeXml emits the stop time only when CmdByte bit 0 is set.
		/// </summary>
		private DateTime monstarttime;
		private DateTime monstoptime;
		public enum States { UNKNOWN, STOPPED, RUNNING, SLEEP, STARTUPDELAY, NEW };

		//Constants from TT3 Firmware
		private const byte CHIP1_SELECT = 0xA0;
		private const byte CHIP_READ = 0x01;
		private const byte CHIP_WRITE = 0x00;
		private const byte CMD_CLOCK_LOW = 0x30;  // Pin 6 low on command port
		private const byte CMD_CLOCK_HIGH = 0x31; // Pin 6 high on command port
		private const byte CMD_READ = 0x52;	      // 'R' for read
		private const byte CMD_WRITE = 0x57;	  // 'W' for write
		private const uint READ_WAIT_TIME = 1000; // ms

		private const byte TT3_READ_TIMEDOUT = 3;					 // 3 status
		private const byte TT3_READ_OK = 0;						     // 0 status


		private const uint TT3_MARK_SETUP = 0x7d0;  // 2 sec to enable timers before setting mark
		private const uint TT3_MARK_DELAY = 0xFA0;  // 4 sec timer enabled before setting mark
		
		/// <summary>
		/// These offsets are added to a temperature before it is stored in tenths, and the alarm
		/// setters reject a negative result. Ambient tables therefore accept alarms down to -40 and
		/// dry-ice tables down to -112. setluts assigns them.
		/// </summary>
		private const uint DRY_ICE_OFFSET = 112;
		private const uint STD_TMP_OFFSET = 40;

		/// <summary>
		/// Byte offsets of fields within SenCfg. The properties below index SenCfg with literal
		/// numbers that match these positions, and POS_TT3TDATA equals SenCfg's length of 96.
		/// </summary>
		private const ushort POS_TT3TEXT = 0;
		private const ushort LEN_TT3TEXT = 40;
		private const ushort POS_TT3SERNUM = 40;
		private const ushort POS_TT3THILIM = 44;
		private const ushort POS_TT3TLOLIM = 46;
		private const ushort POS_TT3TTHRESH = 48;
		private const ushort POS_TT3CRESETS = 49;
		private const ushort POS_TT3SRESETS = 51;
		private const ushort POS_TT3PCSWVER = 53;
		private const ushort POS_TT3TCALOFS = 55;
		private const ushort POS_TT3CUSTSN = 56;
		private const ushort POS_TT31STREAD = 60;
		private const ushort POS_TT3V2DELAY = 64;
		private const ushort POS_TT3CALVCPY = 66;
		private const ushort POS_TT3COMMAND = 80;
		private const ushort POS_TT3LASTCNT = 81;
		private const ushort POS_TT3LASTTDP = 83;
		private const ushort POS_TT3VER = 86;
		private const ushort POS_TT3SENSTYP = 87;
		private const ushort POS_TT3OPTION = 88;
		private const ushort POS_TT3NUMCHIP = 89;
		private const ushort POS_TT3CHIPSIZE = 90;
		private const ushort POS_TT3INTERVAL = 91;
		private const ushort POS_TT3STDELAY = 92;
		private const ushort POS_TT3CALMEASR = 94;
		private const ushort POS_TT3TDATA = 96;

		/// <summary>
		/// Sensor type codes. PrimarySensorType and SecondarySensorType compare some of these
		/// values against one decimal digit of SerialNum.
		/// </summary>
		public enum SensType
		{
			thT60_002 = 0, thT60_040 = 1, thT60_140 = 2,
			thT60_040P = 3, thT60_AP1 = 4, thT60_PA1 = 5,
			thT60_PP1 = 6, thT60_PA2 = 7, thT60_PP2 = 8,
			thT60_AH1 = 9, thT60_APH1 = 10, thT60_PAH1 = 11,
			thT60_PAH2 = 12, thT60_HHH = 13
		}
		/// <summary>
		/// Values returned, cast to byte, by PrimarySensorType and SecondarySensorType.
		/// </summary>
		public enum SensorOpt
		{
			ST_NOSENSOR = 0, ST_AMBIENT = 1, ST_PROBE = 2, ST_HUMIDITY = 3
		}
		//Constants from TT3 Firmware

		public int State { get { return monstate; } }

		/// <summary>
		/// The checks run in order, so a firmware-2 unit is reported as TempTale even when its
		/// humidity bit or ThermType is set. ThermType 2 matters only when the humidity bit is
		/// clear.
		/// </summary>
		public override string MonitorType
		{
			get
			{
				if (FirmVer == 2)
					return "TempTale";
				else if (HumidSensor)
					return "TempTaleH";
				else if (ThermType == 2)
					return "TempTaleD";
				else
					return "Temptale3";
			}
		}
		private string MonitorTypeXml
		{
			get
			{
				return "<MonitorType>" + Convert.ToString(MonitorType) + "</MonitorType>";
			}
		}
		/// <summary>
		/// The getter copies the first 40 bytes of SenCfg into a new array. The setter truncates
		/// input past 40 bytes and pads shorter input with zeros, so a 3-byte value leaves bytes 3
		/// to 39 at zero.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		public byte[] UserInfo
		{
			get
			{
				Byte[] UserInf = new Byte[40];
				for (byte i = 0; i < 40; i++)
				{
					UserInf[i] = SenCfg[i];
				}
				return UserInf;
			}
			set
			{
				for (byte i = 0; i < 40; i++)
				{
					if (i < value.Length)
						SenCfg[i] = value[i];
					else
						SenCfg[i] = 0x00;
				}
			}
		}

		private string UserInfoXml
		{
			get
			{
				// Decodes the 40 user bytes as ASCII, trims NUL padding from both ends, and
				// deletes the characters &, <, >, ' and double quote so no markup characters reach
				// the element text.
				String ConvStr;
				ASCIIEncoding encoding = new ASCIIEncoding();
				ConvStr = encoding.GetString(this.UserInfo);
				ConvStr = ConvStr.Trim("\0".ToCharArray());
				if (ConvStr != null)
				{
					ConvStr = Regex.Replace(ConvStr, @"[&<>'\""]", "");
				}

				return "<UserInfo>" + ConvStr + "</UserInfo>";
			}
		}

		/// <summary>
		/// Returns the live SenCfg array itself, so writes through it change the configuration
		/// image directly.
		/// </summary>
		[SuppressMessage("Microsoft.Performance","CA1819:PropertiesShouldNotReturnArrays")]
		public byte[] SenCfgPg
		{
			get
			{ return SenCfg; }
		}

		public UInt32 SerialNum
		{
			get
			{
				// Byte 40 is least significant, so bytes 78 56 34 12 at offsets 40-43 read back as
				// 0x12345678.
				return (uint)(SenCfg[43] * 256 * 65536 + SenCfg[42] * 65536 + SenCfg[41] * 256 + SenCfg[40]);
			}
			// Writes 4 bytes of SerialNum to the buffer. Little Endian.
			set
			{
				SenCfg[40] = (byte)(value % 256);
				SenCfg[41] = (byte)((value & 0xff00) >> 8);
				SenCfg[42] = (byte)((value & 0xff0000) >> 16);
				SenCfg[43] = (byte)((value & 0xff000000) >> 24);
			}
		}
		private string SerialNumXml
		{
			get
			{
				return "<SerialNum>" + Convert.ToString(this.SerialNum) + "</SerialNum>";
			}
		}

		public float HiAlarm
		{
			// convert 2 byte into internal temp format
			get
			{
				// Bytes 44-45 hold (temperature + Offset) × 10 as a signed 16-bit count. With
				// Offset 40, a stored 480 reads as 480 / 10 - 40 = 8.0 degrees.
				byte LowerByte, UpperByte;
				Int16 TempCnts;

				LowerByte = SenCfg[44];		// load lower byte from buffer
				UpperByte = SenCfg[45];		// load upper byte from buffer
				// combine 2 bytes to integer
				TempCnts = (Int16)(UpperByte * 256 + LowerByte);
				// return counts in temp degrees

				return (float)(((float)TempCnts) / 10f - (float)primlutobj.Offset);
			}
			set // Convert temp to and integer an store in 2 byte 
			{
				UInt16 OffsetCnts;
				// Encoding runs the other way: 8.0 with Offset 40 gives 480, stored as E0 01. A
				// value below -Offset gives a negative count and is rejected. A count above 32767
				// makes Convert.ToInt16 throw OverflowException.
				Int16 UpperLowerMse = Convert.ToInt16((value + (float)primlutobj.Offset) * 10f);

				if (UpperLowerMse < 0)
				{
					throw new Exception("Hi Alarm Out of Range");
				}

				SenCfg[44] = (byte)(Convert.ToUInt16(UpperLowerMse) & 0xFF);
				SenCfg[45] = (byte)((Convert.ToUInt16(UpperLowerMse) & 0xFF00) >> 8);

				// The same temperature is also converted by the lookup table into raw counts and
				// stored at bytes 72-73. UpperLmtTempRatio maps those same bytes, so setting
				// HiAlarm overwrites that field.
				OffsetCnts = primlutobj.TempToCounts(value);
				SenCfg[72] = System.Convert.ToByte(OffsetCnts & 0x00FF);
				SenCfg[73] = System.Convert.ToByte((OffsetCnts & 0xFF00) >> 8);
			}
		}
		private string HiAlarmXml
		{
			get
			{
				return "<HiAlarm>" + Convert.ToString(this.HiAlarm) + "</HiAlarm>";
			}
		}

		public float LoAlarm
		{
			// convert 2 byte into internal temp format
			get
			{
				// Uses the same encoding as HiAlarm, at bytes 46-47 and with the same Offset from
				// primlutobj.
				byte LowerByte, UpperByte;
				Int16 TempCnts;

				LowerByte = SenCfg[46];		// load lower byte from buffer
				UpperByte = SenCfg[47];		// load upper byte from buffer
				// combine 2 bytes to integer
				TempCnts = (Int16)(UpperByte * 256 + LowerByte);
				// return counts in temp degrees
				return (float)(((float)TempCnts) / 10f - (float)primlutobj.Offset);
			}
			set // Convert temp to and integer an store in 2 byte 
			{
				UInt16 OffsetCnts;
				// As with HiAlarm, a temperature below -Offset is rejected. The lookup-table
				// counts then go to bytes 74-75, which LowerLmtTempRatio also maps.
				Int16 UpperLowerMse = Convert.ToInt16((value + (float)primlutobj.Offset) * 10f);

				if (UpperLowerMse < 0)
				{
					throw new Exception(" Alarm Out of Range");
				}

				SenCfg[46] = (byte)(Convert.ToUInt16(UpperLowerMse) & 0xFF);
				SenCfg[47] = (byte)((Convert.ToUInt16(UpperLowerMse) & 0xFF00) >> 8);

				//Converts real-world temperatures to counts. Used by Alarm Setting functions.
				OffsetCnts = this.primlutobj.TempToCounts(value);
				//Temperature offset counts
				SenCfg[74] = System.Convert.ToByte(OffsetCnts & 0x00FF);
				SenCfg[75] = System.Convert.ToByte((OffsetCnts & 0xFF00) >> 8);
			}
		}
		private string LoAlarmXml
		{
			get
			{
				return "<LoAlarm>" + Convert.ToString(this.LoAlarm) + "</LoAlarm>";
			}
		}

		public UInt16 CustRsts
		{
			get
			{
				// A two-byte count at 49-50, with the low byte first.
				return (UInt16)(SenCfg[50] * 256 + SenCfg[49]);
			}
			set
			{
				SenCfg[49] = (byte)(value & 0xFF);
				SenCfg[50] = (byte)((value & 0xFF00) >> 8);
			}
		}
		private string CustRstsXml
		{
			get
			{
				return "<CustRsts>" + Convert.ToString(this.CustRsts) + "</CustRsts>";
			}
		}

		public UInt16 SoftVer
		{
			//Get 2 bytes from bfr to convert to ushort X.Y.Z version number
			get
			{
				return (System.UInt16)(SenCfg[54] * 256 + SenCfg[53]);
			}
			// asign X.Y.Z version number to 2 bytes in bfr;
			set
			{
				SenCfg[53] = (byte)(value & 0xFF);
				SenCfg[54] = (byte)((value & 0xFF00) >> 8);
			}
		}
		private string SoftVerXml
		{
			get
			{
				return "<SoftVer>" + Convert.ToString(this.SoftVer) + "</SoftVer>";
			}
		}

		public uint TripNum
		{
			get
			{
				// Four bytes at 56-59, little-endian like SerialNum.
				return (uint)(SenCfg[59] * 256 * 65536 + SenCfg[58] * 65536 + SenCfg[57] * 256 + SenCfg[56]);
			}
			set
			{
				SenCfg[56] = (byte)(value & 0xFF);
				SenCfg[57] = (byte)((value & 0xFF00) >> 8);
				SenCfg[58] = (byte)((value & 0xFF0000) >> 16);
				SenCfg[59] = (byte)((value & 0xFF000000) >> 24);
			}
		}
		private string TripNumXml
		{
			get
			{
				return "<TripNum>" + Convert.ToString(this.TripNum) + "</TripNum>";
			}
		}

		public uint FirstRd
		{
			get
			{
				// Unlike most fields, FirstRd is three bytes with the most significant byte first,
				// so bytes 01 02 03 at 60-62 read as 0x010203. On write, anything above 0xFFFFFF
				// loses its top byte.
				return (uint)(SenCfg[60] * 65536 + SenCfg[61] * 256 + SenCfg[62]);
			}
			set
			{
				SenCfg[62] = (byte)(value & 0xFF);
				SenCfg[61] = (byte)((value & 0xff00) >> 8);
				SenCfg[60] = (byte)((value & 0xff0000) >> 16);
			}
		}
		private string FirstRdXml
		{
			get
			{
				return "<FirstRd>" + Convert.ToString(this.FirstRd) + "</FirstRd>";
			}
		}

		private UInt32 V2StartDly
		{
			get
			{
				// Stored as a 16-bit count of 30-second units at 64-65. Reading multiplies by 30,
				// so a stored 120 returns 3600 seconds.
				return (UInt32)(((SenCfg[65] * 256) + SenCfg[64]) * 30);
			}
			set
			{
				// Integer division drops any remainder, so 95 seconds is stored as 3 and reads
				// back as 90. From 1966080 seconds upward the count exceeds 65535 and
				// Convert.ToUInt16 throws.
				UInt16 StartDlySeconds = Convert.ToUInt16(value / 30);
				SenCfg[64] = (byte)(StartDlySeconds & 0xff);
				SenCfg[65] = (byte)((StartDlySeconds & 0xff00) >> 8);
			}
		}
		private string V2StartDlyXml
		{
			get
			{
				return "<V2StartDly>" + Convert.ToString(this.V2StartDly) + "</V2StartDly>";
			}
		}

		public UInt16 V2CalCopy
		{
			get
			{
				// A backup calibration value at 66-67. checkV2CalVal copies it into CalVal when
				// CalVal is outside its accepted range.
				return (UInt16)(SenCfg[67] * 256 + SenCfg[66]);
			}
			set
			{
				SenCfg[66] = (byte)(value & 0xFF);
				SenCfg[67] = (byte)((value & 0xff00) >> 8);
			}
		}
		private string V2CalCopyXml
		{
			get
			{
				return "<V2CalCopy>" + Convert.ToString(this.V2CalCopy) + "</V2CalCopy>";
			}
		}

		private UInt16 SCirHmCalCnt
		{
			get
			{
				// A two-byte little-endian count at 68-69. The XML constructors set it and
				// SCirHmCalCntXml renders it.
				return (UInt16)(SenCfg[69] * 256 + SenCfg[68]);
			}
			set
			{
				SenCfg[68] = (byte)(value & 0xFF);
				SenCfg[69] = (byte)((value & 0xff00) >> 8);
			}
		}
		private string SCirHmCalCntXml
		{
			get
			{
				return "<SCirHmCalCnt>" + Convert.ToString(this.SCirHmCalCnt) + "</SCirHmCalCnt>";
			}
		}

		private UInt16 OCirHmCalCnt
		{
			get
			{
				return (UInt16)(SenCfg[71] * 256 + SenCfg[70]);
			}
			set
			{
				SenCfg[70] = (byte)(value & 0xFF);
				SenCfg[71] = (byte)((value & 0xff00) >> 8);
			}
		}
		private string OCirHmCalCntXml
		{
			get
			{
				return "<OCirHmCalCnt>" + Convert.ToString(this.OCirHmCalCnt) + "</OCirHmCalCnt>";
			}
		}

		private UInt16 UpperLmtTempRatio
		{
			get
			{
				// Bytes 72-73 are also written by the HiAlarm setter. The value seen here depends
				// on which of the two was set last, and the XML constructors apply elements in
				// document order.
				return (UInt16)(SenCfg[73] * 256 + SenCfg[72]);
			}
			set
			{
				SenCfg[72] = (byte)(value & 0xFF);
				SenCfg[73] = (byte)((value & 0xff00) >> 8);
			}
		}
		private string UpperLmtTempRatioXml
		{
			get
			{
				return "<UpperLmtTempRatio>" + Convert.ToString(this.UpperLmtTempRatio) + "</UpperLmtTempRatio>";
			}
		}

		private UInt16 LowerLmtTempRatio
		{
			get
			{
				// Bytes 74-75 are shared with the LoAlarm setter in the same way that 72-73 are
				// shared with HiAlarm.
				return (UInt16)(SenCfg[75] * 256 + SenCfg[74]);
			}
			set
			{
				SenCfg[74] = (byte)(value & 0xFF);
				SenCfg[75] = (byte)((value & 0xff00) >> 8);
			}
		}
		private string LowerLmtTempRatioXml
		{
			get
			{
				return "<LowerLmtTempRatio>" + Convert.ToString(this.LowerLmtTempRatio) + "</LowerLmtTempRatio>";
			}
		}

		private UInt16 UpperLmtTempCnts
		{
			get
			{
				// Read-only views of bytes 76-77 and 78-79. This class never writes them, so after
				// construction they stay zero unless SenCfg is changed through SenCfgPg.
				return (UInt16)(SenCfg[77] * 256 + SenCfg[76]);
			}
		}
		private string UpperLmtTempCntsXml
		{
			get
			{
				return "<UpperLmtTempCnts>" + Convert.ToString(this.UpperLmtTempCnts) + "</UpperLmtTempCnts>";
			}
		}

		private UInt16 LowerLmtTempCnts
		{
			get
			{
				return (UInt16)(SenCfg[79] * 256 + SenCfg[78]);
			}
		}
		private string LowerLmtTempCntsXml
		{
			get
			{
				return "<LowerLmtTempCnts>" + Convert.ToString(this.LowerLmtTempCnts) + "</LowerLmtTempCnts>";
			}
		}

		public byte CmdByte
		{
			get
			{
				// CmdByte and CommandByte are two names for byte 80. The XML readers set it
				// through CommandByte.
				return this.CommandByte;
			}
			set
			{
				this.CommandByte = value;
			}
		}
		private string CmdByteXml
		{
			get
			{
				return "<CmdByte>" + Convert.ToString(this.CmdByte) + "</CmdByte>";
			}
		}

		public byte CommandByte
		{
			get
			{
				return this.SenCfg[80];
			}
			set
			{
				this.SenCfg[80] = value;
			}
		}

		//Converts the LastTempCnts to the LastTemp. If there is a V2, it checks to see if
		//the calVal is out of range. If not, it can use the CalVal to convert counts
		//to temperature.
		private float LastTemp
		{
			// Reading LastTemp on firmware 2 may rewrite CalVal in SenCfg, because checkV2CalVal
			// restores the backup before the conversion.
			get
			{
				//V2 stuff
				if (this.FirmVer == 2) checkV2CalVal();
				return (float)this.primlutobj.CountsToTemp(this.LastTempCnts, this.CalVal);
			}
		}

		private UInt16 LastTempCnts
		{
			get
			{
				// The raw reading at bytes 81-82, which LastTemp turns into a temperature using
				// CalVal.
				return (UInt16)(SenCfg[82] * 256 + SenCfg[81]);
			}
		}
		private string LastTempCntsXml
		{
			get
			{
				return "<LastTempCnts>" + Convert.ToString(this.LastTempCnts) + "</LastTempCnts>";
			}
		}

		public uint LastAddr
		{
			get
			{
				// Three bytes at 83-85 with the most significant byte first, as in FirstRd.
				return (uint)(SenCfg[83] * 65536 + SenCfg[84] * 256 + SenCfg[85]);
			}
			set
			{
				SenCfg[85] = (byte)(value & 0xFF);
				SenCfg[84] = (byte)((value & 0xff00) >> 8);
				SenCfg[83] = (byte)((value & 0xff0000) >> 16);
			}
		}
		private string LastAddrXml
		{
			get
			{
				return "<LastAddr>" + Convert.ToString(this.LastAddr) + "</LastAddr>";
			}
		}

		public UInt16 FirmVer
		{
			//Extracts the firmware version from the configuration bfr
			get
			{
				// The firmware version is a single byte at 86. The setter keeps only the low 8
				// bits, so 258 is stored as 2.
				return System.Convert.ToUInt16(SenCfg[86]);
			}
			set
			{
				SenCfg[86] = (byte)(value & 0xFF);
			}
		}
		private string FirmVerXml
		{
			get
			{
				return "<FirmVer>" + Convert.ToString(this.FirmVer) + "</FirmVer>";
			}
		}

		public byte ThermType
		{
			get
			{
				// setluts switches on this byte to pick the lookup tables. The XML readers call
				// setluts right after setting it.
				return this.SenCfg[87];
			}
			set
			{
				this.SenCfg[87] = value;
			}
		}
		private string ThermTypeXml
		{
			get
			{
				return "<ThermType>" + Convert.ToString(this.ThermType) + "</ThermType>";
			}
		}

		public byte OptByte
		{
			get
			{
				// Bit flags: bit 0 is the humidity sensor, bit 1 alarm LEDs, bit 2 dual
				// temperature and bit 3 multidrop. The boolean properties below read and write
				// these bits.
				return this.SenCfg[88];
			}
			set
			{
				this.SenCfg[88] = value;
			}
		}
		private string OptByteXml
		{
			get
			{
				return "<OptByte>" + Convert.ToString(this.OptByte) + "</OptByte>";
			}
		}

		public bool HumidSensor
		{
			get
			{
				return ((OptByte & 0x01) > 0) ? true : false;
			}
			set
			{
				if (value)
				{
					OptByte |= 0x01;
				}
				else
				{
					// The clear mask 0x0E keeps only bits 1-3, so clearing this flag also zeroes
					// bits 4-7. The other flag setters do the same with their own masks.
					OptByte &= 0x0E;
				}
			}
		}
		private string HumidSensorXml
		{
			get
			{
				return "<HumidSensor>" + Convert.ToString(this.HumidSensor) + "</HumidSensor>";
			}
		}

		public bool AlarmLEDsEnabled
		{
			get
			{
				return ((OptByte & 0x02) > 0) ? true : false;
			}
			set
			{
				if (value)
				{
					OptByte |= 0x02;
				}
				else
				{
					OptByte &= 0x0D;
				}
			}
		}
		private string AlarmLEDsEnabledXml
		{
			get
			{
				return "<AlarmLEDsEnabled>" + Convert.ToString(this.AlarmLEDsEnabled) + "</AlarmLEDsEnabled>";
			}
		}

		public bool DualTemp
		{
			get
			{
					return ((this.OptByte & 0x04) > 0) ? true : false;
			}
			set
			{
				if (value)
				{
					this.OptByte |= 0x04;
				}
				else
				{
					this.OptByte &= 0x0B;
				}
			}
		}
		private string DualTempXml
		{
			get
			{
				return "<DualTemp>" + Convert.ToString(this.DualTemp) + "</DualTemp>";
			}
		}

		public bool MultiDrop
		{
			get
			{
				return ((OptByte & 0x08) > 0) ? true : false;
			}
			set
			{
				if (value)
				{
					OptByte |= 0x08;
				}
				else
				{
					OptByte &= 0x07;
				}
			}
		}
		private string MultiDropXml
		{
			get
			{
				return "<MultiDrop>" + Convert.ToString(this.MultiDrop) + "</MultiDrop>";
			}
		}

		public byte NumOfEEPROM
		{
			get
			{
				return this.SenCfg[89];
			}
			set
			{
				this.SenCfg[89] = value;
			}
		}
		private string NumOfEEPROMXml
		{
			get
			{
				return "<NumOfEEPROM>" + Convert.ToString(this.NumOfEEPROM) + "</NumOfEEPROM>";
			}
		}

		public byte SizeOfEEPROM
		{
			get
			{
				return this.SenCfg[90];
			}
			set
			{
				this.SenCfg[90] = value;
			}
		}
		private string SizeOfEEPROMXml
		{
			get
			{
				return "<SizeOfEEPROM>" + Convert.ToString(this.SizeOfEEPROM) + "</SizeOfEEPROM>";
			}
		}

		public uint Interval
		{
			get
			{
				// One byte of 30-second units, so a stored 10 reads as 300 seconds. Writing
				// divides by 30 and drops the remainder, and anything from 7680 seconds up makes
				// Convert.ToByte throw.
				return this.SenCfg[91] * 30u;
			}
			set
			{
				this.SenCfg[91] = Convert.ToByte(value / 30);
			}
		}
		private string IntervalXml
		{
			get
			{
				return "<Interval>" + Convert.ToString(this.Interval) + "</Interval>";
			}
		}

		public uint StartDly
		{
			get
			{
				// Firmware 2 keeps its start delay at 64-65 through V2StartDly, while other
				// firmware uses 92-93. Both are in 30-second units.
				if (this.FirmVer != 2)
				{
					return ((((this.SenCfg[93] * 256u) + this.SenCfg[92]) * 30u));
				}
				return this.V2StartDly;
			}
			set
			{
				if (this.FirmVer != 2)
				{
					UInt16 StartDlySeconds = Convert.ToUInt16(value / 30);
					this.SenCfg[92] = (byte)(StartDlySeconds & 0xff);
					this.SenCfg[93] = (byte)((StartDlySeconds & 0xff00) >> 8);
				}
				else
					V2StartDly = value;
			}
		}
		private string StartDlyXml
		{
			get
			{
				return "<StartDly>" + Convert.ToString(this.StartDly) + "</StartDly>";
			}
		}

		public UInt16 CalVal
		{
			get
			{
				// CalVal sits at 94-95, the last bytes of the 96-byte image. LastTemp passes it to
				// the lookup table together with the raw counts.
				return (UInt16)(this.SenCfg[95] * 256 + this.SenCfg[94]);
			}
			set
			{
				this.SenCfg[94] = (byte)(value & 0xFF);
				this.SenCfg[95] = (byte)((value & 0xFF00) >> 8);
			}
		}

		private string CalValXml
		{
			get
			{
				return "<CalVal>" + Convert.ToString(this.CalVal) + "</CalVal>";
			}
		}

		public UInt16 NumOfDataPts
		{
			get
			{
				// The point count is kept outside SenCfg. The XML readers set it and size the
				// sample arrays from it.
				return numofpts;
			}
			set
			{
				numofpts = value;
			}
		}
		private string NumOfDataPtsXml
		{
			get
			{
				return "<NumOfDataPts>" + Convert.ToString(this.NumOfDataPts) + "</NumOfDataPts>";
			}
		}

		public DateTime StartTime
		{
			get
			{
				return monstarttime;
			}
			set
			{
				monstarttime = value;
			}
		}
		private string StartTimeXml
		{
			get
			{
				return "<StartTime>" + Convert.ToString(StartTime) + "</StartTime>";
			}
		}

		public DateTime StopTime
		{
			get
			{
				return monstoptime;
			}
			set
			{
				monstoptime = value;
			}
		}
		private string StopTimeXml
		{
			get
			{
				// Bit 0 of CmdByte decides whether a stop time exists. When that bit is clear, the
				// element is left out entirely.
				if ((this.CmdByte & 0x01) > 0)
				{
					return "<StopTime>" + Convert.ToString(this.StopTime) + "</StopTime>";
				}
				else
					return "";
			}
		}

		public string Xml
		{
			get
			{
				bool NotSupported = true;
				if (NotSupported)
					throw new NotSupportedException();
				
				return "Not implemented";
			}
		}

		/*
		THIS IS FOR V2 OR LEGACY COMPATIBILITY ONLY DURING TRANSITION.
		FIRMWARE 3 DOES NOT USE AN EXTERNAL POINTER TO HOLD THERMISTOR TYPE
		CURRENTLY
		*/
		public TT3TempLUT primlutobj = new TT3AmbLUT();
		/// <summary>
		/// Both temperature tables start as ambient tables and are replaced by setluts when
		/// ThermType is read.
		/// </summary>
		public TT3TempLUT secndlutobj = new TT3AmbLUT();
		public TT3HumLUT humidlutobj = new TT3HumLUT();

		/// <summary>
		/// Sample series filled by the XML constructors. The NumOfDataPts and SensorNum elements
		/// replace these instances with ones sized to the point count.
		/// </summary>
		public TT_TempData TT_TempDataObj = new TT_TempData();

		//needed for 2 channel monitors (probe & amb, amb & amb, humid & amb)
		public TT_TempData TT_TempDataObj2 = new TT_TempData();
		public TT_HumidData TT_HumidDataObj = new TT_HumidData();

		/// <summary>
		/// The 96-byte configuration image behind nearly every property. It is protected, so
		/// derived classes can read and write it directly.
		/// </summary>
		protected byte[] SenCfg = new byte[96];
		private UInt16 numofpts = 0;
		public TT3Status Status = new TT3Status();

		public TT3()
		{
			ClearConfigData();
		}

		/*
		 Return the sensor type for the primary sensor of this monitor instance
		 */
		public byte PrimarySensorType
		{
			get
			{
				// Takes the ten-millions digit of the serial: 450123456 / 10000000 = 45, and 45 %
				// 10 = 5, which gives probe. Firmware 2 ignores the digit and reports ambient.
				// Digits 2, 4, 5 and 8 give probe, and every other digit gives ambient.
				byte SensorIntId = (byte)((SerialNum / 10000000) % 10);
				if (FirmVer == 2)
				{
					return (byte)SensorOpt.ST_AMBIENT;
				}
				else
					switch (SensorIntId)
					{
						//  Probe Sensor for monitors 350, 450, 700, and 800 series
						case 2:
						case 4:
						case 5:
						case 8:
							return (byte)SensorOpt.ST_PROBE;
						//For Humidity monitors use Ambient as primary
						case (byte)SensType.thT60_AH1:
						case (byte)SensType.thT60_APH1:
						case (byte)SensType.thT60_PAH1:
						case (byte)SensType.thT60_PAH2:
						default:
							return (byte)SensorOpt.ST_AMBIENT;
					}
			}

		}
		/*
		 Return the sensor type for the primary sensor as an XML string
		 */
		public string PrimarySensorTypeXml
		{
			get
			{
				// PrimarySensorType returns only ambient or probe, and any other value would also
				// be rendered as Ambient.
				string Xml = "<SensorType>";
				switch (PrimarySensorType)
				{
					case (byte)SensorOpt.ST_AMBIENT:
						Xml += "Ambient";
						break;
					case (byte)SensorOpt.ST_PROBE:
						Xml += "Probe";
						break;
					default:
						Xml += "Ambient";
						break;
				}
				Xml += "</SensorType>";
				return Xml;
			}
		}

		/*
		 Return the sensor type for the secondary sensor of this monitor instance
		 */
		public byte SecondarySensorType
		{
			get
			{

				// Uses the same serial digit as the primary. Firmware 2 has no second sensor.
				// Otherwise the humidity flag takes precedence over DualTemp, and with DualTemp
				// set, digits 3, 5 and 7 give probe while any other digit gives ambient. Without
				// either flag there is no secondary sensor.
				byte SensorIntId = Convert.ToByte((SerialNum / 10000000) % 10);

				if (FirmVer == 2)
				{
					return ((byte)SensorOpt.ST_NOSENSOR);
				}
				else
					//Humidity primary and secondary 
					if (HumidSensor)
					{
						return (byte)SensorOpt.ST_HUMIDITY;

					}
					else

						//Amb/Probe or Amb/Amb monitors 
						if (DualTemp)
						{

							switch (SensorIntId)
							{
								case 3:
								case 5:
								case 7:
									return (byte)SensorOpt.ST_PROBE;
								//Quantum has amb sensor in amb/amb for 690-800 range
								case (byte)SensType.thT60_AP1:
								case 8:
								//For Humidity monitors use Ambient as primary
								case (byte)SensType.thT60_AH1:
								case (byte)SensType.thT60_PAH1:
								default:
									return (byte)SensorOpt.ST_AMBIENT;
							}
						}
						else
							return (byte)SensorOpt.ST_NOSENSOR;
			}
		}
		/*
		 Return the sensor type for the secondary sensor as an XML string
		 */
		public string SecondarySensorTypeXml
		{
			get
			{
				// ST_NOSENSOR falls through to the default and is written as Ambient. A caller
				// that needs to know whether a second sensor exists has to check
				// SecondarySensorType.
				string Xml = "<SensorType>";
				switch (this.SecondarySensorType)
				{
					case (byte)SensorOpt.ST_AMBIENT:
						Xml += "Ambient";
						break;
					case (byte)SensorOpt.ST_PROBE:
						Xml += "Probe";
						break;
					case (byte)SensorOpt.ST_HUMIDITY:
						Xml += "Humidity";
						break;
					default:
						Xml += "Ambient";
						break;
				}
				Xml += "</SensorType>";
				return Xml;
			}
		}

		virtual protected XmlTextReader XmlTexter(string sXML)
		{
			// The input is filtered by RemoveHexCharacters before parsing. A null XmlResolver
			// stops the reader from fetching external entities or DTDs, and because the method is
			// virtual, a subclass can supply another reader.
			XmlTextReader reader = new XmlTextReader(new StringReader(RemoveHexCharacters(sXML)));
			reader.XmlResolver = null;
			return reader;
		}
		/// <summary>
		/// Keeps tab and the characters 0x20 to 0xFC, and drops every other control character,
		/// including CR and LF, as well as anything 0xFD or higher. For example, a, newline, b,
		/// tab, c becomes a, b, tab, c. Null input returns null.
		/// </summary>
		public string RemoveHexCharacters(string inputXml)
		{
			if (inputXml == null)
				return null;
			StringBuilder outputXml = new StringBuilder();
			char ch;
			for (int i = 0; i < inputXml.Length; i++)
			{
				ch = inputXml[i];
				if (!(ch >= 0xfd || ch <= 0x1f) || ch == '\t') {
					outputXml.Append(ch);
				}
			}
			return outputXml.ToString();
		}
		/// <summary>
		/// Decrypts the file with DES, using the ASCII bytes of pKey as both key and IV, so pKey
		/// must be 8 ASCII characters. The plaintext is read whole, filtered through XmlTexter and
		/// parsed element by element. The suppression covers calling the virtual XmlTexter here,
		/// where a subclass override runs before the subclass constructor body.
		/// </summary>
		[SuppressMessage("Microsoft.Usage","CA2214:DoNotCallOverridableMethodsInConstructors")]
		public TT3(string filename, string pKey)
		{
			ClearConfigData();
			FileStream fReadOignialStreamXMLFile = new FileStream(filename, FileMode.Open, FileAccess.Read);

			DESCryptoServiceProvider cryprovider = new DESCryptoServiceProvider();
			cryprovider.Key = System.Text.Encoding.ASCII.GetBytes(pKey);
			cryprovider.IV = System.Text.Encoding.ASCII.GetBytes(pKey);
			ICryptoTransform ict = cryprovider.CreateDecryptor();
			CryptoStream cs = new CryptoStream(fReadOignialStreamXMLFile, ict, CryptoStreamMode.Read);
			StreamReader sr = new StreamReader(cs);
			XmlTextReader textReader = XmlTexter(sr.ReadToEnd());

			// temptaledata turns true at NumOfDataPts and gates all sample handling. prlarray says
			// whether value and marked elements belong to the primary series, and cnt indexes the
			// next sample of the current series.
			bool temptaledata = false;
			bool prlarray = true;
			int cnt = 0;
			while (textReader.Read())
			{
				if (textReader.NodeType == XmlNodeType.Element)
				{

					// tt_tempdata
					// file format specification
					switch (textReader.Name)
					{
						case "MonitorType":	break;	
						case "SensorNum":
							// SensorNum 1 selects the primary series and stamps its first-point
							// time with the StartTime read so far. Any other number switches to
							// the secondary series, restarts cnt and, if points are expected,
							// allocates a new humidity or second temperature series. HumidSensor
							// or DualTemp and StartTime must therefore appear before it.
							short sensornum = Convert.ToInt16(textReader.ReadString());
							if (sensornum == 1)
							{
								prlarray = true;
								if (temptaledata)
								{
									TT_TempDataObj.FirstDataPtTime = StartTime;
								}
							}
							else
							{
								prlarray = false;
								cnt = 0;
								if (temptaledata)
								{
									if (HumidSensor)
									{
										TT_HumidDataObj = new TT_HumidData((UInt32)NumOfDataPts);
										TT_HumidDataObj.NumofStoredPoints = NumOfDataPts;
										TT_HumidDataObj.FirstDataPtTime = StartTime;
									}
									else
										if (DualTemp)
										{
											TT_TempDataObj2 = new TT_TempData((UInt32)NumOfDataPts);
											TT_TempDataObj2.NumofStoredPoints = NumOfDataPts;
											TT_TempDataObj2.FirstDataPtTime = StartTime;
										}
								}

							}
							break;
						case "TesterName":	TesterName = textReader.ReadString(); break;
						case "TestDateTime":	TestDateTime = Convert.ToDateTime(textReader.ReadString()); break;
						case "NistDataFilename":	NistDataFilename = textReader.ReadString(); break;
						case "NistSetPt1":	NistSetPt1 = Convert.ToSingle(textReader.ReadString()); break;
						case "NistSetPt2":	NistSetPt2 = Convert.ToSingle(textReader.ReadString()); break;
						case "NistSetPt3":	NistSetPt3 = Convert.ToSingle(textReader.ReadString()); break;
						case "StandardTol1":	StandardTol1 = Convert.ToSingle(textReader.ReadString()); break;
						case "StandardTol2":	StandardTol2 = Convert.ToSingle(textReader.ReadString()); break;
						case "StandardTol3":	StandardTol3 = Convert.ToSingle(textReader.ReadString()); break;
						case "SetPtTimes1":	SetPtTimes1 = textReader.ReadString(); break;
						case "SetPtTimes2":	SetPtTimes2 = textReader.ReadString(); break;
						case "SetPtTimes3":	SetPtTimes3 = textReader.ReadString(); break;
						case "MonitorSetPt1":	MonitorSetPt1 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt2":	MonitorSetPt2 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt3":	MonitorSetPt3 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol1":	ResultsTol1 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol2":	ResultsTol2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol3":	ResultsTol3 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt1_2":	MonitorSetPt1_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt2_2":	MonitorSetPt2_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt3_2":	MonitorSetPt3_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol1_2":	ResultsTol1_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol2_2":	ResultsTol2_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol3_2":	ResultsTol3_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "PassTest":	PassTest = Convert.ToBoolean(textReader.ReadString()); break;
						case "V2StartDly":	V2StartDly = Convert.ToUInt16(textReader.ReadString()); break;
						case "V2CalCopy":	V2CalCopy = Convert.ToUInt16(textReader.ReadString()); break;
						case "OCirHmCalCnt":	OCirHmCalCnt = Convert.ToUInt16(textReader.ReadString()); break;
						case "SCirHmCalCnt":	SCirHmCalCnt = Convert.ToUInt16(textReader.ReadString()); break;
						case "UpperLmtTempRatio":	UpperLmtTempRatio = Convert.ToUInt16(textReader.ReadString()); break;
						case "LowerLmtTempRatio":	LowerLmtTempRatio = Convert.ToUInt16(textReader.ReadString()); break;
						case "LastAddr":	LastAddr = Convert.ToUInt32(textReader.ReadString()); break;
						// ThermType must come after DualTemp if the second table is wanted, and
						// before HiAlarm and LoAlarm, whose setters use primlutobj's Offset. An
						// unknown type makes setluts throw.
						case "ThermType":
							ThermType = Convert.ToByte(textReader.ReadString());
							setluts();
							break;
						case "CalVal":	CalVal = Convert.ToUInt16(textReader.ReadString()); break;
						case "HumidSensor":	HumidSensor = Convert.ToBoolean(textReader.ReadString()); break;
						case "AlarmLEDsEnabled":	AlarmLEDsEnabled = Convert.ToBoolean(textReader.ReadString()); break;
						case "DualTemp":	DualTemp = Convert.ToBoolean(textReader.ReadString()); break;
						case "FirstRd":	FirstRd = Convert.ToUInt32(textReader.ReadString()); break;
						case "FirmVer":	FirmVer = Convert.ToUInt16(textReader.ReadString()); break;
						case "SerialNum":	SerialNum = Convert.ToUInt32(textReader.ReadString()); break;
						case "CustRsts":	CustRsts = Convert.ToUInt16(textReader.ReadString()); break;
						case "OptByte":	OptByte = Convert.ToByte(textReader.ReadString()); break;
						case "SizeOfEEPROM":	SizeOfEEPROM = Convert.ToByte(textReader.ReadString()); break;
						case "NumOfEEPROM":	NumOfEEPROM = Convert.ToByte(textReader.ReadString()); break;
						case "NumOfDataPts":
							// Allocates the primary series with this many points. A later
							// NumOfDataPts replaces the series and its samples, and value or
							// marked elements that come before this one are ignored.
							NumOfDataPts = Convert.ToUInt16(textReader.ReadString());
							temptaledata = true;
							TT_TempDataObj = new TT_TempData((UInt32)NumOfDataPts);
							TT_TempDataObj.NumofStoredPoints = NumOfDataPts;
							break;
						case "CmdByte":	CommandByte = Convert.ToByte(textReader.ReadString()); break;
						case "Interval":	Interval = Convert.ToUInt32(textReader.ReadString()); break;
						case "StartDly":	StartDly = Convert.ToUInt32(textReader.ReadString()); break;
						case "MultiDrop":	MultiDrop = Convert.ToBoolean(textReader.ReadString()); break;
						case "SoftVer":	SoftVer = Convert.ToUInt16(textReader.ReadString()); break;
						case "TripNum":	TripNum = Convert.ToUInt32(textReader.ReadString()); break;
						case "HiAlarm":	HiAlarm = Convert.ToSingle(textReader.ReadString()); break;
						case "LoAlarm":	LoAlarm = Convert.ToSingle(textReader.ReadString()); break;
						case "StartTime":	monstarttime = Convert.ToDateTime(textReader.ReadString()); break;
						case "StopTime":	monstoptime = Convert.ToDateTime(textReader.ReadString()); break;
						case "UserInfo":
							ASCIIEncoding encoding = new ASCIIEncoding();
							UserInfo = encoding.GetBytes(textReader.ReadString());
							break;
						case "UserInfoExtended":	UserInfoExtended = textReader.ReadString(); break;
						case "value":
							// Each value fills the next slot of the current series. Values past
							// NumofStoredPoints are skipped but still counted. For the secondary
							// series, DualTemp is checked before HumidSensor.
							if (temptaledata)
							{
								if (prlarray)
								{
									//numofpoints read from somewhere else in the file must be at least 1
									if (cnt < TT_TempDataObj.NumofStoredPoints)
										TT_TempDataObj.PointValArray[cnt].TempF = Convert.ToSingle(textReader.ReadString());
									cnt++;
								}
								else
									if (DualTemp)
									{
										if (cnt < TT_TempDataObj2.NumofStoredPoints)
											TT_TempDataObj2.PointValArray[cnt].TempF = Convert.ToSingle(textReader.ReadString());
										cnt++;
									}
									else
										if (HumidSensor)
										{
											if (cnt < TT_HumidDataObj.NumofStoredPoints)
												TT_HumidDataObj.PointValArray[cnt].Humidity = Convert.ToSingle(textReader.ReadString());
											cnt++;
										}
							}
							break;
						case "marked":
							if (temptaledata)
							{
								// A marked element holds a sample index, not a position in the
								// file. Indexes at or beyond the series length are ignored.
								UInt32 mrk = Convert.ToUInt32(textReader.ReadString());
								if (prlarray)
								{
									if (mrk < TT_TempDataObj.NumofStoredPoints)
									{
										TT_TempDataObj.PointValArray[mrk].marked = true;
									}
								}
								else
									if (DualTemp)
									{
										if (mrk < TT_TempDataObj2.NumofStoredPoints)
										{
											TT_TempDataObj2.PointValArray[mrk].marked = true;
										}
									}
									else
										if (HumidSensor)
										{
											if (mrk < TT_HumidDataObj.NumofStoredPoints)
											{
												TT_HumidDataObj.PointValArray[mrk].marked = true;
											}
										}
							}
							break;

					}//end xml header data

				}//XmlNodeType.Element
			}//while

			// After parsing, the series take the interval from the image. Only the primary series
			// receives the alarm limits.
			if (temptaledata)
			{
				TT_TempDataObj.HiAlarm = HiAlarm;
				TT_TempDataObj.LoAlarm = LoAlarm;
				TT_TempDataObj.IntervalSecs = Interval;

				if (DualTemp)
				{
					TT_TempDataObj2.IntervalSecs = Interval;
				}
				if (HumidSensor)
				{
					TT_HumidDataObj.IntervalSecs = Interval;
				}
			}

			if (textReader != null)
				textReader.Close();
		}

		/// <summary>
		/// Reads a plain XML file directly by path, without RemoveHexCharacters, and reports
		/// whitespace nodes instead of skipping them. The element handling below matches the
		/// encrypted constructor, including the order rules for SensorNum, ThermType and
		/// NumOfDataPts.
		/// </summary>
		public TT3(string filename)
		{
			ClearConfigData();
			XmlTextReader textReader = null;
			ushort cnt = 0;

			textReader = new XmlTextReader(filename);
			textReader.XmlResolver = null;
			textReader.WhitespaceHandling = WhitespaceHandling.All;
			bool temptaledata = false;
			bool prlarray = true;

			while (textReader.Read())
			{
				if (textReader.NodeType == XmlNodeType.Element)
				{

					// tt_tempdata
					// file format specification
					switch (textReader.Name)
					{
						case "MonitorType":	break;
						case "SensorNum":
							short sensornum = Convert.ToInt16(textReader.ReadString());
							if (sensornum == 1)
							{
								prlarray = true;
								if (temptaledata)
								{
									TT_TempDataObj.FirstDataPtTime = StartTime;
								}
							}
							else
							{
								prlarray = false;
								cnt = 0;
								if (temptaledata)
								{
									if (HumidSensor)
									{
										TT_HumidDataObj = new TT_HumidData((UInt32)NumOfDataPts);
										TT_HumidDataObj.NumofStoredPoints = NumOfDataPts;
										TT_HumidDataObj.FirstDataPtTime = StartTime;
									}
									else
										if (DualTemp)
										{
											TT_TempDataObj2 = new TT_TempData((UInt32)NumOfDataPts);
											TT_TempDataObj2.NumofStoredPoints = NumOfDataPts;
											TT_TempDataObj2.FirstDataPtTime = StartTime;
										}
								}
							}
							break;
						case "TesterName":	TesterName = textReader.ReadString(); break;
						case "TestDateTime":	TestDateTime = Convert.ToDateTime(textReader.ReadString()); break;
						case "NistDataFilename":	NistDataFilename = textReader.ReadString(); break;
						case "NistSetPt1":	NistSetPt1 = Convert.ToSingle(textReader.ReadString()); break;
						case "NistSetPt2":	NistSetPt2 = Convert.ToSingle(textReader.ReadString()); break;
						case "NistSetPt3":	NistSetPt3 = Convert.ToSingle(textReader.ReadString()); break;
						case "StandardTol1":	StandardTol1 = Convert.ToSingle(textReader.ReadString()); break;
						case "StandardTol2":	StandardTol2 = Convert.ToSingle(textReader.ReadString()); break;
						case "StandardTol3":	StandardTol3 = Convert.ToSingle(textReader.ReadString()); break;
						case "SetPtTimes1":	SetPtTimes1 = textReader.ReadString(); break;
						case "SetPtTimes2":	SetPtTimes2 = textReader.ReadString(); break;
						case "SetPtTimes3":	SetPtTimes3 = textReader.ReadString(); break;
						case "MonitorSetPt1":	MonitorSetPt1 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt2":	MonitorSetPt2 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt3":	MonitorSetPt3 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol1":	ResultsTol1 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol2":	ResultsTol2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol3":	ResultsTol3 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt1_2":	MonitorSetPt1_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt2_2":	MonitorSetPt2_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "MonitorSetPt3_2":	MonitorSetPt3_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol1_2":	ResultsTol1_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol2_2":	ResultsTol2_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "ResultsTol3_2":	ResultsTol3_2 = Convert.ToSingle(textReader.ReadString()); break;
						case "PassTest":	PassTest = Convert.ToBoolean(textReader.ReadString()); break;
						case "V2StartDly":	V2StartDly = Convert.ToUInt16(textReader.ReadString()); break;
						case "V2CalCopy":	V2CalCopy = Convert.ToUInt16(textReader.ReadString()); break;
						case "OCirHmCalCnt":	OCirHmCalCnt = Convert.ToUInt16(textReader.ReadString()); break;
						case "SCirHmCalCnt":	SCirHmCalCnt = Convert.ToUInt16(textReader.ReadString()); break;
						case "UpperLmtTempRatio":	UpperLmtTempRatio = Convert.ToUInt16(textReader.ReadString()); break;
						case "LowerLmtTempRatio":	LowerLmtTempRatio = Convert.ToUInt16(textReader.ReadString()); break;
						case "LastAddr":	LastAddr = Convert.ToUInt32(textReader.ReadString()); break;
						case "ThermType":
							ThermType = Convert.ToByte(textReader.ReadString());
							setluts();
							break;
						case "CalVal":	CalVal = Convert.ToUInt16(textReader.ReadString()); break;
						case "HumidSensor":	HumidSensor = Convert.ToBoolean(textReader.ReadString()); break;
						case "AlarmLEDsEnabled":	AlarmLEDsEnabled = Convert.ToBoolean(textReader.ReadString()); break;
						case "DualTemp":	DualTemp = Convert.ToBoolean(textReader.ReadString()); break;
						case "FirstRd":	FirstRd = Convert.ToUInt32(textReader.ReadString()); break;
						case "FirmVer":	FirmVer = Convert.ToUInt16(textReader.ReadString()); break;
						case "SerialNum":	SerialNum = Convert.ToUInt32(textReader.ReadString()); break;
						case "CustRsts":	CustRsts = Convert.ToUInt16(textReader.ReadString()); break;
						case "OptByte":	OptByte = Convert.ToByte(textReader.ReadString()); break;
						case "SizeOfEEPROM":	SizeOfEEPROM = Convert.ToByte(textReader.ReadString()); break;
						case "NumOfEEPROM":	NumOfEEPROM = Convert.ToByte(textReader.ReadString()); break;
						case "NumOfDataPts":
							NumOfDataPts = Convert.ToUInt16(textReader.ReadString());
							temptaledata = true;

							TT_TempDataObj = new TT_TempData((UInt32)NumOfDataPts);
							TT_TempDataObj.NumofStoredPoints = NumOfDataPts;

							break;
						case "CmdByte":	CommandByte = Convert.ToByte(textReader.ReadString()); break;
						case "Interval":	Interval = Convert.ToUInt32(textReader.ReadString()); break;
						case "StartDly":	StartDly = Convert.ToUInt32(textReader.ReadString()); break;
						case "MultiDrop":	MultiDrop = Convert.ToBoolean(textReader.ReadString()); break;
						case "SoftVer":	SoftVer = Convert.ToUInt16(textReader.ReadString()); break;
						case "TripNum":	TripNum = Convert.ToUInt32(textReader.ReadString()); break;
						case "HiAlarm":	HiAlarm = Convert.ToSingle(textReader.ReadString()); break;
						case "LoAlarm":	LoAlarm = Convert.ToSingle(textReader.ReadString()); break;
						case "StartTime":	monstarttime = Convert.ToDateTime(textReader.ReadString()); break;
						case "StopTime":	monstoptime = Convert.ToDateTime(textReader.ReadString()); break;
						case "UserInfo":
							ASCIIEncoding encoding = new ASCIIEncoding();
							UserInfo = encoding.GetBytes(textReader.ReadString());
							break;
						case "UserInfoExtended":	UserInfoExtended = textReader.ReadString(); break;
						case "value":
							if (temptaledata)
							{
								if (prlarray)
								{
									//numofpoints read from somewhere else in the file must be at least 1
									if (cnt < TT_TempDataObj.NumofStoredPoints)
										TT_TempDataObj.PointValArray[cnt].TempF = Convert.ToSingle(textReader.ReadString());
									cnt++;
								}
								else
									if (DualTemp)
									{
										if (cnt < TT_TempDataObj2.NumofStoredPoints)
											TT_TempDataObj2.PointValArray[cnt].TempF = Convert.ToSingle(textReader.ReadString());
										cnt++;
									}
									else
										if (HumidSensor)
										{
											if (cnt < TT_HumidDataObj.NumofStoredPoints)
												TT_HumidDataObj.PointValArray[cnt].Humidity = Convert.ToSingle(textReader.ReadString());
											cnt++;
										}
							}
							break;
						case "marked":
							if (temptaledata)
							{
								UInt32 mrk = Convert.ToUInt32(textReader.ReadString());
								if (prlarray)
								{
									if (mrk < TT_TempDataObj.NumofStoredPoints)
									{
										TT_TempDataObj.PointValArray[mrk].marked = true;
									}
								}
								else
									if (DualTemp)
									{
										if (mrk < TT_TempDataObj2.NumofStoredPoints)
										{
											TT_TempDataObj2.PointValArray[mrk].marked = true;
										}
									}
									else
										if (HumidSensor)
										{
											if (mrk < TT_HumidDataObj.NumofStoredPoints)
											{
												TT_HumidDataObj.PointValArray[mrk].marked = true;
											}
										}
							}
							break;

					}//end xml header data

				}//XmlNodeType.Element
			}//while

			if (temptaledata)
			{
				TT_TempDataObj.HiAlarm = HiAlarm;
				TT_TempDataObj.LoAlarm = LoAlarm;
				TT_TempDataObj.IntervalSecs = Interval;

				if (DualTemp)
				{
					TT_TempDataObj2.IntervalSecs = Interval;
				}
				if (HumidSensor)
				{
					TT_HumidDataObj.IntervalSecs = Interval;
				}
			}

			if (textReader != null)
				textReader.Close();
		}

		public void WriteXmlfile(string filename)
		{
			StreamWriter fileout;
			string xmltext = Xml;
			fileout = new StreamWriter(filename, false);
			fileout.Write(xmltext);
			fileout.Close();
		}

		private void WriteData(byte[] dataArray, byte chipsel, ushort addr)
		{
			for (ushort x = 0; x < dataArray.GetLength(0); x++)
			{
				// Each byte goes to the next address, split into high and low bytes. The address
				// wraps from 0xFFFF to 0, so three bytes starting at 0xFFFE land at FFFE, FFFF and
				// 0000.
				WriteDataByte(dataArray[x], chipsel, Convert.ToByte(addr >> 8), Convert.ToByte(addr & 255));
				addr = Convert.ToUInt16(0xFFFF & (addr + 1));   // Always use Least signifigant bytes of addr
			}
		}

		private void WriteDataByte(byte databyte, byte chipsel, byte hiaddr, byte loaddr)
		{
			throw new NotSupportedException();
		}

		private void ReadData(ref byte[] dataArray, byte numofbytes, byte chipsel, ushort addr)
		{
			throw new NotSupportedException();
		}

		private void resetunit()
		{
			throw new NotSupportedException();
		}

		private void Automark()
		{
			throw new NotSupportedException();
		}

		private void checkV2CalVal()
		{
			// Reverts the calibration value to a healthy backup if it is out of the calibration
			// tolerances.
			if (CalVal < 4410 || CalVal > 8810)
			{
				// A backup is copied over only if it is within the same 4410-8810 inclusive range.
				// If the backup is out of range too, CalVal stays as it was and the call ends in
				// an exception.
				if (V2CalCopy < 4410 || V2CalCopy > 8810)
				{
					resetunit();
					throw new Exception("Can't Fix V2 monitor Calibration Value");
				}
				else
					CalVal = V2CalCopy;
			}
		}

		/// <summary>
		/// Picks the primary table and its Offset from ThermType. The second ambient table is
		/// rebuilt only when DualTemp is already set, so DualTemp must be read first. ThermType
		/// values other than ambient and dry ice throw.
		/// </summary>
		private void setluts()
		{
			switch (ThermType)
			{
				case (byte)TT3.ThermIs.ThermIsAmbient:
					primlutobj = new TT3AmbLUT();
					primlutobj.Offset = STD_TMP_OFFSET;

					if (DualTemp)
					{
						secndlutobj = new TT3AmbLUT();
						secndlutobj.Offset = STD_TMP_OFFSET;
					}
					break;
				case (byte)TT3.ThermIs.ThermIsDryIce:
					primlutobj = new TT3DryIceLUT();
					primlutobj.Offset = DRY_ICE_OFFSET;

					if (DualTemp)
						secndlutobj = new TT3AmbLUT();
					secndlutobj.Offset = STD_TMP_OFFSET;
					break;
				default:
					throw new Exception("Unknown Thermistor type");
			}
		}

		private void ClearConfigData()
		{
			// Resets State to UNKNOWN and zeroes the configuration bytes ahead of the data area.
			// Both file constructors call it first, so any field missing from the XML reads as
			// zero.
			monstate = (int)TT3.States.UNKNOWN;
			for (byte i = 0; i < (POS_TT3TDATA - 1); i++)
			{
				SenCfg[i] = 0x00;
			}
		}

		protected void updatestate()
		{

			// Flags are tested in priority order. Stop or hibernate gives SLEEP even if the
			// started flag is set, then started gives RUNNING, then EEPROM-initialized gives
			// STOPPED, and no flag gives UNKNOWN. Call this after CmdByte changes, because State
			// only returns the cached value.
			if (((this.CmdByte & (byte)StopClockCon.FLG_CLOCK_STOP) > 0) ||
					((this.CmdByte & (byte)StopClockCon.FLG_CLOCK_HIBERNATE) > 0))
			{
				monstate = (int)TT3.States.SLEEP;
			}
			else
				if ((this.CmdByte & (byte)StopClockCon.FLG_CLOCK_STARTED) > 0)
				{
					monstate = (int)TT3.States.RUNNING;
				}
				else
					if ((this.CmdByte & (byte)StopClockCon.FLG_CLOCK_EEPROM_INIT) > 0)
					{
						monstate = (int)TT3.States.STOPPED;
					}
					else
						monstate = (int)TT3.States.UNKNOWN;
		}

		public void DetectMonitor()
		{
			throw new NotSupportedException();
		}

		public void Start()
		{
			resetunit();
		}

		public void Stop()
		{
			throw new NotSupportedException();
		}

		public void Configure()
		{
			throw new NotSupportedException();
		}

		public void Configure(bool lockcfg)
		{
			throw new NotSupportedException();
		}

		#region Temptale Abstract Members
		internal override void DownloadAll(object data)
		{
			throw new NotSupportedException();
		}

		internal override void InitializeForConfiguration()
		{
			throw new NotSupportedException();
		}

		internal override void SetConfiguration(object data)
		{
			throw new NotSupportedException();
		}

		protected override bool DownloadAllDataVerified(object data)
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
