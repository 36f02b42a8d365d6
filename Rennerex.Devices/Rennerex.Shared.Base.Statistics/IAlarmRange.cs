/*
 * Holds one numbered alarm range as nullable high and low bounds, kept in three copies (current,
 * original and previous). It has no logic of its own, so callers decide what each copy means and
 * keep the copies consistent.
 */
using System;

namespace Rennerex.Shared.Base.Statistics
{
	[Serializable]
	public class IAlarmRange
	{
		/// <summary>
		/// Null leaves a bound unset, and nothing here checks that the low bound stays below the
		/// high one.
		/// </summary>
		private Double? m_dHighRange;
		private Double? m_dLowRange;
		private Double? m_dOriginalHighRange;
		private Double? m_dOriginalLowRange;
		private Double? m_dPreviousHighRange;
		private Double? m_dPreviousLowRange;
		/// <summary>
		/// Stays 0 until it is set, and uniqueness is not checked.
		/// </summary>
		private int m_iRangeNumber;

		public Double? HighRange
		{
			get { return m_dHighRange; }
			set { m_dHighRange = value; }
		}

		public Double? LowRange
		{
			get { return m_dLowRange; }
			set { m_dLowRange = value; }
		}

		public Double? OriginalHighRange
		{
			get { return m_dOriginalHighRange; }
			set { m_dOriginalHighRange = value; }
		}

		public Double? OriginalLowRange
		{
			get { return m_dOriginalLowRange; }
			set { m_dOriginalLowRange = value; }
		}

		public Double? PreviousHighRange
		{
			get { return m_dPreviousHighRange; }
			set { m_dPreviousHighRange = value; }
		}

		public Double? PreviousLowRange
		{
			get { return m_dPreviousLowRange; }
			set { m_dPreviousLowRange = value; }
		}

		public int RangeNumber
		{
			get { return m_iRangeNumber; }
			set { m_iRangeNumber = value; }
		}
	}
}
