using DataAccessRemote.Managers.Base;
using Presentation.Login;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Presentation
{
    /// <summary>
    /// Interaction logic for WndAccount.xaml
    /// </summary>
    public partial class WndAccount : Window
    {
        readonly int GiorniAllaScadenza;
        private bool dissolvenzaCompletata;

        /// <summary>
        /// GiorniAllaScadenza is the number of days left on the licence. It is counted from today
        /// when the window opens.
        /// </summary>
        public WndAccount(int GiorniAllaScadenza)
        {
            InitializeComponent();

            this.GiorniAllaScadenza = GiorniAllaScadenza;

            InizializzaStringhe();
        }


        /// <summary>
        /// In base alla lingua impostata, setto le label dei controlli al rispettivo valore
        /// </summary>
        private void InizializzaStringhe()
        {
            Title = Strings.WndAmministrazioneTbiAccount;
            lblHeaderAbbonamento.Content = Strings.WndAmministrazioneHeaderAbbonamento;
            // Only the date part of today plus the remaining days is shown, in the current
            // culture's short format. Zero shows today's date and a negative count shows a past
            // date.
            lblScadenzaPassword.Content = Strings.ScadenzaLicenza + DateTime.Now.AddDays(GiorniAllaScadenza).Date.ToShortDateString();            
            lblRinnova.Content = Strings.Rinnova;

            lblHeaderModificaPassword.Content = Strings.WndAmministrazioneHeaderModificaPassword;
            lblVecchiaPassword.Content = Strings.WndAmministrazione_Account_LblVecchiaPassword;
            lblNuovaPassword.Content = Strings.WndAmministrazione_Account_LblNuovaPassword;
            lblRipetiNuovaPassword.Content = Strings.WndAmministrazione_Account_LblRipetiNuovaPassword;
            lblBtnModificaPassword.Content = Strings.WndAmministrazione_Account_BtnModificaPassword;
            lblReimpostaPassword.Content = Strings.WndLoginBtnReimpostaPassword;

            lblAnnulla.Content = Strings.BtnAnnulla;
            lblBtnDispositiviConnessi.Content = Strings.DispositiviConnessi;
        }


        /// <summary>
        /// Gestisco la modifica della passowrd
        /// </summary>
        private void btnModificaPassword_Click(object sender, RoutedEventArgs e)
        {
            // Starts empty and is filled by the validation only when a check fails.
            string messaggio = string.Empty;
            if (ValidaCampiPassword(ref messaggio))
            {
                // Aggiorno i dati dell'utente
                bool esito = DataAccessManager.UtenteManager.CambiaPassword(SettingsManager.IdUtente, txtVecchiaPassword.Password.Trim(), txtNuovaPassword.Password.Trim());
                // A false result from CambiaPassword is always reported as a wrong old password.
                // No other cause is told apart here.
                if (esito)
                {
                    MessageBox.Show(Strings.PasswordModificataConSuccesso,
                        Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);

                    // Se è andato a buon fine il salvataggio, chiudo l'applicazione così da poter
                    // riaccedere al software con la nuova password
                    if (Application.Current != null)
                    {
                        // The application closes only after a successful change, so the user must
                        // log in again with the new password. Application.Current is checked
                        // because it can be null when the window is hosted outside a WPF
                        // application.
                        Application.Current.Shutdown();
                    }
                }
                else
                {
                    MessageBox.Show(Strings.PasswordVecchiaSbagliata,
                        Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);                    
                }
            }
            else
            {
                MessageBox.Show(messaggio,
                    Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }


        /// <summary>
        /// Apre la finestra per il reimposto della password
        /// </summary>
        private void btnReimpostaPassword_Click(object sender, RoutedEventArgs e)
        {
            // Apro la window di reimposta password
            WndReimpostaPassword wndReimpostaPassword = new WndReimpostaPassword();
            wndReimpostaPassword.ShowDialog();
        }


        /// <summary>
        /// Chiude la finestra
        /// </summary>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }


        /// <summary>
        /// Metodo che gestisce la validazione dei campi delle password (solo password e ripetiPassword)
        /// </summary>
        /// <param name="errorMessage">Errore da visualizzare</param>
        /// <returns>TRUE se non ci sono errori di validazione, FALSE altrimenti</returns>
        public bool ValidaCampiPassword(ref string errorMessage)
        {
            // Flag che imposta il risultato della validazione            
            bool isValido = true;

            // Controlli sulla password
            Validations.ValidaPassword(txtNuovaPassword.Password.Trim(),
                txtRipetiNuovaPassword.Password.Trim(),
                4,
                Strings.PasswordObbligatoria,
                Strings.PasswordNonCorrispondenti,
                Strings.PasswordTroppoCorta,
                Strings.PasswordContieneSpazi,
                ref errorMessage,
                ref isValido);

            // isValido is set through ref by ValidaPassword. The new password must be at least 4
            // characters after trimming and must match the repeated one.
            return isValido;
        }


        /// <summary>
        /// Gestisco il fadeout della finestra
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (dissolvenzaCompletata)
            {
                base.OnClosing(e);
                return;
            }
            e.Cancel = true;
            bool? risultato = DialogResult;
            System.Windows.Media.Animation.Storyboard animation =
                FindResource("FadeOut") as System.Windows.Media.Animation.Storyboard;

            // The first close is cancelled, so the 0.2 second FadeOut storyboard is seen. When it
            // completes, the window closes again with the same result and base.OnClosing runs.
            animation.Completed += (sender1, e1) =>
            {
                if (dissolvenzaCompletata)
                    return;
                dissolvenzaCompletata = true;
                ControlsUtility.ChiudiFinestra(this, risultato);
            };

            // The target is set to this window so the storyboard animates this window's Opacity.
            System.Windows.Media.Animation.Storyboard.SetTarget(animation, this);
            animation.Begin();
        }

        private void BtnRinnova_Click(object sender, RoutedEventArgs e)
        {
           // Apre il browser con la pagina di acquisto
            var processo = new Process
            {
                StartInfo = new ProcessStartInfo(Strings.UrlAcquisto + "?id=" + SettingsManager.IdUtente)
                {
                    UseShellExecute = true
                }
            };

            // On .NET 8 UseShellExecute must be true for a URL to open in the default browser. The
            // query string carries the current user id.
            processo.Start();
        }

        private void btnDispositiviConnessi_Click(object sender, RoutedEventArgs e)
        {
            // A fresh login is needed before the device list is shown.
            WndLogin wndLogin = new WndLogin(true);
            var esito = wndLogin.ShowDialog();
            // Verifico l'esito della login
            if (esito.HasValue && (esito.Value) && (wndLogin.IdUtente == SettingsManager.IdUtente))
            {
                // Se l'utente riesce dobbiamo avviare la window
                WndDispositiviConnessi wndDispositiviConnessi = new WndDispositiviConnessi();
                // The list opens only when the dialog returns true and the user who logged in is
                // the one already using the application.
                wndDispositiviConnessi.ShowDialog();
            }
        }
    }
}
