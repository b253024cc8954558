/*
 * Drives bills, comande, payments, stock and statistics through the DataAccessManager proxies, the
 * way the tablet, till, stations and counter use them, and checks the results against hand-worked
 * prices. The constructor resets the local database and stores a menu of three items (bruschetta
 * 4, margherita 6, water 2, with a stock of 10 for bruschetta and water) and tables 1 and 2.
 * Comanda, Tavolo and Asporto then build unsaved bills from that menu, and each test sends them
 * with ContoManager. The open totals count the items only and never the covers.
 */
using DataAccessRemote.Objects;
using static DataAccessRemote.Managers.Base.DataAccessManager;

namespace Tests;

/// <summary>
/// Orders, bills, stock and statistics through the proxies, against the remote-service stand-in.
/// Each test has its own user, with a small menu and two tables; the bills are built as the tablet
/// (WndTablet) and the counter (WndBanco) build them.
/// </summary>
[Collection("local db")]
public class ContiTests
{
    private readonly Guid idUtente = Guid.NewGuid();
    private readonly Portata bruschetta;
    private readonly Pizza margherita;
    private readonly Bevanda acqua;
    /// <summary>
    /// Sera is a fixed evening, so the statistics test can ask for its day, its month and its year.
    /// </summary>
    private static readonly DateTime Sera = new(2024, 2, 10, 20, 30, 0);

    public ContiTests()
    {
        LocalDatabase.Reset();
        TipoPortata antipasti = new() { IdU = idUtente, D = "Antipasti" };
        TipoPizza classiche = new() { IdU = idUtente, D = "Classiche" };
        TipoBevanda acque = new() { IdU = idUtente, D = "Acque" };
        TipoPortataManager.Add(antipasti);
        TipoPizzaManager.Add(classiche);
        TipoBevandaManager.Add(acque);
        bruschetta = new Portata { IdU = idUtente, UM = Sera, N = "Bruschetta", C = 4, IdTP = antipasti.I, GestM = true, GiacM = 10 };
        margherita = new Pizza { IdU = idUtente, UM = Sera, N = "Margherita", C = 6, IdTP = classiche.I };
        acqua = new Bevanda { IdU = idUtente, UM = Sera, N = "Naturale", C = 2, IdTB = acque.I, GestM = true, GiacM = 10 };
        PortataManager.Add(bruschetta);
        PizzaManager.Add(margherita);
        BevandaManager.Add(acqua);
        TavoloManager.Add(new Tavolo { IdU = idUtente, Num = 1 });
        TavoloManager.Add(new Tavolo { IdU = idUtente, Num = 2, N = "Terrazza" });
    }

    /// <summary>
    /// A comanda as WndTablet.GetComanda builds it: one entry per unit, the pizza with its Pz.
    /// </summary>
    private Comanda Comanda(Conto conto, int portate, int pizze, int bevande)
    {
        // Dish and drink entries carry only their id; the service fills in the dish and the drink
        // when it answers, and the price totals rely on that.
        Comanda comanda = new() { IdC = conto.I, D = DateTime.Now, Cam = "Anna", IdU = idUtente };
        for (int i = 0; i < portate; i++)
            comanda.CP.Add(new ConsegnaPortata { IdC = comanda.I, IdP = bruschetta.I, IdU = idUtente, U = 1 });
        for (int i = 0; i < pizze; i++)
            comanda.CPz.Add(new ConsegnaPizza { IdC = comanda.I, IdP = margherita.I, Pz = margherita, IdU = idUtente, U = 1 });
        for (int i = 0; i < bevande; i++)
            comanda.CB.Add(new ConsegnaBevanda { IdC = comanda.I, IdB = acqua.I, IdU = idUtente });
        conto.Com.Add(comanda);
        return comanda;
    }

    private Conto Tavolo(int numero, int coperti, int portate, int pizze, int bevande)
    {
        // The table is looked up by number through the proxy, so the bill gets the stored table's
        // id.
        Conto conto = new() { IdT = TavoloManager.GetByNumero(idUtente, numero).I, IdU = idUtente };
        for (int i = 0; i < coperti; i++)
            conto.Cop.Add(new Coperto { IdC = conto.I, IdU = idUtente });
        Comanda(conto, portate, pizze, bevande);
        return conto;
    }

    private Conto Asporto(int portate, int pizze, int bevande)
    {
        Asporto asporto = new() { N = "Rossi", O = "20:30", T = "333 1234567", In = "Via Roma 1", IdU = idUtente, UM = DateTime.Now };
        // With IdA set and no table, the service counts this bill among the takeaways rather than
        // the tables.
        Conto conto = new() { IdU = idUtente, A = asporto, IdA = asporto.I };
        Comanda(conto, portate, pizze, bevande);
        return conto;
    }

    [Fact]
    public void TableOrderThenAnotherComandaAndCovers()
    {
        TavoloConConto aperto = Assert.Single(ContoManager.Add(Tavolo(2, 2, 1, 0, 1)));
        // One bruschetta (4) and one water (2) make 6; the two covers only raise NumC.
        Assert.Equal((2, 2, 6m), (aperto.NumT, aperto.NumC, aperto.T));
        Assert.Equal(6m, Assert.Single(ContoManager.GetTavoliAsportoConConto(idUtente)).T);
        Conto conto = ContoManager.GetNonSaldatoByTavolo(idUtente, 2);
        Assert.Equal("2 - Terrazza", conto.T.NumeroENome);
        ConsegnaPortata consegna = Assert.Single(Assert.Single(conto.Com).CP);
        Assert.Equal(("Bruschetta", "Antipasti"), (consegna.Po.N, consegna.Po.TP.D));

        // As WndTablet confirms a further order: covers through CopertoManager, the comanda alone.
        conto = ContoManager.GetNonSaldatoByTavoloNoComande(idUtente, 2);
        Assert.Empty(conto.Com);
        CopertoManager.Add(new Coperto { IdC = conto.I, IdU = idUtente });
        CopertoManager.Add(new Coperto { IdC = conto.I, IdU = idUtente });
        // Cop still holds the two covers that were read before, so the count goes 2 + 2 − 1 = 3;
        // the new pizza adds 6 to the open 6, giving 12.
        CopertoManager.Remove(conto.Cop[0].I);
        Comanda(conto, 0, 1, 0);
        aperto = Assert.Single(ContoManager.Modify(conto));
        Assert.Equal((2, 3, 12m), (aperto.NumT, aperto.NumC, aperto.T));
        Assert.Equal(2, ContoManager.GetNonSaldatoByTavolo(idUtente, 2).Com.Count);
        // Table 1 has no open bill, and that comes back as null.
        Assert.Null(ContoManager.GetNonSaldatoByTavolo(idUtente, 1));
    }

    [Fact]
    public void TakeawayOrderIsListedWithItsBill()
    {
        Conto conto = Asporto(0, 2, 1);
        TavoloConConto asporti = Assert.Single(ContoManager.Add(conto));
        // Two margherite (12) and a water (2) make 14; NumT −1 marks the takeaways entry, and NumC
        // counts takeaway bills, not covers.
        Assert.Equal((-1, 1, 14m), (asporti.NumT, asporti.NumC, asporti.T));

        Asporto aperto = Assert.Single(AsportoManager.GetAllContoAperto(idUtente));
        Assert.Equal(("Rossi", "20:30", "Via Roma 1"), (aperto.N, aperto.O, aperto.In));
        Assert.Equal(2, aperto.C.Com.First().CPz.Count);
        Asporto letto = AsportoManager.Get(conto.A.I);
        Assert.Equal(conto.I, letto.C.I);
        Assert.Equal("Naturale", letto.C.Com.Single().CB.Single().B.N);
        Assert.Equal(conto.A.I, Assert.Single(ContoManager.GetTavoliConContoAsporti(idUtente).A).I);

        // A baby half-and-half with both halves baby: the halves are averaged, then discounted once.
        ConsegnaPizza meta = new() { Pz = margherita, IB = true, CP2 = new() { Pz = margherita, IB = true } };
        meta.IdCP2 = meta.CP2.I;
        // Traced: the two halves average to (6 + 6) / 2 = 6, and a single 20% discount gives 6 ×
        // 0.8 = 4.8.
        Assert.Equal(4.8m, meta.GetCosto(false, 20));
    }

    [Fact]
    public void StationsGetNewComandeOnceAndClosedOnesBack()
    {
        Conto tavolo = Tavolo(1, 3, 2, 0, 1), asporto = Asporto(0, 1, 0);
        ContoManager.Add(tavolo);
        ContoManager.Add(asporto);
        Guid cucina = tavolo.Com[0].I;

        // An empty id list means the station holds nothing yet. With only the first flag set, the
        // table's comanda comes and the takeaway's does not, since its only item is a pizza; with
        // only the second flag set, as two lines below, it is the other way round.
        ComandeTavoliAsporti feed = ComandaManager.GetAllContoApertoTavoliAsporti(idUtente, new(), true, false, false);
        Comanda comanda = Assert.Single(feed.C);
        // The comanda comes with its bill, and the bill with its table and covers.
        Assert.Equal((cucina, 1, 3), (comanda.I, comanda.C.T.Num, comanda.C.Cop.Count));
        // TA.T leaves out the takeaways entry, so only table 1 is listed.
        Assert.Equal(1, Assert.Single(feed.TA.T).NumT);
        Assert.Equal("Rossi", ComandaManager.GetAllContoAperto(idUtente, new(), false, true, false).Single().C.A.N);
        // An id the station already holds is not sent again while its bill is open.
        Assert.Empty(ComandaManager.GetAllContoAperto(idUtente, new() { cucina }, true, false, true));

        ContoManager.SaldaConto(tavolo.I, 10, Sera);
        // Once the bill is settled, the same id is sent back.
        Assert.Equal(cucina, Assert.Single(ComandaManager.GetAllContoAperto(idUtente, new() { cucina }, true, false, true)).I);
    }

    [Fact]
    public void ServingAComandaOrOneItemAndRemovingAnItem()
    {
        Conto conto = Tavolo(1, 0, 2, 1, 2);
        ContoManager.Add(conto);
        Comanda comanda = conto.Com[0];

        ConsegnaBevandaManager.EvadiConsegnaBevanda(comanda.CB[0].I, Sera);
        // The first water keeps its earlier time, because serving the whole comanda sets DC only
        // on drinks not yet served, as the read-back shows.
        ComandaManager.EvadiBevande(comanda.I, Sera.AddMinutes(5));
        ComandaManager.EvadiPortate(comanda.I, Sera.AddMinutes(10));
        ConsegnaPizzaManager.Remove(comanda.CPz[0].I);
        // The second bruschetta is removed, so one remains, and it was served at +10 minutes.
        ConsegnaPortataManager.Remove(comanda.CP[1].I);
        comanda.CPS = comanda.CBS = true;
        // CPzS is left false, and the read-back keeps it false.
        ComandaManager.Stampata(comanda);

        Comanda letta = ContoManager.GetNonSaldatoByTavolo(idUtente, 1).Com.Single();
        Assert.Equal(new DateTime?[] { Sera, Sera.AddMinutes(5) }, letta.CB.Select(o => o.DC));
        Assert.Equal(Sera.AddMinutes(10), Assert.Single(letta.CP).DC);
        Assert.Empty(letta.CPz);
        Assert.Equal((true, false, true), (letta.CPS, letta.CPzS, letta.CBS));
    }

    [Fact]
    public void DiscountAndSurchargeAreSetAndCleared()
    {
        Conto conto = Tavolo(1, 0, 2, 0, 0);
        ContoManager.Add(conto);

        ContoManager.ImpostaSconto(conto.I, 1.5m);
        ContoManager.ImpostaSovrapprezzo(conto.I, new Sovrapprezzo("Torta", 3));
        Conto letto = ContoManager.GetNonSaldatoByTavolo(idUtente, 1);
        Assert.Equal((1.5m, "Torta", 3m), (letto.Sc, letto.DSovr, letto.Sovr));
        // Two bruschette (8), plus 3, less 1.5, give 9.5.
        Assert.Equal(9.5m, ContoManager.GetTavoliAsportoConConto(idUtente).Single().T);

        ContoManager.ImpostaSconto(conto.I, 20);
        // 8 + 3 − 20 is below zero, so the total stops at 0.
        Assert.Equal(0m, ContoManager.GetTavoliAsportoConConto(idUtente).Single().T);

        // Null clears the discount, and for the surcharge it clears both the description and the
        // amount.
        ContoManager.ImpostaSconto(conto.I, null);
        ContoManager.ImpostaSovrapprezzo(conto.I, null);
        letto = ContoManager.GetNonSaldatoByTavolo(idUtente, 1);
        Assert.Equal((null, null, null), (letto.Sc, letto.DSovr, letto.Sovr));
    }

    [Fact]
    public void PartialThenFullPayment()
    {
        ContoManager.Add(Tavolo(1, 2, 2, 0, 1));

        // As WndMostraConto: the ticked items come back with P set, the covers as a count.
        Conto conto = ContoManager.GetNonSaldatoByTavolo(idUtente, 1);
        conto.Com[0].CP[0].P = true;
        conto.Com[0].CB[0].P = true;
        // The whole bill is 4 + 4 + 2 = 10; with one bruschetta and the water paid, 4 is left, not
        // counting the covers.
        TavoliAsporti aperti = ContoManager.SaldaContoParziale(conto, 1, Sera);
        Assert.Equal(4m, Assert.Single(aperti.T).T);
        Conto letto = ContoManager.GetNonSaldatoByTavolo(idUtente, 1);
        Assert.Equal(new[] { true, false }, letto.Com[0].CP.Select(o => o.P));
        // The paid drink also gets DC, set to the time of payment.
        Assert.Equal((DateTime?)Sera, letto.Com[0].CB[0].DC);
        Assert.Equal(1, letto.Cop.Count(o => o.P));

        // The amount passed is kept as the bill's TI, as the counter test shows; settling closes
        // the bill and moves it to the latest settled ones.
        aperti = ContoManager.SaldaConto(conto.I, 14, Sera.AddMinutes(1));
        Assert.Empty(aperti.T);
        Assert.Null(ContoManager.GetNonSaldatoByTavolo(idUtente, 1));
        Assert.Equal(conto.I, Assert.Single(ContoManager.GetUltimiSaldati(idUtente)).I);
    }

    [Fact]
    public void SettledBillIsRestoredThenDeleted()
    {
        Conto conto = Tavolo(1, 0, 1, 0, 0);
        ContoManager.Add(conto);
        ContoManager.SaldaConto(conto.I, 4, Sera);
        // A settled bill appears in S of the till view.
        Assert.Equal(conto.I, ContoManager.GetTavoliConContoAsportiSaldati(idUtente).S.Single().I);

        // Restoring reopens the bill: table 1 is back among the open ones and S is empty.
        ContoManager.Ripristina(conto.I);
        TavoliAsportiSaldati cassa = ContoManager.GetTavoliConContoAsportiSaldati(idUtente);
        Assert.Equal(1, Assert.Single(cassa.TA.T).NumT);
        Assert.Empty(cassa.S);
        Assert.Equal(conto.I, ContoManager.GetNonSaldatoByTavolo(idUtente, 1).I);

        // Deleting leaves table 1 with no bill at all.
        ContoManager.EliminaConto(conto.I);
        Assert.Null(ContoManager.GetNonSaldatoByTavolo(idUtente, 1));
        Assert.Empty(ContoManager.GetTavoliAsportoConConto(idUtente));
    }

    [Fact]
    public void CounterSaleIsSettledAtOnceAndNeverOpen()
    {
        // As WndBanco.GetConto: B set, items with their dish and drink, all printed.
        Conto conto = new() { IdU = idUtente, B = true };
        Comanda comanda = Comanda(conto, 1, 0, 1);
        (comanda.CPS, comanda.CPzS, comanda.CBS) = (true, true, true);
        comanda.CP[0].Po = bruschetta;
        comanda.CB[0].B = acqua;

        // AddBanco stores a counter bill, which the service never lists as open, so neither the
        // tables nor the stations see it.
        ContoManager.AddBanco(conto);
        ContoManager.SaldaConto(conto.I, 5, Sera);

        Assert.Empty(ContoManager.GetTavoliAsportoConConto(idUtente));
        Assert.Empty(ComandaManager.GetAllContoAperto(idUtente, new(), true, true, true));
        Conto saldato = Assert.Single(ContoManager.GetUltimiSaldati(idUtente));
        // TI holds the 5 passed to SaldaConto, not the items' 4 + 2 = 6.
        Assert.Equal((conto.I, true, 5m), (saldato.I, saldato.B, saldato.TI));
    }

    [Fact]
    public void StockIsLoadedAndUnloadedWithANewLastChange()
    {
        OperazioneMagazzinoPortataManager.EffettuaCaricoScarico(bruschetta.I, false, 5);
        // false loads and true unloads: bruschetta goes 10 + 5 − 3 = 12, and water goes 10 − 4 =
        // 6.
        OperazioneMagazzinoPortataManager.EffettuaCaricoScarico(bruschetta.I, true, 3);
        OperazioneMagazzinoBevandaManager.EffettuaCaricoScarico(acqua.I, true, 4);

        Portata portata = PortataManager.Get(new() { bruschetta.I }).Single();
        Bevanda bevanda = BevandaManager.Get(new() { acqua.I }).Single();
        Assert.Equal((12, 6), (portata.GiacM, bevanda.GiacM));
        // Each operation also moves the item's UM past its value at creation, which is what the
        // sync compares.
        Assert.True(portata.UM > bruschetta.UM && bevanda.UM > acqua.UM);
    }

    [Fact]
    public void StatisticsOfADayMonthAndYearComeFromSettledBillsAndAreDeleted()
    {
        // Table 1 gets a second comanda, giving it three bruschette, one water, two covers and two
        // comande; table 2 stays open the whole time.
        Conto tavolo = Tavolo(1, 2, 2, 0, 1), asporto = Asporto(0, 1, 0), aperto = Tavolo(2, 1, 1, 0, 0);
        Comanda(tavolo, 1, 0, 0);
        Conto banco = new() { IdU = idUtente, B = true };
        Comanda(banco, 0, 0, 1);
        ContoManager.Add(tavolo);
        ContoManager.Add(asporto);
        ContoManager.Add(aperto);
        ContoManager.AddBanco(banco);
        ContoManager.ImpostaSconto(tavolo.I, 2);
        ContoManager.SaldaConto(tavolo.I, 12, Sera);
        ContoManager.SaldaConto(asporto.I, 6, Sera.AddDays(2));
        // The table is settled at Sera (12, after a discount of 2), the takeaway two days later
        // (6), and the counter sale three months later (2).
        ContoManager.SaldaConto(banco.I, 2, Sera.AddMonths(3));

        StatisticaGiornaliera giorno = ContoManager.GetStatisticheGiornaliere(idUtente, 2024, 2, 10).GetStatistica();
        Assert.Equal((12m, 0m, 0m, 2m), (giorno.IncassiTavoli, giorno.IncassiAsporto, giorno.IncassiBanco, giorno.Sconti));
        Assert.Equal((1, 2, 2), (giorno.NumeroConti, giorno.NumeroCoperti, giorno.NumeroComande));
        // The day figures count only what was settled that day: table 1's three bruschette and its
        // water; the counter's water was settled months later.
        Assert.Equal(3, giorno.PortateConsumate["Antipasti|Bruschetta"]);
        Assert.Equal(1, giorno.BevandeConsumate["Acque|Naturale"]);

        Statistica mese = ContoManager.GetStatisticheMensili(idUtente, 2024, 2).GetStatistica();
        Assert.Equal((18m, 12m, 6m, 0m), (mese.Incassi, mese.IncassiTavoli, mese.IncassiAsporto, mese.IncassiBanco));
        // There is one point per day of Sera's month, which has 29; the index is the day minus
        // one, so index 9 is Sera's day and index 11 is two days later.
        Assert.Equal(29, mese.PuntiIncassiMensili.Count);
        Assert.Equal((12d, 6d), (mese.PuntiIncassiMensili[9].Y, mese.PuntiIncassiMensili[11].Y));
        Assert.Equal(2d, mese.PuntiStatisticheCoperti.Max(o => o.Y));
        Assert.Equal(1, mese.PizzeConsumate["Classiche|Margherita"]);

        Statistica anno = ContoManager.GetStatisticheAnnuali(idUtente, 2024).GetStatistica();
        // The year adds the counter's 2 to the month's 18; its points run by month, so 18 falls in
        // Sera's month and 2 falls three months on.
        Assert.Equal((20m, 3, 2m), (anno.Incassi, anno.NumeroContiSaldati, anno.IncassiBanco));
        Assert.Equal(new double[] { 0, 18, 0, 0, 2 }, anno.PuntiIncassiMensili.Take(5).Select(o => o.Y));

        ContoManager.EliminaStatistiche(idUtente);
        // Only the statistics of settled bills are dropped; the open bill of table 2 is still
        // there.
        Assert.Equal(0, ContoManager.GetStatisticheAnnuali(idUtente, 2024).NumeroContiSaldati);
        Assert.Equal(2, ContoManager.GetNonSaldatoByTavolo(idUtente, 2).T.Num);
    }
}
