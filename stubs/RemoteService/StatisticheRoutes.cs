// Part of the stand-in of the restaurant's remote REST service (see Program.cs): the statistics of a
// day, a month or a year, computed from the user's settled bills, and their deletion.
using DataAccessRemote.Objects;

namespace RemoteService;

public static class StatisticheRoutes
{
    private static readonly Func<Conto, bool> Tavoli = o => !o.B && o.IdA == null, Asporti = o => !o.B && o.IdA != null, Banco = o => o.B;

    private static List<Conto> Saldati(Guid idUtente, int anno, int mese, int giorno)
    {
        List<Conto> conti = Store.Conti.Where(o => o.IdU == idUtente && o.DS is DateTime d && d.Year == anno
            && (mese == 0 || d.Month == mese) && (giorno == 0 || d.Day == giorno)).ToList();
        conti.ForEach(o => o.Com.ForEach(Store.Riempi));
        return conti;
    }

    private static decimal Incassi(IEnumerable<Conto> conti) => conti.Sum(o => o.TI ?? 0);

    /// <summary>
    /// How many of each item were ordered, keyed "Tipo|Nome" as the statistics window splits it.
    /// </summary>
    private static List<OggettoConsumabile> Consumati<T>(List<Conto> conti, Func<Comanda, List<T>> consegne, Func<T, string> chiave) =>
        conti.SelectMany(o => o.Com).SelectMany(consegne).GroupBy(chiave).Select(o => new OggettoConsumabile(o.Key, o.Count())).ToList();

    private static List<OggettoConsumabile> Portate(List<Conto> conti) => Consumati(conti, o => o.CP, o => o.Po.TP?.D + "|" + o.Po.N);
    private static List<OggettoConsumabile> Pizze(List<Conto> conti) => Consumati(conti, o => o.CPz, o => o.Pz.TP?.D + "|" + o.Pz.N);
    private static List<OggettoConsumabile> Bevande(List<Conto> conti) => Consumati(conti, o => o.CB, o => o.B.TB?.D + "|" + o.B.N);

    /// <summary>
    /// One point for each day of the month or month of the year, from 1 to n.
    /// </summary>
    private static List<MyPoint> Punti(IEnumerable<Conto> conti, int n, Func<DateTime, int> periodo, Func<Conto, decimal> valore) =>
        Enumerable.Range(1, n).Select(x => new MyPoint { X = x, Y = (double)conti.Where(o => periodo(o.DS.Value) == x).Sum(valore) }).ToList();

    private static StatisticaSerializzabile Statistica(List<Conto> conti, int n, Func<DateTime, int> periodo) => new()
    {
        Incassi = Incassi(conti), Sconti = conti.Sum(o => o.Sc ?? 0), Sovrapprezzi = conti.Sum(o => o.Sovr ?? 0),
        NumeroContiSaldati = conti.Count, NumeroCoperti = conti.Sum(o => o.Cop.Count), NumeroComande = conti.Sum(o => o.Com.Count),
        PortateConsumate = Portate(conti), PizzeConsumate = Pizze(conti), BevandeConsumate = Bevande(conti),
        PuntiStatisticheCoperti = Punti(conti, n, periodo, o => o.Cop.Count),
        PuntiIncassiMensili = Punti(conti, n, periodo, o => o.TI ?? 0),
        PuntiTavoli = Punti(conti.Where(Tavoli), n, periodo, o => o.TI ?? 0),
        PuntiAsporto = Punti(conti.Where(Asporti), n, periodo, o => o.TI ?? 0),
        PuntiBanco = Punti(conti.Where(Banco), n, periodo, o => o.TI ?? 0),
    };

    public static void Map(WebApplication app)
    {
        app.MapGet("conto/statistiche/{idUtente:guid}/{anno:int}/{mese:int}/{giorno:int}", (Guid idUtente, int anno, int mese, int giorno) =>
            Store.Answer(() =>
            {
                List<Conto> conti = Saldati(idUtente, anno, mese, giorno);
                return new StatisticaGiornalieraSerializzabile
                {
                    Sconti = conti.Sum(o => o.Sc ?? 0), Sovrapprezzi = conti.Sum(o => o.Sovr ?? 0),
                    IncassiTavoli = Incassi(conti.Where(Tavoli)), IncassiAsporto = Incassi(conti.Where(Asporti)), IncassiBanco = Incassi(conti.Where(Banco)),
                    NumeroConti = conti.Count, NumeroCoperti = conti.Sum(o => o.Cop.Count), NumeroComande = conti.Sum(o => o.Com.Count),
                    PortateConsumate = Portate(conti), PizzeConsumate = Pizze(conti), BevandeConsumate = Bevande(conti),
                };
            }));
        app.MapGet("conto/statistiche/{idUtente:guid}/{anno:int}/{mese:int}", (Guid idUtente, int anno, int mese) =>
            Store.Answer(() => Statistica(Saldati(idUtente, anno, mese, 0), DateTime.DaysInMonth(anno, mese), o => o.Day)));
        app.MapGet("conto/statistiche/{idUtente:guid}/{anno:int}", (Guid idUtente, int anno) =>
            Store.Answer(() => Statistica(Saldati(idUtente, anno, 0, 0), 12, o => o.Month)));
        app.MapDelete("conto/statistiche/{idUtente:guid}", (Guid idUtente) =>
            Store.Change(() => Store.Conti.RemoveAll(o => o.IdU == idUtente && o.DS != null)));
    }
}
