// Part of the stand-in of the restaurant's remote REST service (see Program.cs): a plain sign-in
// stand-in (users and their devices) and the settings. It sends no mail, and the licence check
// stays in force: it always answers that the licence has expired.
using DataAccessRemote.Objects;

namespace RemoteService;

public static class UtenteRoutes
{
    /// <summary>
    /// The rows the Presentation looks up by name, with values that its setting classes parse.
    /// </summary>
    private static readonly (string N, string V)[] ImpostazioniIniziali =
    {
        ("Copertoi-Servizio", "False|False|0|0"),
        ("Magazzino", "False|"),
        ("Stampe", "False|False|False|1|2|3|1|1|1|10||||"),
        ("Suoni", "False|False|False"),
        ("Varie", "€|False|True|False|0"),
    };

    public static void Map(WebApplication app)
    {
        app.MapPost("utente/login", async (HttpRequest request) =>
        {
            CredentialsDevice login = await Server.Body<CredentialsDevice>(request);
            lock (Store.Lock)
            {
                Utente utente = Store.Utenti.Find(o => Uguali(o.U, login.C.U) && o.P == login.C.P1);
                if (utente == null)
                    return Results.Unauthorized();
                Store.DevicesRimossi.Remove((utente.I, login.D.DI));
                Registra(utente.I, login.D);
                return Server.Json(new Utente { I = utente.I, UM = utente.UM, U = utente.U, V = utente.V, N = utente.N, DSL = utente.DSL, E = utente.E });
            }
        });
        app.MapPut("utente/", async (HttpRequest request) =>
        {
            Utente utente = await Server.Body<Utente>(request);
            Store.Change(() =>
            {
                Store.Utenti.Add(utente);
                ImpostazioniDi(utente.I);
            });
        });
        app.MapPost("utente/validausername", async (HttpRequest request) =>
        {
            Credentials c = await Server.Body<Credentials>(request);
            return Store.Answer(() => !Store.Utenti.Any(o => Uguali(o.U, c.U) || Uguali(o.E, c.E)));
        });
        // No mail is sent: the answer says whether an account has that e-mail.
        app.MapPost("utente/reimpostapassword", async (HttpRequest request) =>
        {
            Credentials c = await Server.Body<Credentials>(request);
            return Store.Answer(() => Store.Utenti.Any(o => Uguali(o.E, c.E)));
        });
        app.MapPost("utente/cambiapassword/{idUtente:guid}", async (Guid idUtente, HttpRequest request) =>
        {
            Credentials c = await Server.Body<Credentials>(request);
            return Store.Answer(() =>
            {
                Utente utente = Store.Utenti.Find(o => o.I == idUtente && o.P == c.P1);
                if (utente != null)
                    utente.P = c.P2;
                return utente != null;
            });
        });
        // The licence check stays in force: 0 days left, expired, whatever the user or the date.
        app.MapGet("utente/giorniallascadenza/{idUtente:guid}", (Guid idUtente) => Server.Json(0));

        // "<registered>|<SO>": False for a device removed from the devices window.
        app.MapPost("device/check/{idUtente:guid}", async (Guid idUtente, HttpRequest request) =>
        {
            Device device = await Server.Body<Device>(request);
            return Store.Answer(() => Store.DevicesRimossi.Contains((idUtente, device.DI))
                ? "False|False" : "True|" + Registra(idUtente, device).SO);
        });
        app.MapGet("device/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => Store.Devices.Where(o => o.IdU == idUtente).ToList()));
        app.MapGet("device/soloordini/{id:guid}/{soloOrdini:bool}", (Guid id, bool soloOrdini) =>
            Store.Change(() => Store.Devices.FindAll(o => o.I == id).ForEach(o => o.SO = soloOrdini)));
        app.MapDelete("device/{id:guid}", (Guid id) => Store.Change(() =>
        {
            Store.Devices.FindAll(o => o.I == id).ForEach(o => Store.DevicesRimossi.Add((o.IdU, o.DI)));
            Store.Devices.RemoveAll(o => o.I == id);
        }));

        app.MapGet("impostazione/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => ImpostazioniDi(idUtente)));
        app.MapPost("impostazione/", async (HttpRequest request) =>
        {
            List<Impostazione> impostazioni = await Server.Body<List<Impostazione>>(request);
            Store.Change(() =>
            {
                foreach (Impostazione i in impostazioni)
                {
                    Impostazione stored = Store.Impostazioni.Find(o => o.IdU == i.IdU && o.N == i.N);
                    if (stored != null)
                        stored.V = i.V;
                    else
                        Store.Impostazioni.Add(i);
                }
            });
        });
    }

    private static bool Uguali(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Records the user's device, or refreshes its name, type and last access, and gives the stored one.
    /// </summary>
    private static Device Registra(Guid idUtente, Device device)
    {
        Device stored = Store.Devices.Find(o => o.IdU == idUtente && o.DI == device.DI);
        if (stored == null)
        {
            stored = device;
            stored.IdU = idUtente;
            Store.Devices.Add(stored);
        }
        stored.DN = device.DN;
        stored.DT = device.DT;
        stored.UA = device.UA;
        return stored;
    }

    /// <summary>
    /// The user's settings, created with the initial values when the user has none.
    /// </summary>
    private static List<Impostazione> ImpostazioniDi(Guid idUtente)
    {
        if (!Store.Impostazioni.Any(o => o.IdU == idUtente))
            Store.Impostazioni.AddRange(ImpostazioniIniziali.Select(o => new Impostazione { IdU = idUtente, N = o.N, V = o.V }));
        return Store.Impostazioni.Where(o => o.IdU == idUtente).ToList();
    }
}
