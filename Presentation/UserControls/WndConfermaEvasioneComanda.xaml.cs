/*
 * Confirmation dialog for marking an order as done. It loads its texts from Strings and closes
 * through ControlsUtility.ChiudiFinestra, with false for Annulla and true for Conferma.
 */
using Presentation.Resources;
using Presentation.Utilities;
using System.Windows;

namespace Presentation.UserControls
{
    public partial class WndConfermaEvasioneComanda : Window
    {
        #region Constructors

        public WndConfermaEvasioneComanda()
        {
            InitializeComponent();
            InizializzaStringhe();
        }

        #endregion

        private void InizializzaStringhe()
        {
            lblMessaggio.Content = Strings.WndConfermaEvasioneComandaLblMessaggio;
            lblAnnulla.Content = Strings.BtnAnnulla;
            lblSalva.Content = Strings.BtnConferma;
        }

        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, true);
        }
    }
}
