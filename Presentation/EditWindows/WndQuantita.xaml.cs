/*
 * Small dialog that asks for a whole-number quantity. Non-digit text is blocked as it is typed,
 * the confirm button checks the final text again and stores it in Quantita, and the window closes
 * with true on confirm or false on cancel.
 */
using Presentation.Resources;
using Presentation.Utilities;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace Presentation.EditWindows
{
    /// <summary>
    /// Interaction logic for WndQuantita.xaml
    /// </summary>
    public partial class WndQuantita : Window
    {
        #region Public Properties
        /// <summary>
        /// Set only by a successful confirm; after cancelling it keeps its earlier value, 0 unless
        /// the caller assigned one.
        /// </summary>
        public int Quantita { get; set; }
        #endregion

        #region Constructors
        public WndQuantita()
        {
            InitializeComponent();
            txtQuantita.Focus();
            InizializzaStringhe();
        }
        #endregion
        #region Private Methods
        private void InizializzaStringhe()
        {
            lblQuantita.Content = Strings.WndQuantitaLblQuantita;
        }

        private void txtQuantita_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops the input, so typing 7 goes through while a letter,
            // a minus sign or a decimal point never reaches the box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private static bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }
        #endregion

        #region Events
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        /// <summary>
        /// An empty box confirms with a quantity of 0; text that is not a whole number, such as
        /// pasted letters or more digits than an int holds, is refused with a message.
        /// </summary>
        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;
            bool isValid = true;
            // Blank text is passed as null and spaces are removed first, so "1 2" is checked as
            // "12".
            Validations.ValidaInteroNullGreatEqualZero(string.IsNullOrWhiteSpace(txtQuantita.Text) ? null : txtQuantita.Text.Replace(" ", string.Empty),
                Strings.QuantitaNonValida, ref errorMessage, ref isValid);
            if (!isValid)
            {
                MessageBox.Show(errorMessage, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Quantita = GetIntFromTextBox();
            ControlsUtility.ChiudiFinestra(this, true);
        }
        #endregion

        #region Functions
        private int GetIntFromTextBox()
        {
            // Applies the same blank-to-0 and space-removal rules as the validation above; if the
            // two differ, int.Parse could get text the check never saw.
            return (string.IsNullOrWhiteSpace(txtQuantita.Text) ? 0 : int.Parse(txtQuantita.Text.Replace(" ", string.Empty)));
        }
        #endregion
    }
}
