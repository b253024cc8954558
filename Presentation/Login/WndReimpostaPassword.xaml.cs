/*
 * Asks for an email, checks its format locally, then asks the user manager to reset the password
 * of the matching account. Success shows a confirmation and closes with true. A false result shows
 * an account-not-found warning and keeps the window open so the user can correct the address.
 */
using System;
using System.Windows;
using Presentation.Utilities;
using Presentation.Resources;
using DataAccessRemote.Managers.Base;

namespace Presentation.Login {

    public partial class WndReimpostaPassword : Window {

        public WndReimpostaPassword() {

            InitializeComponent();

            InizializzaStringhe();

            txtEmail.Focus();

        }

        /// <summary>
        /// Metodo che gestisce l'internazionalizzazione della stringhe settandole in relazione alle lingua scelta
        /// </summary>
        private void InizializzaStringhe() {
            lbl1.Content = Strings.WndReimpostaPasswordLbl1;
            lbl2.Content = Strings.WndReimpostaPasswordLbl2;
            lbl3.Content = Strings.WndReimpostaPasswordLbl3;
            lblAnnulla.Content = Strings.BtnAnnulla;
            lblSalva.Content = Strings.BtnConferma;
        }

        /// <summary>
        /// Evento click del pulsante conferma
        /// </summary>
        private void btnConferma_Click(object sender, RoutedEventArgs e) {
            var errorMessage = string.Empty;
            if (ValidaCampi(ref errorMessage)) {
                // Format errors are caught locally first, so the remote call happens only for a
                // well-formed address. A false result here means no account matched it.
                if (DataAccessManager.UtenteManager.ReimpostaPassword(txtEmail.Text.Trim())) {
                    MessageBox.Show(Strings.PasswordReimpostataConSuccesso, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Information);
                    ControlsUtility.ChiudiFinestra(this, true);
                }
                else {
                    MessageBox.Show(Strings.AccountNonTrovatoPerEmail, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else {
                MessageBox.Show(errorMessage, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Evento click del pulsante annulla
        /// </summary>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e) {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        /// <summary>
        /// Metodo che valida i campi
        /// </summary>
        /// <returns>true se tutti i campi sono OK; false altrimenti</returns>
        private bool ValidaCampi(ref string errorMessage) {
            bool IsValid = true;

            Validations.ValidaEmail(txtEmail.Text, Strings.EmailObbligatoria, Strings.EmailNonValida, ref errorMessage, ref IsValid);

            return IsValid;
        }

    }
}
