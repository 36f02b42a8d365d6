/*
 * Holds the data for one test certificate: three-point setpoint, tolerance and time arrays, plus
 * the test result and the names of the tester, chamber and logger. Each array property hands out a
 * copy and writes into a fixed three-element array. Each string property trims its value, so
 * stored strings carry no leading or trailing whitespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennerex.Devices
{
    public class CertificateData
    {
        #region Properties

        // number of setpoints, tolerances, and times in the test regimen
        private const int NPOINT = 3;

        public IEnumerable<float> MonitorSetpoints { 
            get 
            { 
                // Returns a clone, so a caller who changes the returned array never changes this
                // object's setpoints.
                return (float[])fMonitorSetpoints.Clone(); 
            }
            internal set
            {
                // Copies into the existing array starting at index 0. More than three values makes
                // CopyTo throw. Fewer than three overwrites only the first entries and keeps the
                // rest. A null value throws at ToArray.
                value.ToArray().CopyTo(fMonitorSetpoints, 0);
            }
        }

        public IEnumerable<float> NistSetpoints 
        {
            get 
            { 
                return (float[])fNistSetpoints.Clone(); 
            }
            internal set
            {
                value.ToArray().CopyTo(fNistSetpoints, 0);
            }
        }
            

        public IEnumerable<float> MonitorTolerances 
        { 
            get 
            { 
                return (float[])fMonitorTolerances.Clone(); 
            }

            internal set
            {
                value.ToArray().CopyTo(fMonitorTolerances, 0);
            }
        }

        public IEnumerable<float> StandardTolerances 
        { 
            get 
            { 
                return (float[])fStandardTolerances.Clone(); 
            }

            internal set
            {
                value.ToArray().CopyTo(fStandardTolerances, 0);
            }
        }

        /// <summary>
        /// Follows the same copy rules as the float arrays; entries never set stay at
        /// default(DateTime).
        /// </summary>
        public IEnumerable<DateTime> SetpointTimes 
        { 
            get 
            { 
                return (DateTime[])setpointTimes.Clone(); 
            } 

            internal set
            {
                value.ToArray().CopyTo(setpointTimes, 0);
            }
        }

        public string NistDataFileName 
        { 
            get 
            { 
                return sNistDataFileName;
            }

            internal set
            {
                // Trims on the way in; a null value throws here and the field keeps its previous
                // value.
                this.sNistDataFileName = value.Trim();
            }
        }

        public Boolean Passed { get; internal set; }
        public string TesterName 
        { 
            get 
            { 
                return this.sTesterName; 
            }

            internal set
            {
                this.sTesterName = value.Trim();
            }
        }

        public DateTime TestDateTime { get; internal set; }	// date and time of test
        public Byte ChamberStationNumber { get; internal set; }	// NIST test chamber/station number
        public string ChamberSerialNumber 
        { 
            get { return this.sChamberSerialNumber; } 

            internal set
            {
                this.sChamberSerialNumber = value.Trim();
            }
        }

        public string LoggerName 
        { 
            get 
            { 
                return this.sLoggerName;
            }

            internal set
            {
                this.sLoggerName = value.Trim();
            }
        }
      
        #endregion

        #region Members

        // data for the test regimen
        private float[] fMonitorSetpoints = new float[NPOINT];
        /// <summary>
        /// The arrays are created once with NPOINT entries and never replaced, so each getter
        /// always returns exactly three elements.
        /// </summary>
        private float[] fNistSetpoints = new float[NPOINT];
        private float[] fMonitorTolerances = new float[NPOINT];
        private float[] fStandardTolerances = new float[NPOINT];
        private DateTime[] setpointTimes = new DateTime[NPOINT];

        // other data.  Strings can't be null so default to empty
        private string sNistDataFileName = "";			// full path to NIST data file
        private string sTesterName = "";				// operator that did the test (English)
        private string sChamberSerialNumber = "";		// NIST test chamber serial number
        private string sLoggerName = "";				// name of the logger
        #endregion

        /// <summary>
        /// Only Passed is set here; the arrays and strings already hold their defaults from the
        /// field initializers.
        /// </summary>
        public CertificateData()
        {
            Passed = false;
        }
    }
}
