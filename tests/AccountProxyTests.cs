using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;

namespace Tests;

/// <summary>
/// Sign-in, devices, settings and the licence through the proxies, against the remote-service
/// stand-in.
/// </summary>
[Collection("local db")]
public class AccountProxyTests
{
    private static Utente Registra(string password)
    {
        // As the registration window fills it.
        Utente utente = new()
        {
            U = "utente-" + Guid.NewGuid(), E = Guid.NewGuid() + "@example.com", V = false, N = true,
            UM = DateTime.Now, DSL = DateTime.Now.AddDays(30)
        };
        DataAccessManager.UtenteManager.Add(utente, password);
        return utente;
    }

    [Fact]
    public void ARegisteredUserLogsInWithItsPasswordOnly()
    {
        Utente utente = new() { U = "utente-" + Guid.NewGuid(), E = Guid.NewGuid() + "@example.com" };
        // This is true before the Add, since neither the name nor the e-mail is held yet.
        Assert.True(DataAccessManager.UtenteManager.ValidaUsername(utente.U, utente.E));
        DataAccessManager.UtenteManager.Add(utente, "segreta");

        Assert.False(DataAccessManager.UtenteManager.ValidaUsername(utente.U, "altra@example.com"));
        Assert.Equal(utente.I, DataAccessManager.UtenteManager.Login(utente.U, "segreta").I);
        Assert.Null(DataAccessManager.UtenteManager.Login(utente.U, "sbagliata"));
    }

    [Fact]
    public void ChangingThePasswordNeedsTheOldOne()
    {
        Utente utente = Registra("segreta");

        Assert.False(DataAccessManager.UtenteManager.CambiaPassword(utente.I, "sbagliata", "nuova"));
        Assert.True(DataAccessManager.UtenteManager.CambiaPassword(utente.I, "segreta", "nuova"));
        Assert.NotNull(DataAccessManager.UtenteManager.Login(utente.U, "nuova"));
        Assert.Null(DataAccessManager.UtenteManager.Login(utente.U, "segreta"));
    }

    [Fact]
    public void ResettingThePasswordFindsOnlyAKnownEmail()
    {
        Utente utente = Registra("segreta");

        Assert.True(DataAccessManager.UtenteManager.ReimpostaPassword(utente.E));
        Assert.False(DataAccessManager.UtenteManager.ReimpostaPassword("nessuno-" + Guid.NewGuid() + "@example.com"));
    }

    [Fact]
    public void SettingsAreReadByNameAndSaved()
    {
        Utente utente = Registra("segreta");
        List<Impostazione> impostazioni = DataAccessManager.ImpostazioneManager.GetAll(utente.I);
        // The five initial rows are created when the user is added; Order keeps the check from
        // depending on the stored order.
        Assert.Equal(new[] { "Copertoi-Servizio", "Magazzino", "Stampe", "Suoni", "Varie" }, impostazioni.Select(o => o.N).Order());

        impostazioni.Find(o => o.N == "Varie").V = "€|True|True|False|10";
        // A row that matches on user and name gets the new value in place, so the count stays at
        // five.
        DataAccessManager.ImpostazioneManager.Modify(impostazioni);

        impostazioni = DataAccessManager.ImpostazioneManager.GetAll(utente.I);
        Assert.Equal(5, impostazioni.Count);
        Assert.Equal("€|True|True|False|10", impostazioni.Find(o => o.N == "Varie").V);
    }

    [Fact]
    public void ARemovedDeviceIsToldItIsDisconnected()
    {
        Utente utente = Registra("segreta");
        DataAccessManager.UtenteManager.Login(utente.U, "segreta");
        Device device = Assert.Single(DataAccessManager.DeviceManager.GetAll(utente.I));
        // The first part means registered; the second is the device's SO flag, which is still
        // false.
        Assert.Equal("True|False", DataAccessManager.DeviceManager.CheckDevice(utente.I));

        DataAccessManager.DeviceManager.SetSoloOrdini(device.I, true);
        Assert.True(Assert.Single(DataAccessManager.DeviceManager.GetAll(utente.I)).SO);
        Assert.Equal("True|True", DataAccessManager.DeviceManager.CheckDevice(utente.I));

        DataAccessManager.DeviceManager.Remove(device.I);
        // Once the device is removed, the check answers False and does not record it again, so
        // GetAll stays empty until the next login.
        Assert.False(bool.Parse(DataAccessManager.DeviceManager.CheckDevice(utente.I).Split("|")[0]));
        Assert.Empty(DataAccessManager.DeviceManager.GetAll(utente.I));
    }

    [Fact]
    public void TheLicenceOfAFreshUserHasExpired()
    {
        Utente utente = Registra("segreta");

        Assert.Equal(0, DataAccessManager.UtenteManager.GiorniAllaScadenza(utente.I));
    }
}
