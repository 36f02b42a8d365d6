/*
 * Read-only temperature specification with five nullable limits, an isCelsius flag and a property
 * yielding a Celsius specification.
 */
using System;

namespace Rennerex.Shared.Base.Statistics
{
	public interface ITempSpec
	{
		#region Accessor Methods
		Nullable<double> LowLimit { get; }
		Nullable<double> HighLimit { get; }
		Nullable<double> IdealLimit { get; }
		Nullable<double> LimitA { get; }
		Nullable<double> LimitB { get; }
		ITempSpec CelsiusTempSpec { get; }
		#endregion
		#region Status Methods
		bool isCelsius { get; }
		#endregion
	}
}
