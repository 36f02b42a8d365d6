using System;
using System.Collections.Generic;
using Rennerex.Interfaces.USB;

namespace Rennerex.Interfaces.PnP
{
    /// <summary>
    /// This interface represents an instance of a USB attached Temptale interface. It can generate one or more
    /// actual TemptaleInterface instances that represent fully initialized instances of a temptale interface that
    /// can be used to talk to the device.
    /// </summary>
    public interface ITemptaleInterfacePnP : IUSBListenerDevice
    {
        /// <summary>
        /// This call having completed implies (barring errors) that the device is at a steady state, and thus
        /// ready to use for communication.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Whether or not the initialize method is currently running
        /// </summary>
        bool Initializing { get; }

        /// <summary>
        /// Whether or not the initialize method has completed
        /// </summary>
        bool Initialized { get; }

        /// <summary>
        /// Whether or not the initialize method completed successfully. Will be false
        /// until initialized is true, and <see cref="Initialize"/> has been called.
        /// </summary>
        bool InitSucceeded { get; }

        /// <summary>
        /// Fires when <see cref="Initializing"/> goes from true to false.
        /// </summary>
        event InitHandler OnInitComplete;

        /// <summary>
        /// This will create one or more TemptaleInterface instances which have been fully provisioned to be used for Temptale communication.
        /// Each may have unique permissions.
        /// </summary>
        /// <returns></returns>
        IEnumerable<TemptaleInterface> BuildTemptaleInterfaces();

        /// <summary>
        /// Finds when the PnP type was created. This may be used to sort long-lived PnP types from newly created
        /// PnP types.
        /// </summary>
        DateTime CreatedAt { get; }
    }
}
