/*
 * Shows the open bills as a panel of buttons, tables first and then takeaway orders, and opens a
 * bill window when one is clicked. PopolaTavoli either uses the set it is given or fetches it for
 * the current user. It counts consecutive failed fetches, and the third one shows a connection
 * error and shuts the application down. The panel is rebuilt on the dispatcher, and the table list
 * used for names is loaded once and cached.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.Settings.Base;
using Presentation.Tablet.UserControls;

namespace Presentation.Cassa.UserControls
{
    public partial class UCContiAperti : UserControl
    {
        #region Variabili

        /// <summary>
        /// Serializes PopolaTavoli calls. The lock covers the fetch and the queuing of the rebuild,
        /// but the rebuild itself runs later on the dispatcher, outside the lock.
        /// </summary>
        private readonly object isRefreshing = new object();
        private List<Tavolo> _tavoli = null;
        /// <summary>
        /// Counts consecutive failed fetches; any successful fetch resets it to 0.
        /// </summary>
        private int numeroTentativo = 0;
        private readonly int numeroTentativiSincronizzazione = 3;
        public TavoliAsporti TavoliAsporti = null;
        /// <summary>
        /// Loaded on first read: the local list is used unless it is empty, in which case the
        /// user's tables are fetched remotely. The result stays cached until the setter replaces
        /// it.
        /// </summary>
        private List<Tavolo> Tavoli
        {
            get
            {
                if (_tavoli == null)
                {
                    _tavoli = TavoloManagerProxy.GetAllLocal();
                    if (_tavoli.Count == 0)
                        _tavoli = DataAccessManager.TavoloManager.GetAll(SettingsManager.IdUtente);
                }
                return _tavoli;
            }
            set { this._tavoli = value; }
        }

        #endregion

        #region Eventi

        public delegate void UserControlRefreshHandler(object sender, ContoModificatoEventArgs e);

        public event UserControlRefreshHandler RefreshComande;

        #endregion

        #region PopUp

        public UCContiAperti()
        {
            InitializeComponent();
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            lblContiAperti.Content = Presentation.Resources.Strings.UcContiApertiLblContiAperti;
        }

        private void ErroreDiConnessione()
        {
            // Send is the highest dispatcher priority, so the dialog goes ahead of pending work
            // such as queued rebuilds; Shutdown runs only after the modal dialog is closed.
            Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() =>
            {
                WndMessageBox wndMessageBox = new WndMessageBox() { FinestraDiConferma = false, Testo = Presentation.Resources.Strings.ErroreConnessione };
                wndMessageBox.MostraMessaggio();
                wndMessageBox.ShowDialog();
                Application.Current.Shutdown();
            }));
        }

        /// <summary>
        /// Resets the connection on every failure. With the limit of 3, the first two failures only
        /// reset it, and the third also shows the error and shuts down.
        /// </summary>
        private void VerificaNumeroTentativi()
        {
            ManagerProxy.ResetConnection();
            numeroTentativo++;
            if (numeroTentativo >= numeroTentativiSincronizzazione)
                ErroreDiConnessione();
        }

        public void PopolaTavoli(TavoliAsporti tavoliAsporti)
        {
            lock (isRefreshing)
            {
                // A null argument means fetch now. A null result and an exception both count as a
                // failed attempt, and the panel is then left as it is.
                if (tavoliAsporti == null)
                {
                    try
                    {
                        tavoliAsporti = DataAccessManager.ContoManager.GetTavoliConContoAsporti(SettingsManager.IdUtente);
                        if (tavoliAsporti != null)
                            numeroTentativo = 0;
                        else
                            VerificaNumeroTentativi();
                    }
                    catch
                    {
                        VerificaNumeroTentativi();
                    }
                }

                if (tavoliAsporti != null)
                {
                    // The panel belongs to the UI thread, so clearing and refilling it is queued
                    // there; clearing first keeps buttons from piling up across refreshes.
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                    {
                        wrpTavoli.Children.Clear();

                        foreach (TavoloConConto tavolo in tavoliAsporti.T)
                        {
                            UCTavolo uCTavolo;
                            // Table details are matched by number only to show a name, so a table
                            // missing from the cached list still gets a button with its number.
                            Tavolo tavoloConInfo = Tavoli.Find(o => o.Num == tavolo.NumT);

                            if (SettingsManager.VarieSetting.VisualizzaNomiTavoli && tavoloConInfo != null && !string.IsNullOrEmpty(tavoloConInfo.N))
                                uCTavolo = new UCTavolo() {
                                    NomeTavolo = tavoloConInfo.NumeroENome,
                                    NumeroCoperti = tavolo.NumC,
                                    Totale = tavolo.T
                                };
                            else
                                uCTavolo = new UCTavolo() {
                                    NumeroTavolo = tavolo.NumT,
                                    NumeroCoperti = tavolo.NumC,
                                    Totale = tavolo.T
                                };

                            uCTavolo.Colora();
                            uCTavolo.TavoloClick += btnTavolo_Click;
                            wrpTavoli.Children.Add(uCTavolo);
                        }

                        foreach (Asporto asporto in tavoliAsporti.A)
                        {
                            UCTavolo uCAsporto = new UCTavolo()
                            {
                                Asporto = true,
                                IdAsporto = asporto.I,
                                AsportoPer = asporto.N
                            };
                            uCAsporto.Colora();
                            uCAsporto.TavoloClick += btnAsporto_Click;
                            wrpTavoli.Children.Add(uCAsporto);
                        }
                    }));
                }
            }
        }

        private void btnAsporto_Click(object sender, EventArgs e)
        {
            // The takeaway button raises its click with the takeaway's Guid as sender, and the
            // takeaway is reloaded so the bill shown is current.
            Guid idAsporto = (Guid)sender;
            Asporto asporto = DataAccessManager.AsportoManager.Get(idAsporto);
            Conto conto = asporto.C;
            conto.A = asporto; //Aggiorno nel modello il rifetimento all'asporto aggiornato
            WndMostraConto wndConto = new WndMostraConto(this, conto);
            wndConto.MostraConto();
            // The event carries the conto as the window holds it when it closes (reloaded after a
            // delete) and the TavoliAsporti field, not the set passed to PopolaTavoli.
            if (wndConto.ShowDialog().HasValue == true)
                RefreshComande?.Invoke(this, new ContoModificatoEventArgs() { Conto = wndConto.Conto, TavoliAsporti = TavoliAsporti } );
        }

        private void btnTavolo_Click(object sender, EventArgs e)
        {
            // Table buttons pass the table number as sender, and the unpaid bill of that table for
            // the current user is loaded.
            int numTavolo = (int)sender;
            Conto conto = DataAccessManager.ContoManager.GetNonSaldatoByTavolo(SettingsManager.IdUtente, numTavolo);
            WndMostraConto wndConto = new WndMostraConto(this, conto);
            wndConto.MostraConto();
            // HasValue is true for both a true and a false dialog result, so the event fires after
            // any close that returns a value.
            if (wndConto.ShowDialog().HasValue == true)
                RefreshComande?.Invoke(this, new ContoModificatoEventArgs() { Conto = wndConto.Conto, TavoliAsporti = TavoliAsporti });
        }

        #endregion
    }

    /// <summary>
    /// Payload of RefreshComande: the bill as the window left it, plus the control's TavoliAsporti
    /// field.
    /// </summary>
    public class ContoModificatoEventArgs : EventArgs
    {
        public Conto Conto { get; set; }

        public TavoliAsporti TavoliAsporti { get; set; }
    }
}
