using Presentation.Resources;
using Presentation.Utilities;
using System.Windows;

namespace Presentation
{
    /// <summary>
    /// Message or confirmation box. The caller sets FinestraDiConferma and Testo, calls
    /// MostraMessaggio, then ShowDialog, which is true only when the user confirmed.
    /// </summary>
    public partial class WndMessageBox : Window
    {
        #region Properties

        /// <summary>
        /// True shows confirm and cancel; false shows a single OK.
        /// </summary>
        public bool FinestraDiConferma { get; set; }

        public string Testo { get; set; }

        #endregion

        #region Constructors

        public WndMessageBox()
        {
            InitializeComponent();
            Title = Strings.Attenzione;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies Testo and FinestraDiConferma into the controls; call it after setting them.
        /// </summary>
        public void MostraMessaggio()
        {
            txtTesto.Text = Testo;
            if (FinestraDiConferma)
            {
                btnConferma.Content = Strings.BtnConferma;
                btnAnnulla.Content = Strings.BtnAnnulla;
                btnAnnulla.Visibility = Visibility.Visible;
            }
            else
            {
                btnConferma.Content = Strings.BtnOk;
                btnAnnulla.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Events

        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, true);
        }

        #endregion
    }
}
