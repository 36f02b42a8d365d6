/*
 * Sensor kind identifiers, int-backed and numbered zero to three.
 */
namespace Rennerex.Devices
{
	public enum SensorTypeID : int 
	{ 
		AMBIENT = 0, 
		HUMIDITY = 1,
		DRYICE = 2, //DI
		BIO = 3
	}
}
