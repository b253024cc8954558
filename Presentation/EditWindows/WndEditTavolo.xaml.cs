/*
 * Edit dialog for a Tavolo. The caller sets Tavolo, or leaves it null to add one, and calls
 * PopolaForm to fill the text boxes. On confirm ValidaCampi checks the number, GetFromForm writes
 * the boxes back into Tavolo, and ChiudiFinestra closes with true. Cancel closes with false and
 * leaves Tavolo untouched.
 */
using DataAccessRemote.Managers;
using DataAccessRemote.Objects;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System;
using System.Linq;
using System.Windows;

namespace Presentation.EditWindows
{
    /// <summary>
    /// Interaction logic for WndEditTavolo.xaml
    /// </summary>
    public partial class WndEditTavolo : Window, IEditWindow
    {
        #region Public Properties
        public Tavolo Tavolo { get; set; }
        #endregion

        #region Constructors
        public WndEditTavolo()
        {
            InitializeComponent();
            txtNumeroTavolo.Focus();
            InizializzaStringhe();
        }
        #endregion

        #region Private Methods
        private void InizializzaStringhe()
        {
            lblNumero.Content = Strings.LblNumero;
            lblNome.Content = Strings.LblNome;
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
            // Validation has to pass before GetFromForm, because int.Parse there assumes the
            // number box holds text the check accepted.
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

        #region Public Methods
        public void PopolaForm()
        {
            if (Tavolo is not null)
            {
                txtNumeroTavolo.Text = Tavolo.Num.ToString();
                txtNome.Text = Tavolo.N;
            }
            else
            {
                int nextNumeroTavolo;
                // For a new table the proposed number is one above the highest Num in this list,
                // so 1, 3 and 7 give 8. Gaps are not reused, and an empty list starts at 1.
                var tavoli = TavoloManagerProxy.GetAllLocal();
                if (tavoli.Count > 0)
                {
                    nextNumeroTavolo = tavoli.Max(o => o.Num) + 1;
                }
                else
                {
                    nextNumeroTavolo = 1;
                }
                txtNumeroTavolo.Text = nextNumeroTavolo.ToString();
            }
        }

        public bool ValidaCampi(ref string errorMessage)
        {
            bool isValid = true;
            // The helper reports failure through the two ref arguments, so isValid starts true and
            // only the helper can turn it false. Only the number box is checked here, so txtNome
            // may be empty.
            Validations.ValidaInteroNotNullAndPositivo(txtNumeroTavolo.Text, Strings.NumeroTavoloNonValido, ref errorMessage, ref isValid);
            return isValid;
        }

        public void GetFromForm()
        {
            // An existing Tavolo is changed in place, so the caller's reference sees the edits; a
            // new one is created only when adding. IdU and UM are overwritten on every save with
            // the current user id and local time.
            Tavolo ??= new Tavolo();
            Tavolo.Num = int.Parse(txtNumeroTavolo.Text);
            Tavolo.N = txtNome.Text;
            Tavolo.IdU = SettingsManager.IdUtente;
            Tavolo.UM = DateTime.Now;
        }
        #endregion
    }
}
