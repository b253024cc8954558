/*
 * Asks for a discount on a given total, either as a fixed amount or as a percentage of it. Confirm
 * validates the text, computes Sconto and closes with true. Cancel closes with false and leaves
 * Sconto untouched.
 */
using System.Globalization;
using System.Windows;

namespace Presentation.Cassa
{
    public partial class WndSconto : Window
    {
        #region Variabili 

        /// <summary>
        /// Result in currency, 0 unless Conferma succeeded. For example, Totale 80 with 10 entered
        /// as a percentage gives 80 * 10 / 100 = 8.
        /// </summary>
        public decimal Sconto;
        private readonly decimal Totale;

        #endregion

        #region PopUp

        public WndSconto(decimal Totale)
        {
            InitializeComponent();
            this.Totale = Totale;
            txtSconto.Focus();
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            lblSconto.Content = Presentation.Resources.Strings.WndMostraContoSconto;
            lblValuta.Content = Settings.Base.SettingsManager.VarieSetting.Valuta;
        }

        /// <summary>
        /// Returns false and fills errorMessage through ref when the text is not a valid percentage
        /// or positive number for the current mode.
        /// </summary>
        public bool ValidaCampi(ref string errorMessage)
        {
            bool result = true;

            // A dot is turned into the culture's decimal separator before checking, so under it-IT
            // both separators are accepted. The parse below does the same replacement, so what is
            // validated is what gets parsed.
            if (chkPercentuale.IsChecked.Value)
                Utilities.Validations.ValidaPercentuale(txtSconto.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Presentation.Resources.Strings.ScontoNonValido, ref errorMessage, ref result);
            else
                Utilities.Validations.ValidaDoublePositivo(txtSconto.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Presentation.Resources.Strings.ScontoNonValido, ref errorMessage, ref result);

            return result;
        }

        /// <summary>
        /// Must run only after ValidaCampi has passed, since decimal.Parse throws on text it
        /// rejects. Under it-IT, "12.5" becomes "12,5" and parses as 12.5.
        /// </summary>
        public void GetFromForm()
        {
            if (chkPercentuale.IsChecked.Value)
                Sconto = Totale * decimal.Parse(txtSconto.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) / 100;
            else
                Sconto = decimal.Parse(txtSconto.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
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

        /// <summary>
        /// The unit label follows the mode: the percentage text when checked, the currency setting
        /// otherwise.
        /// </summary>
        private void ChkPercentuale_Checked(object sender, RoutedEventArgs e)
        {
            lblValuta.Content = Presentation.Resources.Strings.Percentuale;
        }

        private void ChkPercentuale_Unchecked(object sender, RoutedEventArgs e)
        {
            lblValuta.Content = Settings.Base.SettingsManager.VarieSetting.Valuta;
        }

        #endregion
    }
}
