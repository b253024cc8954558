/*
 * Shows the devices returned for the current user id in a grid, sets its labels and column headers
 * from localized resources, and lets the user toggle a per-device flag or remove a device. Each
 * change goes straight to DataAccessManager.DeviceManager. Removal reloads the whole list, while
 * the flag toggle leaves the grid as it is.
 */
using DataAccessRemote.Managers.Base;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Presentation
{
    public partial class WndDispositiviConnessi : Window
    {
        #region COSTRUTTORI

        public WndDispositiviConnessi()
        {
            InitializeComponent();
            InizializzaStringhe();
            BindDevice();
        }

        #endregion

        #region METODI PRIVATI

        private void InizializzaStringhe()
        {
            lblChiudi.Content = Presentation.Resources.Strings.BtnFinito;
            lblHeader.Content = Presentation.Resources.Strings.MessaggioUtentiConnessi;
            // The indexes assume the XAML declares at least six columns in this order.
            dtgDevice.Columns[0].Header = Presentation.Resources.Strings.DeviceId;
            dtgDevice.Columns[1].Header = Presentation.Resources.Strings.DeviceName;
            dtgDevice.Columns[2].Header = Presentation.Resources.Strings.DeviceType;
            dtgDevice.Columns[3].Header = Presentation.Resources.Strings.UltimoAccesso;
            dtgDevice.Columns[4].Header = Presentation.Resources.Strings.SoloOrdinazioni;
            dtgDevice.Columns[5].Header = Presentation.Resources.Strings.Scollega;
        }

        private void BindDevice()
        {
            // Clearing first makes the grid rebuild its rows even if GetAll hands back the same
            // collection instance.
            dtgDevice.ItemsSource = null;
            dtgDevice.ItemsSource = DataAccessManager.DeviceManager.GetAll(Settings.Base.SettingsManager.IdUtente);
        }

        #endregion

        #region EVENTI

        private void btnChiudi_Click(object sender, RoutedEventArgs e)
        {
            Utilities.ControlsUtility.ChiudiFinestra(this, true);
        }

        private void OnClickSoloOrdini(object sender, RoutedEventArgs e)
        {
            // The row's DataContext is used when it is a Device, otherwise the grid's selected
            // item.
            var device = ((CheckBox)sender).DataContext as DataAccessRemote.Objects.Device ?? (DataAccessRemote.Objects.Device)dtgDevice.SelectedItem;
            DataAccessManager.DeviceManager.SetSoloOrdini(device.I, ((CheckBox)sender).IsChecked.Value);
        }

        private void btnScollegaDispositivo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show(Presentation.Resources.Strings.ConfermaScollegaDispositivo, Presentation.Resources.Strings.Conferma, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The button's DataContext is the Device of the row it sits in.
                    var device = (DataAccessRemote.Objects.Device)((Button)sender).DataContext;
                    DataAccessManager.DeviceManager.Remove(device.I);
                    // Reloading drops the removed row from the grid.
                    BindDevice();
                }
            }
            catch (Exception ex)
            {
                // A failure in the removal or the reload is shown as a warning, and the window
                // stays open.
                MessageBox.Show(ex.Message, Presentation.Resources.Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        #endregion
    }
}
