using System;
using static Rennerex.Devices.DnILogger;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// Interface event notifier - sends notifications when events are detected for external listeners to react.
    /// Drivers and loggers can add external listeners to event types of interest so they can act accordingly.
    /// Drivers may choose to log specific types of events.
    /// The InterfaceEventNotifier exists only once so that the event is inclusive and will not duplicate as devices
    /// attach / detach devices.
    /// This is an event type that could already have existed in the framework, but ohwell,
    /// wasn't searched for in acknowledgement :( 
    /// </summary>
    public class InterfaceEventNotifier
    {
        #region EventType Enumeration
        /// <summary>
        /// The various types of events supported:
        /// Information: The event is informational in nature
        /// Error: The event is an error condition
        /// </summary>
        public enum EventType
        {
            Information,
            Error
        };
        #endregion

        #region Event Members
        /**
         * Public delegate and events for interface registration, deregistration and errors
         **/
        public static event NewEvent OnNewEvent;
        #endregion

        #region Singleton Implementation
        /**
         * Singleton implementation with mandatory factory method
         **/
        private static object initObject = InitIEN();
        /// <summary>
        /// This runs from the static field initializer when the type is initialized, so the relay
        /// subscription is normally made once per application domain.
        /// </summary>
        private static object InitIEN()
        {
            ListenForRelayedEventsFromDevices();
            return new object();
        }

        /// <summary>
        /// Registers the event notifier with the internal logger for events that have not been caught.
        /// </summary>
        internal static void ListenForRelayedEventsFromDevices()
        {
            // Each call adds another subscription, and every relayed message is then dispatched
            // once per subscription. A second call would therefore duplicate the events that this
            // class exists to keep single.
            Rennerex.Devices.DnILogger.LogRelay.Instance.LogEvent += Instance_LogEvent;
        }

        /// <summary>
        /// Event handler when events have been caught by the internal logger.
        /// </summary>
        /// <param name="logMessage"></param>
        /// <param name="level"></param>
        private static void Instance_LogEvent(string logMessage, LogLevel level)
        {
            // Only LogLevel.Error maps to EventType.Error; every other level is reported as
            // Information.
            if(level == LogLevel.Error)
                Error(logMessage);
            else
                Information(logMessage);
        }
        #endregion

        #region Invokers / Event Getters
        /// <summary>
        /// Internal method that polls for whether the "OnNewEvent" delegate is valid and
        /// might send the event if it is valid.
        /// </summary>
        /// <param name="eventType">type of event</param>
        /// <param name="sDescription">description of event</param>
        private static void DispatchOnNewEvent(EventType eventType, string sDescription)
        {
            // With no subscribers the event is dropped without notice.
            if (OnNewEvent != null) OnNewEvent(eventType,sDescription);
        }

        /// <summary>
        /// Invoke for dispatching "new" events that are of INFORMATION type.
        /// </summary>
        /// <param name="sDescription">description of message</param>
        internal static void Information(string sDescription)
        {
            DispatchOnNewEvent(EventType.Information,sDescription);
        }

        /// <summary>
        /// Invoke for dispatching "new" events that are of ERROR type.
        /// </summary>
        /// <param name="sDescription">description of message</param>
        internal static void Error(string sDescription)
        {
            DispatchOnNewEvent(EventType.Error, sDescription);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Obsolete Method to subscribe a new event handler to the event notifier.
        /// and will be removed at some point when we can validate that no code
        /// uses it
        /// </summary>
        /// <param name="handler">event handler delegate, function pointer</param>
        [Obsolete("AddEventHandler is deprecated, please the OnNewEvent directly")]
        public static void AddEventHandler(NewEvent handler)
        {
            // This is the same as subscribing to OnNewEvent directly. Adding one handler twice
            // makes it run twice, and each removal takes away one instance.
            OnNewEvent += handler;
        }

        /// <summary>
        /// Obsolete Method to un-subscribe a new event handler to the event notifier.
        /// and will be removed at some point when we can validate that no code
        /// uses it
        /// </summary>
        /// <param name="handler">event handler delegate, function pointer</param>
        [Obsolete("RemoveEventHandler is deprecated, please the OnNewEvent directly")]
        public static void RemoveEventHandler(NewEvent handler)
        {
            OnNewEvent -= handler;
        }
        #endregion
    }
}
