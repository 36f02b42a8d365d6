/*
 * Four events pairing arrival and removal for serial-type and drive-type devices.
 */
namespace Rennerex.Interfaces
{
    enum DynamicDetectionEvent
    {
        SerialTypeArrived,
        DriveTypeArrived,
        SerialTypeRemoved,
        DriveTypeRemoved
    }
}
