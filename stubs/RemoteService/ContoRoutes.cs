// Part of the stand-in of the restaurant's remote REST service (see Program.cs): the routes of the
// bills (conto/), their covers (coperto/) and the takeaways (asporto/).
using System.Globalization;
using DataAccessRemote.Objects;

namespace RemoteService;

public static class ContoRoutes
{
    public static DateTime Data(string data) =>
        DateTime.ParseExact(data, "dd-MM-yyyy_HH_mm_ss", CultureInfo.InvariantCulture);

    private static Conto Conto(Guid id) => Store.Conti.Find(o => o.I == id);

    private static Conto NonSaldato(Guid idUtente, int numero) =>
        Store.ContiAperti(idUtente).FirstOrDefault(o => Store.Tavoli.Find(t => t.I == o.IdT)?.Num == numero);

    public static void Map(WebApplication app)
    {
        // A new bill of a table, or of a takeaway with its Asporto.
        app.MapPut("conto/", async (HttpRequest request) =>
        {
            Conto conto = await Server.Body<Conto>(request);
            return Store.Answer(() =>
            {
                Store.Conti.Add(conto);
                return Store.TavoliConConto(conto.IdU);
            });
        });
        // The body holds only the new comanda; covers come and go through coperto/.
        app.MapPost("conto/", async (HttpRequest request) =>
        {
            Conto conto = await Server.Body<Conto>(request);
            return Store.Answer(() =>
            {
                Conto(conto.I).Com.AddRange(conto.Com);
                return Store.TavoliConConto(conto.IdU);
            });
        });
        app.MapPut("conto/banco", async (HttpRequest request) =>
        {
            Conto conto = await Server.Body<Conto>(request);
            Store.Change(() => Store.Conti.Add(conto));
        });
        app.MapPost("conto/salda/{id:guid}/{data}", async (Guid id, string data, HttpRequest request) =>
        {
            decimal totale = await Server.Body<decimal>(request);
            return Store.Answer(() =>
            {
                Conto conto = Conto(id);
                conto.DS = Data(data);
                conto.TI = totale;
                return Store.TavoliAsporti(conto.IdU);
            });
        });
        // The items the client marked paid, and as many unpaid covers as it counted.
        app.MapPost("conto/saldaparziale/{numeroCoperti:int}/{data}", async (int numeroCoperti, string data, HttpRequest request) =>
        {
            Conto pagato = await Server.Body<Conto>(request);
            return Store.Answer(() =>
            {
                Conto conto = Conto(pagato.I);
                DateTime quando = Data(data);
                List<Guid> pagati = pagato.Com.SelectMany(c =>
                    c.CP.Where(o => o.P).Select(o => o.I).Concat(c.CPz.Where(o => o.P).Select(o => o.I)).Concat(c.CB.Where(o => o.P).Select(o => o.I))).ToList();
                foreach (Comanda comanda in conto.Com)
                {
                    foreach (ConsegnaPortata o in comanda.CP.Where(o => pagati.Contains(o.I)))
                        (o.P, o.DC) = (true, o.DC ?? quando);
                    foreach (ConsegnaPizza o in comanda.CPz.Where(o => pagati.Contains(o.I)))
                        (o.P, o.DC) = (true, o.DC ?? quando);
                    foreach (ConsegnaBevanda o in comanda.CB.Where(o => pagati.Contains(o.I)))
                        (o.P, o.DC) = (true, o.DC ?? quando);
                }
                conto.Cop.Where(o => !o.P).Take(numeroCoperti).ToList().ForEach(o => o.P = true);
                return Store.TavoliAsporti(conto.IdU);
            });
        });
        // The bill goes with its comande, items, covers and takeaway.
        app.MapDelete("conto/{id:guid}", (Guid id) => Store.Change(() => Store.Conti.RemoveAll(o => o.I == id)));
        app.MapGet("conto/ripristina/{id:guid}", (Guid id) => Store.Change(() => (Conto(id).DS, Conto(id).TI) = (null, null)));
        app.MapGet("conto/nonsaldato/{idUtente:guid}/{numero:int}", (Guid idUtente, int numero) =>
            Store.Answer(() => NonSaldato(idUtente, numero) is Conto conto ? Store.Vista(conto, true, false) : null));
        app.MapGet("conto/nonsaldatonocomande/{idUtente:guid}/{numero:int}", (Guid idUtente, int numero) =>
            Store.Answer(() => NonSaldato(idUtente, numero) is Conto conto ? Store.Vista(conto, false, false) : null));
        app.MapGet("conto/tavoliasportoconconto/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => Store.TavoliConConto(idUtente)));
        app.MapGet("conto/tavoliconcontoasporti/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => Store.TavoliAsporti(idUtente)));
        app.MapGet("conto/tavoliconcontoasportisaldati/{idUtente:guid}", (Guid idUtente) =>
            Store.Answer(() => new TavoliAsportiSaldati { TA = Store.TavoliAsporti(idUtente), S = UltimiSaldati(idUtente) }));
        app.MapGet("conto/ultimisaldati/{idUtente:guid}", (Guid idUtente) => Store.Answer(() => UltimiSaldati(idUtente)));
        app.MapPost("conto/sconto/{id:guid}", async (Guid id, HttpRequest request) =>
        {
            decimal? sconto = await Server.Body<decimal?>(request);
            Store.Change(() => Conto(id).Sc = sconto);
        });
        app.MapPost("conto/sovrapprezzo/{id:guid}", async (Guid id, HttpRequest request) =>
        {
            Sovrapprezzo sovrapprezzo = await Server.Body<Sovrapprezzo>(request);
            Store.Change(() => (Conto(id).DSovr, Conto(id).Sovr) = (sovrapprezzo?.D, sovrapprezzo?.S));
        });

        app.MapPut("coperto/", async (HttpRequest request) =>
        {
            Coperto coperto = await Server.Body<Coperto>(request);
            Store.Change(() => Conto(coperto.IdC).Cop.Add(coperto));
        });
        app.MapDelete("coperto/{id:guid}", (Guid id) => Store.Change(() => Store.Conti.ForEach(o => o.Cop.RemoveAll(c => c.I == id))));

        app.MapGet("asporto/single/{id:guid}", (Guid id) =>
            Store.Answer(() => Store.Conti.Find(o => o.IdA == id) is Conto conto ? Store.VistaAsporto(conto, true) : null));
        // Only takeaways with a comanda: the tablet shows the first comanda of each.
        app.MapGet("asporto/contoaperto/{idUtente:guid}", (Guid idUtente) => Store.Answer(() =>
            Store.ContiAperti(idUtente).Where(o => o.IdA != null && o.Com.Count > 0).Select(o => Store.VistaAsporto(o, true)).ToList()));
    }

    /// <summary>
    /// The user's last settled bills, newest first; the till lists them to restore one.
    /// </summary>
    private static List<Conto> UltimiSaldati(Guid idUtente) =>
        Store.Conti.Where(o => o.IdU == idUtente && o.DS != null).OrderByDescending(o => o.DS).Take(20)
            .Select(o => Store.Vista(o, false, false)).ToList();
}
