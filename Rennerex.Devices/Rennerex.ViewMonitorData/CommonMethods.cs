/*
 * Holds small value types that bundle chart settings (a comment label and text, zoom bounds as
 * integers, dates or doubles, a named constant line with its axis and text alignment, and axis
 * minimum and maximum) together with helpers for rounding, shortening a file path to its parent
 * folder and file name, and formatting or parsing date and time text. The helpers keep no state;
 * each result comes only from the arguments, the file system path rules and the current thread
 * culture.
 */
using System;
using System.Globalization;
using System.Threading;
using System.IO;


namespace Rennerex.ViewMonitorData
{
    public struct  DataComments
    {
        public string CommentsLabel;
        public string CommentsText;

        public DataComments(string commentsLabel, string commentsText)
        {
            CommentsLabel = commentsLabel;
            CommentsText = commentsText;
        }
    }


    public struct ZoomRange
    {
        public int ZoomBegin;
        public int ZoomEnd;

        /// <summary>
        /// The constructor only copies its arguments, so nothing stops ZoomBegin from being greater
        /// than ZoomEnd; the date and double variants below behave the same way.
        /// </summary>
        public ZoomRange(int zoomBegin, int zoomEnd)
        {
            ZoomBegin = zoomBegin;
            ZoomEnd = zoomEnd;
        }
    }

    public struct ZoomRangeByDate
    {
        public DateTime ZoomBegin;
        public DateTime ZoomEnd;

        public ZoomRangeByDate(DateTime zoomBegin, DateTime zoomEnd)
        {
            ZoomBegin = zoomBegin;
            ZoomEnd = zoomEnd;
        }
    }


    public struct ZoomRangeActual
    {
        public double ZoomBegin;
        public double ZoomEnd;

        public ZoomRangeActual(double zoomBegin, double zoomEnd)
        {
            ZoomBegin = zoomBegin;
            ZoomEnd = zoomEnd;
        }
    }

    public struct ConstantLine
    {
        /// <summary>
        /// Both enums start with None, so a default ConstantLine, whose fields are all zero, has no
        /// axis and no text alignment.
        /// </summary>
        public enum ConstantLineAxis
        {
            None,
            XAxis,
            YAxis,
            Y2Axis,
            Y2HAxis
        } 

        public enum ConstantLineTextAlignment
        {
            None,
            Left,
            Center,
            Right
        }


        public string Name;
        public double Value;
        public ConstantLineTextAlignment ConstLineTextAlignment;
        public ConstantLineAxis ConstLineAxis;

        public ConstantLine(
            string lineName,
            double lineValue,
            ConstantLineTextAlignment constantLineTextAlignment,
            ConstantLineAxis constantLineAxis)
        {
            Name = lineName;
            Value = lineValue;
            ConstLineTextAlignment = constantLineTextAlignment;
            ConstLineAxis = constantLineAxis;
        }
    }

    public struct AxisLimits
    {
        public double Min;
        public double Max;

        public AxisLimits(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }


    public class CommonMethods
    {
        /// <summary>
        /// Math.Round with no mode rounds halves to the even digit, so 2.25 gives 2.2 and 2.75
        /// gives 2.8; RoundValue(double) gives the same result without needing an instance.
        /// </summary>
        public double RoundIt(double pVal)
        {
            return Math.Round(pVal,1);
        }

        public static double RoundValue(double pVal)
        {
            return Math.Round(pVal, 1);
        }

        public static double RoundValue(double pVal, int num)
        {
            // Math.Round throws ArgumentOutOfRangeException unless num is between 0 and 15.
            return Math.Round(pVal, num);
        }

        public string GetRelativePath(string path)
        {
            // A relative path is first resolved against the current directory, so the result can
            // change with the working directory.
            String absolutePath = Path.GetFullPath(path);
            String fileName = Path.GetFileName(path);
            // Searching backward from the separator just before the file name finds that same
            // separator, so adding one gives the index where the file name starts.
            int fileDirIndex = absolutePath.LastIndexOf(Path.DirectorySeparatorChar.ToString(), absolutePath.LastIndexOf(Path.DirectorySeparatorChar.ToString() + fileName))+1;
            // Starting two characters back skips that separator, so this finds the separator
            // before the parent folder; for C:\data\logs\run.csv the searches land at 12 and then
            // 7, and the result is logs\run.csv.
            int parentDirStart = (absolutePath.LastIndexOf(Path.DirectorySeparatorChar.ToString(), fileDirIndex - 2))+1 ;
            String sDir = absolutePath.Substring(parentDirStart, absolutePath.Length- parentDirStart);
            return sDir; 
        }


        public static String DateTimeConvertToDesc(DateTime val)
        {
            // The pattern comes from the current culture but the names come from the invariant
            // culture, so the layout follows local settings while month and day names stay in
            // English, with a 24-hour time appended.
            string sFormatLongFmtString = DateTimeFormatInfo.CurrentInfo.LongDatePattern + " HH:mm:ss";
            return val.ToString(sFormatLongFmtString, System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        public static String DateTimeConvertToSaveFormat(DateTime val)
        {
            // The fixed pattern with the invariant culture keeps the slashes literal, so saved
            // text always has month first and a 24-hour time, whatever the machine's culture.
            string sFormatLongFmtString = "MM/dd/yyyy HH:mm:ss";
            return val.ToString(sFormatLongFmtString, System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        public static bool IsLongTime(string time)
        {
            bool rc = true;

            // Any parse failure, including a null string, is caught and turned into false, so only
            // text that exactly matches the current culture's long time pattern returns true.
            try
            {
                DateTime.ParseExact(time, System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern, System.Threading.Thread.CurrentThread.CurrentCulture);
            }
            catch
            {
                rc = false;
                return rc;
            }
            return rc;
        }

        public static bool IsShortTime(string time)
        {
            bool rc = true;

            try
            {
                DateTime.ParseExact(time, System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern, System.Threading.Thread.CurrentThread.CurrentCulture);
            }
            catch
            {
                rc = false;
                return rc;
            }
            return rc;
        }


        public static DateTime ConvertStringToFullDateTime(string datetime)
        {
           // Unlike the checks above, this throws a FormatException when the text is not the
           // current culture's short date, a single space and the long time.
           return DateTime.ParseExact(datetime, System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern, System.Threading.Thread.CurrentThread.CurrentCulture);
        }
    }
}
