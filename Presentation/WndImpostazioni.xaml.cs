/*
 * Loads the current user's stored settings groups and some machine-local values into this window's
 * controls, lets the user edit them, then validates and writes them back. MostraImpostazioni
 * fetches every setting for SettingsManager.IdUtente, picks each group by name, passes its stored
 * V string to the matching settings class and copies the properties into checkboxes, combos, text
 * boxes and labels. Saving requires ValidaImpostazioni to pass, then rebuilds the five groups from
 * the controls, serializes each with ToString and sends them together in one Modify call, while
 * printer names and the waiter name go to LocalSettings. Copy counts and percentages live as label
 * content stepped by bounded plus/minus buttons and parsed back on save. Closing is held back
 * until a fade-out storyboard completes.
 */
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Microsoft.Win32;
using Presentation.Settings;
using Presentation.Settings.Base;
using Presentation.Resources;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Presentation;

public partial class WndImpostazioni : Window
{
    /// <summary>
    /// Split character for the alert email list in ValidaImpostazioni; with empty entries removed,
    /// "a@x;b@y;" yields two addresses.
    /// </summary>
    private static readonly char[] separator = [';'];
    /// <summary>
    /// Backing field for Logo; null means no logo is set.
    /// </summary>
    private byte[] _logo = null;
    private List<PostazioneStampa> _postazioniStampe = null;
    /// <summary>
    /// Becomes true once the fade-out has finished, so OnClosing can tell the closing pass it
    /// started from the first close request.
    /// </summary>
    private bool dissolvenzaCompletata;
    /// <summary>
    /// Every change to the logo (loading, choosing a file, deleting) goes through this setter, so
    /// the preview in imgLogo always matches the bytes that will be saved.
    /// </summary>
    private byte[] Logo
    {
        get
        {
            return _logo;
        }
        set
        {
            _logo = value;
            if (_logo != null)
            {
                // The stored bytes are turned into an image source only for display; the bytes
                // themselves are what StampeSetting receives on save.
                imgLogo.Source = ImageUtility.ByteToImage(_logo);
            }
            else
            {
                imgLogo.Source = null;
            }
        }
    }
    /// <summary>
    /// Built on first read and then reused, so every postazione combo filled by
    /// cmbPostazioni_Loaded gets the same list; each entry pairs an EPostazione value cast to int
    /// with its localized label, and save reads that int back through Numero.
    /// </summary>
    private List<PostazioneStampa> PostazioniStampe
    {
        get
        {
            if (_postazioniStampe is null)
            {
                _postazioniStampe =
                [
                    new PostazioneStampa((int)EPostazione.Cuoco, Strings.WndMainWindowBtnCucina),
                    new PostazioneStampa((int)EPostazione.Pizzaiolo, Strings.WndMainWindowBtnPizzeria),
                    new PostazioneStampa((int)EPostazione.Barista, Strings.WndMainWindowBtnPianoBar)
                ];
            }
            return _postazioniStampe;
        }
    }

    /// <summary>
    /// InitializeComponent must run first because both later calls touch named controls; labels are
    /// set before the stored values are loaded.
    /// </summary>
    public WndImpostazioni()
    {
        InitializeComponent();
        InizializzaStringhe();
        MostraImpostazioni();
    }

    private void InizializzaStringhe()
    {
        Title = Strings.WndAmministrazioneTbiImpostazioni;
        lblGrpSuoni.Content = Strings.WndAmministrazioneHeaderSuoni;
        lblGrpStampe.Content = Strings.WndAmministrazioneHeaderStampe;
        lblGrpMagazzino.Content = Strings.WndAmministrazioneHeaderMagazzino;
        lblGrpVarie.Content = Strings.WndAmministrazioneHeaderVarie;
        chkAbilitaSuoniComandePortate.Content = Strings.WndAmministrazione_Impostazioni_ChkAbilitaSuoniPortate;
        chkAbilitaSuoniComandeBevande.Content = Strings.WndAmministrazione_Impostazioni_ChkAbilitaSuoniBevande;
        chkAbilitaSuoniComandePizze.Content = Strings.WndAmministrazione_Impostazioni_ChkAbilitaSuoniPizze;
        lblNumeroCopie.Content = Strings.NumeroCopie;
        lblDimensioneCaratteri.Content = Strings.WndAmministrazione_Impostazioni_LblDimensioneCaratteri;
        lblSelezionaLogo.Content = Strings.SelezionaLogo;
        lblEliminaLogo.Content = Strings.EliminaLogo;
        lblGrpLogo.Content = Strings.Logo;
        chkStampaComandeBevande.Content = Strings.WndAmministrazione_Impostazioni_ChkStampaBevande;
        chkStampaComandePortate.Content = Strings.WndAmministrazione_Impostazioni_ChkStampaPortate;
        chkStampaComandePizze.Content = Strings.WndAmministrazione_Impostazioni_ChkStampaPizze;
        lblGrpIntestazioneConto.Content = Strings.IntestazioneConto;
        lblNomeAttivita.Content = Strings.NomeAttivita;
        lblIndirizzoAttivita.Content = Strings.IndirizzoAttivita;
        lblTelefonoAttivita.Content = Strings.TelefonoAttivita;
        lblGrpIntestazioneComanda.Content = Strings.IntestazioneComanda;
        lblCameriere.Content = Strings.Cameriere;
        lblGrpStampanti.Content = Strings.Stampanti;
        lblStampantePortate.Content = Strings.StampantePortate;
        lblStampanteBevande.Content = Strings.StampanteBevande;
        lblStampantePizze.Content = Strings.StampantePizze;
        lblStampanteCassa.Content = Strings.StampanteCassa;
        chkAlertEmailMagazzino.Content = Strings.WndAmministrazione_Impostazioni_ChkAlertEmail;
        lblIndirizziEmail.Content = Strings.WndAmministrazione_Impostazioni_LblIndirizziEmail;
        lblGrpCopertoServizio.Content = Strings.WndAmministrazioneHeaderCopertoServizio;
        chkAbilitaCoperto.Content = Strings.AbilitaCoperto;
        chkAbilitaServizio.Content = Strings.AbilitaServizio;
        lblCostoCoperto.Content = Strings.WndAmministrazione_Impostazioni_LblCostoCoperto;
        lblValuta.Content = Strings.WndAmministrazione_Impostazioni_LblValuta;
        chkVisualizzaNomeTavoli.Content = Strings.WndAmministrazione_Impostazioni_ChkVisualizzaNomeTavoli;
        chkAbilitaPostazionePizzeria.Content = Strings.WndAmministrazione_Impostazioni_ChkAbilitaPostazionePizzeria;
        chkScalaCostoIngrediente.Content = Strings.WndAmministrazione_Impostazioni_ChkScalaCostoIngrediente;
        lblScontoPizzaBaby.Content = Strings.WndAmministrazione_Impostazioni_LblScontoPizzaBaby;
        lblAnnulla.Content = Strings.BtnAnnulla;
        lblBtnRipristinaImpostazioni.Content = Strings.WndAmministrazione_Impostazioni_BtnRipristinaImpostazioni;
        lblBtnSalvaImpostazioni.Content = Strings.WndAmministrazione_Impostazioni_BtnSalvaImpostazioni;
    }

    private void MostraImpostazioni()
    {
        // The worker task only queues a dispatcher callback, so the data read and every control
        // update run on the UI thread at ApplicationIdle priority, after pending higher-priority
        // work such as layout, rendering and input.
        Task.Run(() =>
        {
            Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                // Loaded once; each group below is found by its name N and its V string handed to
                // that group's constructor. Find yields null when no entry has the name, so all
                // five group names must exist for the user.
                List<Impostazione> impostazioni = DataAccessManager.ImpostazioneManager.GetAll(Presentation.Settings.Base.SettingsManager.IdUtente);

                SuoniSetting suoniSetting = new SuoniSetting(impostazioni.Find(o => o.N == Presentation.Settings.Base.Settings.Suoni).V);
                chkAbilitaSuoniComandePortate.IsChecked = suoniSetting.SuoniPortate;
                chkAbilitaSuoniComandeBevande.IsChecked = suoniSetting.SuoniBevande;
                chkAbilitaSuoniComandePizze.IsChecked = suoniSetting.SuoniPizze;

                StampeSetting stampeSetting = new StampeSetting(impostazioni.Find(o => o.N == Presentation.Settings.Base.Settings.Stampe).V);
                chkStampaComandePortate.IsChecked = stampeSetting.StampaPortate;
                chkStampaComandeBevande.IsChecked = stampeSetting.StampaBevande;
                chkStampaComandePizze.IsChecked = stampeSetting.StampaPizze;
                cmbPostazionePortate.SelectedValue = stampeSetting.PostazionePortate;
                cmbPostazioneBevande.SelectedValue = stampeSetting.PostazioneBevande;
                cmbPostazionePizzeria.SelectedValue = stampeSetting.PostazionePizze;
                // Copy counts are kept as label Content rather than text, and the plus/minus
                // handlers and the save path read them back with ToString and int.Parse.
                txtCopiePortate.Content = stampeSetting.CopiePortate;
                txtCopiePizze.Content = stampeSetting.CopiePizze;
                txtCopieBevande.Content = stampeSetting.CopieBevande;
                // Shown with ToString; on save the same text goes through int.Parse after
                // ValidaImpostazioni has checked it.
                txtDimensioneCaratteriStampa.Text = stampeSetting.DimensioneCaratteri.ToString();
                // Assigned through the property so the preview image is refreshed or cleared too.
                Logo = stampeSetting.Logo;
                txtNomeAttivita.Text = stampeSetting.NomeAttivita;
                txtIndirizzoAttivita.Text = stampeSetting.IndirizzoAttivita;
                txtTelefonoAttivita.Text = stampeSetting.TelefonoAttivita;

                // The waiter name and the four printer names come from LocalSettings, not from the
                // user's stored settings, so they belong to this machine.
                txtCameriere.Text = LocalSettings.Default.Cameriere;
                List<string> printers = Prints.GetPrinters();
                // With no printers installed every printer combo is left without a selection, and
                // save then keeps the previous local names.
                if (printers.Count > 0)
                {
                    // A saved name is used only when it is non-blank and still in the installed
                    // list; for example, a saved printer that has since been removed makes the
                    // combo show the default printer instead. The same rule repeats for the other
                    // three printers.
                    if (!string.IsNullOrWhiteSpace(LocalSettings.Default.StampantePortate) && printers.Contains(LocalSettings.Default.StampantePortate))
                    {
                        cmbStampantePortate.SelectedValue = LocalSettings.Default.StampantePortate;
                    }
                    else
                    {
                        cmbStampantePortate.SelectedValue = Prints.GetDefaultPrinter();
                    }

                    if (!string.IsNullOrWhiteSpace(LocalSettings.Default.StampanteBevande) && printers.Contains(LocalSettings.Default.StampanteBevande))
                    {
                        cmbStampanteBevande.SelectedValue = LocalSettings.Default.StampanteBevande;
                    }
                    else
                    {
                        cmbStampanteBevande.SelectedValue = Prints.GetDefaultPrinter();
                    }

                    if (!string.IsNullOrWhiteSpace(LocalSettings.Default.StampantePizze) && printers.Contains(LocalSettings.Default.StampantePizze))
                    {
                        cmbStampantePizze.SelectedValue = LocalSettings.Default.StampantePizze;
                    }
                    else
                    {
                        cmbStampantePizze.SelectedValue = Prints.GetDefaultPrinter();
                    }

                    if (!string.IsNullOrWhiteSpace(LocalSettings.Default.StampanteCassa) && printers.Contains(LocalSettings.Default.StampanteCassa))
                    {
                        cmbStampanteCassa.SelectedValue = LocalSettings.Default.StampanteCassa;
                    }
                    else
                    {
                        cmbStampanteCassa.SelectedValue = Prints.GetDefaultPrinter();
                    }
                }

                MagazzinoSetting magazzinoSetting = new MagazzinoSetting(impostazioni.Find(o => o.N == Presentation.Settings.Base.Settings.Magazzino).V);
                chkAlertEmailMagazzino.IsChecked = magazzinoSetting.AbilitaAlertEmail;
                txtEmailAlertMagazzino.Text = magazzinoSetting.Email;

                CopertoServizioSetting copertoServizioSetting = new CopertoServizioSetting(impostazioni.Find(o => o.N == Presentation.Settings.Base.Settings.CopertoServizio).V);
                chkAbilitaCoperto.IsChecked = copertoServizioSetting.CopertoAttivo;
                // Visibility is only raised to Visible here; chkAbilitaCoperto_Unchecked is what
                // sets the panel back to Collapsed.
                if (copertoServizioSetting.CopertoAttivo)
                {
                    stkCostoCoperto.Visibility = Visibility.Visible;
                }
                chkAbilitaServizio.IsChecked = copertoServizioSetting.ServizioAttivo;
                if (copertoServizioSetting.ServizioAttivo)
                {
                    stkPercentualeServizio.Visibility = Visibility.Visible;
                }
                // Formatted with the current culture; save reverses this by turning dots into the
                // culture's decimal separator before decimal.Parse.
                txtCostoCoperto.Text = copertoServizioSetting.CostoCoperto.ToString();
                // The " %" suffix is part of the label text, and every reader strips exactly " %"
                // before int.Parse, so "10 %" reads back as 10.
                txtPercentualeServizio.Content = copertoServizioSetting.PercentualeServizio.ToString() + " %";

                VarieSetting varieSetting = new VarieSetting(impostazioni.Find(o => o.N == Presentation.Settings.Base.Settings.Varie).V);
                txtValuta.Text = varieSetting.Valuta;
                chkVisualizzaNomeTavoli.IsChecked = varieSetting.VisualizzaNomiTavoli;
                chkAbilitaPostazionePizzeria.IsChecked = varieSetting.AbilitaPostazionePizzeria;
                chkScalaCostoIngrediente.IsChecked = varieSetting.ScalaCostoIngrediente;
                // Same " %" convention as the service percentage; btnMenoPizzaBaby_Click and
                // btnPiuPizzaBaby_Click parse and rewrite it.
                txtPercentualeScontoPizzaBaby.Content = varieSetting.PercentualeScontoPizzaBaby.ToString() + " %";
            }));
        });
    }

    /// <summary>
    /// Re-reads the stored values through the same queued load, discarding unsaved edits; nothing
    /// is written.
    /// </summary>
    private void btnRipristinaImpostazioni_Click(object sender, RoutedEventArgs e)
    {
        MostraImpostazioni();
    }

    private void btnSalvaImpostazioni_Click(object sender, RoutedEventArgs e)
    {
        // Filled by the validators with every message for the failed checks and shown as one
        // warning if validation fails.
        string errorMessage = string.Empty;
        if (ValidaImpostazioni(ref errorMessage))
        {
            // Collects one Impostazione per group, each tagged with the current user id, so all
            // five groups are sent in a single Modify call.
            List<Impostazione> impostazioni = [];
            
            // IsChecked.Value requires a non-null IsChecked, which holds for two-state checkboxes.
            var suoniSetting = new SuoniSetting
            {
                SuoniPortate = chkAbilitaSuoniComandePortate.IsChecked.Value,
                SuoniBevande = chkAbilitaSuoniComandeBevande.IsChecked.Value,
                SuoniPizze = chkAbilitaSuoniComandePizze.IsChecked.Value
            };
            var impostazioneDaSalvare = new Impostazione
            {
                N = Presentation.Settings.Base.Settings.Suoni,
                V = suoniSetting.ToString(),
                IdU = Presentation.Settings.Base.SettingsManager.IdUtente
            };
            impostazioni.Add(impostazioneDaSalvare);

            StampeSetting stampeSetting = new StampeSetting();
            stampeSetting.StampaPortate = chkStampaComandePortate.IsChecked.Value;
            stampeSetting.StampaBevande = chkStampaComandeBevande.IsChecked.Value;
            stampeSetting.StampaPizze = chkStampaComandePizze.IsChecked.Value;
            // This is the text ValidaImpostazioni checks through ValidaInteroNotNullAndPositivo
            // before this code runs.
            stampeSetting.DimensioneCaratteri = int.Parse(txtDimensioneCaratteriStampa.Text);
            // Each postazione combo needs a selected item; a null SelectedItem would fail when
            // Numero is read.
            stampeSetting.PostazionePortate = ((PostazioneStampa)cmbPostazionePortate.SelectedItem).Numero;
            stampeSetting.PostazioneBevande = ((PostazioneStampa)cmbPostazioneBevande.SelectedItem).Numero;
            stampeSetting.PostazionePizze = ((PostazioneStampa)cmbPostazionePizzeria.SelectedItem).Numero;
            // The counters can only reach 1 to 5 through their plus/minus buttons, starting from
            // the loaded value.
            stampeSetting.CopiePortate = int.Parse(txtCopiePortate.Content.ToString());
            stampeSetting.CopiePizze = int.Parse(txtCopiePizze.Content.ToString());
            stampeSetting.CopieBevande = int.Parse(txtCopieBevande.Content.ToString());
            stampeSetting.Logo = Logo;
            stampeSetting.NomeAttivita = txtNomeAttivita.Text;
            stampeSetting.IndirizzoAttivita = txtIndirizzoAttivita.Text;
            stampeSetting.TelefonoAttivita = txtTelefonoAttivita.Text;
            impostazioneDaSalvare = new Impostazione
            {
                N = Presentation.Settings.Base.Settings.Stampe,
                V = stampeSetting.ToString(),
                IdU = Presentation.Settings.Base.SettingsManager.IdUtente
            };
            impostazioni.Add(impostazioneDaSalvare);

            // A printer name is stored only when a non-blank selection exists; otherwise the
            // previous local value stays, for example when no printers were installed at load
            // time.
            if (cmbStampantePortate.SelectedValue is not null && !string.IsNullOrWhiteSpace(cmbStampantePortate.SelectedValue.ToString()))
            {
                LocalSettings.Default.StampantePortate = cmbStampantePortate.SelectedValue.ToString();
            }
            if (cmbStampanteBevande.SelectedValue is not null && !string.IsNullOrWhiteSpace(cmbStampanteBevande.SelectedValue.ToString()))
            {
                LocalSettings.Default.StampanteBevande = cmbStampanteBevande.SelectedValue.ToString();
            }
            if (cmbStampantePizze.SelectedValue is not null && !string.IsNullOrWhiteSpace(cmbStampantePizze.SelectedValue.ToString()))
            {
                LocalSettings.Default.StampantePizze = cmbStampantePizze.SelectedValue.ToString();
            }
            if (cmbStampanteCassa.SelectedValue is not null && !string.IsNullOrWhiteSpace(cmbStampanteCassa.SelectedValue.ToString()))
            {
                LocalSettings.Default.StampanteCassa = cmbStampanteCassa.SelectedValue.ToString();
            }

            // Save persists all the LocalSettings changes made above at once, before the database
            // write below.
            LocalSettings.Default.Cameriere = txtCameriere.Text.Trim();
            LocalSettings.Default.Save();

            VarieSetting varieSetting = new VarieSetting();
            varieSetting.Valuta = txtValuta.Text;
            varieSetting.VisualizzaNomiTavoli = chkVisualizzaNomeTavoli.IsChecked.Value;
            varieSetting.AbilitaPostazionePizzeria = chkAbilitaPostazionePizzeria.IsChecked.Value;
            varieSetting.ScalaCostoIngrediente = chkScalaCostoIngrediente.IsChecked.Value;
            // Strips the " %" suffix written by the load and the step buttons, so "15 %" becomes
            // 15.
            varieSetting.PercentualeScontoPizzaBaby = int.Parse(txtPercentualeScontoPizzaBaby.Content.ToString().Replace(" %", string.Empty));
            
            impostazioneDaSalvare = new Impostazione
            {
                N = Presentation.Settings.Base.Settings.Varie,
                V = varieSetting.ToString(),
                IdU = Presentation.Settings.Base.SettingsManager.IdUtente
            };
            impostazioni.Add(impostazioneDaSalvare);

            MagazzinoSetting magazzinoSetting = new MagazzinoSetting();
            magazzinoSetting.AbilitaAlertEmail = chkAlertEmailMagazzino.IsChecked.Value;
            magazzinoSetting.Email = txtEmailAlertMagazzino.Text;
            impostazioneDaSalvare = new Impostazione
            {
                N = Presentation.Settings.Base.Settings.Magazzino,
                V = magazzinoSetting.ToString(),
                IdU = Presentation.Settings.Base.SettingsManager.IdUtente
            };
            impostazioni.Add(impostazioneDaSalvare);

            CopertoServizioSetting copertoServizioSetting = new CopertoServizioSetting();
            copertoServizioSetting.CopertoAttivo = chkAbilitaCoperto.IsChecked.Value;
            copertoServizioSetting.ServizioAttivo = chkAbilitaServizio.IsChecked.Value;
            // Dots are turned into the current culture's decimal separator before parsing with it,
            // so "2.50" is parsed as "2,50" under it-IT and as "2.50" under en-US.
            copertoServizioSetting.CostoCoperto = decimal.Parse(txtCostoCoperto.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
            // Service percentage is kept between 0 and 40 by btnMeno_Click and btnPiu_Click, and
            // is read back with the same " %" stripping.
            copertoServizioSetting.PercentualeServizio = int.Parse(txtPercentualeServizio.Content.ToString().Replace(" %", string.Empty));
            impostazioneDaSalvare = new Impostazione
            {
                N = Presentation.Settings.Base.Settings.CopertoServizio,
                V = copertoServizioSetting.ToString(),
                IdU = Presentation.Settings.Base.SettingsManager.IdUtente
            };
            impostazioni.Add(impostazioneDaSalvare);

            // Only reached after all groups were built, so either the whole list is passed to
            // Modify or an exception stops the save before it.
            DataAccessManager.ImpostazioneManager.Modify(impostazioni);
            MessageBox.Show(Strings.ImpostazioniSalvateConSuccesso, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Information);
            // Closes with a false result even after a successful save; OnClosing carries that
            // result into the fade-out.
            ControlsUtility.ChiudiFinestra(this, false);
        }
        else
        {
            // Validation failed: the window stays open and all accumulated messages are shown
            // together.
            MessageBox.Show(errorMessage, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    /// <summary>
    /// valid starts true and is passed by ref to every check together with errorMessage; the method
    /// returns whatever the checks leave in it. Only the cover charge, font size, currency and
    /// alert emails are checked here, because the other values come from checkboxes, combos and
    /// bounded counters.
    /// </summary>
    public bool ValidaImpostazioni(ref string errorMessage)
    {
        bool valid = true;

        // Checked on every save even while the cover charge panel is hidden, so its text must stay
        // parseable whether or not the cover charge is enabled.
        Validations.ValidaDouble(txtCostoCoperto.Text, Strings.CostoCopertoNonValido, ref errorMessage, ref valid);
        Validations.ValidaInteroNotNullAndPositivo(txtDimensioneCaratteriStampa.Text, Strings.DimensioneCaratteriNonValida, ref errorMessage, ref valid);
        Validations.ValidaStringaObbligatoria(txtValuta.Text, Strings.ValutaObbligatoria, ref errorMessage, ref valid);
        // Emails are checked only while the alert is enabled; each semicolon-separated part is
        // validated separately, and an empty box gives no parts, so no ValidaEmail call is made
        // for it.
        if (chkAlertEmailMagazzino.IsChecked.Value)
        {
            var emailMagazzinoSplit = txtEmailAlertMagazzino.Text.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in emailMagazzinoSplit)
            {
                Validations.ValidaEmail(s, Strings.EmailMagazzinoObbligatoria, Strings.EmailMagazzinoNonValida, ref errorMessage, ref valid);
            }
        }
        return valid;
    }

    /// <summary>
    /// Closes with a false result without touching the stored settings or LocalSettings.
    /// </summary>
    private void btnAnnulla_Click(object sender, RoutedEventArgs e)
    {
        ControlsUtility.ChiudiFinestra(this, false);
    }

    /// <summary>
    /// The first close is cancelled until the "FadeOut" storyboard finishes; then the window
    /// closes again with the same result, and only then are the base closing handlers run.
    /// FindResource throws if that resource cannot be found from this window.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        if (dissolvenzaCompletata)
        {
            base.OnClosing(e);
            return;
        }
        // The first close request is always cancelled so the fade-out can play before the window
        // actually goes away.
        e.Cancel = true;
        // Captured now so the second close can pass the same result through ChiudiFinestra.
        bool? risultato = DialogResult;
        Storyboard myStoryboard = FindResource("FadeOut") as Storyboard;
        // The flag check inside makes repeated Completed callbacks close the window only once.
        myStoryboard.Completed += delegate
        {
            if (dissolvenzaCompletata)
                return;
            dissolvenzaCompletata = true;
            ControlsUtility.ChiudiFinestra(this, risultato);
        };
        // Binds the storyboard to this window so the animation applies to it.
        Storyboard.SetTarget(myStoryboard, this);
        myStoryboard.Begin();
    }

    /// <summary>
    /// Each printer combo gets its own call to GetPrinters when loaded; MostraImpostazioni makes a
    /// separate call for its membership check.
    /// </summary>
    private void cmbStampanti_Loaded(object sender, RoutedEventArgs e)
    {
        ((ComboBox)sender).ItemsSource = Prints.GetPrinters();
    }

    /// <summary>
    /// All postazione combos share the list built by PostazioniStampe.
    /// </summary>
    private void cmbPostazioni_Loaded(object sender, RoutedEventArgs e)
    {
        ((ComboBox)sender).ItemsSource = PostazioniStampe;
    }

    /// <summary>
    /// Copy counts stay between 1 and 5: at 1 this does nothing. The label may hold an int set here
    /// or the loaded value, and ToString followed by int.Parse reads both.
    /// </summary>
    private void btnMenoCopiePortate_Click(object sender, RoutedEventArgs e)
    {
        int numeroCopie = int.Parse(txtCopiePortate.Content.ToString());
        if (numeroCopie > 1)
        {
            numeroCopie--;
            txtCopiePortate.Content = numeroCopie;
        }
    }

    /// <summary>
    /// At 5 nothing changes; from 3 the label becomes 4.
    /// </summary>
    private void btnPiuCopiePortate_Click(object sender, RoutedEventArgs e)
    {
        int numeroCopie = int.Parse(txtCopiePortate.Content.ToString());
        if (numeroCopie < 5)
        {
            numeroCopie++;
            txtCopiePortate.Content = numeroCopie;
        }
    }

    /// <summary>
    /// Same 1-to-5 rule as for portate, applied to the pizza copies.
    /// </summary>
    private void btnMenoCopiePizze_Click(object sender, RoutedEventArgs e)
    {
        int numeroCopie = int.Parse(txtCopiePizze.Content.ToString());
        if (numeroCopie > 1)
        {
            numeroCopie--;
            txtCopiePizze.Content = numeroCopie;
        }
    }

    /// <summary>
    /// Upper bound 5 for pizza copies, matching the other counters.
    /// </summary>
    private void btnPiuCopiePizze_Click(object sender, RoutedEventArgs e)
    {
        int numeroCopie = int.Parse(txtCopiePizze.Content.ToString());
        if (numeroCopie < 5)
        {
            numeroCopie++;
            txtCopiePizze.Content = numeroCopie;
        }
    }

    /// <summary>
    /// Same 1-to-5 rule applied to the drink copies.
    /// </summary>
    private void btnMenoCopieBevande_Click(object sender, RoutedEventArgs e)
    {
        int numeroCopie = int.Parse(txtCopieBevande.Content.ToString());
        if (numeroCopie > 1)
        {
            numeroCopie--;
            txtCopieBevande.Content = numeroCopie;
        }
    }

    /// <summary>
    /// Upper bound 5 for drink copies.
    /// </summary>
    private void btnPiuCopieBevande_Click(object sender, RoutedEventArgs e)
    {
        int numeroCopie = int.Parse(txtCopieBevande.Content.ToString());
        if (numeroCopie < 5)
        {
            numeroCopie++;
            txtCopieBevande.Content = numeroCopie;
        }
    }

    /// <summary>
    /// Only existing jpg, jpeg or png files can be chosen; if the dialog is cancelled the current
    /// logo is kept.
    /// </summary>
    public void btnSelezionaLogo_Click(object sender, RoutedEventArgs e)
    {
        var openFileDialog = new OpenFileDialog
        {
            Filter = "Immagine jpg|*.jpg;*.jpeg|Immagine png|*.png",
            CheckFileExists = true
        };
        if (openFileDialog.ShowDialog() == true)
        {
            // The whole file is read, and the result of ResizeImage with 300 is what gets stored,
            // not the original bytes.
            byte[] tmpLogo = File.ReadAllBytes(openFileDialog.FileName);
            Logo = ImageUtility.ResizeImage(tmpLogo, 300);
        }
    }

    /// <summary>
    /// Sets null through the property, which clears the preview; the next save stores a
    /// StampeSetting with no logo.
    /// </summary>
    public void btnEliminaLogo_Click(object sender, RoutedEventArgs e)
    {
        Logo = null;
    }

    /// <summary>
    /// Service percentage floor is 0; at 0 the label is left unchanged.
    /// </summary>
    private void btnMeno_Click(object sender, RoutedEventArgs e)
    {
        int percentualeServizio = int.Parse(txtPercentualeServizio.Content.ToString().Replace(" %", string.Empty));
        if (percentualeServizio > 0)
        {
            percentualeServizio--;
            txtPercentualeServizio.Content = percentualeServizio.ToString() + " %";
        }
    }

    /// <summary>
    /// Service percentage ceiling is 40; from 39 the label becomes "40 %".
    /// </summary>
    private void btnPiu_Click(object sender, RoutedEventArgs e)
    {
        int percentualeServizio = int.Parse(txtPercentualeServizio.Content.ToString().Replace(" %", string.Empty));
        if (percentualeServizio < 40)
        {
            percentualeServizio++;
            txtPercentualeServizio.Content = percentualeServizio.ToString() + " %";
        }
    }

    /// <summary>
    /// Shows the cover charge field; its value is saved whether or not the panel is visible.
    /// </summary>
    private void chkAbilitaCoperto_Checked(object sender, RoutedEventArgs e)
    {
        stkCostoCoperto.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Only hides the field; save still parses txtCostoCoperto and stores the cost.
    /// </summary>
    private void chkAbilitaCoperto_Unchecked(object sender, RoutedEventArgs e)
    {
        stkCostoCoperto.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Shows the service percentage controls; the value is saved regardless of visibility.
    /// </summary>
    private void chkAbilitaServizio_Checked(object sender, RoutedEventArgs e)
    {
        stkPercentualeServizio.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Hides the service percentage controls without resetting the value.
    /// </summary>
    private void chkAbilitaServizio_Unchecked(object sender, RoutedEventArgs e)
    {
        stkPercentualeServizio.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Baby pizza discount floor is 0.
    /// </summary>
    private void btnMenoPizzaBaby_Click(object sender, RoutedEventArgs e)
    {
        int scontoPizza = int.Parse(txtPercentualeScontoPizzaBaby.Content.ToString().Replace(" %", string.Empty));
        if (scontoPizza > 0)
        {
            scontoPizza--;
            txtPercentualeScontoPizzaBaby.Content = scontoPizza.ToString() + " %";
        }
    }

    /// <summary>
    /// Baby pizza discount ceiling is 50; from 49 the label becomes "50 %".
    /// </summary>
    private void btnPiuPizzaBaby_Click(object sender, RoutedEventArgs e)
    {
        int scontoPizza = int.Parse(txtPercentualeScontoPizzaBaby.Content.ToString().Replace(" %", string.Empty));
        if (scontoPizza < 50)
        {
            scontoPizza++;
            txtPercentualeScontoPizzaBaby.Content = scontoPizza.ToString() + " %";
        }
    }
}
