/*
 * Turns the clicks of a cancel and a save button into CancelEvent and SaveEvent, so a hosting
 * window can subscribe to them.
 */
using Presentation.Resources;
using Presentation.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.EditWindows.UserControls
{
    /// <summary>
    /// Interaction logic for UCSaveCancel.xaml
    /// </summary>
    public partial class UCSaveCancel : UserControl
    {
        #region Delegates
        /// <summary>
        /// Same parameters as a RoutedEventHandler, so the button's RoutedEventArgs are forwarded
        /// unchanged.
        /// </summary>
        public delegate void SaveCancelHandler(object sender, RoutedEventArgs e);
        #endregion
        #region Events
        public event SaveCancelHandler SaveEvent;
        public event SaveCancelHandler CancelEvent;
        #endregion
        #region Constructors
        public UCSaveCancel()
        {
            InitializeComponent();
            InizializzaStringhe();
        }
        #endregion

        #region Private Methods
        private void InizializzaStringhe()
        {
            lblAnnulla.Content = Strings.BtnAnnulla;
            lblSalva.Content = Strings.BtnSalva;
        }
        #endregion

        #region Events
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            // The control itself, not the clicked button, is passed as sender; with no subscribers
            // the click does nothing.
            CancelEvent?.Invoke(this, e);
        }

        private void btnSalva_Click(object sender, RoutedEventArgs e)
        {
            SaveEvent?.Invoke(this, e);
        }
        #endregion
    }
}
