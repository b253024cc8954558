/*
 * Round-trips each setting through its ToString and string constructor, then feeds them strings
 * with too few fields. The Validations checks share a ref message string and a ref flag: a failing
 * check appends its message and "\n" and clears the flag, a passing check leaves both alone, so
 * one pair collects a whole form. CompareDate is checked around second boundaries.
 */
using Presentation.Settings;
using Presentation.Utilities;

namespace Tests;

/// <summary>
/// The WPF-free rules of 003, compiled here as linked source: the setting strings stored on the
/// server, the checks of the login, registration and edit windows, and the date comparison that
/// decides what the sync updates.
/// </summary>
public class PresentationRulesTests
{
    [Fact]
    public void EachSettingRoundTripsThroughItsString()
    {
        // AbilitaPostazionePizzeria is never set, so it reads back false.
        var varie = new VarieSetting(new VarieSetting { Valuta = "€", VisualizzaNomiTavoli = true, ScalaCostoIngrediente = true, PercentualeScontoPizzaBaby = 20 }.ToString());
        Assert.Equal(("€", true, false, true, 20), (varie.Valuta, varie.VisualizzaNomiTavoli, varie.AbilitaPostazionePizzeria, varie.ScalaCostoIngrediente, varie.PercentualeScontoPizzaBaby));

        // An empty text field keeps its place, so the values after it are read back too.
        var senzaValuta = new VarieSetting(new VarieSetting { ScalaCostoIngrediente = true, PercentualeScontoPizzaBaby = 20 }.ToString());
        // An unset Valuta reads back as "", while a string with too few fields gives null, as the
        // next test shows.
        Assert.Equal(("", true, 20), (senzaValuta.Valuta, senzaValuta.ScalaCostoIngrediente, senzaValuta.PercentualeScontoPizzaBaby));

        // The decimal cost 2.5m survives the string unchanged.
        var coperto = new CopertoServizioSetting(new CopertoServizioSetting { CopertoAttivo = true, CostoCoperto = 2.5m, PercentualeServizio = 10 }.ToString());
        Assert.Equal((true, false, 2.5m, 10), (coperto.CopertoAttivo, coperto.ServizioAttivo, coperto.CostoCoperto, coperto.PercentualeServizio));

        var stampe = new StampeSetting(new StampeSetting
        {
            StampaPortate = true, PostazionePortate = 1, PostazioneBevande = 2, PostazionePizze = 3, CopiePortate = 2, DimensioneCaratteri = 12,
            NomeAttivita = "Da Mario", IndirizzoAttivita = "", TelefonoAttivita = "0123", Logo = new byte[] { 1, 2, 250 }
        }.ToString());
        Assert.Equal((true, false, 1, 2, 3, 2, 12, "Da Mario", "", "0123"), (stampe.StampaPortate, stampe.StampaBevande, stampe.PostazionePortate,
            stampe.PostazioneBevande, stampe.PostazionePizze, stampe.CopiePortate, stampe.DimensioneCaratteri, stampe.NomeAttivita, stampe.IndirizzoAttivita, stampe.TelefonoAttivita));
        // The logo bytes, including 250, come back intact.
        Assert.Equal(new byte[] { 1, 2, 250 }, stampe.Logo);
        // With no logo set, parsing gives null, not an empty array.
        Assert.Null(new StampeSetting(new StampeSetting { NomeAttivita = "Da Mario" }.ToString()).Logo);

        var magazzino = new MagazzinoSetting(new MagazzinoSetting { AbilitaAlertEmail = true, Email = "a@b.it" }.ToString());
        Assert.Equal((true, "a@b.it"), (magazzino.AbilitaAlertEmail, magazzino.Email));

        var suoni = new SuoniSetting(new SuoniSetting { SuoniBevande = true }.ToString());
        Assert.Equal((false, true, false), (suoni.SuoniPortate, suoni.SuoniBevande, suoni.SuoniPizze));

        // Even a new BloccaInterfacciaSetting needs a string; "" gives all flags off before the
        // two are set.
        var blocca = new BloccaInterfacciaSetting(new BloccaInterfacciaSetting("") { BloccaCassa = true, BloccaAccount = true }.ToString());
        Assert.Equal((false, true, true, false), (blocca.BloccaCucina, blocca.BloccaCassa, blocca.BloccaAccount, blocca.BloccaMenu));
    }

    [Fact]
    public void AnEmptyOrShortSettingStringGivesTheDefaults()
    {
        // A new machine stores BloccaInterfaccia as "", and a setting missing fields reads as off.
        Assert.False(new BloccaInterfacciaSetting("").BloccaInterfaccia);
        // Three fields are too few, so the flags stay off although each reads True.
        Assert.False(new BloccaInterfacciaSetting("True|True|True").BloccaInterfaccia);
        // Four fields are too few, so Valuta stays null instead of "€".
        Assert.Null(new VarieSetting("€|True|False|True").Valuta);
        Assert.False(new CopertoServizioSetting("True|True|2").CopertoAttivo);
        // Thirteen fields are too few: the "12" in tenth place is ignored and DimensioneCaratteri
        // stays 0.
        Assert.Equal(0, new StampeSetting("True|True|True|1|2|3|1|1|1|12|Nome|Via|Tel").DimensioneCaratteri);
        // Two fields, the second empty, leave Email null.
        Assert.Null(new MagazzinoSetting("True|").Email);
        // Two fields for three flags leave SuoniPortate off.
        Assert.False(new SuoniSetting("True|True").SuoniPortate);
    }

    [Fact]
    public void RegistrationChecksCollectEveryMessageAndKeepAFailure()
    {
        string errori = "";
        bool valido = true;
        Validations.ValidaStringaObbligatoria("mario", "username", ref errori, ref valido);
        Validations.StringContieneSpazi("mario", "spazi", ref errori, ref valido);
        Validations.ValidaPassword("abcd", "abcd", 4, "obbligatoria", "diverse", "corta", "spazi", ref errori, ref valido);
        Validations.ValidaEmail("mario.rossi@example.it", "vuota", "non valida", ref errori, ref valido);
        // All four checks pass, so the flag stays true and no message is added.
        Assert.True(valido);
        Assert.Equal("", errori);

        // A string of spaces counts as missing.
        Validations.ValidaStringaObbligatoria("  ", "username", ref errori, ref valido);
        // With "abc" against "abcd" only "diverse" is added, not "corta": one message per call.
        Validations.ValidaPassword("abc", "abcd", 4, "obbligatoria", "diverse", "corta", "spazi", ref errori, ref valido);
        // "ab c" is long enough and matches, so only the space is reported.
        Validations.ValidaPassword("ab c", "ab c", 4, "obbligatoria", "diverse", "corta", "spazi", ref errori, ref valido);
        Validations.ValidaEmail("mario@", "vuota", "non valida", ref errori, ref valido);
        // An empty email gives the "vuota" message instead of "non valida".
        Validations.ValidaEmail("", "vuota", "non valida", ref errori, ref valido);
        // A later passing check does not set the flag back to true.
        Validations.ValidaStringaObbligatoria("mario", "username", ref errori, ref valido);
        Assert.False(valido);
        // Five failing calls give five messages, each ending in "\n", in call order.
        Assert.Equal("username\ndiverse\nspazi\nnon valida\nvuota\n", errori);
    }

    [Fact]
    public void NumberChecksOfTheEditWindowsAndTheTill()
    {
        string errori = "";
        bool valido = true;
        // 100 is the highest percentage accepted.
        Validations.ValidaPercentuale("100", "sconto", ref errori, ref valido);
        Validations.ValidaDoublePositivo("0.01", "sovrapprezzo", ref errori, ref valido);
        Validations.ValidaInteroNotNullAndPositivo("3", "tavolo", ref errori, ref valido);
        // Zero is allowed for a stock quantity.
        Validations.ValidaInteroNotNullGreatEqualZero("0", "giacenza", ref errori, ref valido);
        Assert.True(valido);

        // Zero is rejected as a percentage, so with the next call the accepted range here is 1 to
        // 100.
        Validations.ValidaPercentuale("0", "sconto", ref errori, ref valido);
        Validations.ValidaPercentuale("101", "sconto", ref errori, ref valido);
        // An empty string is not a positive number.
        Validations.ValidaDoublePositivo("", "sovrapprezzo", ref errori, ref valido);
        // Zero fails the positive-integer check that accepted 3.
        Validations.ValidaInteroNotNullAndPositivo("0", "tavolo", ref errori, ref valido);
        Validations.ValidaInteroNotNullGreatEqualZero("-1", "giacenza", ref errori, ref valido);
        // A word is rejected as a number.
        Validations.ValidaDouble("due", "costo", ref errori, ref valido);
        Assert.False(valido);
        Assert.Equal("sconto\nsconto\nsovrapprezzo\ntavolo\ngiacenza\ncosto\n", errori);
    }

    [Fact]
    public void CompareDateIgnoresWhatIsFinerThanASecond()
    {
        var locale = new DateTime(2024, 3, 5, 14, 7, 9, 100);
        // 14:07:09.100 and 14:07:09.900 fall in the same second, so they compare equal.
        Assert.Equal(0, TimeUtility.CompareDate(locale, locale.AddMilliseconds(800)));
        Assert.True(TimeUtility.CompareDate(locale, new DateTime(2024, 3, 5, 14, 7, 10)) < 0);
        // 14:07:08.999 is only 101 ms earlier but in the previous second, so locale compares
        // later.
        Assert.True(TimeUtility.CompareDate(locale, new DateTime(2024, 3, 5, 14, 7, 8, 999)) > 0);
    }
}
