/*
 * Shows a login dialog that sends the trimmed username and password to the remote user manager. On
 * success it stores the returned user's id in IdUtente and closes with a true result, so the
 * caller should read IdUtente and MemorizzaCredenziali only after a true dialog result. It also
 * opens the registration and password-reset dialogs. The caps-lock warning is set once in the
 * constructor and refreshed on each CapsLock key press.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Presentation.Utilities;
using Presentation.Resources;

namespace Presentation.Login {

    public partial class WndLogin : Window {

        /// <summary>
        /// Stays at its default empty Guid unless a login succeeds.
        /// </summary>
        public Guid IdUtente;

        public bool MemorizzaCredenziali => (bool)chkMemorizza.IsChecked;

        public WndLogin(bool forBloccaInterfaccia) {

            InitializeComponent();

            checkCapsLock();

            txtUsername.Focus();

            InizializzaStringhe();

            // When true, only the credential fields and the OK/cancel buttons stay visible,
            // because the remember, register and reset controls are hidden.
            if (forBloccaInterfaccia) {
                chkMemorizza.Visibility = Visibility.Hidden;
                btnRegistra.Visibility = Visibility.Hidden;
                btnReimpostaPassword.Visibility = Visibility.Hidden;
            }
            else {
                // For example, in months 6, 7 and 8 the register button is hidden, while in month
                // 5 or 9 it stays visible.
                if (DateTime.Now.Month > 5 && DateTime.Now.Month < 9) { // Solo da settembre a maggio
                    btnRegistra.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Metodo che gestisce l'internazionalizzazione della stringhe settandole in relazione alle lingua scelta
        /// </summary>
        private void InizializzaStringhe() {
            lblUsername.Content = Strings.WndLoginLblUsername;
            lblPassword.Content = Strings.WndLoginLblPassword;
            chkMemorizza.Content = Strings.WndLoginChkMemorizza;
            btnRegistra.Content = Strings.WndLoginBtnRegistra;
            btnReimpostaPassword.Content = Strings.WndLoginBtnReimpostaPassword;
            lblAnnulla.Content = Strings.BtnAnnulla;
            lblSalva.Content = Strings.BtnOk;
            lblMaiuscoloAttivato.Content = Strings.WndLoginLblMaiuscoloAttivato;
        }

        /// <summary>
        /// Controlla se è attivo il CapsLock
        /// </summary>
        private void checkCapsLock() {
            if (Keyboard.IsKeyToggled(Key.CapsLock)) {
                stkCapsLock.Visibility = Visibility.Visible;
            }
            else {
                stkCapsLock.Visibility = Visibility.Hidden;
            }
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
            // A null result is treated as rejected credentials. Any non-null user is accepted as
            // it comes back.
            var user = DataAccessRemote.Managers.Base.DataAccessManager.UtenteManager.Login(txtUsername.Text.Trim(), txtPassword.Password.Trim());
            if (user != null) {
                IdUtente = user.I;
                ControlsUtility.ChiudiFinestra(this, true);
            }
            else {
                MessageBox.Show(Strings.Login_CredenzialiNonValide, Strings.Attenzione);
                // Only the password is cleared, so the username stays filled in for another try.
                txtPassword.Password = string.Empty;
            }
        }

        /// <summary>
        /// Evento click del pulsante registra
        /// </summary>
        private void btnRegistra_Click(object sender, RoutedEventArgs e) {
            WndRegistra wndRegistra = new WndRegistra();
            var result = wndRegistra.ShowDialog();
            // The new account is saved only when WndRegistra closed with true, which it does only
            // after its own validation passed and Utente was filled. The password travels both
            // inside Utente and as the separate argument.
            if ((bool)result) {
                DataAccessRemote.Managers.Base.DataAccessManager.UtenteManager.Add(wndRegistra.Utente, wndRegistra.Utente.P);
            }
        }

        /// <summary>
        /// Evento KeyDown della finestra
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.CapsLock) {
                checkCapsLock();
            }
        }

        /// <summary>
        /// Evento click del pulsante reimposta
        /// </summary>
        private void btnReimpostaPassword_Click(object sender, RoutedEventArgs e) {
            WndReimpostaPassword wndReimpostaPassword = new WndReimpostaPassword();
            wndReimpostaPassword.ShowDialog();
        }
    }
}
