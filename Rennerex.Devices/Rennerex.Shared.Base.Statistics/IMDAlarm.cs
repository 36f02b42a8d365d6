/*
 * Declares the alarm calculation kinds, a high/low mode and a read-only alarm contract whose
 * mostly nullable members expose configuration, trigger state and range history.
 */
using System;

namespace Rennerex.Shared.Base.Statistics
{
	/// <summary>
	/// Members have no explicit values, so each takes its position from 0, and reordering them
	/// changes the stored or compared numbers.
	/// </summary>
	public enum Alarms
	{
		ALRM_CONTINUOUS_AOT,
		ALRM_CUMULATIVE_AOT,
		ALRM_CONTINUOUS_T0T,
		ALRM_CUMULATIVE_TOT,
		ALRM_DISABLED,
		ALRM_TIMEONLY,
		ALRM_CONTINUOUS_TEMPBAND,
		ALRM_CUMULATIVE_TEMPBAND,
	};

	public enum Alarm_
	{
		HIGH,
		LOW
	}

	public interface IMDAlarm
	{
		#region Accessor Methods
		Nullable<Guid> MDAlarmID { get; }
		Nullable<double> AlarmLimit { get; }
		Nullable<double> Threshold { get; }
		Nullable<int> AlarmNumber { get; }
		Alarms CalcAlarmType { get; }
		Alarm_ AlarmMode { get; }
		Nullable<Guid> AlarmType { get; }
		Nullable<bool> Enabled { get; }
		Nullable<bool> IsHighType { get; }
		Nullable<bool> IsTriggered { get; }
		Nullable<DateTime> TimeTriggered { get; }
		/// <summary>
		/// Alarm Range collection that serves exclusively for reset functionality
		/// </summary>
		IAlarmRange[] AlarmRanges { get; }
		#endregion
	}
}
