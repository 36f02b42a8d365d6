using System;


namespace Rennerex.Devices
{
    /// <summary>
    /// Value type, so it is copied on assignment. A default instance has Data 0, Time
    /// DateTime.MinValue and both flags false. The setters are only reachable inside this assembly.
    /// </summary>
    public struct DataPoint
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is marked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is marked; otherwise, <c>false</c>.
        /// </value>
        public bool IsMarked { get; internal set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public float Data { get; internal set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public DateTime Time { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disconnected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is disconnected; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisconnected { get; internal set; }
    }
}
