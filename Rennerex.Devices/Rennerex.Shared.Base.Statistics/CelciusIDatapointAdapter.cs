/*
 * Wraps another datapoint, passing its time, ordinal and mark flag through unchanged while
 * presenting its reading converted from Fahrenheit to Celsius.
 */
using System;

namespace Rennerex.Shared.Base.Statistics
{
	[Serializable]
	public class CelciusIDatapointAdapter : IDatapoint
	{
		private IDatapoint m_datapoint;
		private Double? m_fCelciusValue;

		public CelciusIDatapointAdapter(IDatapoint iDatapoint)
		{
			m_datapoint = iDatapoint;
		}

		public DateTime Time
		{
			get { return m_datapoint.Time; }
		}

		public Double FValue
		{
			get
			{
				// The conversion runs once and is cached: 212 becomes (212 - 32) * 5 / 9 = 100,
				// and later reads reuse that value even if the wrapped reading changes.
				if (!m_fCelciusValue.HasValue)
				{
					m_fCelciusValue = (m_datapoint.FValue - 32) * 5.0 / 9.0;
				}

				return m_fCelciusValue.Value;
			}
		}

		public int PointNumber
		{
			get { return m_datapoint.PointNumber; }
		}

		public bool IsMarked
		{
			get { return m_datapoint.IsMarked; }
		}
	}
}
