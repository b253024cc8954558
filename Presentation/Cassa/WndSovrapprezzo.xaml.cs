/*
 * Asks for a described surcharge on a bill in one of three modes. These are a fixed amount, a
 * percentage of the total chosen with a stepper, or an amount per cover multiplied by the number
 * of covers. Radio buttons switch which input is visible. Confirm validates the description and
 * the active text box, computes Sovrapprezzo and closes with true; cancel closes with false.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.Cassa
{
    public partial class WndSovrapprezzo : Window
    {
        #region Variabili

        private readonly decimal Totale;
        private readonly int NumCoperti;
        public string DescrizioneSovrapprezzo;
        /// <summary>
        /// Result in currency, set only by GetFromForm.
        /// </summary>
        public decimal Sovrapprezzo;

        #endregion

        #region PopUp

        public WndSovrapprezzo(decimal Totale, int NumCoperti)
        {
            InitializeComponent();
            InizializzaStringhe();
            txtDescrizione.Focus();
            this.Totale = Totale;
            this.NumCoperti = NumCoperti;
        }

        private void InizializzaStringhe()
        {
            lblDescrizione.Content = Presentation.Resources.Strings.LblDescrizione;
            rdbSecco.Content = Presentation.Resources.Strings.SovrapprezzoSecco;
            rdbPercentuale.Content = Presentation.Resources.Strings.SovrapprezzoPercentuale;
            rdbPerCoperto.Content = Presentation.Resources.Strings.SovrapprezzoPerCoperto;
            // The stepper starts at 0, and both the plus/minus buttons and GetFromForm read it
            // back through ToString.
            txtPercentuale.Content = 0;
        }

        /// <summary>
        /// The percentage mode gets no check here because the stepper can only hold a whole number
        /// from 0 to 50.
        /// </summary>
        public bool ValidaCampi(ref string errorMessage)
        {
            bool result = true;

            Utilities.Validations.ValidaStringaObbligatoria(txtDescrizione.Text, Presentation.Resources.Strings.DescrizioneSovrapprezzoObbligatoria, ref errorMessage, ref result);

            if ((bool)rdbSecco.IsChecked)
                Utilities.Validations.ValidaDoublePositivo(txtSovrapprezzoFisso.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Presentation.Resources.Strings.SovrapprezzoNonValido, ref errorMessage, ref result);

            if ((bool)rdbPerCoperto.IsChecked)
                Utilities.Validations.ValidaDoublePositivo(txtSovrapprezzoPerCoperto.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Presentation.Resources.Strings.SovrapprezzoNonValido, ref errorMessage, ref result);

            return result;
        }

        public void GetFromForm()
        {
            DescrizioneSovrapprezzo = txtDescrizione.Text.Trim();

            // Each mode is tested separately, and only the checked radio writes Sovrapprezzo. For
            // example, 10 on the stepper with Totale 120 gives 12, and 3.50 per cover with 4
            // covers gives 14.00.
            if (rdbSecco.IsChecked.Value)
                Sovrapprezzo = decimal.Parse(txtSovrapprezzoFisso.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));

            if (rdbPercentuale.IsChecked.Value)
                Sovrapprezzo = Totale * decimal.Parse(txtPercentuale.Content.ToString().Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) / 100;

            if (rdbPerCoperto.IsChecked.Value)
                Sovrapprezzo = decimal.Parse(txtSovrapprezzoPerCoperto.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) * NumCoperti;
        }

        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            Utilities.ControlsUtility.ChiudiFinestra(this, false);
        }

        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;

            if (ValidaCampi(ref errorMessage))
            {
                GetFromForm();
                Utilities.ControlsUtility.ChiudiFinestra(this, true);
            }
            else
                MessageBox.Show(errorMessage, Presentation.Resources.Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void rdbChecked(object sender, RoutedEventArgs e)
        {
            // Checked can be raised while InitializeComponent is still loading the XAML, before
            // the text boxes are assigned; the null check skips those early calls.
            if (txtSovrapprezzoFisso != null)
            {
                if (rdbSecco.IsChecked.Value == true)
                {
                    // Hidden rather than Collapsed keeps the space of the hidden inputs, so the
                    // layout does not shift when the mode changes.
                    txtSovrapprezzoFisso.Visibility = Visibility.Visible;
                    txtSovrapprezzoPerCoperto.Visibility = Visibility.Hidden;
                    stkPercentuale.Visibility = Visibility.Hidden;
                }

                if (rdbPercentuale.IsChecked.Value == true)
                {
                    txtSovrapprezzoFisso.Visibility = Visibility.Hidden;
                    txtSovrapprezzoPerCoperto.Visibility = Visibility.Hidden;
                    stkPercentuale.Visibility = Visibility.Visible;
                }

                if (rdbPerCoperto.IsChecked.Value == true)
                {
                    txtSovrapprezzoFisso.Visibility = Visibility.Hidden;
                    txtSovrapprezzoPerCoperto.Visibility = Visibility.Visible;
                    stkPercentuale.Visibility = Visibility.Hidden;
                }
            }
        }

        private void btnMeno_Click(object sender, RoutedEventArgs e)
        {
            int percentuale = int.Parse(txtPercentuale.Content.ToString());
            // Steps the percentage down by one, stopping at 0.
            if (percentuale > 0)
            {
                percentuale--;
                txtPercentuale.Content = percentuale.ToString();
            }
        }

        private void btnPiu_Click(object sender, RoutedEventArgs e)
        {
            int percentuale = int.Parse(txtPercentuale.Content.ToString());
            // Steps the percentage up by one, stopping at 50, so at 50 the button leaves it
            // unchanged.
            if (percentuale < 50)
            {
                percentuale++;
                txtPercentuale.Content = percentuale.ToString();
            }
        }

        #endregion
    }
}
