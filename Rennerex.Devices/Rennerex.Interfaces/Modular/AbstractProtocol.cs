/*
 * Empty abstract base for protocol classes; it holds no state.
 */
namespace Rennerex.Interfaces.Modular
{
    public abstract class AbstractProtocol
    {
        protected AbstractProtocol()
        {
        }
    }
}
