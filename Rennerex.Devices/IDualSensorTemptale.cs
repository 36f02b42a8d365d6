/*
 * Declares what a temptale with a second sensor exposes about it.
 */
namespace Rennerex.Devices
{
    public interface IDualSensorTemptale
    {
        SensorData SecondarySensorData { get; }

        bool SecondarySensorEnabled { get; }

        SensorTypeID SecondarySensorTypeID { get; }
    }
}
