/*
 * Edit dialog for a TipoPizza with one description box. The caller assigns TipoPizza, or leaves it
 * null for a new one, and calls PopolaForm. Confirming validates, writes the box into the object
 * through GetFromForm and closes with true; cancelling closes with false and leaves the object as
 * it was.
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
    /// Interaction logic for WndEditTipoPizza.xaml
    /// </summary>
    public partial class WndEditTipoPizza : Window, IEditWindow
    {
        #region Public Properties
        public TipoPizza TipoPizza { get; set; }
        #endregion

        #region Constructors
        public WndEditTipoPizza()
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
            // With no TipoPizza the box is not cleared; it keeps its current text.
            if (TipoPizza is not null)
            {
                txtDescrizione.Text = TipoPizza.D;
            }
        }

        public bool ValidaCampi(ref string errorMessage)
        {
            bool isValid = true;
            // Failure comes back through the ref arguments: the helper may set isValid to false
            // and put its message in errorMessage.
            Validations.ValidaStringaObbligatoria(txtDescrizione.Text, Strings.DescrizioneTipoPizzaObbligatoria, ref errorMessage, ref isValid);
            return isValid;
        }

        public void GetFromForm()
        {
            // A new TipoPizza is created only when none was passed in; otherwise the caller's
            // instance is changed directly. IdU and UM are rewritten on each save with the current
            // user id and local time.
            TipoPizza ??= new TipoPizza();
            TipoPizza.D = txtDescrizione.Text;
            TipoPizza.IdU = SettingsManager.IdUtente;
            TipoPizza.UM = DateTime.Now;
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
            // Only a valid entry is copied into TipoPizza; an invalid one shows the message and
            // keeps the window open.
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
