/*
 * Edits a Pizza, including its type, which is chosen from cmbTipoPizza. The caller sets Pizza or
 * leaves it null for a new one. PopolaForm fills the text fields, checkboxes and photo, while the
 * type list and its selection are set separately when cmbTipoPizza raises Loaded. Confirm
 * validates name, type and cost, then GetFromForm writes everything into Pizza and the window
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
/// Logica di interazione per WndEditPizza.xaml
/// </summary>
public partial class WndEditPizza : Window, IEditWindow
{
    public Pizza Pizza { get; set; }

    public WndEditPizza()
    {
        InitializeComponent();
        txtNomePizza.Focus();
        InizializzaStringhe();
    }

    private void InizializzaStringhe()
    {
        lblTipoPizza.Content = Strings.LblTipoPizza;
        lblNome.Content = Strings.LblNome;
        lblCosto.Content = Strings.LblCosto;
        chkAttivo.Content = Strings.DtgAttivo;
        chkVisibileACliente.Content = Strings.VisibileACliente;
        lblHeaderDescrizione.Content = Strings.LblHeaderDescrizione;
    }

    public void PopolaForm()
    {
        // The type combo is not touched here. cmbTipoPizza_Loaded selects Pizza.IdTP, so Pizza
        // must already be set when the combo loads.
        if (Pizza != null)
        {
            txtNomePizza.Text = Pizza.N;
            txtDescrizione.Text = Pizza.D;
            txtCostoPizza.Text = Pizza.C.ToString();
            chkAttivo.IsChecked = Pizza.A;
            chkVisibileACliente.IsChecked = Pizza.V;
            ucFoto.MostraFoto(Pizza.F);
        }
        else
        {
            txtCostoPizza.Text = "0";
            chkAttivo.IsChecked = true;
            chkVisibileACliente.IsChecked = true;
        }
    }

    public bool ValidaCampi(ref string errorMessage)
    {
        bool isValid = true;

        Validations.ValidaStringaObbligatoria(txtNomePizza.Text, Strings.NomePizzaObbligatorio, ref errorMessage, ref isValid);
        // Guards the Guid cast in GetFromForm, which would throw on a null SelectedValue.
        Validations.ValidaOggettoNotNull(cmbTipoPizza.SelectedValue, Strings.TipoPizzaObbligatorio, ref errorMessage, ref isValid);
        // Dots become the culture's decimal separator, so "8.00" is checked as "8,00" under it-IT.
        // GetFromForm repeats the same rewrite before parsing.
        Validations.ValidaDouble(txtCostoPizza.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Strings.CostoNonValido, ref errorMessage, ref isValid);

        return isValid;
    }

    public void GetFromForm()
    {
        if (Pizza == null)
        {
            Pizza = new();
        }
        // This parse follows the same rewrite as ValidaCampi, and decimal.Parse would throw
        // FormatException on unvalidated text.
        Pizza.C = decimal.Parse(txtCostoPizza.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
        Pizza.D = txtDescrizione.Text;
        // SelectedValue holds the I of the chosen type because SelectedValuePath is "I".
        Pizza.IdTP = (Guid)cmbTipoPizza.SelectedValue;
        Pizza.N = txtNomePizza.Text;
        Pizza.F = ucFoto.GetFoto();
        Pizza.A = chkAttivo.IsChecked.Value;
        Pizza.V = chkVisibileACliente.IsChecked.Value;
        // Stamped on every confirm with the current user and local time.
        Pizza.IdU = SettingsManager.IdUtente;
        Pizza.UM = DateTime.Now;
    }

    private void btnAnnulla_Click(object sender, RoutedEventArgs e)
    {
        ControlsUtility.ChiudiFinestra(this, false);
    }

    private void btnConferma_Click(object sender, RoutedEventArgs e)
    {
        string errorMessage = string.Empty;

        // Order matters: ValidaCampi must run first, because GetFromForm both parses the cost and
        // unboxes SelectedValue without checks of its own.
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

    private void cmbTipoPizza_Loaded(object sender, RoutedEventArgs e)
    {
        // Types come from TipoPizzaManagerProxy.GetAllLocal each time the combo loads, and the
        // choice below depends on whether Pizza was set beforehand.
        var items = TipoPizzaManagerProxy.GetAllLocal();
        cmbTipoPizza.ItemsSource = items;

        if (Pizza != null)
        {
            cmbTipoPizza.SelectedValue = Pizza.IdTP;
        }
        else
        {
            // With no types, nothing is selected and SelectedValue stays null, which is the case
            // the type check in ValidaCampi tests for.
            if (items.Count > 0)
            {
                cmbTipoPizza.SelectedIndex = 0;
            }
        }
    }
}
