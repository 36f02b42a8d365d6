/*
 * Serializable value pair holding a network-presence flag and a raw unsigned reading.
 */
using System;

using Rennerex.Devices.Modular;

namespace Rennerex.Devices
{
	[Serializable]
	public struct RemoteTemperatureRecord
	{
		public bool InNetwork;
		public ushort DigitalValue;
	}
}
