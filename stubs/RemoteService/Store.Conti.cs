// Part of the stand-in of the restaurant's remote REST service (see Program.cs): the bills of the
// tables, the takeaways and the counter, with their comande, items (consegne) and covers, and the
// views of them that the routes answer.
using DataAccessRemote.Objects;

namespace RemoteService;

/// <summary>
/// A bill is stored as it was sent, with its Com, Cop and takeaway A; the clients send comande and
/// takeaways without their C, so no stored object points back to its bill and the answers are built
/// as copies that never loop. A bill is open while DS is null; counter bills (B) are never open,
/// since they are settled as soon as they are stored.
/// </summary>
public static partial class Store
{
    public static readonly List<Conto> Conti = new();

    public static IEnumerable<Conto> ContiAperti(Guid idUtente) =>
        Conti.Where(o => o.IdU == idUtente && o.DS == null && !o.B);

    public static IEnumerable<Comanda> Comande => Conti.SelectMany(o => o.Com);

    /// <summary>
    /// A copy of the bill for an answer, with its table, and its comande and takeaway when asked;
    /// the items get their dish, pizza or drink so that their getters never read a local file.
    /// </summary>
    public static Conto Vista(Conto conto, bool conComande, bool conAsporto)
    {
        conto.Com.ForEach(Riempi);
        return new Conto
        {
            I = conto.I, IdU = conto.IdU, IdT = conto.IdT, T = Tavoli.Find(o => o.I == conto.IdT), DS = conto.DS,
            Sc = conto.Sc, DSovr = conto.DSovr, Sovr = conto.Sovr, TI = conto.TI, IdA = conto.IdA,
            A = conAsporto ? conto.A : null, Com = conComande ? conto.Com : new(), Cop = conto.Cop, B = conto.B
        };
    }

    /// <summary>
    /// The takeaway with its bill, which then has no A.
    /// </summary>
    public static Asporto VistaAsporto(Conto conto, bool conConto) => new()
    {
        I = conto.A.I, IdU = conto.A.IdU, UM = conto.A.UM, N = conto.A.N, O = conto.A.O, T = conto.A.T, In = conto.A.In,
        C = conConto ? Vista(conto, true, false) : null
    };

    public static void Riempi(Comanda comanda)
    {
        foreach (ConsegnaPortata consegna in comanda.CP)
            consegna.Po = Portate.Find(o => o.I == consegna.IdP) ?? consegna.Po;
        foreach (ConsegnaPizza consegna in comanda.CPz.Concat(comanda.CPz.Where(o => o.CP2 != null).Select(o => o.CP2)))
            consegna.Pz = Pizze.Find(o => o.I == consegna.IdP) ?? consegna.Pz;
        foreach (ConsegnaBevanda consegna in comanda.CB)
            consegna.B = Bevande.Find(o => o.I == consegna.IdB) ?? consegna.B;
        foreach (Portata portata in comanda.CP.Select(o => o.Po))
            portata.TP ??= TipiPortata.Find(o => o.I == portata.IdTP);
        foreach (Pizza pizza in comanda.CPz.Select(o => o.Pz))
            pizza.TP ??= TipiPizza.Find(o => o.I == pizza.IdTP);
        foreach (Bevanda bevanda in comanda.CB.Select(o => o.B))
            bevanda.TB ??= TipiBevanda.Find(o => o.I == bevanda.IdTB);
    }

    /// <summary>
    /// What is still to pay on an open bill, at list prices: the unpaid items, plus the surcharge,
    /// less the discount, never below zero. Service and cover charges are the client's settings and
    /// are left to the screens that show the bill.
    /// </summary>
    public static decimal Totale(Conto conto)
    {
        conto.Com.ForEach(Riempi);
        decimal totale = conto.Com.Sum(c =>
            c.CP.Where(o => !o.P).Sum(o => o.GetCosto(false)) +
            c.CPz.Where(o => !o.P).Sum(o => o.GetCosto(false, 0)) +
            c.CB.Where(o => !o.P).Sum(o => o.B.C));
        totale += conto.Sovr ?? 0;
        return Math.Max(totale - (conto.Sc ?? 0), 0);
    }

    /// <summary>
    /// One entry per table with an open bill and, when takeaways are open, one with NumT -1 for all
    /// of them, as the tablet reads it.
    /// </summary>
    public static List<TavoloConConto> TavoliConConto(Guid idUtente)
    {
        List<TavoloConConto> tavoli = ContiAperti(idUtente).Where(o => o.IdA == null).Select(o => new TavoloConConto
        {
            NumT = Tavoli.Find(t => t.I == o.IdT)?.Num ?? 0, NumC = o.Cop.Count, T = Totale(o)
        }).ToList();
        List<Conto> asporti = ContiAperti(idUtente).Where(o => o.IdA != null).ToList();
        if (asporti.Count > 0)
            tavoli.Add(new TavoloConConto { NumT = -1, NumC = asporti.Count, T = asporti.Sum(Totale) });
        return tavoli;
    }

    /// <summary>
    /// The open tables and takeaways, as the till draws them.
    /// </summary>
    public static TavoliAsporti TavoliAsporti(Guid idUtente) => new()
    {
        T = TavoliConConto(idUtente).Where(o => o.NumT != -1).ToList(),
        A = ContiAperti(idUtente).Where(o => o.IdA != null).Select(o => VistaAsporto(o, false)).ToList()
    };
}
