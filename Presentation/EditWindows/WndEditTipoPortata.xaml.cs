/*
 * Edit dialog for a TipoPortata with a single description box. The caller sets TipoPortata, or
 * leaves it null to add one, then calls PopolaForm. Confirm validates, copies the text back with
 * GetFromForm and closes with true; cancel closes with false and the object is not modified.
 */
using DataAccessRemote.Objects;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System;
using System.Windows;

namespace Presentation.EditWindows
{
    /// <summary>
    /// Interaction logic for WndEditTipoPortata.xaml
    /// </summary>
    public partial class WndEditTipoPortata : Window, IEditWindow
    {
        #region Public Properties
        public TipoPortata TipoPortata { get; set; }
        #endregion

        #region Constructors
        public WndEditTipoPortata()
        {
            InitializeComponent();
            txtDescrizione.Focus();
            InizializzaStringhe();
        }
        #endregion
        #region Private Methods
        private void InizializzaStringhe()
        {
            lblDescrizione.Content = Strings.LblDescrizione;
        }
        #endregion

        #region IEditWindow Methods
        public void PopolaForm()
        {
            // If TipoPortata is null the box keeps whatever text it already has.
            if (TipoPortata is not null)
            {
                txtDescrizione.Text = TipoPortata.D;
            }
        }

        public bool ValidaCampi(ref string errorMessage)
        {
            bool isValid = true;
            // The helper signals an error only through its ref arguments, so isValid stays true
            // unless it sets it to false.
            Validations.ValidaStringaObbligatoria(txtDescrizione.Text, Strings.DescrizioneTipoPortataObbligatoria, ref errorMessage, ref isValid);
            return isValid;
        }

        public void GetFromForm()
        {
            // Editing changes the caller's own TipoPortata in place, and a new one is created only
            // when adding. IdU and UM are set on every save with the current user id and local
            // time.
            TipoPortata ??= new TipoPortata();
            TipoPortata.D = txtDescrizione.Text;
            TipoPortata.IdU = SettingsManager.IdUtente;
            TipoPortata.UM = DateTime.Now;
        }

        #endregion

        #region Events
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            string errorMessage = string.Empty;
            // An invalid description shows the message and leaves both the window and TipoPortata
            // unchanged.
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
        #endregion
    }
}
