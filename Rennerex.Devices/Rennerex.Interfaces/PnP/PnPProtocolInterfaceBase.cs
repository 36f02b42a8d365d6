/*
 * Adds protocol lookup to a PnP interface. The constructor maps every interface implemented by
 * each type from GetProtocolDefinitions, except IProtocol itself, to that type. GetProtocol
 * creates a new instance of the mapped type on each request and returns null for an unmapped
 * interface.
 */
namespace Rennerex.Interfaces.PnP
{
    using System;
    using System.Collections.Generic;

    using Rennerex.Interfaces.Modular;

    public abstract class PnPProtocolInterfaceBase : PnPInterfaceBase, IProvidesProtocols
    {
        private Dictionary<Type, Type> definedProtocols = new Dictionary<Type, Type>();

        public PnPProtocolInterfaceBase()
        {
            foreach (Type protocolType in this.GetProtocolDefinitions())
            {
                foreach (Type it in protocolType.GetInterfaces())
                {
                    // When two definitions share an interface, the later one in the sequence
                    // replaces the earlier.
                    if (it != typeof(IProtocol)) { definedProtocols[it] = protocolType; }
                }
            }
        }

        protected abstract IEnumerable<Type> GetProtocolDefinitions();

        #region IProvidesProtocols Members

        public IProtocol GetProtocol(Type protocolType)
        {
            if (definedProtocols.ContainsKey(protocolType))
            {
                return Activator.CreateInstance(definedProtocols[protocolType]) as IProtocol;
            }

            return null;
        }

        #endregion
    }
}
