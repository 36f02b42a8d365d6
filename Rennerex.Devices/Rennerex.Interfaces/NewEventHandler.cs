namespace Rennerex.Interfaces
{
    /// <summary>
    /// The delegate used for the new event.
    /// </summary>
    /// <param name="eventType">See <see cref="InterfaceEventNotifier.EventType"/> for more information</param>
    /// <param name="sDescription">The event description, if any.</param>
    public delegate void NewEvent(InterfaceEventNotifier.EventType eventType, string sDescription);
}
