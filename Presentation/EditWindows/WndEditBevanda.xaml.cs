using DataAccessRemote.Objects;
using System;
using System.Collections.Generic;
using System.Windows;
using Presentation.Utilities;
using Presentation.Resources;
using DataAccessRemote.Managers;
using System.Globalization;

namespace Presentation.EditWindows {

    public partial class WndEditBevanda : Window, IEditWindow {

        #region Properties
        /// <summary>
        /// Property che gestisce la Bevanda utilizzata da questa form
        /// </summary>
        public Bevanda Bevanda { get; set; }

        #endregion

        #region Constructors

        public WndEditBevanda() {

            InitializeComponent();

            // The name box gets the caret when the window opens; labels are filled right after.
            txtNomeBevanda.Focus();
            InizializzaStringhe();
        }

        #endregion

        #region Metodi Privati

        /// <summary>
        /// Metodo che gestisce l'internazionalizzazione della stringhe settandole in relazione alle lingua scelta
        /// </summary>
        private void InizializzaStringhe() {
            lblTipoBevanda.Content = Strings.LblTipoBevanda;
            lblNome.Content = Strings.LblNome;
            lblCosto.Content = Strings.LblCosto;
            chkAttivo.Content = Strings.DtgAttivo;
            chkVisibileACliente.Content = Strings.VisibileACliente;
            chkGestisciInMagazzino.Content = Strings.ChkGestisciInMagazzino;
            lblGiacenzaMagazzino.Content = Strings.LblGiacenzaMagazzino;
            lblSogliaAlertMagazzino.Content = Strings.LblSogliaAlertMagazzino;
            lblHeaderDescrizione.Content = Strings.LblHeaderDescrizione;
        }
        #endregion

        #region IEditWindow
        /// <summary>
        /// Metodo che popola la form
        /// </summary>
        public void PopolaForm() {
            // A null Bevanda means a new drink. The else branch shows defaults, and GetFromForm
            // creates the object.
            if (Bevanda != null) {
                txtNomeBevanda.Text = Bevanda.N;
                txtDescrizione.Text = Bevanda.D;
                txtCostoBevanda.Text = Bevanda.C.ToString();
                chkAttivo.IsChecked = Bevanda.A;
                chkVisibileACliente.IsChecked = Bevanda.V;
                chkGestisciInMagazzino.IsChecked = Bevanda.GestM;
                txtGiacenzaMagazzino.Text = Bevanda.GiacM.ToString();
                txtSogliaAlertMagazzino.Text = Bevanda.SogliaM.ToString();
                ucFoto.MostraFoto(Bevanda.F);
                if (Bevanda.GestM) {
                    grdMagazzino.Visibility = Visibility.Visible;
                }
            }
            else {
                //Settaggio valori di defoult
                txtCostoBevanda.Text = "0";
                chkAttivo.IsChecked = true;
                chkVisibileACliente.IsChecked = true;
            }
        }

        /// <summary>
        /// Metodo che valida i campi
        /// </summary>
        /// <returns>true se tutti i campi sono OK; false altrimenti</returns>
        public bool ValidaCampi(ref string errorMessage) {
            bool IsValid = true;

            Validations.ValidaStringaObbligatoria(txtNomeBevanda.Text, Strings.NomeBevandaObbligatorio, ref errorMessage, ref IsValid);
            Validations.ValidaOggettoNotNull(cmbTipoBevanda.SelectedValue, Strings.TipoBevandaObbligatorio, ref errorMessage, ref IsValid);
            // Dots become the culture's decimal separator before the check, so "2.50" is tested as
            // "2,50" under it-IT. GetFromForm applies the same replacement, so both read the same
            // text.
            Validations.ValidaDouble(txtCostoBevanda.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator), Strings.CostoNonValido, ref errorMessage, ref IsValid);
            // Stock fields are checked only when stock tracking is on. Otherwise their text is
            // ignored, as it is in GetFromForm.
            if ((bool)chkGestisciInMagazzino.IsChecked) {
                Validations.ValidaInteroNotNullGreatEqualZero(txtGiacenzaMagazzino.Text, Strings.GiacenzaMagazzinoNonValida, ref errorMessage, ref IsValid);
                Validations.ValidaInteroNotNullGreatEqualZero(txtSogliaAlertMagazzino.Text, Strings.SogliaAlertMagazzinoNonValida, ref errorMessage, ref IsValid);
            }

            return IsValid;
        }

        /// <summary>
        /// Metodo che prende i dati da filled e li mette nella proprietà
        /// </summary>
        public void GetFromForm() {
            // When editing, the existing instance is changed in place, so the caller holds the
            // same object.
            if (Bevanda == null) {
                Bevanda = new Bevanda();
            }

            // Runs only after ValidaCampi has passed in btnConferma_Click. decimal.Parse throws on
            // text it cannot read with the current culture.
            Bevanda.C = decimal.Parse(txtCostoBevanda.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
            Bevanda.D = txtDescrizione.Text;
            Bevanda.IdTB = (Guid)cmbTipoBevanda.SelectedValue;
            Bevanda.N = txtNomeBevanda.Text;
            Bevanda.F = ucFoto.GetFoto();
            Bevanda.A = (bool)chkAttivo.IsChecked;
            Bevanda.V = (bool)chkVisibileACliente.IsChecked;
            Bevanda.GestM = (bool)chkGestisciInMagazzino.IsChecked;
            // With tracking off, GiacM and SogliaM keep whatever values they already had.
            if ((bool)chkGestisciInMagazzino.IsChecked) {
                Bevanda.SogliaM = int.Parse(txtSogliaAlertMagazzino.Text);
                Bevanda.GiacM = int.Parse(txtGiacenzaMagazzino.Text);
            }
            // Every save stamps the current user and time.
            Bevanda.IdU = Settings.Base.SettingsManager.IdUtente;
            Bevanda.UM = DateTime.Now;
        }

        #endregion

        #region Eventi
        /// <summary>
        /// Evento click del pulsante annulla
        /// </summary>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e) {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        /// <summary>
        /// Evento click del pulsante conferma
        /// </summary>
        private void btnConferma_Click(object sender, RoutedEventArgs e) {
            string errorMessage = string.Empty;
            // Validation must come before GetFromForm, which parses numbers and closes the window
            // with true.
            if (ValidaCampi(ref errorMessage)) {
                GetFromForm();
                ControlsUtility.ChiudiFinestra(this, true);
            }
            else {
                MessageBox.Show(errorMessage, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Evento loaded della combobox TipoBevanda
        /// </summary>
        private void cmbTipoBevanda_Loaded(object sender, RoutedEventArgs e) {
            // Types come from the local list. An empty list leaves nothing selected.
            List<TipoBevanda> tipoBevande = TipoBevandaManagerProxy.GetAllLocal();

            cmbTipoBevanda.ItemsSource = tipoBevande;

            // Editing selects the drink's own type by id. A new drink gets the first type.
            if (Bevanda != null) {
                cmbTipoBevanda.SelectedValue = Bevanda.IdTB;
            }
            else if (tipoBevande.Count > 0) {
                cmbTipoBevanda.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Evento checked del flag GestisciInMagazzino
        /// </summary>
        private void chkGestisciInMagazzino_Checked(object sender, RoutedEventArgs e) {
            grdMagazzino.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Evento unchecked del flag GestisciInMagazzino
        /// </summary>
        private void chkGestisciInMagazzino_Unchecked(object sender, RoutedEventArgs e) {
            grdMagazzino.Visibility = Visibility.Collapsed;
        }

        #endregion
    }
}
