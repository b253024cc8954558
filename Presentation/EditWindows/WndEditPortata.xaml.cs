/*
 * Edits a Portata, with its type taken from cmbTipoPortata and optional Magazzino fields. The
 * caller sets Portata or leaves it null. PopolaForm fills the controls, cmbTipoPortata_Loaded
 * fills and selects the type, and the chkGestisciInMagazzino handlers show or collapse
 * grdMagazzino. Confirm runs ValidaCampi, whose two integer checks apply only while
 * chkGestisciInMagazzino is ticked. GetFromForm then writes back into Portata and the window
 * closes with true.
 */
using DataAccessRemote.Managers;
using DataAccessRemote.Objects;
using Presentation.EditWindows.UserControls;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.EditWindows;

/// <summary>
/// Logica di interazione per WndEditPortata.xaml
/// </summary>
public partial class WndEditPortata : Window, IEditWindow
{
    public Portata Portata { get; set; }

    public WndEditPortata()
    {
        InitializeComponent();
        txtNomePortata.Focus();
        InizializzaStringhe();
    }

    private void InizializzaStringhe()
    {
        lblTipoPortata.Content = Strings.LblTipoPortata;
        lblNome.Content = Strings.LblNome;
        lblCosto.Content = Strings.LblCosto;
        chkAttivo.Content = Strings.DtgAttivo;
        chkVisibileACliente.Content = Strings.VisibileACliente;
        chkGestisciInMagazzino.Content = Strings.ChkGestisciInMagazzino;
        lblGiacenzaMagazzino.Content = Strings.LblGiacenzaMagazzino;
        lblSogliaAlertMagazzino.Content = Strings.LblSogliaAlertMagazzino;
        lblHeaderDescrizione.Content = Strings.LblHeaderDescrizione;
    }

    public void PopolaForm()
    {
        if (Portata != null)
        {
            txtNomePortata.Text = Portata.N;
            txtDescrizione.Text = Portata.D;
            txtCostoPortata.Text = Portata.C.ToString();
            chkAttivo.IsChecked = Portata.A;
            chkVisibileACliente.IsChecked = Portata.V;
            // GiacM and SogliaM are loaded regardless of GestM, so the stored numbers are already
            // in the boxes if the user later ticks chkGestisciInMagazzino.
            chkGestisciInMagazzino.IsChecked = Portata.GestM;
            txtGiacenzaMagazzino.Text = Portata.GiacM.ToString();
            txtSogliaAlertMagazzino.Text = Portata.SogliaM.ToString();
            ucFoto.MostraFoto(Portata.F);
        }
        else
        {
            txtCostoPortata.Text = "0";
            chkAttivo.IsChecked = true;
            chkVisibileACliente.IsChecked = true;
        }
    }

    public bool ValidaCampi(ref string errorMessage)
    {
        bool isValid = true;

        Validations.ValidaStringaObbligatoria(txtNomePortata.Text, Strings.NomePortataObbligatorio, ref errorMessage, ref isValid);
        Validations.ValidaOggettoNotNull(cmbTipoPortata.SelectedValue, Strings.TipoPortataObbligatorio, ref errorMessage, ref isValid);
        // Dots become the culture's decimal separator, so "4.50" is checked as "4,50" under it-IT.
        // This matches the parse in GetFromForm.
        Validations.ValidaDouble(txtCostoPortata.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Strings.CostoNonValido, ref errorMessage, ref isValid);

        // The two integer fields are checked only while chkGestisciInMagazzino is ticked. When it
        // is unticked, their text is not examined, which matches GetFromForm skipping their parse
        // in that case.
        if (chkGestisciInMagazzino.IsChecked.Value == true)
        {
            Validations.ValidaInteroNotNullGreatEqualZero(txtGiacenzaMagazzino.Text, Strings.GiacenzaMagazzinoNonValida, ref errorMessage, ref isValid);
            Validations.ValidaInteroNotNullGreatEqualZero(txtSogliaAlertMagazzino.Text, Strings.SogliaAlertMagazzinoNonValida, ref errorMessage, ref isValid);
        }
        return isValid;
    }

    public void GetFromForm()
    {
        if (Portata == null)
        {
            Portata = new();
        }
        // Relies on ValidaCampi having accepted this text, because decimal.Parse throws
        // FormatException otherwise.
        Portata.C = decimal.Parse(txtCostoPortata.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
        Portata.D = txtDescrizione.Text;
        // Unboxing a null SelectedValue would throw, which is why ValidaCampi checks the type
        // first.
        Portata.IdTP = (Guid)cmbTipoPortata.SelectedValue;
        Portata.N = txtNomePortata.Text;
        Portata.F = ucFoto.GetFoto();
        Portata.A = chkAttivo.IsChecked.Value;
        Portata.V = chkVisibileACliente.IsChecked.Value;
        Portata.GestM = chkGestisciInMagazzino.IsChecked.Value;
        // When the box is unticked, SogliaM and GiacM keep their previous values, or the defaults
        // of a new Portata, so turning GestM off does not clear them.
        if (chkGestisciInMagazzino.IsChecked.Value == true)
        {
            Portata.SogliaM = int.Parse(txtSogliaAlertMagazzino.Text);
            Portata.GiacM = int.Parse(txtGiacenzaMagazzino.Text);
        }
        // Stamped on each confirm with the current user and local time.
        Portata.IdU = SettingsManager.IdUtente;
        Portata.UM = DateTime.Now;
    }

    private void btnAnnulla_Click(object sender, RoutedEventArgs e)
    {
        ControlsUtility.ChiudiFinestra(this, false);
    }

    private void btnConferma_Click(object sender, RoutedEventArgs e)
    {
        string errorMessage = string.Empty;

        if (ValidaCampi(ref errorMessage))
        {
            GetFromForm();
            ControlsUtility.ChiudiFinestra(this, true);
        }
        else
        {
            MessageBox.Show(errorMessage, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }

    private void cmbTipoPortata_Loaded(object sender, RoutedEventArgs e)
    {
        // The list is read from TipoPortataManagerProxy.GetAllLocal whenever the combo loads, so
        // Portata must be assigned before then for its IdTP to be selected.
        var items = TipoPortataManagerProxy.GetAllLocal();
        cmbTipoPortata.ItemsSource = items;

        if (Portata != null)
        {
            cmbTipoPortata.SelectedValue = Portata.IdTP;
        }
        else
        {
            // An empty list leaves SelectedValue null, which is the case the type check in
            // ValidaCampi looks for.
            if (items.Count > 0)
            {
                cmbTipoPortata.SelectedIndex = 0;
            }
        }
    }

    private void chkGestisciInMagazzino_Checked(object sender, RoutedEventArgs e)
    {
        // Reveals grdMagazzino while the checkbox is ticked, and the matching Unchecked handler
        // collapses it.
        grdMagazzino.Visibility = Visibility.Visible;
    }

    private void chkGestisciInMagazzino_Unchecked(object sender, RoutedEventArgs e)
    {
        // Uses Collapsed rather than Hidden, so the grid takes no layout space, while its text
        // boxes keep their contents.
        grdMagazzino.Visibility = Visibility.Collapsed;
    }
}
