using DataAccess.Objects;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using DataAccessRemote.Objects.Base;
using Local = DataAccess.Managers;

namespace Tests;

/// <summary>
/// The menu and tables through the proxies, against the remote-service stand-in.
/// </summary>
[Collection("local db")]
public class CatalogueProxyTests
{
    private readonly Guid idUtente = Guid.NewGuid();
    private static readonly DateTime Ieri = new(2025, 3, 4, 12, 0, 0), Oggi = new(2025, 3, 5, 9, 30, 0);

    public CatalogueProxyTests() => LocalDatabase.Reset();

    /// <summary>
    /// One kind as the program's sync does it: fetch the ids that are new or newer on the service,
    /// add and update them in the local cache, drop the rows that the service no longer lists.
    /// </summary>
    private static void Sync<TRemote, TLocal>(List<UO> remoti, List<UO> locali, Func<List<Guid>, List<TRemote>> get,
        Func<TRemote, TLocal> getLocal, Action<IEnumerable<TLocal>> add, Action<IEnumerable<TLocal>> update, Action<IEnumerable<string>> remove)
        where TRemote : Entity
    {
        // An id the service lists but the cache lacks is new; an id in both whose local D is
        // earlier than the service's is changed. For example, with Bionda and Rossa cached at Ieri
        // and the service listing only Bionda at Oggi, nuovi is empty and cambiati holds Bionda.
        List<Guid> nuovi = remoti.Where(r => !locali.Any(l => l.I == r.I)).Select(r => r.I).ToList();
        List<Guid> cambiati = remoti.Where(r => locali.Any(l => l.I == r.I && l.D < r.D)).Select(r => r.I).ToList();
        // New and changed ids are fetched in one call, and the results are then split back by id.
        List<TRemote> oggetti = get(nuovi.Concat(cambiati).ToList());
        add(oggetti.Where(o => nuovi.Contains(o.I)).Select(getLocal).ToList());
        update(oggetti.Where(o => cambiati.Contains(o.I)).Select(getLocal).ToList());
        // Cached rows the service no longer lists are removed, by their id as text; in the example
        // above, this drops Rossa.
        remove(locali.Where(l => !remoti.Any(r => r.I == l.I)).Select(l => l.I.ToString()).ToList());
    }

    private void SyncBevande()
    {
        SAO sao = DataAccessManager.SyncManager.Sync(idUtente);
        // The types are synced before the drinks, which point to them through IdTB.
        Sync(sao.TB, Local.TipoBevandaManager.GetUpdatable(), DataAccessManager.TipoBevandaManager.Get, o => o.GetLocal(),
            Local.TipoBevandaManager.Add, Local.TipoBevandaManager.Update, Local.TipoBevandaManager.Remove);
        Sync(sao.B, Local.BevandaManager.GetUpdatable(), DataAccessManager.BevandaManager.Get, o => o.GetLocal(),
            Local.BevandaManager.Add, Local.BevandaManager.Update, Local.BevandaManager.Remove);
    }

    [Fact]
    public void SyncLeavesTheLocalCacheAsTheServiceHasIt()
    {
        SAO vuoto = DataAccessManager.SyncManager.Sync(idUtente);
        // A fresh user has nothing in any of the nine lists.
        Assert.All(new[] { vuoto.TP, vuoto.P, vuoto.TB, vuoto.B, vuoto.TPz, vuoto.Pz, vuoto.I, vuoto.IP, vuoto.T }, Assert.Empty);

        TipoBevanda birre = new() { IdU = idUtente, UM = Ieri, D = "Birre" };
        Bevanda bionda = new() { IdU = idUtente, UM = Ieri, N = "Bionda", D = "", IdTB = birre.I, C = 4 };
        Bevanda rossa = new() { IdU = idUtente, UM = Ieri, N = "Rossa", D = "", IdTB = birre.I, C = 5 };
        DataAccessManager.TipoBevandaManager.Add(birre);
        DataAccessManager.BevandaManager.Add(bionda);
        DataAccessManager.BevandaManager.Add(rossa);
        SyncBevande();
        Assert.Equal(new[] { "Bionda", "Rossa" }, Local.BevandaManager.GetAll("").Select(o => o.Nome));

        bionda.N = "Bionda media";
        // Moving UM to Oggi makes Bionda newer than its cached copy, so the next sync updates it;
        // Birre keeps Ieri, so it is neither fetched nor touched.
        bionda.UM = Oggi;
        DataAccessManager.BevandaManager.Modify(bionda);
        DataAccessManager.BevandaManager.Remove(rossa.I);
        SyncBevande();

        Assert.Equal(new[] { "Bionda media" }, Local.BevandaManager.GetAll("").Select(o => o.Nome));
        Assert.Equal("Birre", Assert.Single(Local.TipoBevandaManager.GetAll()).Descrizione);
    }

    [Fact]
    public void AnItemSwitchedOffAtAStationReachesTheOtherClients()
    {
        TipoPortata primi = new() { IdU = idUtente, UM = Ieri, D = "Primi" };
        Portata carbonara = new() { IdU = idUtente, UM = Ieri, N = "Carbonara", D = "", IdTP = primi.I, C = 9 };
        DataAccessManager.TipoPortataManager.Add(primi);
        DataAccessManager.PortataManager.Add(carbonara);

        carbonara.A = false;
        carbonara.UM = Oggi;
        DataAccessManager.PortataManager.Modify(carbonara);

        // Get fills in the dish's type, and the switched-off flag comes back as it was stored.
        Portata letta = Assert.Single(DataAccessManager.PortataManager.Get(new List<Guid> { carbonara.I }));
        Assert.False(letta.A);
        Assert.Equal("Primi", letta.TP.D);
        UO uo = Assert.Single(DataAccessManager.SyncManager.Sync(idUtente).P);
        // The sync list carries the new last change, and other clients compare against it to see
        // that the dish has changed.
        Assert.Equal((carbonara.I, Oggi), (uo.I, uo.D));
    }

    [Fact]
    public void TheMenuEditorAddsModifiesAndRemovesATable()
    {
        Tavolo tavolo = new() { IdU = idUtente, UM = Ieri, Num = 4, N = "Terrazza" };
        DataAccessManager.TavoloManager.Add(tavolo);
        Assert.Equal(tavolo.I, DataAccessManager.TavoloManager.GetByNumero(idUtente, 4).I);

        tavolo.N = "Giardino";
        tavolo.UM = Oggi;
        DataAccessManager.TavoloManager.Modify(tavolo);
        Assert.Equal("4 - Giardino", Assert.Single(DataAccessManager.TavoloManager.GetAll(idUtente)).NumeroENome);

        DataAccessManager.TavoloManager.Remove(tavolo.I);
        Assert.Empty(DataAccessManager.TavoloManager.GetAll(idUtente));
        // A removed table also leaves the sync list, so the sync drops it from the cache.
        Assert.Empty(DataAccessManager.SyncManager.Sync(idUtente).T);

        // A service that answers an error status: the editor is told, so it stores nothing locally.
        string url = Environment.GetEnvironmentVariable("DATAACCESSREMOTE_URL");
        // The address gets an extra path and the connection is reset after it; the finally puts
        // the address back and resets again, so the later tests of the collection reach the
        // service.
        Environment.SetEnvironmentVariable("DATAACCESSREMOTE_URL", url.TrimEnd('/') + "/nessuno/");
        ManagerProxy.ResetConnection();
        try
        {
            Assert.Throws<HttpRequestException>(() => DataAccessManager.BevandaManager.Add(new Bevanda { IdU = idUtente, N = "Acqua" }));
            Assert.Throws<HttpRequestException>(() => DataAccessManager.TavoloManager.Modify(tavolo));
        }
        finally
        {
            Environment.SetEnvironmentVariable("DATAACCESSREMOTE_URL", url);
            ManagerProxy.ResetConnection();
        }
    }
}
