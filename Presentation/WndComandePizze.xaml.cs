/*
 * Shows the pizza station's open orders as buttons and refreshes them from the remote data service
 * on a 35 s timer. Each newly received order is printed once, and staff can mark pizzas delivered,
 * delete them, reprint tickets and switch pizzas or ingredients on and off. The timer thread and
 * the button handlers all go through PopolaComande, which holds isRefreshing while it merges
 * fetched orders into comande and then queues the UI rebuild and the printing on the dispatcher at
 * idle priority. Failed fetches and failed prints share numeroTentativo: any success resets it,
 * and the third failure in a row shuts the application down. The print counter and the map of
 * printed orders live on MainWindow, so they outlast this window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Threading;
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using DataAccessRemote.Objects.Base;
using Presentation.Cassa.UserControls;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using Presentation.UserControls;
using Presentation.Tablet;

namespace Presentation
{
	/// <summary>
	/// Interaction logic for WndComandePizze.xaml
	/// </summary>
	public partial class WndComandePizze : Window, IDisposable
    {
        /// <summary>
        /// Runs UpdateGui on a thread-pool thread, first at once and then every
        /// intervalloAggiornamento; disposed by Esci and Dispose.
        /// </summary>
        private readonly Timer tmrUpdatePizze;
        private readonly int intervalloAggiornamento = 35 * 1000;
        /// <summary>
        /// Lock object that keeps the timer thread and the UI handlers from changing comande at the
        /// same time.
        /// </summary>
        private readonly object isRefreshing = new object();
        /// <summary>
        /// Failures in a row allowed before shutdown; each failure waits 10 s, so about 30 s pass
        /// before the application closes.
        /// </summary>
        private readonly int numeroTentativiSincronizzazione = 3;
        /// <summary>
        /// Milliseconds a refresh may take before UpdateGui skips the next tick.
        /// </summary>
        private readonly int slowResponseThreshold = 2000;
        /// <summary>
        /// The same object held in comande, so delivery dates set on its pizzas are seen by the
        /// next merge.
        /// </summary>
        private Comanda comandaSelezionata;
        private readonly MainWindow MainWindow;
        /// <summary>
        /// Orders currently held, rebuilt on each refresh; the list itself is changed only inside
        /// lock(isRefreshing).
        /// </summary>
        private List<Comanda> comande = new List<Comanda>();
        /// <summary>
        /// Set from chkConto; when true, refreshes also fetch tables and takeaways for the bill
        /// panel.
        /// </summary>
        private bool UpdateTavoli = false;
        /// <summary>
        /// Consecutive failed fetches or prints, shared by GetComandeContoAperto on the timer
        /// thread and the print loop on the UI thread.
        /// </summary>
        private int numeroTentativo;
        private bool skipUpdate;

        /// <summary>
        /// Next ticket number, kept on MainWindow so numbering continues if this window is
        /// reopened.
        /// </summary>
        public int NumeroStampa
        {
            get { return MainWindow.numeroStampeComandePizze; }
            set { MainWindow.numeroStampeComandePizze = value; }
        }

        /// <summary>
        /// Maps an order id to the ticket number it was first printed with, so reprints reuse that
        /// number.
        /// </summary>
        public Dictionary<Guid, int> ComandeStampate
        {
            get { return MainWindow.stampePizzeEffettuate; }
            set { MainWindow.stampePizzeEffettuate = value; }
        }

        /// <summary>
        /// Ids of the pizzas ticked in the grid for partial delivery; cleared whenever the grid is
        /// rebound.
        /// </summary>
        private List<Guid> PizzeSelezionatePerEvasione { get; set; }

        public WndComandePizze(MainWindow MainWindow)
        {
            this.MainWindow = MainWindow;
            InitializeComponent();
            tmrUpdatePizze = new Timer(UpdateGui, null, 0, intervalloAggiornamento);
            PizzeSelezionatePerEvasione = new List<Guid>();
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            lblBtnOrdinazione.Content = Strings.BtnOrdinazione;
            lblBtnEvadiComanda.Content = Strings.BtnEvadiComanda;
            lblBtnAnnullaEvasioneComanda.Content = Strings.BtnAnnullaEvasioneComanda;
            lblBtnEvadiComandaParziale.Content = Strings.BtnEvadiComandaParziale;
            lblBtnStampaComanda.Content = Strings.BtnStampaComanda;
            chkAbilitaDisabilitaIngredienti.Content = Strings.WndComandePortateChkIngredienti;
            chkAbilitaDisabilitaPizze.Content = Strings.WndComandePizzeChkPizze;
            chkConto.Content = Strings.WndComandePortateChkConto;
            // Column 1 is the exit column that btnComanda_Click shows or hides; column 2 holds the
            // description.
            dtgComandaPizza.Columns[2].Header = Strings.DtgDescrizione;
            dtgComandaPizza.Columns[1].Header = Strings.UscitaHeader;
            // Lock settings hide the order buttons and the bill checkbox.
            if (SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni)
            {
                brdTopButtons.Visibility=Visibility.Collapsed;
            }
            if(SettingsManager.BloccaInterfacciaSetting.BloccaCassa)
            {
                chkConto.Visibility=Visibility.Collapsed;
            }
        }
        private void ErroreDiConnessione()
        {
            // Queued on the UI thread because it is reached from pool threads; the application
            // shuts down only after the message dialog is closed.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                var messaggio = new WndMessageBox
                {
                    FinestraDiConferma = false,
                    Testo = Strings.ErroreConnessione
                };
                messaggio.MostraMessaggio();
                messaggio.ShowDialog();
                App.Current.Shutdown();
            }));
        }

        private void BindGriglie()
        {
            SearchPizze();
            SearchIngredienti();
        }

        /// <summary>
        /// Skips one tick after a slow refresh: a refresh of 2500 ms exceeds 2000, sets skipUpdate,
        /// and the next tick only clears it, so refreshes run every 70 s until one finishes within
        /// 2 s.
        /// </summary>
        private void UpdateGui(object stateInfo)
        {
            if (!skipUpdate)
            {
                var stopWatch = Stopwatch.StartNew();
                // PopolaComande returns the tables fetched together with the orders, which is
                // non-null only when UpdateTavoli was on; PopolaTavoli passes them to the bill
                // panel.
                PopolaTavoli(PopolaComande(null));
                stopWatch.Stop();
                if (stopWatch.ElapsedMilliseconds > slowResponseThreshold)
                {
                    skipUpdate = true;
                }
            }
            else
            {
                skipUpdate = false;
            }
        }

        /// <summary>
        /// Blocks the calling thread for 10 s after resetting the connection, so the print loop
        /// runs it on a pool thread and awaits it. The third failure in a row, with no success
        /// between, ends the application.
        /// </summary>
        private void VerificaNumeroTentativi()
        {
            ManagerProxy.ResetConnection();
            Thread.Sleep(10 * 1000);
            numeroTentativo++;
            if (numeroTentativo >= numeroTentativiSincronizzazione)
            {
                ErroreDiConnessione();
            }
        }

        private TavoliAsporti GetComandeContoAperto(List<Guid> IdComande,
            ref List<Comanda> comandeRicevute, ref TavoliAsporti tavoliAsporti)
        {
            bool letturaComandeContoApertoCompleta = false;
            // If the counter is already at the limit, nothing is fetched and comandeRicevute keeps
            // the list the caller passed in.
            while (!letturaComandeContoApertoCompleta && numeroTentativo < numeroTentativiSincronizzazione)
            {
                try
                {
                    // These flags are true only when that printing is enabled and assigned to the
                    // pizza station; they are passed to the server calls.
                    bool stampaBevande = SettingsManager.StampeSetting.StampaBevande && SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Pizzaiolo;
                    bool stampaPortate = SettingsManager.StampeSetting.StampaPortate && SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Pizzaiolo;

                    // The combined call runs only when tables are wanted and none were supplied;
                    // RefreshComande supplies them from its event.
                    if (UpdateTavoli && tavoliAsporti == null)
                    {
                        var comandeTavoliAsporti = DataAccessManager.ComandaManager.GetAllContoApertoTavoliAsporti(
                            SettingsManager.IdUtente, 
                            IdComande, 
                            stampaPortate, true, 
                            stampaBevande);
                        tavoliAsporti = comandeTavoliAsporti.TA;
                        comandeRicevute = comandeTavoliAsporti.C;
                    }
                    else
                    {
                        comandeRicevute = DataAccessManager.ComandaManager.GetAllContoAperto(
                            SettingsManager.IdUtente, 
                            IdComande, 
                            stampaPortate, true, 
                            stampaBevande);
                    }

                    // A null reply counts as a failure, just like an exception.
                    if (comandeRicevute != null)
                    {
                        letturaComandeContoApertoCompleta = true;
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

            // The result is also written through the ref parameter; callers may use either.
            return tavoliAsporti;
        }

		private TavoliAsporti PopolaComande(TavoliAsporti tavoliAsporti)
        {
            lock (isRefreshing)
            {
                // Ids held before this merge; they tell the UI step below which orders are new.
                var idComande = comande.Select(o => o.I).ToList();
                List<Comanda> comandeRicevute = new List<Comanda>();
                GetComandeContoAperto(idComande,	ref comandeRicevute, ref tavoliAsporti);
                // After the last failed attempt no list was received.
                comandeRicevute ??= new List<Comanda>();

                // A received order whose id is already held is dropped altogether. Holding {A,B}
                // and receiving {B,C}: after AddRange the list is {A,B,B,C}, and removing every B
                // leaves {A,C}.
                var comandeDaRimuovere = comandeRicevute.Where(x => idComande.Any(a => a == x.I)).ToList();
                comande.AddRange(comandeRicevute);
                foreach (var comandaDaRimuovere in comandeDaRimuovere)
                {
                    foreach (var comanda in comande.Where(o => o.I == comandaDaRimuovere.I).ToList())
                    {
                        comande.Remove(comanda);
                    }
                }
                // Not delivered means at least one course, drink or pizza line without a delivery
                // date (DC).
                var comandeNonEvase =
                    comande.Where(o => o.CP.Any(a => !a.DC.HasValue) || 
                        o.CB.Any(a => !a.DC.HasValue) || o.CPz.Any(a => !a.DC.HasValue)).ToList();
                // Delivered means the order has pizzas and every pizza has a DC; orders without
                // pizzas never fall in this group.
                var comandeEvase =
                    comande.Where(o => o.CPz.Count > 0 && !o.CPz.Any(a => !a.DC.HasValue)).ToList();
                // BeginInvoke returns at once, so this UI work runs after the lock is released and
                // the method has returned. The lambda is async so the print retries can await
                // without freezing the window.
                Dispatcher.BeginInvoke(new Action(async () =>
                    {
                        BindGriglie();

                        // An order received by this refresh, not held before, counts as new and
                        // triggers the sound and the printing, once, even if it never gets a control.
                        foreach (var comanda in comandeNonEvase)
                        {
                            if (idComande.Contains(comanda.I) == false)
                            {
                                if (SettingsManager.SuoniSetting.SuoniPizze)
                                    Sounds.PlayAlert();
                                var letturaComandaCompleta = false;
                                while (!letturaComandaCompleta && numeroTentativo < numeroTentativiSincronizzazione)
                                {
                                    try
                                    {
                                        // The flag is set once the ticket has printed, so a retry
                                        // prints only the sections still missing. Empty sections
                                        // set the flag but print nothing.
                                        if (!comanda.CPzS && SettingsManager.StampeSetting.StampaPizze &&
                                            SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Pizzaiolo)
                                        {
                                            if(comanda.CPz.Count>0)
                                                Prints.PrintComandaPizza(comanda, NumeroStampa, comanda.C.Cop.Count);
                                            comanda.CPzS = true;
                                        }

                                        if (!comanda.CBS && SettingsManager.StampeSetting.StampaBevande &&
                                            SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Pizzaiolo)
                                        {
                                            if (comanda.CB.Count > 0)
                                                Prints.PrintComandaBevanda(comanda, NumeroStampa, comanda.C.Cop.Count);
                                            comanda.CBS = true;
                                        }

                                        if (!comanda.CPS && SettingsManager.StampeSetting.StampaPortate &&
                                            SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Pizzaiolo)
                                        {
                                            if (comanda.CP.Count > 0)
                                                Prints.PrintComandaPortata(comanda, NumeroStampa, comanda.C.Cop.Count);
                                            comanda.CPS = true;
                                        }

                                        // Reported after all sections have printed; if this call
                                        // throws, the retry skips the sections whose flags are
                                        // already set.
                                        DataAccessManager.ComandaManager.Stampata(comanda);
                                        // The ContainsKey check keeps an order's first number, yet
                                        // NumeroStampa still advances on each successful pass.
                                        if (!ComandeStampate.ContainsKey(comanda.I))
                                            ComandeStampate.Add(comanda.I, NumeroStampa);
                                        NumeroStampa++;
                                        letturaComandaCompleta = true;
                                        numeroTentativo = 0;
                                    }
                                    catch
                                    {
                                        // Waits 10 s off the UI thread, then resumes here to retry
                                        // while numeroTentativo is below the limit.
                                        await Task.Run(VerificaNumeroTentativi);
                                    }
                                }
                            }
                        }

                        // Orders with pizzas still to deliver come first, then fully delivered
                        // ones; the two groups cannot overlap.
                        var comandeDaMostrare = new List<Comanda>();
                        comandeDaMostrare.AddRange(comandeNonEvase.Where(o => o.CPz.Any(a => !a.DC.HasValue)));

                        comandeDaMostrare.AddRange(comandeEvase);

                        // Every button is rebuilt on each refresh, and the selection is restored
                        // by matching the order id.
                        wrpPizze.Children.Clear();
                        foreach (var comanda in comandeDaMostrare)
                        {
							if (comanda.CPz.Count > 0)
							{
								UCComanda btnComanda = new UCComanda(EPostazione.Pizzaiolo)
								{
									Comanda = comanda,
								};
								btnComanda.MostraComanda(SettingsManager.VarieSetting.VisualizzaNomiTavoli);
								btnComanda.ComandaClick += btnComanda_Click;
								if (comandaSelezionata != null && comanda.I == comandaSelezionata.I)
									btnComanda.Select();
								wrpPizze.Children.Add(btnComanda);
							}
                        }

                    }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                return tavoliAsporti;
            }
        }

        void btnComanda_Click(object sender, EventArgs e)
        {
            // The sender is the order button; every other button is unselected by id.
            var selezionato = (UCComanda)sender;
            selezionato.Select();
            comandaSelezionata = selezionato.Comanda;

            foreach (UCComanda control in wrpPizze.Children)
            {
                if (control.Comanda.I != comandaSelezionata.I)
                    control.Unselect();
            }
            // The exit column is shown only when some pizza has U other than 1.
            dtgComandaPizza.Columns[1].Visibility = selezionato.Comanda.CPz.Where(o => o.U != 1).Any() ?
                Visibility.Visible : Visibility.Collapsed;

			// OrderBy is stable, so each later OrderBy becomes the main key: rows sort by U, then
			// by TP.D, then by DescrizioneConNote.
			dtgComandaPizza.ItemsSource = selezionato.Comanda.CPz.OrderBy(o => o.DescrizioneConNote).
				OrderBy(o => o.Pz.TP.D).OrderBy(o => o.U).ToList();

            // The grid was rebound with fresh rows, so earlier ticks no longer apply.
            PizzeSelezionatePerEvasione.Clear();

            // The label is shown only when there is a waiter name, at least one cover, or takeaway
            // data.
            if (!string.IsNullOrWhiteSpace(selezionato.Comanda.Cam) || selezionato.Comanda.C.Cop.Count > 0 ||
                selezionato.Comanda.C.A != null)
            {
                string coperti = string.Empty;
                lblNumeroCoperti.Visibility = Visibility.Visible;

                if (!string.IsNullOrWhiteSpace(selezionato.Comanda.Cam))
                {
                    coperti = coperti + Strings.Cameriere + " " + selezionato.Comanda.Cam;
                }

                if (selezionato.Comanda.C.Cop.Count > 0)
                {
                    // A newline is added only when earlier text exists, so the label never starts
                    // with a blank line.
                    coperti = coperti + (string.IsNullOrWhiteSpace(coperti) ? string.Empty : "\n") +
                              Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " " +
                              selezionato.Comanda.C.Cop.Count;
                }

                if (selezionato.Comanda.C.A != null)
                {
                    // Takeaway text holds the name, then the time, phone and address, each only
                    // when present.
                    string asporto = Strings.WndTablet_GeneraRiepilogo_AsportoPer + selezionato.Comanda.C.A.N;
                    if (!string.IsNullOrEmpty(selezionato.Comanda.C.A.O))
                        asporto = asporto + " - " + Strings.WndTabletlblOraAsporto + " " + selezionato.Comanda.C.A.O;
                    asporto += (!string.IsNullOrEmpty(selezionato.Comanda.C.A.T)) ? "\n" + Strings.WndTabletlblTelefonoAsporto + " " + selezionato.Comanda.C.A.T : string.Empty;
                    asporto += (!string.IsNullOrEmpty(selezionato.Comanda.C.A.In)) ? "\n" + Strings.WndTabletlblIndirizzoAsporto + " " + selezionato.Comanda.C.A.In : string.Empty;

                    coperti = coperti + (string.IsNullOrWhiteSpace(coperti) ? string.Empty : "\n") + asporto;
                }

                lblNumeroCoperti.Content = coperti;
            }
            else
                lblNumeroCoperti.Visibility = Visibility.Collapsed;
        }

        private void bntEvadiComanda_Click(object sender, RoutedEventArgs e)
        {
            if (comandaSelezionata != null)
            {
                var wndConferma = new WndConfermaEvasioneComanda();
                bool? result = wndConferma.ShowDialog();
                // A closed dialog gives null and counts as not confirmed.
                if (result.HasValue && result.Value)
                {
                    DateTime dataEvasione=DateTime.Now;
                    // The whole order is marked on the server first, and then the same date is
                    // copied to the local pizzas.
                    DataAccessManager.ComandaManager.EvadiPizze(comandaSelezionata.I, dataEvasione);

                    var pizzeDaEvadere = comandaSelezionata.CPz.ToList(); 
                    foreach (var pizza in pizzeDaEvadere)
                    {
                        // Pizzas delivered earlier keep their own date.
                        if (!pizza.DC.HasValue)
                            pizza.DC = dataEvasione;
                    }

                    dtgComandaPizza.ItemsSource = null;
                    PizzeSelezionatePerEvasione.Clear();
                    lblNumeroCoperti.Visibility = Visibility.Collapsed;
                    comandaSelezionata = null;
                    // Runs the refresh on the UI thread; with the local dates set, the order is no
                    // longer shown among those waiting.
                    PopolaComande(null);
                }
            }
        }

        private void btnAnnullaSelezione_Click(object sender, RoutedEventArgs e)
        {
            DeselezionaTutto();
        }

        private void dtgComandaPizza_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows of delivered pizzas get a green background.
            ConsegnaPizza oggetto = (ConsegnaPizza)e.Row.DataContext;
            if (oggetto.Consegnata)
            {
                e.Row.Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }

        /// <summary>
        /// Takes the pizza from the checkbox's own row, which need not be the selected one.
        /// </summary>
        private void OnSelezionaPizza(object sender, RoutedEventArgs e)
        {
            var selezionato = (ConsegnaPizza)((CheckBox)sender).DataContext;
            if (((CheckBox)sender).IsChecked.Value)
                PizzeSelezionatePerEvasione.Add(selezionato.I);
            else
            {
                PizzeSelezionatePerEvasione.Remove(selezionato.I);
            }
        }

        private void OnDeletePizza(object sender,RoutedEventArgs e)
        {
            var wndConferma = new WndMessageBox
            {
                FinestraDiConferma = true,
                Testo = Strings.ConfermaEliminazioneComandaPizza
            };
            wndConferma.MostraMessaggio();
            bool? result = wndConferma.ShowDialog();
            if (result.HasValue && result.Value)
            {
                // The button's own row gives the pizza, which belongs to the selected order shown
                // in the grid.
                var pizza = (ConsegnaPizza)((Button)sender).DataContext;
                DataAccessManager.ConsegnaPizzaManager.Remove(pizza.I);

                // Removed locally too, so the grid reflects the deletion before the refresh runs.
                comandaSelezionata.CPz.Remove(pizza);

                // This rebind sorts by TP.D, then DescrizioneConNote, without the U key used on
                // selection.
                dtgComandaPizza.ItemsSource = comandaSelezionata.CPz.OrderBy(o => o.DescrizioneConNote).
                OrderBy(o => o.Pz.TP.D).ToList();
                PopolaComande(null);
            }
        }
        
        private void bntEvadiComandaParziale_Click(object sender, RoutedEventArgs e)
        {
            if (comandaSelezionata != null)
            {
                var wndConferma = new WndConfermaEvasioneComanda();
                bool? confermaEvasione = wndConferma.ShowDialog();
                if (confermaEvasione.HasValue && confermaEvasione.Value)
                {
                    var pizzeDaEvadere = comandaSelezionata.CPz.ToList(); 
                    var dataEvasione=DateTime.Now;
                    foreach (var pizza in pizzeDaEvadere)
                    {
                        // Only ticked pizzas are sent to the server, each with the same timestamp.
                        if (PizzeSelezionatePerEvasione.Contains(pizza.I))
                        {
                            DataAccessManager.ConsegnaPizzaManager.EvadiConsegnaPizza(pizza.I, dataEvasione);
                            pizza.DC = dataEvasione;
                        }
                    }

                    PopolaComande(null);
                    // If pizzas remain undelivered, the order stays selected with its ticks
                    // cleared; otherwise the whole selection is dropped.
                    if (comandaSelezionata.CPz.Where(o => !o.DC.HasValue).Any())
                    {
                        PizzeSelezionatePerEvasione.Clear();
						dtgComandaPizza.ItemsSource = comandaSelezionata.CPz.OrderBy(o => o.DescrizioneConNote)
							.OrderBy(o => o.Pz.TP.D).ToList();
                    }
                    else
                    {
                        DeselezionaTutto();
                    }                   
                }
            }
        }

        /// <summary>
        /// Clears the grid, the selected order, the ticks, the highlighted buttons and the info
        /// label.
        /// </summary>
        private void DeselezionaTutto()
        {
            dtgComandaPizza.ItemsSource = null;
            comandaSelezionata = null;
            PizzeSelezionatePerEvasione.Clear();
            foreach (UCComanda control in wrpPizze.Children)
            {
                control.Unselect();
            }
            lblNumeroCoperti.Visibility = Visibility.Collapsed;
        }

        private void bntStampaComanda_Click(object sender, RoutedEventArgs e)
        {
            if (comandaSelezionata != null)
            {
                // First reprint of an unrecorded order: with NumeroStampa at 7, the tickets print
                // as 7, the order is stored as 7, and the counter becomes 8. Pressing again prints
                // 7.
                if (!ComandeStampate.ContainsKey(comandaSelezionata.I))
                {
                    // Here the pizza ticket prints whatever the pizza print settings say, unlike
                    // printing of new orders.
                    Prints.PrintComandaPizza(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                   
                    if (SettingsManager.StampeSetting.StampaBevande && SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Pizzaiolo
                        && comandaSelezionata.CB.Count > 0)
                    {
                        Prints.PrintComandaBevanda(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                    }

                    if (SettingsManager.StampeSetting.StampaPortate && SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Pizzaiolo
                        && comandaSelezionata.CP.Count > 0)
                    {
                        Prints.PrintComandaPortata(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                    }

                    // The key is absent in this branch, so Add cannot clash.
                    ComandeStampate.Add(comandaSelezionata.I, NumeroStampa);
                    NumeroStampa++;
                }
                else
                {
                    // Reprints use the number stored at first printing.
                    Prints.PrintComandaPizza(comandaSelezionata, ComandeStampate[comandaSelezionata.I], comandaSelezionata.C.Cop.Count);

                    if (SettingsManager.StampeSetting.StampaBevande && SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Pizzaiolo
                        && comandaSelezionata.CB.Count > 0)
                    {
                        Prints.PrintComandaBevanda(
                            comandaSelezionata, 
                            ComandeStampate[comandaSelezionata.I], 
                            comandaSelezionata.C.Cop.Count);
                    }

                    if (SettingsManager.StampeSetting.StampaPortate && SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Pizzaiolo
                        && comandaSelezionata.CP.Count > 0)
                    {
                        Prints.PrintComandaPortata(
                            comandaSelezionata, 
                            ComandeStampate[comandaSelezionata.I], 
                            comandaSelezionata.C.Cop.Count);
                    }
                }
            }
        }

        private void btnEsci_Click(object sender, RoutedEventArgs e)
        {
            Esci();
        }

        private void Esci()
        {
            // The timer is stopped before closing, so no refresh is queued against a closed
            // window.
            tmrUpdatePizze.Dispose();
            ControlsUtility.ChiudiFinestra(this, true);
        }

        private void chkAbilitaDisabilitaPizze_Click(object sender, RoutedEventArgs e)
        {
            // The two filter checkboxes exclude each other: ticking one unticks the other, and
            // unticking changes nothing.
            if (((CheckBox)sender).IsChecked.Value)
                chkAbilitaDisabilitaIngredienti.IsChecked = false;
        }

        private void OnAbilitaDisabilita(object sender, RoutedEventArgs e)
        {
            var selezionato = (Pizza)((CheckBox)sender).DataContext;
            // A is set before the try, so it stays changed on the object even when saving fails
            // and the warning shows.
            selezionato.A = ((CheckBox)sender).IsChecked.Value;
            try
            {
                selezionato.UM = DateTime.Now;
                // Saved remotely first, then the local copy is updated.
                DataAccessManager.PizzaManager.Modify(selezionato);
                DataAccess.Managers.PizzaManager.Update(selezionato.GetLocal());
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SearchPizze()
        {
            // Stable chained OrderBy: sorted by TP.D, then by N within each TP.D.
            dtgPizze.ItemsSource = PizzaManagerProxy.GetAllLocal(txtCercaPizze.Text).
                OrderBy(o => o.N).OrderBy(o => o.TP.D);
        }

        private void txtCercaPizze_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchPizze();
        }

        private void chkAbilitaDisabilitaIngredienti_Click(object sender, RoutedEventArgs e)
        {
            if (((CheckBox)sender).IsChecked.Value)
                chkAbilitaDisabilitaPizze.IsChecked = false;
        }

        private void OnAbilitaDisabilitaIngrediente(object sender, RoutedEventArgs e)
        {
            var selezionato = (IngredientePizza)((CheckBox)sender).DataContext;
            selezionato.A = ((CheckBox)sender).IsChecked.Value;
            try
            {
                selezionato.UM = DateTime.Now;
                DataAccessManager.IngredientePizzaManager.Modify(selezionato);
                DataAccess.Managers.IngredientePizzaManager.Update(selezionato.GetLocal());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SearchIngredienti()
        {
            // Ingredients filtered by the search text and sorted by D.
            dtgIngredienti.ItemsSource = IngredientePizzaManagerProxy.
                GetAllLocal(txtCercaIngredienti.Text).OrderBy(o=>o.D);
        }

        private void txtCercaIngredienti_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchIngredienti();
        }


       /// <summary>
       /// Updates the bill panel at idle, only while UpdateTavoli is on; tavoliAsporti may be null
       /// when the fetch skipped or failed.
       /// </summary>
       private void PopolaTavoli(TavoliAsporti tavoliAsporti)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (UpdateTavoli)
                    ucConti.PopolaTavoli(tavoliAsporti);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void RefreshComande(object sender, ContoModificatoEventArgs e)
        {
            // Under the refresh lock, so a timer refresh does not merge into the list meanwhile.
            lock (isRefreshing)
            {
                // A null Conto only triggers the refresh below.
                if (e.Conto != null)
                {
                    foreach (var comanda in e.Conto.Com)
                    {
                        // Orders of the bill that are not held are ignored; SingleOrDefault throws
                        // if two held orders share an id.
                        var com = comande.Where(o => o.I == comanda.I).SingleOrDefault();
                        if (com != null)
                        {
                            // The new copy gets its back-reference to the changed bill before it
                            // replaces the held one.
                            comanda.C = e.Conto;
                            comande.Remove(com); 
                            comande.Add(comanda);
                            var comandeOrdinate = new List<Comanda>();
                            // The list is re-sorted by D after each replacement, since the new
                            // copy is appended at the end.
                            comandeOrdinate.AddRange(this.comande.OrderBy(o => o.D));
                            comande = comandeOrdinate;

                        }
                    }
                }
            }

            // Outside the lock, because PopolaComande takes it itself; non-null TavoliAsporti from
            // the event skips the combined fetch.
            PopolaComande(e.TavoliAsporti);
        }

        private void ChkConto_Click(object sender, RoutedEventArgs e)
        {
            // Turning it on fills the bill panel at once with no data, until the next refresh
            // brings tables.
            UpdateTavoli = ((CheckBox)sender).IsChecked.Value;
            if (UpdateTavoli)
                ucConti.PopolaTavoli(null);
        }

        private void btnNuovaOrdinazione_Click(object sender, RoutedEventArgs e)
        {
            // Modal, so the refresh runs after the order window closes and the new order shows
            // without waiting for the timer.
            new WndTablet(true).ShowDialog(); 
            PopolaTavoli(PopolaComande(null));
        }

        private void btnLinkToSite_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the system open the link with its default handler.
            Process.Start(new ProcessStartInfo(Strings.UrlSito) { UseShellExecute = true });
        }

        /// <summary>
        /// Standard dispose pattern; only the timer needs releasing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (tmrUpdatePizze != null)
                    tmrUpdatePizze.Dispose();
            }
        }
    }
}
