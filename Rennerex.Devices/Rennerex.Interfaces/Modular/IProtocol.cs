namespace Rennerex.Interfaces.Modular
{
    /// <summary>
    /// Marker of every protocol that an interface provides through <see cref="IProvidesProtocols"/>.
    /// </summary>
    public interface IProtocol
    {
    }
}
