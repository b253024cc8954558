/*
 * Collects the data for a new account and checks it. On confirm it builds an Utente and closes
 * with true, but it never saves anything itself. The opener, WndLogin, reads Utente afterwards and
 * passes it to the user manager. Validation builds up all messages into a single text that is
 * shown in one warning.
 */
using DataAccessRemote.Objects;
using System;
using System.Windows;
using Presentation.Utilities;
using Presentation.Resources;
using DataAccessRemote.Managers.Base;

namespace Presentation.Login {

    public partial class WndRegistra : Window {

        /// <summary>
        /// Stays null unless confirmation succeeds, because GetDatiFromForm runs only after
        /// ValidaCampi returns true.
        /// </summary>
        public Utente Utente { get; set; }

        public WndRegistra() {

            InitializeComponent();

            txtUsername.Focus();

            InizializzaStringhe();
        }

        /// <summary>
        /// Metodo che gestisce l'internazionalizzazione della stringhe settandole in relazione alle lingua scelta
        /// </summary>
        private void InizializzaStringhe() {
            lblUsername.Content = Strings.WndRegistraLblUsername;
            lblPassword.Content = Strings.WndRegistraLblPassword;
            lblRipetiPassword.Content = Strings.WndRegistraLblRipetiPassword;
            lblEmail.Content = Strings.WndRegistraLblEmail;
            lblAnnulla.Content = Strings.BtnAnnulla;
            lblSalva.Content = Strings.BtnConferma;
        }

        /// <summary>
        /// Evento click del pulsante annulla
        /// </summary>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e) {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        /// <summary>
        /// Evento click del pulsante ok
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e) {
            var errorMessage = string.Empty;
            if (ValidaCampi(ref errorMessage)) {

                GetDatiFromForm();

                MessageBox.Show(Strings.MessaggioCompletamentoRegistrazione, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Information);
                ControlsUtility.ChiudiFinestra(this, true);
            }
            else {
                MessageBox.Show(errorMessage, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// METodo che prende i dati dalla form e li mette nella proprietà
        /// </summary>
        private void GetDatiFromForm() {
            if (Utente == null) {
                Utente = new Utente();
            }
            Utente.U = txtUsername.Text.Trim();
            Utente.P = txtPassword.Password.Trim();
            Utente.E = txtEmail.Text.Trim();
            // These flags are fixed for every new registration. DSL is the moment of confirmation
            // plus 30 days.
            Utente.V = false;
            Utente.N = true;
            Utente.UM = DateTime.Now;
            Utente.DSL = DateTime.Now.AddDays(30);
        }

        /// <summary>
        /// Metodo che valida i campi
        /// </summary>
        /// <returns>true se tutti i campi sono OK; false altrimenti</returns>
        private bool ValidaCampi(ref string errorMessage) {
            bool IsValid = true;

            Validations.ValidaStringaObbligatoria(txtUsername.Text.Trim(), Strings.UsernameObbligatorio, ref errorMessage, ref IsValid);
            Validations.StringContieneSpazi(txtUsername.Text.Trim(), Strings.UsernameContieneSpazi, ref errorMessage, ref IsValid);

            // The remote uniqueness check runs only if the username is present and has no spaces,
            // so an invalid name never reaches the server. The password and email checks below
            // still run either way, so every error is reported at once.
            if (IsValid) {
                IsValid = DataAccessManager.UtenteManager.ValidaUsername(txtUsername.Text.Trim(), txtEmail.Text.Trim());
                if (!IsValid) {
                    errorMessage += Strings.UsernameOEmailGiaInUso + "\n";
                }
            }
            // Both password fields are trimmed before comparison. The 4 passed here is the minimum
            // length.
            Validations.ValidaPassword(txtPassword.Password.Trim(), txtRipetiPassword.Password.Trim(), 4, Strings.PasswordObbligatoria,
                     Strings.PasswordNonCorrispondenti, Strings.PasswordTroppoCorta, Strings.PasswordContieneSpazi, ref errorMessage, ref IsValid);

            Validations.ValidaEmail(txtEmail.Text, Strings.EmailObbligatoria, Strings.EmailNonValida, ref errorMessage, ref IsValid);

            return IsValid;
        }
    }
}
