/*
 * Runs the bar station's order board. A pool-thread timer fetches open-account orders from the
 * server every 35 s, merges them by id into the held list under a lock, and queues UI work that
 * prints newly arrived orders and rebuilds one tile per order with drink lines. Clicking a tile
 * fills the detail grid with that order's drinks and a header label, and the deliver buttons stamp
 * all drinks or only the checked ones, both on the server and locally, then rerun the same fetch.
 * Server calls retry with a connection reset and a 10 s pause, and three failures in a row show an
 * error and shut the application down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Presentation.Settings.Base;
using DataAccess.Managers;
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using DataAccessRemote.Objects.Base;
using System.Threading;
using Presentation.Utilities;
using Presentation.Cassa.UserControls;
using Presentation.UserControls;

namespace Presentation
{
    /// <summary>
    /// Interaction logic for WndComandeBevande.xaml
    /// </summary>
    public partial class WndComandeBevande : Window, IDisposable
    {
        #region Property

        /// <summary>
        /// Reads and writes a MainWindow field, so the running ticket number outlives this window;
        /// each automatic pass and each first manual print of an order uses the current value, then
        /// increments it.
        /// </summary>
        public int NumeroStampa  { get { return this.MainWindow.numeroStampeComandeBevande; } set { this.MainWindow.numeroStampeComandeBevande = value; } }
        /// <summary>
        /// Also held by MainWindow: maps an order id to the ticket number it was first recorded
        /// with, which the print button reuses for a reprint instead of taking a new number.
        /// </summary>
        public Dictionary<Guid, int> ComandeStampate { get { return this.MainWindow.stampeBevandeEffettuate; } set { this.MainWindow.stampeBevandeEffettuate = value; } }

        /// <summary>
        /// Ids of the drink lines ticked in the detail grid; partial delivery acts only on these.
        /// Cleared whenever the selected order changes or is delivered.
        /// </summary>
        private List<Guid> BevandeSelezionatePerEvasione { get; set; }
        #endregion Property

       
        #region Members
        
        /// <summary>
        /// A System.Threading.Timer callback runs on a pool thread, not the UI thread, which is why
        /// every control update in the refresh path goes through Dispatcher.BeginInvoke.
        /// </summary>
        private readonly Timer tmrUpdateBevande;
        /// <summary>
        /// Order whose tile was last clicked; tile rebuilds compare it by id, not by reference, so
        /// the highlight survives the new objects each refresh creates.
        /// </summary>
        private Comanda comandaSelezionata;
        /// <summary>
        /// Refresh period in milliseconds (35 s), also the timer's period.
        /// </summary>
        private readonly int intervalloAggiornamento = 35000;
        /// <summary>
        /// Lock object serializing changes to comande between the timer thread and UI-thread
        /// callers.
        /// </summary>
        private readonly object isRefreshing = new object();
        /// <summary>
        /// Consecutive failures allowed; both retry loops stop once numeroTentativo reaches this
        /// value.
        /// </summary>
        private readonly int numeroTentativiSincronizzazione = 3;
        /// <summary>
        /// Milliseconds; a refresh slower than this makes UpdateGui skip the next tick.
        /// </summary>
        private readonly int slowResponseThreshold = 2000;
        /// <summary>
        /// Consecutive failed server attempts, shared by the fetch loop and the print loop, and
        /// reset to 0 by a success in either.
        /// </summary>
        private int numeroTentativo = 0;
        /// <summary>
        /// Set after a slow refresh; the next tick only clears it, so at most one tick is skipped
        /// in a row.
        /// </summary>
        private bool skipUpdate = false;
        /// <summary>
        /// Orders currently held, merged by id on each refresh; their ids go to the server with
        /// each fetch.
        /// </summary>
        private List<Comanda> comande = new List<Comanda>();
        private readonly MainWindow MainWindow;
        /// <summary>
        /// Mirrors chkConto; when true the fetch also brings tables and takeaways and the account
        /// panel gets refreshed.
        /// </summary>
        private bool UpdateTavoli = false;
        #endregion Members
        #region ctor

        public WndComandeBevande(MainWindow MainWindow)
        {
            this.MainWindow = MainWindow;
            InitializeComponent();
            // Due time 0 starts the first refresh at once on a pool thread; its UI work is only
            // queued and runs when the dispatcher reaches idle priority.
            tmrUpdateBevande = new Timer(UpdateGui, null, 0, intervalloAggiornamento);
            BevandeSelezionatePerEvasione = new List<Guid>();
            InizializzaStringhe();
        }
        private void InizializzaStringhe()
        {
            lblBtnOrdinazione.Content = Presentation.Resources.Strings.BtnOrdinazione;
            lblBtnCaricaMagazzino.Content = Presentation.Resources.Strings.BtnCaricaMagazzino;
            lblBtnScaricaMagazzino.Content = Presentation.Resources.Strings.BtnScaricaMagazzino;
            lblBtnEvadiComanda.Content = Presentation.Resources.Strings.BtnEvadiComanda;
            lblBtnAnnullaEvasioneComanda.Content = Presentation.Resources.Strings.BtnAnnullaEvasioneComanda;
            lblBtnEvadiComandaParziale.Content = Presentation.Resources.Strings.BtnEvadiComandaParziale;
            lblBtnStampaComanda.Content = Presentation.Resources.Strings.BtnStampaComanda;
            chkAbilitaDisabilitaBevande.Content = Presentation.Resources.Strings.WndComandeBevandeChkBevande;
            chkConto.Content = Presentation.Resources.Strings.WndComandeBevandeChkConto;
            dtgComandaBevanda.Columns[1].Header = Presentation.Resources.Strings.DtgDescrizione;
            
            // With both stock and ordering locked the whole top bar is hidden; otherwise only the
            // buttons of the locked feature are hidden.
            if (Presentation.Settings.Base.SettingsManager.BloccaInterfacciaSetting.BloccaMagazzino && Presentation.Settings.Base.SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni)
            {
                brdTopButtons.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (Presentation.Settings.Base.SettingsManager.BloccaInterfacciaSetting.BloccaMagazzino)
                {
                    btnCaricaMagazzino.Visibility = Visibility.Collapsed;
                    btnScaricaMagazzino.Visibility = Visibility.Collapsed;
                }
                if (Presentation.Settings.Base.SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni)
                {
                    btnNuovaOrdinazione.Visibility = Visibility.Collapsed;
                }
            }

            // With the cash desk locked the account checkbox is hidden, so it can't be clicked to
            // turn UpdateTavoli on.
            if (Presentation.Settings.Base.SettingsManager.BloccaInterfacciaSetting.BloccaCassa)
            {
                chkConto.Visibility = Visibility.Collapsed;
            }
        }


        #endregion
        #region Methods
        private void ErroreDiConnessione()
        {
            // Called from pool threads, so the message box and Shutdown are queued to the UI
            // thread; the retry loops exit on their own because the counter has reached the limit.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                WndMessageBox msgBox = new WndMessageBox { FinestraDiConferma = false, Testo = Presentation.Resources.Strings.ErroreConnessione };
                msgBox.MostraMessaggio();
                msgBox.ShowDialog();
                Application.Current.Shutdown();
            }
            ));

        }

        /// <summary>
        /// Refreshes only the drink catalogue grid, through SearchBevande, using the current search
        /// text.
        /// </summary>
        private void BindGriglie()
        {

            SearchBevande();
        }

        /// <summary>
        /// Timer callback. Example: a refresh taking 2500 ms exceeds the 2000 ms threshold, so the
        /// next tick 35 s later only clears the flag and the one after refreshes again, a 70 s gap.
        /// The measured time covers fetch and merge only, since the UI work is queued, not awaited.
        /// </summary>
        private void UpdateGui(object stateInfo)
        {
            if (!skipUpdate)
            {
                var sw = System.Diagnostics.Stopwatch.StartNew();

                PopolaTavoli(PopolaComande(null));

                sw.Stop();
                
                if (sw.ElapsedMilliseconds > slowResponseThreshold)
                    skipUpdate = true;
            }
            else
                skipUpdate = false;
        }

        /// <summary>
        /// Blocks the calling thread for 10 s, so the print loop runs it on a pool thread and
        /// awaits it. The counter goes back to 0 only after a success, so three failures in a row
        /// end the application.
        /// </summary>
        private void VerificaNumeroTentativi()
        {
            ManagerProxy.ResetConnection();
            Thread.Sleep(10000);
            numeroTentativo++;
            if (numeroTentativo >= numeroTentativiSincronizzazione)
            {
                ErroreDiConnessione();
            }
        }

        /// <summary>
        /// Fetches open-account orders for this user, passing the ids already held. Tables come
        /// along only when the account panel is on and the caller supplied none; otherwise the
        /// supplied value is returned unchanged, possibly null. After the third failure
        /// comandeRicevute can be left null, or as it was if the call threw.
        /// </summary>
        private TavoliAsporti GetComandeContoAperto(List<Guid> IdComande, ref List<Comanda> comandeRicevute, ref TavoliAsporti tavoliAsporti)
        {
            bool ok = false;
            while (!ok && numeroTentativo < numeroTentativiSincronizzazione)
            {
                try
                {
                    // Course and pizza sections count for this station only when their printing is
                    // on and assigned to the bar station; both flags are sent with the request.
                    bool stampaPortate = Presentation.Settings.Base.SettingsManager.StampeSetting.StampaPortate && Presentation.Settings.Base.SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Barista;
                    bool stampaPizze = Presentation.Settings.Base.SettingsManager.StampeSetting.StampaPizze && Presentation.Settings.Base.SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Barista;
                    if (UpdateTavoli && tavoliAsporti == null)
                    {
                        var ret = DataAccessManager.ComandaManager.GetAllContoApertoTavoliAsporti(SettingsManager.IdUtente, IdComande, stampaPortate, stampaPizze, true);
                        tavoliAsporti = ret.TA;
                        comandeRicevute = ret.C;
                    }
                    else
                        comandeRicevute = DataAccessManager.ComandaManager.GetAllContoAperto(SettingsManager.IdUtente, IdComande, stampaPortate, stampaPizze, true);

                    // Any non-null list, even an empty one, counts as success and resets the
                    // shared counter.
                    if (comandeRicevute != null)
                    {
                        ok = true;
                        numeroTentativo = 0;
                    }
                    else
                        VerificaNumeroTentativi();
                }
                catch
                {
                    VerificaNumeroTentativi();
                }
            }
            return tavoliAsporti;
        }
        
        /// <summary>
        /// Runs on the timer thread or, from buttons and RefreshComande, on the UI thread. The lock
        /// covers only fetch and merge; the UI work uses snapshot lists built inside it and is
        /// queued, so the method returns before tiles are rebuilt.
        /// </summary>
        private TavoliAsporti PopolaComande(TavoliAsporti tavoliAsporti)
        {
            lock (isRefreshing)
            {
                // Ids held before merging, sent to the server and used later to tell new orders
                // from known ones.
                List<Guid> IdComande = comande.Select(o => o.I).ToList();
                List<Comanda> comandeRicevute = new List<Comanda>();

                GetComandeContoAperto(IdComande, ref comandeRicevute, ref tavoliAsporti);
                // After the last failed attempt no list was received.
                comandeRicevute ??= new List<Comanda>();

                // Received orders whose id is already held. Example: holding A and B and receiving
                // B and C picks B; after AddRange the list holds A, B, B, C, and the loop below
                // removes both copies of B, leaving A and C.
                List<Comanda> comandeEvaseRicevute = comandeRicevute.Where(o => IdComande.Any(a => a == o.I)).ToList();

                comande.AddRange(comandeRicevute);

                foreach (Comanda comandaDaRimuovere in comandeEvaseRicevute)
                {
                    foreach (Comanda comanda in comande.Where(o => o.I == comandaDaRimuovere.I).ToList())
                    {
                        comande.Remove(comanda);
                    }
                }
                // An order is pending while any drink, course or pizza line lacks a delivery time;
                // it counts as delivered only if it has drink lines and all of them have one. An
                // order with no drink lines and nothing pending is in neither list.
                var comandeNonEvase = comande.Where(o => o.CB.Any(a => !a.DC.HasValue) || o.CP.Any(a => !a.DC.HasValue) || o.CPz.Any(a => !a.DC.HasValue)).ToList();
                var comandeEvase = comande.Where(o => o.CB.Count > 0 && !o.CB.Any(a => !a.DC.HasValue)).ToList();

                // Invoke delle operazioni da eseguire quando popolo le comande.
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(async () =>
                {
                    BindGriglie();

                    // An order received by this refresh, not held before, gets the alert and the
                    // print step, once, even if it never gets a tile.
                    foreach (Comanda comanda in comandeNonEvase)
                    {
                        // New means absent from the ids held when this refresh began.
                        if (!IdComande.Contains(comanda.I))
                        {
                            if (Presentation.Settings.Base.SettingsManager.SuoniSetting.SuoniBevande)
                                Sounds.PlayAlert();

                            bool ok = false;
                            while (!ok && numeroTentativo < numeroTentativiSincronizzazione)
                            {
                                try
                                {
                                    // A flag is only set when its print setting is on for this
                                    // station, so a section printed elsewhere leaves its flag
                                    // false here.
                                    if (!comanda.CBS)
                                    {
                                        if (Presentation.Settings.Base.SettingsManager.StampeSetting.StampaBevande && Presentation.Settings.Base.SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Barista)
                                        {
                                            // The flag is set once the ticket has printed, so a
                                            // retry after a later failure prints only the tickets
                                            // still missing. It is also set when the section is
                                            // empty, so that section is never tried again.
                                            if (comanda.CB.Count > 0)
                                                Presentation.Utilities.Prints.PrintComandaBevanda(comanda, NumeroStampa, comanda.C.Cop.Count);
                                            comanda.CBS = true;
                                        }
                                    }

                                    if (!comanda.CPS)
                                    {
                                        if (Presentation.Settings.Base.SettingsManager.StampeSetting.StampaPortate && Presentation.Settings.Base.SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Barista)
                                        {
                                            if (comanda.CP.Count > 0)
                                                Presentation.Utilities.Prints.PrintComandaPortata(comanda, NumeroStampa, comanda.C.Cop.Count);
                                            comanda.CPS = true;
                                        }
                                    }

                                    if (!comanda.CPzS)
                                    {
                                        if (Presentation.Settings.Base.SettingsManager.StampeSetting.StampaPizze && Presentation.Settings.Base.SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Barista)
                                        {
                                            if (comanda.CPz.Count > 0)
                                                Presentation.Utilities.Prints.PrintComandaPizza(comanda, NumeroStampa, comanda.C.Cop.Count);
                                            comanda.CPzS = true;
                                        }
                                    }

                                    // Reported after all enabled sections, so if this call throws,
                                    // the retry finds every flag set and only repeats this call.
                                    DataAccessManager.ComandaManager.Stampata(comanda);

                                    // A new ticket number is consumed on every successful pass,
                                    // even when nothing printed; the map keeps the first number
                                    // recorded for the order.
                                    if (!ComandeStampate.ContainsKey(comanda.I))
                                        ComandeStampate.Add(comanda.I, NumeroStampa);
                                    NumeroStampa++;
                                    ok = true;
                                    numeroTentativo = 0;
                                }
                                catch
                                {
                                    await Task.Run(VerificaNumeroTentativi);
                                }
                            }
                        }
                    }
                    // Tiles are rebuilt from scratch: pending orders with an undelivered drink
                    // first, then orders whose drinks are all delivered. Orders pending only on
                    // courses or pizzas get no tile, and since the two groups are disjoint no
                    // order shows twice.
                    wrpBevande.Children.Clear();
                    var comandeDaMostrare = new List<Comanda>();
                    comandeDaMostrare.AddRange(comandeNonEvase.Where(o => o.CB.Any(a => !a.DC.HasValue)));
                    comandeDaMostrare.AddRange(comandeEvase);
                    foreach (Comanda comanda in comandeDaMostrare)
                    {
                        if (comanda.CB.Count > 0)
                        {
                            UCComanda controllo = new UCComanda(EPostazione.Barista) { Comanda = comanda };
                            controllo.MostraComanda(Presentation.Settings.Base.SettingsManager.VarieSetting.VisualizzaNomiTavoli);
                            controllo.ComandaClick += btnComanda_Click;
                            // The tile and its Comanda object are new, so the previous selection
                            // is found again by id.
                            if (comandaSelezionata != null)
                            {
                                if (comanda.I == comandaSelezionata.I)
                                    controllo.Select();
                            }
                            wrpBevande.Children.Add(controllo);
                        }
                    }
                }));
            }
            return tavoliAsporti;
        }
        private void btnComanda_Click(object sender, EventArgs e)
        {
            // Highlights the clicked tile, clears every other, shows the order's drink lines and
            // builds the header label.
            UCComanda controlloClick = (UCComanda)sender;
            controlloClick.Select();
            comandaSelezionata = controlloClick.Comanda;
            foreach (Control controllo in wrpBevande.Children)
            {
                UCComanda comandaControllo = (UCComanda)controllo;
                if (comandaControllo.Comanda.I != comandaSelezionata.I)
                    comandaControllo.Unselect();
            }
            // OrderBy is stable, so the second call sets the main key: lines sort by B.TB.D and,
            // among equal values, by DescrizioneConNote.
            dtgComandaBevanda.ItemsSource = controlloClick.Comanda.CB.OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.B.TB.D).ToList();

            // Ticks from the previously shown order no longer apply.
            BevandeSelezionatePerEvasione.Clear();

            // The label joins up to three parts with line breaks, in this order: waiter, cover
            // count, takeaway details. Example: a waiter name and 4 covers with no takeaway give
            // two lines, the second ending in 4.
            if (!string.IsNullOrWhiteSpace(controlloClick.Comanda.Cam) || controlloClick.Comanda.C.Cop.Count > 0 || controlloClick.Comanda.C.A != null)
            {
                string testo = string.Empty;
                lblNumeroCoperti.Visibility = Visibility.Visible;
                if (!string.IsNullOrWhiteSpace(controlloClick.Comanda.Cam))
                {
                    testo += Presentation.Resources.Strings.Cameriere + " " + controlloClick.Comanda.Cam;
                }
                if (controlloClick.Comanda.C.Cop.Count > 0)
                {
                    testo += (string.IsNullOrWhiteSpace(testo) ? string.Empty : "\n") + Presentation.Resources.Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " " + controlloClick.Comanda.C.Cop.Count.ToString();
                }
                if (controlloClick.Comanda.C.A != null)
                {
                    // Takeaway text is the name, then the time after " - " if set, then phone and
                    // address on their own lines when present.
                    string asporto = Presentation.Resources.Strings.WndTablet_GeneraRiepilogo_AsportoPer + controlloClick.Comanda.C.A.N;
                    if (!string.IsNullOrEmpty(controlloClick.Comanda.C.A.O))
                    {
                        asporto = asporto + " - " + Presentation.Resources.Strings.WndTabletlblOraAsporto + " " + controlloClick.Comanda.C.A.O;
                    }
                    asporto = asporto + (string.IsNullOrEmpty(controlloClick.Comanda.C.A.T) ? string.Empty : "\n" + Presentation.Resources.Strings.WndTabletlblTelefonoAsporto + " " + controlloClick.Comanda.C.A.T);
                    asporto = asporto + (string.IsNullOrEmpty(controlloClick.Comanda.C.A.In) ? string.Empty : "\n" + Presentation.Resources.Strings.WndTabletlblIndirizzoAsporto + " " + controlloClick.Comanda.C.A.In);
                    testo = testo + (string.IsNullOrWhiteSpace(testo) ? string.Empty : "\n") + asporto;
                }
                lblNumeroCoperti.Content = testo;
            }
            else
            {
                lblNumeroCoperti.Visibility = Visibility.Collapsed;
            }
        }


        private void bntEvadiComanda_Click(object sender, RoutedEventArgs e)
        {
            // Delivers every drink of the selected order after confirmation. One timestamp serves
            // the server call and the local stamps; lines already delivered keep their earlier
            // time locally.
            if (comandaSelezionata != null)
            {
                WndConfermaEvasioneComanda wndConferma = new WndConfermaEvasioneComanda();
                bool? ret = wndConferma.ShowDialog();
                if (ret != null && ret.Value)
                {
                    var ora = DateTime.Now;
                    DataAccessManager.ComandaManager.EvadiBevande(comandaSelezionata.I, ora);
                    foreach (ConsegnaBevanda consegna in comandaSelezionata.CB)
                    {
                        if (consegna.DC == null)
                            consegna.DC = ora;
                    }

                    dtgComandaBevanda.ItemsSource = null;
                    BevandeSelezionatePerEvasione.Clear();
                    lblNumeroCoperti.Visibility = Visibility.Collapsed;
                    comandaSelezionata = null;
                    // Selection is already cleared, so the rebuilt tiles highlight nothing.
                    PopolaComande(null);// Per rimuovere la comanda se evasa completamente.
                }
            }
        }


        private void btnAnnullaSelezione_Click(object sender, RoutedEventArgs e)
        {
            // Clears selection, detail grid, ticked ids and header label without any server call.
            dtgComandaBevanda.ItemsSource = null;
            comandaSelezionata = null;
            BevandeSelezionatePerEvasione.Clear();
            foreach (Control controllo in wrpBevande.Children)
            {
                UCComanda comandaControllo = (UCComanda)controllo;
                comandaControllo.Unselect();
            }
            lblNumeroCoperti.Visibility = Visibility.Collapsed;
        }


        private void dtgComandaBevanda_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Colours a row as the grid creates it when its line's Consegnata is true.
            if (((ConsegnaBevanda)e.Row.DataContext).Consegnata)
                e.Row.Background = new SolidColorBrush(System.Windows.Media.Colors.GreenYellow);
        }

        /// <summary>
        /// The row's data is read from the checkbox's own row, which need not be the selected one.
        /// </summary>
        private void OnSelezionaBevanda(object sender, RoutedEventArgs e)
        {
            ConsegnaBevanda consegnaBevanda = (ConsegnaBevanda)((CheckBox)sender).DataContext;
            // Fires on both check and uncheck; the id is added or removed to match.
            if (((CheckBox)sender).IsChecked.Value)
                BevandeSelezionatePerEvasione.Add(consegnaBevanda.I);
            else
                BevandeSelezionatePerEvasione.Remove(consegnaBevanda.I);
        }

        /// <summary>
        /// After confirmation, removes the line on the server and from the selected order, redraws
        /// the grid with the tile click's ordering and refreshes the tiles. Assumes
        /// comandaSelezionata is the order whose lines fill the grid.
        /// </summary>
        private void OnDeleteBevanda(object sender, RoutedEventArgs e)
        {
            WndMessageBox msgBox = new WndMessageBox
            {
                FinestraDiConferma = true,
                Testo = Presentation.Resources.Strings.ConfermaEliminazioneComandaBevanda
            };
            msgBox.MostraMessaggio();
            bool? result = msgBox.ShowDialog();
            if (result != null && result.Value)
            {
                ConsegnaBevanda consegnaBevanda = (ConsegnaBevanda)((Button)sender).DataContext;
                DataAccessManager.ConsegnaBevandaManager.Remove(consegnaBevanda.I);
                comandaSelezionata.CB.Remove(consegnaBevanda);
                dtgComandaBevanda.ItemsSource = comandaSelezionata.CB.OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.B.TB.D).ToList();

                PopolaComande(null);
            }
        }

        private void bntEvadiComandaParziale_Click(object sender, RoutedEventArgs e)
        {
            if (comandaSelezionata != null)
            {
                WndConfermaEvasioneComanda wndConferma = new WndConfermaEvasioneComanda();
                bool? ret = wndConferma.ShowDialog();
                if (ret != null && ret.Value)
                {
                    var ora = DateTime.Now;
                    // Only ticked lines are delivered, one server call each, all with the same
                    // timestamp.
                    foreach (ConsegnaBevanda consegnaBevande in comandaSelezionata.CB.ToList())
                    {
                        if (BevandeSelezionatePerEvasione.Contains(consegnaBevande.I))
                        {
                            DataAccessManager.ConsegnaBevandaManager.EvadiConsegnaBevanda(consegnaBevande.I, ora);
                            consegnaBevande.DC = ora;
                        }
                    }

                    PopolaComande(null);// Per rimuovere la comanda se evasa completamente.
                    // comandaSelezionata is still set, so its updated lines decide: with
                    // undelivered lines left the ticks reset and the grid is redrawn, otherwise
                    // the whole selection is cleared.
                    if (comandaSelezionata.CB.Where(o => !o.DC.HasValue).Any())
                    {
                        BevandeSelezionatePerEvasione.Clear();
                        dtgComandaBevanda.ItemsSource = comandaSelezionata.CB.OrderBy(o => o.DescrizioneConNote).OrderBy(o => o.B.TB.D).ToList();
                    }
                    else
                    {
                        DeselezionaTutto();
                    }
                }
            }
        }

        private void DeselezionaTutto()
        {
            dtgComandaBevanda.ItemsSource = null;
            comandaSelezionata = null;
            BevandeSelezionatePerEvasione.Clear();
            foreach (Control controllo in wrpBevande.Children)
            {
                UCComanda comandaControllo = (UCComanda)controllo;
                comandaControllo.Unselect();
            }
            lblNumeroCoperti.Visibility = Visibility.Collapsed;
        }


        private void OnAbilitaDisabilita(object sender, RoutedEventArgs e)
        {
            // Toggles a catalogue drink's A flag from its grid checkbox, stamps UM, then saves to
            // the server and updates the local copy from GetLocal. A failure only shows the
            // message; the in-memory object keeps the new values.
            Bevanda bevanda = (Bevanda)((CheckBox)sender).DataContext;
            bevanda.A = ((CheckBox)sender).IsChecked.Value;
            try
            {
                bevanda.UM = DateTime.Now;
                DataAccessManager.BevandaManager.Modify(bevanda);
                DataAccess.Managers.BevandaManager.Update(bevanda.GetLocal());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Presentation.Resources.Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion
        private void txtCercaBevande_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchBevande();
        }

        void SearchBevande()
        {
            // Filters through GetAllLocal by the search text and sorts by TB.D, then N; the
            // second, stable OrderBy gives the main key.
            dtgBevande.ItemsSource = BevandaManagerProxy.GetAllLocal(txtCercaBevande.Text).OrderBy(o => o.N).OrderBy(o => o.TB.D);
        }


        private void btnEsci_Click(object sender, RoutedEventArgs e)
        {
            // Disposing first stops further timer refreshes for this window.
            tmrUpdateBevande.Dispose();
            ControlsUtility.ChiudiFinestra(this, true);
        }


        void PopolaTavoli(TavoliAsporti tavoliAsporti)
        {
            // Queued at idle priority like the tile rebuild; UpdateTavoli is read when it runs, so
            // turning the panel off meanwhile drops the update.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                if (UpdateTavoli)
                    ucConti.PopolaTavoli(tavoliAsporti);
            }));
        }


        private void RefreshComande(object sender, ContoModificatoEventArgs e)
        {
            // Under the refresh lock, so a timer refresh does not merge into the list meanwhile.
            lock (isRefreshing)
            {
                // Replaces held orders belonging to the changed account with the event's copies,
                // links each back to the account and keeps the list ordered by D. Orders of that
                // account not already held are not added here.
                if (e.Conto != null)
                {
                    foreach (var comanda in e.Conto.Com)
                    {
                        var comandaRemovibile = comande.Where(o => o.I == comanda.I).SingleOrDefault();
                        if (comandaRemovibile != null)
                        {
                            comanda.C = e.Conto;
                            comande.Remove(comandaRemovibile);
                            comande.Add(comanda);
                            comande = comande.OrderBy(o => o.D).ToList();
                        }
                    }
                }
            }
            // Passing the event's tables makes the fetch skip its own tables request; the return
            // value is not forwarded to PopolaTavoli here.
            PopolaComande(e.TavoliAsporti);
        }

        private void bntStampaComanda_Click(object sender, RoutedEventArgs e)
        {
            // Manual print of the selected order. The drink ticket always prints; course and pizza
            // tickets follow the same settings as automatic printing. A first print records a new
            // number, later ones reuse it, and the CBS, CPS and CPzS flags are neither read nor
            // set.
            if (comandaSelezionata != null)
            {
                if (!ComandeStampate.ContainsKey(comandaSelezionata.I))
                {
                    Presentation.Utilities.Prints.PrintComandaBevanda(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);

                    if (Settings.Base.SettingsManager.StampeSetting.StampaPortate && Settings.Base.SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Barista)
                    {
                        if (comandaSelezionata.CP.Count > 0)
                            Presentation.Utilities.Prints.PrintComandaPortata(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                    }

                    if (Settings.Base.SettingsManager.StampeSetting.StampaPizze && Settings.Base.SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Barista)
                    {
                        if (comandaSelezionata.CPz.Count > 0)
                            Presentation.Utilities.Prints.PrintComandaPizza(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                    }

                    ComandeStampate.Add(comandaSelezionata.I, NumeroStampa);
                    NumeroStampa++;
                }
                else
                {
                    Presentation.Utilities.Prints.PrintComandaBevanda(comandaSelezionata, ComandeStampate[comandaSelezionata.I], comandaSelezionata.C.Cop.Count);

                    if (Settings.Base.SettingsManager.StampeSetting.StampaPortate && Settings.Base.SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Barista)
                    {
                        if (comandaSelezionata.CP.Count > 0)
                            Presentation.Utilities.Prints.PrintComandaPortata(comandaSelezionata, ComandeStampate[comandaSelezionata.I], comandaSelezionata.C.Cop.Count);
                    }

                    if (Settings.Base.SettingsManager.StampeSetting.StampaPizze && Settings.Base.SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Barista)
                    {
                        if (comandaSelezionata.CPz.Count > 0)
                            Presentation.Utilities.Prints.PrintComandaPizza(comandaSelezionata, ComandeStampate[comandaSelezionata.I], comandaSelezionata.C.Cop.Count);
                    }
                }
            }
        }

        private void ChkConto_Click(object sender, RoutedEventArgs e)
        {
            // Turning the panel on fills it at once with null; turning it off only stops later
            // updates.
            UpdateTavoli = ((CheckBox)sender).IsChecked.Value;
            if (UpdateTavoli)
                ucConti.PopolaTavoli(null);
        }

        private void btnCaricaMagazzino_Click(object sender, RoutedEventArgs e)
        {
            // Opens stock loading; the unload button differs only by IsScaricaMagazzino.
            var wndMagazzino = new Magazzino.WndMagazzino() { IsPortata = false, IsScaricaMagazzino = false };
            wndMagazzino.Mostra();
            wndMagazzino.ShowDialog();
        }

        private void btnScaricaMagazzino_Click(object sender, RoutedEventArgs e)
        {
            var wndMagazzino = new Magazzino.WndMagazzino() { IsPortata = false, IsScaricaMagazzino = true };
            wndMagazzino.Mostra();
            wndMagazzino.ShowDialog();
        }

        private void btnNuovaOrdinazione_Click(object sender, RoutedEventArgs e)
        {
            Tablet.WndTablet wndTablet = new Tablet.WndTablet(true);
            wndTablet.ShowDialog();
            // After the ordering window closes, refreshes on the UI thread so a new order can
            // appear without waiting for the timer.
            PopolaTavoli(PopolaComande(null));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <param name="disposing"> indica se liberare risorse gestite da codice o no</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the timer holds resources here; btnEsci_Click may already have disposed it.
            if (!disposing)
                return;
            if (tmrUpdateBevande != null)
                tmrUpdateBevande.Dispose();
        }

        private void btnLinkToSite_Click(object sender, RoutedEventArgs e)
        {
            // Opens the resource URL through the shell, so the system's default handler opens it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Presentation.Resources.Strings.UrlSito)
            {
                UseShellExecute = true
            });
        }
    }
}
