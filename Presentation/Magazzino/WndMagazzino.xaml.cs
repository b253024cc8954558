using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Presentation.Magazzino
{
    /// <summary>
    /// Loads or unloads stock for several dishes or drinks at once. The caller sets IsPortata and
    /// IsScaricaMagazzino, calls Mostra, then ShowDialog.
    /// </summary>
    public partial class WndMagazzino : Window
    {
        /// <summary>
        /// One stock-managed item; Quantita is what the user typed, null when left empty.
        /// </summary>
        public class RigaMagazzino
        {
            public Guid I { get; set; }
            public string N { get; set; }
            public int GiacM { get; set; }
            public int? Quantita { get; set; }
        }

        private List<RigaMagazzino> _righe;

        /// <summary>
        /// True lists dishes, false lists drinks.
        /// </summary>
        public bool IsPortata { get; set; }

        /// <summary>
        /// True unloads stock, false loads it.
        /// </summary>
        public bool IsScaricaMagazzino { get; set; }

        public WndMagazzino()
        {
            InitializeComponent();
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            dtgMagazzino.Columns[0].Header = Strings.DtgNome;
            dtgMagazzino.Columns[1].Header = Strings.DtgGiacenzaMagazzino;
            dtgMagazzino.Columns[2].Header = Strings.WndQuantitaLblQuantita;
            btnAnnulla.Content = Strings.BtnAnnulla;
            btnConferma.Content = Strings.BtnConferma;
        }

        /// <summary>
        /// Fills the window from IsPortata and IsScaricaMagazzino; call it after setting them.
        /// As in WndMagazzinoPrincipale, the local list is read first and the service only when it
        /// is empty, and only items with GestM set are shown, grouped by type and sorted by name.
        /// </summary>
        public void Mostra()
        {
            Title = IsScaricaMagazzino ? Strings.BtnScaricaMagazzino : Strings.BtnCaricaMagazzino;
            lblTitolo.Content = IsPortata ? Strings.Portate : Strings.Bevande;
            if (IsPortata)
            {
                var portate = PortataManagerProxy.GetAllLocal(string.Empty);
                if (portate.Count == 0)
                    portate = DataAccessManager.PortataManager.GetAllMagazzino(SettingsManager.IdUtente);
                _righe = portate.Where(o => o.GestM).OrderBy(o => o.N).OrderBy(o => o.TP.D)
                                .Select(o => new RigaMagazzino { I = o.I, N = o.N, GiacM = o.GiacM }).ToList();
            }
            else
            {
                var bevande = BevandaManagerProxy.GetAllLocal(string.Empty);
                if (bevande.Count == 0)
                    bevande = DataAccessManager.BevandaManager.GetAllMagazzino(SettingsManager.IdUtente);
                _righe = bevande.Where(o => o.GestM).OrderBy(o => o.N).OrderBy(o => o.TB.D)
                                .Select(o => new RigaMagazzino { I = o.I, N = o.N, GiacM = o.GiacM }).ToList();
            }
            BindGriglia();
        }

        private void BindGriglia()
        {
            dtgMagazzino.ItemsSource = null;
            dtgMagazzino.ItemsSource = _righe;
        }

        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        /// <summary>
        /// Sends one load or unload per row with a positive quantity. Each row that went through
        /// has its stock changed by the same amount and its quantity cleared, so after a failure
        /// the window stays open and confirming again does not repeat the rows already sent.
        /// </summary>
        private void btnConferma_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (var riga in _righe.Where(o => o.Quantita > 0).ToList())
                {
                    int qt = riga.Quantita.Value;
                    if (IsPortata)
                        DataAccessManager.OperazioneMagazzinoPortataManager.EffettuaCaricoScarico(riga.I, IsScaricaMagazzino, qt);
                    else
                        DataAccessManager.OperazioneMagazzinoBevandaManager.EffettuaCaricoScarico(riga.I, IsScaricaMagazzino, qt);
                    riga.GiacM += IsScaricaMagazzino ? -qt : qt;
                    riga.Quantita = null;
                }
                ControlsUtility.ChiudiFinestra(this, true);
            }
            catch (Exception ex)
            {
                BindGriglia();
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
