// Part of the stand-in of the restaurant's remote REST service (see Program.cs): the state of the
// plain sign-in stand-in, its devices and the settings, in memory.
using DataAccessRemote.Objects;

namespace RemoteService;

public static partial class Store
{
    /// <summary>
    /// The registered users; P holds the password they were added with.
    /// </summary>
    public static readonly List<Utente> Utenti = new();
    public static readonly List<Device> Devices = new();
    /// <summary>
    /// The devices (user, DI) removed from the devices window, until they log in again.
    /// </summary>
    public static readonly HashSet<(Guid IdU, string DI)> DevicesRimossi = new();
    public static readonly List<Impostazione> Impostazioni = new();
}
