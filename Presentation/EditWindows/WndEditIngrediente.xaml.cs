/*
 * Edits one Ingrediente. The caller sets Ingrediente, or leaves it null for a new one, and calls
 * PopolaForm to load the controls. On confirm, ValidaCampi runs first, and only when it passes
 * does GetFromForm write the controls back into Ingrediente and close the window with true. On a
 * failed check, errorMessage is shown as a warning instead. Cancel closes with false without
 * calling GetFromForm.
 */
using DataAccessRemote.Objects;
using Presentation.EditWindows.UserControls;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System;
using System.Globalization;
using System.Windows;

namespace Presentation.EditWindows
{
    /// <summary>
    /// Logica di interazione per WndEditIngrediente.xaml
    /// </summary>
    public partial class WndEditIngrediente : Window, IEditWindow
    {
        public Ingrediente Ingrediente { get; set; }

        public WndEditIngrediente()
        {
            InitializeComponent();
            txtDescrizioneIngrediente.Focus();

            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            lblDescrizione.Content = Strings.LblDescrizione;
            lblCosto.Content = Strings.LblCosto;
            chkAttivo.Content = Strings.DtgAttivo;
            chkVisibileACliente.Content = Strings.VisibileACliente;
        }

        public void PopolaForm()
        {
            // Reads Ingrediente once, so it must be assigned before this call. When it is null,
            // only the cost and the two checkboxes get defaults.
            if (Ingrediente != null)
            {
                txtDescrizioneIngrediente.Text = Ingrediente.D;
                // ToString follows the current culture, so 3.5 shows as "3,5" under it-IT and
                // reads back through the same rewrite.
                txtCostoIngrediente.Text = Ingrediente.C.ToString();
                chkAttivo.IsChecked = Ingrediente.A;
                chkVisibileACliente.IsChecked = Ingrediente.V;
                ucFoto.MostraFoto(Ingrediente.F);
            }
            else
            {
                txtCostoIngrediente.Text = "0";
                chkAttivo.IsChecked = true;
                chkVisibileACliente.IsChecked = true;
            }
        }

        public bool ValidaCampi(ref string errorMessage)
        {
            bool isValid = true;

            // Both checks are called whatever the first one finds, and each takes errorMessage and
            // isValid by ref.
            Validations.ValidaStringaObbligatoria(txtDescrizioneIngrediente.Text, Strings.DescrizioneIngredienteObbligatoria, ref errorMessage, ref isValid);
            // A dot becomes the culture's decimal separator before checking, so "12.50" is tested
            // as "12,50" under it-IT. GetFromForm parses the same rewritten text, which keeps the
            // two in step.
            Validations.ValidaDouble(txtCostoIngrediente.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Strings.CostoNonValido, ref errorMessage, ref isValid);

            return isValid;
        }

        public void GetFromForm()
        {
            // A null Ingrediente marks a new item, and the object created here is what the caller
            // reads back after the window closes.
            if (Ingrediente == null)
            {
                Ingrediente = new();
            }
            Ingrediente.A = chkAttivo.IsChecked.Value;
            Ingrediente.V = chkVisibileACliente.IsChecked.Value;
            // Under it-IT "3.5" and "3,5" both arrive here as "3,5", the form ValidaDouble accepted.
            Ingrediente.C = decimal.Parse(txtCostoIngrediente.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
            Ingrediente.D = txtDescrizioneIngrediente.Text;
            Ingrediente.F = ucFoto.GetFoto();
            // IdU and UM are overwritten on every confirm, with the local time from DateTime.Now.
            Ingrediente.IdU = SettingsManager.IdUtente;
            Ingrediente.UM = DateTime.Now;
        }

        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;

            // GetFromForm runs only after validation because decimal.Parse throws FormatException
            // on text that is not a number.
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
    }
}
