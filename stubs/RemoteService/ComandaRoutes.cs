// Part of the stand-in of the restaurant's remote REST service (see Program.cs): the routes of the
// kitchen, pizzeria and bar stations: the feed of the comande of open bills (comanda/), and the
// delivery or removal of one item (consegnaportata/, consegnapizza/, consegnabevanda/).
using DataAccessRemote.Objects;
using DataAccessRemote.Objects.Base;

namespace RemoteService;

public static class ComandaRoutes
{
    /// <summary>
    /// The comande of open bills that have items in the station's categories and that the station
    /// does not hold yet, each with its bill (table or takeaway, covers, no comande); then the held
    /// ids that are no longer open, as bare comande: the stations drop every id they get back.
    /// </summary>
    private static List<Comanda> Feed(Guid idUtente, List<Guid> ids, bool portate, bool pizze, bool bevande)
    {
        List<(Conto Conto, Comanda Comanda)> aperte = Store.ContiAperti(idUtente).SelectMany(c => c.Com.Select(m => (c, m))).ToList();
        List<Comanda> feed = aperte
            .Where(o => !ids.Contains(o.Comanda.I) && (portate && o.Comanda.CP.Count > 0 || pizze && o.Comanda.CPz.Count > 0 || bevande && o.Comanda.CB.Count > 0))
            .Select(o => new Comanda
            {
                I = o.Comanda.I, IdU = o.Comanda.IdU, IdC = o.Conto.I, C = Store.Vista(o.Conto, false, true), D = o.Comanda.D, Cam = o.Comanda.Cam,
                CBS = o.Comanda.CBS, CPS = o.Comanda.CPS, CPzS = o.Comanda.CPzS, CB = o.Comanda.CB, CP = o.Comanda.CP, CPz = o.Comanda.CPz
            }).ToList();
        feed.AddRange(ids.Where(id => !aperte.Any(o => o.Comanda.I == id)).Select(id => new Comanda { I = id }));
        return feed;
    }

    private static Comanda Comanda(Guid id) => Store.Comande.First(o => o.I == id);

    private static void MapConsegna<T>(WebApplication app, string path, Func<Comanda, List<T>> consegne, Action<T, DateTime> evadi) where T : Entity
    {
        app.MapDelete(path + "/{id:guid}", (Guid id) =>
            Store.Change(() => Store.Comande.ToList().ForEach(o => consegne(o).RemoveAll(c => c.I == id))));
        app.MapGet(path + "/{id:guid}/{data}", (Guid id, string data) =>
            Store.Change(() => evadi(Store.Comande.SelectMany(consegne).First(c => c.I == id), ContoRoutes.Data(data))));
    }

    public static void Map(WebApplication app)
    {
        app.MapPost("comanda/contoaperto/{idUtente:guid}/{portate:bool}/{pizze:bool}/{bevande:bool}",
            async (Guid idUtente, bool portate, bool pizze, bool bevande, HttpRequest request) =>
            {
                List<Guid> ids = await Server.Body<List<Guid>>(request);
                return Store.Answer(() => Feed(idUtente, ids, portate, pizze, bevande));
            });
        app.MapPost("comanda/contoapertotavoliasporti/{idUtente:guid}/{portate:bool}/{pizze:bool}/{bevande:bool}",
            async (Guid idUtente, bool portate, bool pizze, bool bevande, HttpRequest request) =>
            {
                List<Guid> ids = await Server.Body<List<Guid>>(request);
                return Store.Answer(() => new ComandeTavoliAsporti { TA = Store.TavoliAsporti(idUtente), C = Feed(idUtente, ids, portate, pizze, bevande) });
            });
        app.MapGet("comanda/stampata/{id:guid}/{cps:bool}/{cpzs:bool}/{cbs:bool}", (Guid id, bool cps, bool cpzs, bool cbs) =>
            Store.Change(() => (Comanda(id).CPS, Comanda(id).CPzS, Comanda(id).CBS) = (cps, cpzs, cbs)));
        // Only the items not yet delivered get the date.
        app.MapGet("comanda/evadiportate/{id:guid}/{data}", (Guid id, string data) =>
            Store.Change(() => Comanda(id).CP.Where(o => o.DC == null).ToList().ForEach(o => o.DC = ContoRoutes.Data(data))));
        app.MapGet("comanda/evadipizze/{id:guid}/{data}", (Guid id, string data) =>
            Store.Change(() => Comanda(id).CPz.Where(o => o.DC == null).ToList().ForEach(o => o.DC = ContoRoutes.Data(data))));
        app.MapGet("comanda/evadibevande/{id:guid}/{data}", (Guid id, string data) =>
            Store.Change(() => Comanda(id).CB.Where(o => o.DC == null).ToList().ForEach(o => o.DC = ContoRoutes.Data(data))));

        MapConsegna<ConsegnaPortata>(app, "consegnaportata", o => o.CP, (o, d) => o.DC = d);
        MapConsegna<ConsegnaPizza>(app, "consegnapizza", o => o.CPz, (o, d) => o.DC = d);
        MapConsegna<ConsegnaBevanda>(app, "consegnabevanda", o => o.CB, (o, d) => o.DC = d);
    }
}
