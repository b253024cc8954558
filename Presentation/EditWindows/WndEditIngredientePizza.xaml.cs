/*
 * Edits an IngredientePizza held in Ingrediente. PopolaForm copies it into the text boxes,
 * checkboxes and ucFoto, or sets defaults when it is null. btnConferma_Click requires ValidaCampi
 * to pass before GetFromForm copies the controls back and the window closes with true. A failed
 * check keeps the window open behind a warning box.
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
    /// Logica di interazione per WndEditIngredientePizza.xaml
    /// </summary>
    public partial class WndEditIngredientePizza : Window, IEditWindow
    {
        /// <summary>
        /// Serves as input before PopolaForm and as output after a confirmed close, and GetFromForm
        /// creates it when it is null.
        /// </summary>
        public IngredientePizza Ingrediente { get; set; }

        public WndEditIngredientePizza()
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
            if (Ingrediente != null)
            {
                txtDescrizioneIngrediente.Text = Ingrediente.D;
                txtCostoIngrediente.Text = Ingrediente.C.ToString();
                chkAttivo.IsChecked = Ingrediente.A;
                chkVisibileACliente.IsChecked = Ingrediente.V;
                ucFoto.MostraFoto(Ingrediente.F);
            }
            else
            {
                // A new item starts with cost "0" and both flags ticked, so the cost box never
                // starts empty.
                txtCostoIngrediente.Text = "0";
                chkAttivo.IsChecked = true;
                chkVisibileACliente.IsChecked = true;
            }
        }

        public bool ValidaCampi(ref string errorMessage)
        {
            // No check returns early here: both are invoked in turn, sharing errorMessage and
            // isValid by ref.
            bool isValid = true;

            Validations.ValidaStringaObbligatoria(txtDescrizioneIngrediente.Text, Strings.DescrizioneIngredienteObbligatoria, ref errorMessage, ref isValid);
            // The dot-to-separator rewrite must match the one in GetFromForm. For example, "7.20"
            // is validated and parsed as "7,20" under it-IT.
            Validations.ValidaDouble(txtCostoIngrediente.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Strings.CostoNonValido, ref errorMessage, ref isValid);

            return isValid;
        }

        public void GetFromForm()
        {
            if (Ingrediente == null)
            {
                Ingrediente = new();
            }
            Ingrediente.A = chkAttivo.IsChecked.Value;
            Ingrediente.V = chkVisibileACliente.IsChecked.Value;
            // Under en-US the separator is already ".", so the Replace changes nothing and "7.20"
            // parses as 7.20 directly.
            Ingrediente.C = decimal.Parse(txtCostoIngrediente.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
            Ingrediente.D = txtDescrizioneIngrediente.Text;
            Ingrediente.F = ucFoto.GetFoto();
            // The current user and local time are stamped on every save, whether the item is
            // edited or new.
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

            if (ValidaCampi(ref errorMessage))
            {
                GetFromForm();
                // Reached only after GetFromForm has filled Ingrediente, so closing with true
                // hands back the updated object.
                ControlsUtility.ChiudiFinestra(this, true);
            }
            else
            {
                // The window stays open on failure, so the user can correct the fields and confirm
                // again.
                MessageBox.Show(errorMessage, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
