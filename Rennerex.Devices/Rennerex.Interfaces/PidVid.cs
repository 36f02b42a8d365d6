/*
 * Holds a RennerexInterfaceType paired with Pid and Vid strings, as plain internal fields.
 */
namespace Rennerex.Interfaces
{
    internal class PidVid
    {
        internal RennerexInterfaceType infType;
        internal string Pid;
        internal string Vid;
    }
}
