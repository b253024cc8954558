/*
 * Shows two warehouse grids, one for drinks (Bevanda) and one for courses (Portata), each listing
 * only items whose GestM flag is set, and lets the user toggle that flag and load or unload stock.
 * Each list is read lazily through its property, from the local copy first and from the remote
 * manager when the local copy is empty, and is kept in a field. Every change is sent to the remote
 * manager before the in-memory item is updated and the grid is rebound. Rows whose stock is below
 * their threshold are painted red and bold while loading, and closing the window first plays a
 * fade-out.
 */
using DataAccess.Managers;
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.EditWindows;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Presentation.Magazzino
{
    /// <summary>
    /// Logica di interazione per WndMagazzinoPrincipale.xaml
    /// </summary>
    public partial class WndMagazzinoPrincipale : Window
    {
        /// <summary>
        /// Null means the list has not been read yet; the Bevande getter fills it on first use and
        /// replaces it with a sorted copy on every read.
        /// </summary>
        private List<Bevanda> _bevande;
        private List<Portata> _portate;
        private bool dissolvenzaCompletata;

        /// <summary>
        /// InitializeComponent must run first, because InizializzaStringhe and BindGriglie use the
        /// grids and labels it creates.
        /// </summary>
        public WndMagazzinoPrincipale()
        {
            InitializeComponent();

            InizializzaStringhe();
            BindGriglie();
        }

        private void InizializzaStringhe()
        {
            Title = Strings.WndAmministrazioneTbiMagazzino;
            lblGrpBevandeMagazzino.Content = Strings.WndAmministrazioneHeaderBevande;
            lblGrpPortateMagazzino.Content = Strings.WndAmministrazioneHeaderPortate;
            // The column indexes follow the column order declared in the XAML, so reordering
            // columns there means changing these indexes too.
            dtgBevandeMagazzino.Columns[0].Header = Strings.DtgNome;
            dtgBevandeMagazzino.Columns[1].Header = Strings.DtgGestisciInMagazzino;
            dtgBevandeMagazzino.Columns[2].Header = Strings.DtgGiacenzaMagazzino;
            dtgBevandeMagazzino.Columns[3].Header = Strings.DtgCarica;
            dtgBevandeMagazzino.Columns[4].Header = Strings.DtgScarica;
            dtgPortateMagazzino.Columns[0].Header = Strings.DtgNome;
            dtgPortateMagazzino.Columns[1].Header = Strings.DtgGestisciInMagazzino;
            dtgPortateMagazzino.Columns[2].Header = Strings.DtgGiacenzaMagazzino;
            dtgPortateMagazzino.Columns[3].Header = Strings.DtgCarica;
            dtgPortateMagazzino.Columns[4].Header = Strings.DtgScarica;
        }

        private void BindGriglie()
        {
            BindBevandeMagazzino();
            BindPortateMagazzino();
        }

        private List<Bevanda> Bevande
        {
            get
            {
                if (_bevande == null)
                {
                    // The local copy is tried first; if it returns no items, the remote list for
                    // the current user is used instead.
                    _bevande = BevandaManagerProxy.GetAllLocal(string.Empty);
                    if (_bevande.Count == 0)
                    {
                        _bevande = DataAccessManager.BevandaManager.GetAllMagazzino(SettingsManager.IdUtente);
                    }
                }

                // The second OrderBy becomes the main key, so items are sorted by TB.D, and
                // because LINQ's OrderBy is stable, items with equal TB.D keep their N order.
                _bevande = [.. _bevande.OrderBy(o => o.N).OrderBy(o => o.TB.D)];
                return _bevande;
            }
            set
            {
                _bevande = value;
            }
        }

        private List<Portata> Portate
        {
            get
            {
                if (_portate == null)
                {
                    // Same fallback as Bevande: local items first, then the remote list for the
                    // current user if none were found.
                    _portate = PortataManagerProxy.GetAllLocal(string.Empty);
                    if (Portate.Count == 0)
                    {
                        _portate = DataAccessManager.PortataManager.GetAllMagazzino(SettingsManager.IdUtente);
                    }
                }

                // Items end up sorted by TP.D, and ties keep their N order because OrderBy is
                // stable.
                _portate = [.. _portate.OrderBy(o => o.N).OrderBy(o => o.TP.D)];
                return _portate;
            }
            set
            {
                _portate = value;
            }
        }

        private void BindPortateMagazzino()
        {
            // Clearing ItemsSource first makes the grid rebuild all rows, so LoadingRow runs again
            // and the threshold colouring is recomputed.
            dtgPortateMagazzino.ItemsSource = null;
            // The filter is lazy and runs when the grid reads it, so an item whose GestM was just
            // cleared disappears from the grid on this rebind.
            dtgPortateMagazzino.ItemsSource = Portate.Where(o => o.GestM);
        }

        /// <summary>
        /// The CheckBox binding is OneWay, so the new state is copied into GestM here. It is then
        /// saved remotely first and locally second; if saving fails, GestM goes back to its stored
        /// value.
        /// </summary>
        private void OnClickPortataMagazzinoMagazzino(object sender, RoutedEventArgs e)
        {
            var Portata = ((CheckBox)sender).DataContext as Portata;
            Portata.GestM = ((CheckBox)sender).IsChecked.Value;
            try
            {
                // The modification time is stamped before the remote save so that both stores get
                // the same value.
                Portata.UM = DateTime.Now;
                DataAccessManager.PortataManager.Modify(Portata);
                PortataManager.Update(Portata.GetLocal());
                BindPortateMagazzino();
            }
            catch (Exception ex)
            {
                // Flipping the flag restores the state it had before the click, because the line
                // above set it to the CheckBox's new state.
                Portata.GestM = !Portata.GestM;
                BindPortateMagazzino();
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void btnCaricaPortataMagazzino(object sender, RoutedEventArgs e)
        {
            var w = new WndQuantita();
            // Nothing happens unless the quantity dialog returns true.
            if (w.ShowDialog().Value)
            {
                var Portata = ((Button)sender).DataContext as DataAccessRemote.Objects.Portata;
                var qt = w.Quantita;
                // The false argument marks a load and true marks an unload; the remote call comes
                // first, so the in-memory stock is only changed once it has returned.
                DataAccessManager.OperazioneMagazzinoPortataManager.EffettuaCaricoScarico(Portata.I, false, qt);
                // The grid's items are the same objects held in _portate, so updating GiacM here
                // shows up after the rebind. For example, stock 10 plus a load of 5 gives 15.
                // Single requires exactly one item with that I.
                _portate.Where(o => o.I == Portata.I).Single().GiacM += qt;
                BindPortateMagazzino();
            }
        }

        private void btnScaricaPortataMagazzino(object sender, RoutedEventArgs e)
        {
            var w = new WndQuantita();
            if (w.ShowDialog().Value)
            {
                var Portata = ((Button)sender).DataContext as DataAccessRemote.Objects.Portata;
                var qt = w.Quantita;
                DataAccessManager.OperazioneMagazzinoPortataManager.EffettuaCaricoScarico(Portata.I, true, qt);
                // Unloading subtracts the quantity: stock 10 minus 4 gives 6.
                _portate.Where(o => o.I == Portata.I).Single().GiacM -= qt;
                BindPortateMagazzino();
            }
        }

        private void dtgPortateMagazzino_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            Portata element = e.Row.DataContext as Portata;
            // The comparison is strict, so stock equal to the threshold is not highlighted. With
            // GiacM 2 and SogliaM 5 the row is painted red and bold.
            if (element.GiacM < element.SogliaM)
            {
                e.Row.Background = new SolidColorBrush(Color.FromRgb(255, 80, 80));
                e.Row.FontWeight = FontWeights.Bold;
            }
        }

        private void BindBevandeMagazzino()
        {
            dtgBevandeMagazzino.ItemsSource = null;
            // Reading Bevande here re-sorts the cached list, and only items whose GestM is true
            // are shown.
            dtgBevandeMagazzino.ItemsSource = Bevande.Where(o => o.GestM);
        }

        /// <summary>
        /// The CheckBox binding is OneWay, so the new state is copied into GestM here. It is then
        /// saved remotely first and locally second; if saving fails, GestM goes back to its stored
        /// value.
        /// </summary>
        private void OnClickBevandaMagazzinoMagazzino(object sender, RoutedEventArgs e)
        {
            var bevanda = ((CheckBox)sender).DataContext as Bevanda;
            bevanda.GestM = ((CheckBox)sender).IsChecked.Value;
            try
            {
                // The modification time is stamped before the remote save and is then copied into
                // the local record.
                bevanda.UM = DateTime.Now;
                DataAccessManager.BevandaManager.Modify(bevanda);
                BevandaManager.Update(bevanda.GetLocal());
                BindBevandeMagazzino();
            }
            catch (Exception ex)
            {
                // The flag goes back to its value from before the click, and the rebind brings the
                // CheckBox back in line with it.
                bevanda.GestM = !bevanda.GestM;
                BindBevandeMagazzino();
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void btnCaricaBevandaMagazzino(object sender, RoutedEventArgs e)
        {
            var w = new WndQuantita();
            if (w.ShowDialog().Value)
            {
                var Bevanda = ((Button)sender).DataContext as Bevanda;
                var qt = w.Quantita;
                DataAccessManager.OperazioneMagazzinoBevandaManager.EffettuaCaricoScarico(Bevanda.I, false, qt);
                // Example: GiacM 3 with a load of 7 becomes 10 on the same object the grid row
                // shows.
                _bevande.Where(o => o.I == Bevanda.I).Single().GiacM += qt;
                BindBevandeMagazzino();
            }
        }

        private void btnScaricaBevandaMagazzino(object sender, RoutedEventArgs e)
        {
            var w = new WndQuantita();
            if (w.ShowDialog().Value)
            {
                var Bevanda = ((Button)sender).DataContext as Bevanda;
                var qt = w.Quantita;
                DataAccessManager.OperazioneMagazzinoBevandaManager.EffettuaCaricoScarico(Bevanda.I, true, qt);
                // Example: GiacM 10 with an unload of 4 becomes 6.
                _bevande.Where(o => o.I == Bevanda.I).Single().GiacM -= qt;
                BindBevandeMagazzino();
            }
        }

        private void dtgBevandeMagazzino_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            Bevanda element = e.Row.DataContext as Bevanda;
            // Rows are only highlighted when stock is strictly below the threshold.
            if (element.GiacM < element.SogliaM)
            {
                e.Row.Background = new SolidColorBrush(Color.FromRgb(255, 80, 80));
                e.Row.FontWeight = FontWeights.Bold;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The first close is cancelled and plays the 0.3 second FadeOut storyboard from the
            // window resources. Once the animation has completed, the window closes again with
            // the same result, and base.OnClosing runs then.
            if (dissolvenzaCompletata)
            {
                base.OnClosing(e);
                return;
            }
            e.Cancel = true;
            // DialogResult is read now, while the close is being cancelled, so the same value can
            // be passed on when the window closes after the fade.
            bool? risultato = DialogResult;
            var sb = FindResource("FadeOut") as Storyboard;
            sb.Completed += (sender1, e1) =>
            {
                // Each cancelled close adds another Completed handler to the same storyboard
                // resource; this check lets only the first one close the window.
                if (dissolvenzaCompletata)
                    return;
                dissolvenzaCompletata = true;
                ControlsUtility.ChiudiFinestra(this, risultato);
            };

            Storyboard.SetTarget(sb, this);
            sb.Begin();
        }
    }
}
