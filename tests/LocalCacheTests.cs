/*
 * Exercises the drink and pizza managers against the local cache, each test on an empty schema.
 * Rows are built by two helpers with a per-instance owner id and a fixed "yyyy-MM-dd HH:mm:ss"
 * timestamp, then read back through the managers' getters. The last test turns a drink into its
 * remote object and back.
 */
using DataAccess.Managers;
using DataAccess.Models;

namespace Tests;

/// <summary>
/// Joins the collection whose tests run one at a time in a temporary directory, with the
/// remote-service fixture started.
/// </summary>
[Collection("local db")]
public class LocalCacheTests
{
    /// <summary>
    /// A fresh Guid per test instance, so every row a test creates shares one owner.
    /// </summary>
    private readonly string idUtente = Guid.NewGuid().ToString();

    /// <summary>
    /// xUnit builds a new instance for each test, so this drops and recreates the schema before
    /// every test.
    /// </summary>
    public LocalCacheTests() => LocalDatabase.Reset();

    private TipoBevanda Tipo(string descrizione) => new()
    {
        Id = Guid.NewGuid().ToString(), IdUtente = idUtente, Descrizione = descrizione, UltimaModifica = "2024-03-05 14:07:09"
    };

    private Bevanda Bevanda(TipoBevanda tipo, string nome, long attivo) => new()
    {
        Id = Guid.NewGuid().ToString(), IdUtente = idUtente, Nome = nome, Descrizione = "", Costo = 2.5,
        Attivo = attivo, IdTipoBevanda = tipo.Id, UltimaModifica = "2024-03-05 14:07:09"
    };

    [Fact]
    public void BatchAddUpdateRemoveKeepTheCacheAsSent()
    {
        TipoBevanda birre = Tipo("Birre");
        // The type is stored first; the drinks below point at birre.Id.
        TipoBevandaManager.Add(new[] { birre });
        Bevanda bionda = Bevanda(birre, "Bionda", 1), rossa = Bevanda(birre, "Rossa", 1);
        BevandaManager.Add(new[] { bionda, rossa });

        bionda.Nome = "Bionda media";
        bionda.UltimaModifica = "2025-01-02 03:04:05";
        // One known row and one unknown id: the expected names show the unknown row is not
        // inserted.
        BevandaManager.Update(new[] { bionda, Bevanda(birre, "Sconosciuta", 1) });

        // GetAll("") returns every drink, here in name order.
        Assert.Equal(new[] { "Bionda media", "Rossa" }, BevandaManager.GetAll("").Select(o => o.Nome));
        Assert.Equal("2025-01-02 03:04:05", BevandaManager.Get(bionda.Id).UltimaModifica);

        // Removing an id that is not stored raises nothing; only bionda remains.
        BevandaManager.Remove(new[] { rossa.Id, Guid.NewGuid().ToString() });
        Assert.Equal(new[] { bionda.Id }, BevandaManager.GetAll("").Select(o => o.Id));
    }

    [Fact]
    public void GetUpdatableGivesIdAndLastChange()
    {
        TipoPizza classiche = new() { Id = Guid.NewGuid().ToString(), IdUtente = idUtente, Descrizione = "Classiche", UltimaModifica = "2024-03-05 14:07:09" };
        TipoPizzaManager.Add(new[] { classiche });
        Pizza margherita = new()
        {
            Id = Guid.NewGuid().ToString(), IdUtente = idUtente, Nome = "Margherita", Descrizione = "", Attivo = 1,
            IdTipoPizza = classiche.Id, UltimaModifica = "2025-06-07 20:30:00"
        };
        PizzaManager.Add(new[] { margherita });

        // Each updatable entry pairs I, the row's Id parsed as a Guid, with D, its UltimaModifica
        // parsed as a DateTime.
        var uo = Assert.Single(PizzaManager.GetUpdatable());
        Assert.Equal(Guid.Parse(margherita.Id), uo.I);
        Assert.Equal(new DateTime(2025, 6, 7, 20, 30, 0), uo.D);
        // The pizza type reports its own timestamp, not the pizza's.
        Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), Assert.Single(TipoPizzaManager.GetUpdatable()).D);
    }

    [Fact]
    public void SearchByNameAndActiveFilterIncludeTheType()
    {
        TipoBevanda vini = Tipo("Vini"), acque = Tipo("Acque");
        TipoBevandaManager.Add(new[] { vini, acque });
        BevandaManager.Add(new[] { Bevanda(vini, "Rosso", 1), Bevanda(vini, "Rosato", 0), Bevanda(acque, "Naturale", 1) });

        // Inactive Rosato is listed too; the order is by name.
        Assert.Equal(new[] { "Naturale", "Rosato", "Rosso" }, BevandaManager.GetAll("").Select(o => o.Nome));
        // Search ignores case: "ROS" matches Rosato and Rosso but not Naturale.
        Assert.Equal(new[] { "Rosato", "Rosso" }, BevandaManager.GetAll("ROS").Select(o => o.Nome));
        // The active filter drops Rosato, whose Attivo is 0.
        Assert.Equal("Rosso", Assert.Single(BevandaManager.GetAllAttiveByNome("ros")).Nome);
        List<Bevanda> attive = BevandaManager.GetAllAttive();
        // GetAllAttive fills each drink's TipoBevanda, so its description can be read.
        Assert.Equal(new[] { "Acque", "Vini" }, attive.Select(o => o.TipoBevanda.Descrizione));
    }

    [Fact]
    public void RemoteObjectBuiltFromAModelGivesTheModelBack()
    {
        TipoBevanda birre = Tipo("Birre");
        Bevanda bionda = Bevanda(birre, "Bionda", 1);
        bionda.TipoBevanda = birre;
        bionda.GestisciInMagazzino = 1;
        bionda.GiacenzaMagazzino = 12;

        Bevanda back = new DataAccessRemote.Objects.Bevanda(bionda).GetLocal();

        // One tuple compares every scalar field at once, so a mismatch shows the whole row.
        Assert.Equal(
            (bionda.Id, bionda.IdUtente, bionda.Nome, bionda.Costo, bionda.Attivo, bionda.GestisciInMagazzino, bionda.GiacenzaMagazzino, bionda.IdTipoBevanda, bionda.UltimaModifica),
            (back.Id, back.IdUtente, back.Nome, back.Costo, back.Attivo, back.GestisciInMagazzino, back.GiacenzaMagazzino, back.IdTipoBevanda, back.UltimaModifica));
        Assert.Equal(birre.Descrizione, back.TipoBevanda.Descrizione);
    }
}
