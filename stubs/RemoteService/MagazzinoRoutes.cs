// Part of the stand-in of the restaurant's remote REST service (see Program.cs): loading and
// unloading the stock of a dish or a drink.
using DataAccessRemote.Objects;

namespace RemoteService;

public static class MagazzinoRoutes
{
    /// <summary>
    /// Scarico takes the quantity off GiacM, a load adds it; the new UM lets the next sync carry the
    /// change to the clients' caches.
    /// </summary>
    public static void Map(WebApplication app)
    {
        app.MapGet("operazionemagazzinoportata/{id:guid}/{scarico:bool}/{quantita:int}", (Guid id, bool scarico, int quantita) =>
            Store.Change(() =>
            {
                Portata portata = Store.Portate.First(o => o.I == id);
                (portata.GiacM, portata.UM) = (portata.GiacM + (scarico ? -quantita : quantita), DateTime.Now);
            }));
        app.MapGet("operazionemagazzinobevanda/{id:guid}/{scarico:bool}/{quantita:int}", (Guid id, bool scarico, int quantita) =>
            Store.Change(() =>
            {
                Bevanda bevanda = Store.Bevande.First(o => o.I == id);
                (bevanda.GiacM, bevanda.UM) = (bevanda.GiacM + (scarico ? -quantita : quantita), DateTime.Now);
            }));
    }
}
