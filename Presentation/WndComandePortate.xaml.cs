/*
 * Shows the kitchen station's open orders as cards and keeps them current by polling the server.
 * It prints tickets for orders that newly arrive, lets the cook mark courses delivered, and lets
 * the cook switch menu items and ingredients on or off. A thread-pool timer calls UpdateGui, which
 * runs PopolaComande under the isRefreshing lock to merge the server's reply into the held Comande
 * list, then queues the card rebuild, alerts and printing onto the dispatcher. PopolaTavoli hands
 * the tables to ucConti when the conto checkbox is on. Failed fetches and prints share the
 * NumeroTentativo counter, and three failures in a row queue an error dialog and shutdown. Button
 * handlers change the selected Comanda on the server and locally, then call PopolaComande again.
 */
using DataAccess.Managers;
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.Cassa.UserControls;
using Presentation.Magazzino;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Tablet;
using Presentation.UserControls;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Presentation;

public partial class WndComandePortate : Window, IDisposable
{
    /// <summary>
    /// Fires UpdateGui on a thread-pool thread, so anything it does to controls has to go through
    /// the Dispatcher.
    /// </summary>
    private readonly Timer tmrUpdatePortate;

    /// <summary>
    /// Timer period in milliseconds, so the server is polled every 35 s unless a tick is skipped.
    /// </summary>
    private readonly int intervalloAggiornamento = 35000;

    /// <summary>
    /// Lock object that serialises every read and rewrite of Comande between timer ticks and UI
    /// handlers.
    /// </summary>
    private readonly object isRefreshing = new();

    /// <summary>
    /// The Comanda whose card was last clicked; every path that sets it to null also clears the
    /// detail grid's ItemsSource.
    /// </summary>
    private Comanda comandaSelezionata;

    /// <summary>
    /// Consecutive failures of fetches and prints together; any success resets it to 0.
    /// </summary>
    private int NumeroTentativo;

    private readonly int numeroTentativiSincronizzazione = 3;

    /// <summary>
    /// A refresh slower than this many milliseconds makes UpdateGui skip the next tick.
    /// </summary>
    private readonly int slowResponseThreshold = 2000;

    private readonly MainWindow MainWindow;

    /// <summary>
    /// Stored on the MainWindow, so the ticket sequence keeps going when this window is closed and
    /// opened again from the same MainWindow.
    /// </summary>
    public int NumeroStampa
    {
        get => MainWindow.numeroStampeComandePortate;
        set => MainWindow.numeroStampeComandePortate = value;
    }

    /// <summary>
    /// Maps a Comanda ID to the ticket number it was first printed with, so a manual reprint can
    /// reuse that number; it lives on the MainWindow like NumeroStampa.
    /// </summary>
    public Dictionary<Guid, int> ComandeStampate
    {
        get => MainWindow.stampePortateEffettuate;
        set => MainWindow.stampePortateEffettuate = value;
    }

    /// <summary>
    /// IDs of the course rows checked in the detail grid, used only by the partial delivery button.
    /// </summary>
    private List<Guid> PortateSelezionatePerEvasione { get; set; }

    /// <summary>
    /// Mirrors chkConto; when true, refreshes also fetch tables and takeaways and pass them to
    /// ucConti.
    /// </summary>
    private bool UpdateTavoli { get; set; }

    private bool SkipUpdate { get; set; }

    /// <summary>
    /// Orders held between refreshes; their IDs are sent with every fetch and decide which received
    /// orders count as new.
    /// </summary>
    private List<Comanda> Comande { get; set; } = [];

    public WndComandePortate(MainWindow MainWindow)
    {
        // Assigned first because NumeroStampa and ComandeStampate read through it.
        this.MainWindow = MainWindow;
        InitializeComponent();
        // Due time 0 starts the first refresh at once on a pool thread; its UI work is queued to
        // the dispatcher and runs only after this constructor returns on the UI thread.
        tmrUpdatePortate = new Timer(UpdateGui, null, 0, intervalloAggiornamento);
        PortateSelezionatePerEvasione = [];
        InizializzaStringhe();
    }

    private void InizializzaStringhe()
    {
        lblBtnOrdinazione.Content = Strings.BtnOrdinazione;
        lblBtnCaricaMagazzino.Content = Strings.BtnCaricaMagazzino;
        lblBtnScaricaMagazzino.Content = Strings.BtnScaricaMagazzino;
        lblBtnEvadiComanda.Content = Strings.BtnEvadiComanda;
        lblBtnAnnullaEvasioneComanda.Content = Strings.BtnAnnullaEvasioneComanda;
        lblBtnEvadiComandaParziale.Content = Strings.BtnEvadiComandaParziale;
        lblBtnStampaComanda.Content = Strings.BtnStampaComanda;
        chkAbilitaDisabilitaIngredienti.Content = Strings.WndComandePortateChkIngredienti;
        chkAbilitaDisabilitaPortate.Content = Strings.WndComandePortateChkPortate;
        chkConto.Content = Strings.WndComandePortateChkConto;
        dtgComandaPortata.Columns[2].Header = Strings.DtgDescrizione;
        dtgComandaPortata.Columns[1].Header = Strings.UscitaHeader;
        // When both warehouse and ordering are locked, the whole top button bar is hidden;
        // otherwise only the buttons for the locked feature are hidden.
        if (SettingsManager.BloccaInterfacciaSetting.BloccaMagazzino && SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni)
        {
            brdTopButtons.Visibility = Visibility.Collapsed;
        }
        else
        {
            if (SettingsManager.BloccaInterfacciaSetting.BloccaMagazzino)
            {
                btnCaricaMagazzino.Visibility = Visibility.Collapsed;
                btnScaricaMagazzino.Visibility = Visibility.Collapsed;
            }
            if (SettingsManager.BloccaInterfacciaSetting.BloccaOrdinazioni)
            {
                btnNuovaOrdinazione.Visibility = Visibility.Collapsed;
            }
        }
        if (SettingsManager.BloccaInterfacciaSetting.BloccaCassa)
        {
            chkConto.Visibility = Visibility.Collapsed;
        }
    }

    private void ErroreDiConnessione()
    {
        // ApplicationIdle lets pending UI work finish before the modal dialog; the application
        // shuts down as soon as the dialog closes.
        _ = Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, () =>
        {
            WndMessageBox wndMessageBox = new() { 
                FinestraDiConferma = false, 
                Testo = Strings.ErroreConnessione 
            };
            wndMessageBox.MostraMessaggio();
            _ = wndMessageBox.ShowDialog();
            Application.Current.Shutdown();
        });
    }

    private void BindGriglie()
    {
        SearchPortate();
        SearchIngredienti();
    }

    private void UpdateGui(object stateInfo)
    {
        // A slow refresh skips exactly one tick: if one takes 2500 ms, SkipUpdate is set, the tick
        // 35 s later only clears it, and the next refresh runs about 70 s after the slow one.
        if (!SkipUpdate)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            // PopolaComande fetches tables only while UpdateTavoli is on and returns them, and
            // PopolaTavoli passes them on under the same condition.
            PopolaTavoli(PopolaComande(null));
            stopwatch.Stop();
            if (stopwatch.ElapsedMilliseconds > slowResponseThreshold)
            {
                SkipUpdate = true;
            }
        }
        else
        {
            SkipUpdate = false;
        }
    }

    /// <summary>
    /// Called on every failed fetch or print. It blocks the calling thread for 10 s, so the print
    /// loop runs it on a pool thread and awaits it. The counter is shared with the print loop and
    /// reset by any success, so three failures in a row queue the shutdown.
    /// </summary>
    private void VerificaNumeroTentativi()
    {
        ManagerProxy.ResetConnection();
        Thread.Sleep(10000);
        NumeroTentativo++;
        if (NumeroTentativo >= numeroTentativiSincronizzazione)
        {
            // ErroreDiConnessione only queues the dialog and returns, and the retry loops in the
            // callers end because NumeroTentativo is now at the limit.
            ErroreDiConnessione();
        }
    }

    /// <summary>
    /// Fills comandeRicevute and, when the tables panel is on, tavoliAsporti, retrying until a
    /// non-null list arrives or the shared counter reaches the limit. If the limit is already
    /// reached on entry, no request is made and both references stay as they were passed in.
    /// </summary>
    private TavoliAsporti GetComandeContoAperto(List<Guid> IdComande, ref List<Comanda> comandeRicevute, ref TavoliAsporti tavoliAsporti)
    {
        bool comandeRicevuteConSuccesso = false;
        while (!comandeRicevuteConSuccesso && NumeroTentativo < numeroTentativiSincronizzazione)
        {
            try
            {
                // Beverages and pizzas are requested only when their tickets are printed and
                // routed to the cook station.
                bool postazioneBevande = SettingsManager.StampeSetting.StampaBevande && SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Cuoco;
                bool postazionePizze = SettingsManager.StampeSetting.StampaPizze && SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Cuoco;
                // Tables are fetched only when the panel is shown and the caller did not already
                // supply them, as RefreshComande does.
                if (UpdateTavoli && tavoliAsporti == null)
                {
                    ComandeTavoliAsporti comandeTavoliAsporti = DataAccessManager.ComandaManager.GetAllContoApertoTavoliAsporti(SettingsManager.IdUtente, IdComande, true, postazionePizze, postazioneBevande);
                    tavoliAsporti = comandeTavoliAsporti.TA;
                    comandeRicevute = comandeTavoliAsporti.C;
                }
                else
                {
                    comandeRicevute = DataAccessManager.ComandaManager.GetAllContoAperto(SettingsManager.IdUtente, IdComande, true, postazionePizze, postazioneBevande);
                }
                // A null reply counts as a failure just like an exception, so it costs one attempt
                // and a 10 s wait.
                if (comandeRicevute != null)
                {
                    comandeRicevuteConSuccesso = true;
                    NumeroTentativo = 0;
                }
                else
                {
                    VerificaNumeroTentativi();
                }
            }
            catch
            {
                VerificaNumeroTentativi();
            }
        }
        return tavoliAsporti;
    }

    /// <summary>
    /// Merges the server's reply into Comande under the lock, then queues the rest onto the UI
    /// thread and returns at once. That queued work rebuilds the grids, alerts and prints new
    /// orders, and redraws the cards. It returns the tables fetched or the ones passed in.
    /// </summary>
    private TavoliAsporti PopolaComande(TavoliAsporti tavoliAsporti)
    {
        lock (isRefreshing)
        {
            // A snapshot of the IDs held before this fetch; the queued work reads it later to tell
            // new orders from known ones.
            List<Guid> IdComande = [.. Comande.Select(o => o.I)];
            List<Comanda> comandeRicevute = [];
            GetComandeContoAperto(IdComande, ref comandeRicevute, ref tavoliAsporti);
            // After the last failed attempt no list was received.
            comandeRicevute ??= [];
            // A received order whose ID is already held loses both entries: held {A,B} and
            // received {B,C} give {A,B,B,C} after AddRange, and removing every B leaves {A,C}.
            List<Comanda> comandeGiaPresenti = [.. comandeRicevute.Where((Comanda o) => IdComande.Any((Guid a) => a == o.I))];
            Comande.AddRange(comandeRicevute);
            foreach (Comanda comandaDaRimuovere in comandeGiaPresenti)
            {
                foreach (Comanda item in Comande.Where((Comanda o) => o.I == comandaDaRimuovere.I).ToList())
                {
                    Comande.Remove(item);
                }
            }
            // An order is still open if any of its course, beverage or pizza deliveries has no
            // delivery time.
            List<Comanda> comandeNonEvase = [.. Comande.Where((Comanda o) => o.CP.Any((ConsegnaPortata a) => !a.DC.HasValue) || o.CB.Any((ConsegnaBevanda a) => !a.DC.HasValue) || o.CPz.Any((ConsegnaPizza a) => !a.DC.HasValue))];
            // Completed means the order has at least one course and all of its courses have a
            // delivery time, whatever its beverages and pizzas show.
            List<Comanda> comandeEvase = [.. Comande.Where((Comanda o) => o.CP.Count != 0 && !o.CP.Any((ConsegnaPortata a) => !a.DC.HasValue))];
            // The lock is released before this runs, so it works on the lists captured here and
            // not on later changes to Comande.
            _ = Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(async () =>
            {
                BindGriglie();
                foreach (Comanda comanda in comandeNonEvase)
                {
                    // A Comanda counts as new when this refresh received it, not held before, so it
                    // is announced once even if it never gets a card here.
                    if (!IdComande.Contains(comanda.I))
                    {
                        if (SettingsManager.SuoniSetting.SuoniPortate)
                        {
                            Sounds.PlayAlert();
                        }
                        bool stampata = false;
                        // Once the counter reaches the limit this loop is skipped for the rest of
                        // the orders too, so they are not printed.
                        while (!stampata && NumeroTentativo < numeroTentativiSincronizzazione)
                        {
                            try
                            {
                                // Each flag is set once its ticket has printed, so a retry after a
                                // later failure prints only the tickets still missing.
                                if (!comanda.CPS && SettingsManager.StampeSetting.StampaPortate && SettingsManager.StampeSetting.PostazionePortate == (int)EPostazione.Cuoco)
                                {
                                    if (comanda.CP.Count != 0)
                                    {
                                        // Each ticket gets the current NumeroStampa and the cover
                                        // count of the Comanda's conto.
                                        Prints.PrintComandaPortata(comanda, NumeroStampa, comanda.C.Cop.Count);
                                    }
                                    comanda.CPS = true;
                                }
                                if (!comanda.CBS && SettingsManager.StampeSetting.StampaBevande && SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Cuoco)
                                {
                                    if (comanda.CB.Count != 0)
                                    {
                                        Prints.PrintComandaBevanda(comanda, NumeroStampa, comanda.C.Cop.Count);
                                    }
                                    comanda.CBS = true;
                                }
                                if (!comanda.CPzS && SettingsManager.StampeSetting.StampaPizze && SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Cuoco)
                                {
                                    if (comanda.CPz.Count != 0)
                                    {
                                        Prints.PrintComandaPizza(comanda, NumeroStampa, comanda.C.Cop.Count);
                                    }
                                    comanda.CPzS = true;
                                }
                                DataAccessManager.ComandaManager.Stampata(comanda);
                                if (!ComandeStampate.ContainsKey(comanda.I))
                                {
                                    // An order keeps the number it was first recorded with; the
                                    // counter still advances, so the next order gets the next
                                    // number.
                                    ComandeStampate.Add(comanda.I, NumeroStampa);
                                }
                                NumeroStampa++;
                                stampata = true;
                                NumeroTentativo = 0;
                            }
                            catch
                            {
                                // Task.Run keeps the 10 s wait off the UI thread, and awaiting it
                                // pauses only this loop.
                                await Task.Run(VerificaNumeroTentativi);
                            }
                        }
                    }
                }
                // Cards list orders with undelivered courses first, then completed ones; the two
                // lists never share an order, because an order with an open course cannot be
                // completed.
                List<Comanda> comandeDaMostrare = [];
                comandeDaMostrare.AddRange(comandeNonEvase.Where((Comanda o) => o.CP.Any((ConsegnaPortata a) => !a.DC.HasValue)));
                comandeDaMostrare.AddRange(comandeEvase);
                wrpPortate.Children.Clear();
                foreach (Comanda comandaDaMostrare in comandeDaMostrare)
                {
                    // Orders with no courses get no card, for example an open order that has only
                    // beverages.
                    if (comandaDaMostrare.CP.Count != 0)
                    {
                        UCComanda uCComanda = new(EPostazione.Cuoco)
                        {
                            Comanda = comandaDaMostrare
                        };
                        uCComanda.MostraComanda(SettingsManager.VarieSetting.VisualizzaNomiTavoli);
                        uCComanda.ComandaClick += btnComanda_Click;
                        // The card is rebuilt on every refresh, so the selection is restored by
                        // matching IDs.
                        if (comandaSelezionata != null && comandaDaMostrare.I == comandaSelezionata.I)
                        {
                            uCComanda.Select();
                        }
                        _ = wrpPortate.Children.Add(uCComanda);
                    }
                }
            }));
            return tavoliAsporti;
        }
    }

    private void btnComanda_Click(object sender, EventArgs e)
    {
        UCComanda uCComanda = (UCComanda)sender;
        uCComanda.Select();
        comandaSelezionata = uCComanda.Comanda;
        foreach (UCComanda child in wrpPortate.Children)
        {
            if (child.Comanda.I != comandaSelezionata.I)
            {
                child.Unselect();
            }
        }
        // The exit column is shown only if some course has an exit number other than 1.
        dtgComandaPortata.Columns[1].Visibility = uCComanda.Comanda.CP.Where(o => o.U != 1).Any() ? Visibility.Visible : Visibility.Hidden;
        // Each OrderBy re-sorts the whole list and LINQ's sort is stable, so rows end up ordered
        // by U, then by course type D, then by description.
        dtgComandaPortata.ItemsSource = comandaSelezionata.CP.OrderBy((ConsegnaPortata o) => o.DescrizioneConNote).OrderBy((ConsegnaPortata o) => o.Po.TP.D).OrderBy((ConsegnaPortata o) => o.U).ToList();
        // The checked rows belong to the previous order, so they are dropped.
        PortateSelezionatePerEvasione.Clear();
        // The info label lists the waiter, the cover count and the takeaway details on separate
        // lines; a waiter and 4 covers give two lines, and with none of the three it is hidden.
        if (!string.IsNullOrWhiteSpace(uCComanda.Comanda.Cam) || uCComanda.Comanda.C.Cop.Count > 0 || uCComanda.Comanda.C.A != null)
        {
            string testo = string.Empty;
            lblNumeroCoperti.Visibility = Visibility.Visible;
            if (!string.IsNullOrWhiteSpace(uCComanda.Comanda.Cam))
            {
                testo = testo + Strings.Cameriere + " " + uCComanda.Comanda.Cam;
            }
            if (uCComanda.Comanda.C.Cop.Count > 0)
            {
                testo = testo + (string.IsNullOrWhiteSpace(testo) ? string.Empty : "\n") + Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " " + uCComanda.Comanda.C.Cop.Count.ToString();
            }
            if (uCComanda.Comanda.C.A != null)
            {
                string testoAsporto = Strings.WndTablet_GeneraRiepilogo_AsportoPer + uCComanda.Comanda.C.A.N;
                if (!string.IsNullOrEmpty(uCComanda.Comanda.C.A.O))
                {
                    testoAsporto = testoAsporto + " - " + Strings.WndTabletlblOraAsporto + " " + uCComanda.Comanda.C.A.O;
                }
                testoAsporto += ((!string.IsNullOrEmpty(uCComanda.Comanda.C.A.T)) ? ("\n" + Strings.WndTabletlblTelefonoAsporto + " " + uCComanda.Comanda.C.A.T) : string.Empty);
                testoAsporto += ((!string.IsNullOrEmpty(uCComanda.Comanda.C.A.In)) ? ("\n" + Strings.WndTabletlblIndirizzoAsporto + " " + uCComanda.Comanda.C.A.In) : string.Empty);
                testo = testo + (string.IsNullOrWhiteSpace(testo) ? string.Empty : "\n") + testoAsporto;
            }
            lblNumeroCoperti.Content = testo;
        }
        else
        {
            lblNumeroCoperti.Visibility = Visibility.Hidden;
        }
    }

    private void bntEvadiComanda_Click(object sender, RoutedEventArgs e)
    {
        // The rest runs only for a selected order and a confirmed dialog; closing the dialog
        // without a true result does nothing.
        if (comandaSelezionata != null && new WndConfermaEvasioneComanda().ShowDialog() is bool value && value)
        {
            DateTime now = DateTime.Now;
            DataAccessManager.ComandaManager.EvadiPortate(comandaSelezionata.I, now);
            List<ConsegnaPortata> consegnePortate = [.. comandaSelezionata.CP];
            // Courses already delivered keep their time, and the rest get the same timestamp that
            // was sent to the server, so the held object matches it without waiting for a fetch.
            foreach (ConsegnaPortata item in consegnePortate)
            {
                if (!item.DC.HasValue)
                {
                    item.DC = now;
                }
            }
            dtgComandaPortata.ItemsSource = null;
            PortateSelezionatePerEvasione.Clear();
            lblNumeroCoperti.Visibility = Visibility.Hidden;
            comandaSelezionata = null;
            // The returned tables are discarded, so ucConti is not repopulated here.
            _ = PopolaComande(null);
        }
    }

    private void btnAnnullaSelezione_Click(object sender, RoutedEventArgs e)
    {
        DeselezionaTutto();
    }

    private void dtgComandaPortata_LoadingRow(object sender, DataGridRowEventArgs e)
    {
        // Rows whose course reports Consegnata get a green-yellow background.
        if (((ConsegnaPortata)e.Row.DataContext).Consegnata)
        {
            e.Row.Background = new SolidColorBrush(Colors.GreenYellow);
        }
    }

    private void OnSelezionaPortata(object sender, RoutedEventArgs e)
    {
        // Reads the checkbox's own row, which need not be the selected one.
        ConsegnaPortata consegnaPortata = (ConsegnaPortata)((CheckBox)sender).DataContext;
        if (((CheckBox)sender).IsChecked.Value)
        {
            // Stores the row's ID and not the object, so the list stays valid when the grid is
            // rebound with new objects.
            PortateSelezionatePerEvasione.Add(consegnaPortata.I);
        }
        else
        {
            _ = PortateSelezionatePerEvasione.Remove(consegnaPortata.I);
        }
    }

    private void OnDeletePortata(object sender, RoutedEventArgs e)
    {
        WndMessageBox wndMessageBox = new()
        {
            FinestraDiConferma = true,
            Testo = Strings.ConfermaEliminazioneComandaPortata
        };
        wndMessageBox.MostraMessaggio();
        if (wndMessageBox.ShowDialog() is bool value && value)
        {
            // Delete buttons exist only on detail rows, which are bound only while
            // comandaSelezionata is set.
            ConsegnaPortata consegnaPortata = (ConsegnaPortata)((Button)sender).DataContext;
            DataAccessManager.ConsegnaPortataManager.Remove(consegnaPortata.I);
            _ = comandaSelezionata.CP.Remove(consegnaPortata);
            // This rebind sorts by course type and description only, without the U ordering used
            // on click.
            dtgComandaPortata.ItemsSource = comandaSelezionata.CP.OrderBy((ConsegnaPortata o) => o.DescrizioneConNote).OrderBy((ConsegnaPortata o) => o.Po.TP.D).ToList();
            _ = PopolaComande(null);
        }
    }

    private void bntEvadiComandaParziale_Click(object sender, RoutedEventArgs e)
    {
        // Runs only for a selected order and a confirmed dialog; each checked course is sent to
        // the server as its own call, all with one timestamp.
        if (comandaSelezionata != null && new WndConfermaEvasioneComanda().ShowDialog() is bool value && value)
        {
            List<ConsegnaPortata> consegnePortate = [.. comandaSelezionata.CP];
            DateTime date = DateTime.Now;
            foreach (ConsegnaPortata item in consegnePortate)
            {
                // A checked course that was already delivered is sent again and gets the new
                // timestamp.
                if (PortateSelezionatePerEvasione.Contains(item.I))
                {
                    DataAccessManager.ConsegnaPortataManager.EvadiConsegnaPortata(item.I, date);
                    item.DC = date;
                }
            }
            _ = PopolaComande(null);
            // With 3 courses of which 2 were checked, 1 is still undelivered, so the order stays
            // selected and the grid is rebound; if none remain, everything is deselected.
            if (comandaSelezionata.CP.Where(o => !o.DC.HasValue).Any())
            {
                PortateSelezionatePerEvasione.Clear();
                dtgComandaPortata.ItemsSource = comandaSelezionata.CP.OrderBy((ConsegnaPortata o) => o.DescrizioneConNote).OrderBy((ConsegnaPortata o) => o.Po.TP.D).ToList();
            }
            else
            {
                DeselezionaTutto();
            }
        }
    }

    /// <summary>
    /// Clears the detail grid, the checked rows, every card's highlight and the info label.
    /// </summary>
    private void DeselezionaTutto()
    {
        dtgComandaPortata.ItemsSource = null;
        comandaSelezionata = null;
        PortateSelezionatePerEvasione.Clear();
        foreach (object child in wrpPortate.Children)
        {
            ((UCComanda)child).Unselect();
        }
        lblNumeroCoperti.Visibility = Visibility.Hidden;
    }

    /// <summary>
    /// Manual print: an order printed for the first time takes the next NumeroStampa and records
    /// it, and a reprint reuses the recorded number. The course ticket prints either way, while
    /// beverage and pizza tickets print only when routed to the cook station and the order has
    /// some.
    /// </summary>
    private void bntStampaComanda_Click(object sender, RoutedEventArgs e)
    {
        if (comandaSelezionata != null)
        {
            if (!ComandeStampate.ContainsKey(comandaSelezionata.I))
            {
                Prints.PrintComandaPortata(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                if (SettingsManager.StampeSetting.StampaBevande && SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Cuoco && comandaSelezionata.CB.Count != 0)
                {
                    Prints.PrintComandaBevanda(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                }
                if (SettingsManager.StampeSetting.StampaPizze && SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Cuoco && comandaSelezionata.CPz.Count != 0)
                {
                    Prints.PrintComandaPizza(comandaSelezionata, NumeroStampa, comandaSelezionata.C.Cop.Count);
                }
                ComandeStampate.Add(comandaSelezionata.I, NumeroStampa);
                NumeroStampa++;
            }
            else
            {
                Prints.PrintComandaPortata(comandaSelezionata, ComandeStampate[comandaSelezionata.I], comandaSelezionata.C.Cop.Count);
                if (SettingsManager.StampeSetting.StampaBevande && SettingsManager.StampeSetting.PostazioneBevande == (int)EPostazione.Cuoco && comandaSelezionata.CB.Count != 0)
                {
                    Prints.PrintComandaBevanda(comandaSelezionata, ComandeStampate[comandaSelezionata.I], comandaSelezionata.C.Cop.Count);
                }
                if (SettingsManager.StampeSetting.StampaPizze && SettingsManager.StampeSetting.PostazionePizze == (int)EPostazione.Cuoco && comandaSelezionata.CPz.Count != 0)
                {
                    Prints.PrintComandaPizza(comandaSelezionata, ComandeStampate[comandaSelezionata.I], comandaSelezionata.C.Cop.Count);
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
        // The timer is stopped before the window closes so no new tick starts for a closed window.
        tmrUpdatePortate.Dispose();
        ControlsUtility.ChiudiFinestra(this, true);
    }

    /// <summary>
    /// Checking this box unchecks the ingredient box, and the ingredient box does the same in
    /// reverse, so at most one is checked.
    /// </summary>
    private void chkAbilitaDisabilitaPortate_Click(object sender, RoutedEventArgs e)
    {
        if (((CheckBox)sender).IsChecked.Value)
        {
            chkAbilitaDisabilitaIngredienti.IsChecked = false;
        }
    }

    private void OnAbilitaDisabilita(object sender, RoutedEventArgs e)
    {
        Portata portata = (Portata)((CheckBox)sender).DataContext;
        // The flag is set before the try, so after a failed save the object keeps the new value
        // while the error message is shown.
        portata.A = ((CheckBox)sender).IsChecked.Value;
        try
        {
            portata.UM = DateTime.Now;
            // Saved on the server first, then in the local store; if the server call throws, the
            // local store is not updated.
            DataAccessManager.PortataManager.Modify(portata);
            PortataManager.Update(portata.GetLocal());
        }
        catch (Exception ex)
        {
            _ = MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
    }

    private void SearchPortate()
    {
        // The outer orderby is a stable sort over a list already sorted by name, so items are
        // grouped by course type D and sorted by name within each type.
        dtgPortate.ItemsSource = (from o in PortataManagerProxy.GetAllLocal(txtCercaPortate.Text).OrderBy((Portata o) => o.N).ToList()
                                  orderby o.TP.D
                                  select o).ToList();
    }

    private void txtCercaPortate_TextChanged(object sender, TextChangedEventArgs e)
    {
        SearchPortate();
    }

    private void chkAbilitaDisabilitaIngredienti_Click(object sender, RoutedEventArgs e)
    {
        if (((CheckBox)sender).IsChecked.Value)
        {
            chkAbilitaDisabilitaPortate.IsChecked = false;
        }
    }

    private void OnAbilitaDisabilitaIngrediente(object sender, RoutedEventArgs e)
    {
        Ingrediente ingrediente = (Ingrediente)((CheckBox)sender).DataContext;
        ingrediente.A = ((CheckBox)sender).IsChecked.Value;
        try
        {
            ingrediente.UM = DateTime.Now;
            DataAccessManager.IngredienteManager.Modify(ingrediente);
            IngredienteManager.Update(ingrediente.GetLocal());
        }
        catch (Exception ex)
        {
            _ = MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
    }

    private void SearchIngredienti()
    {
        // Filters the local ingredients by the search text and sorts them by D.
        dtgIngredienti.ItemsSource = IngredienteManagerProxy.GetAllLocal(txtCercaIngredienti.Text).OrderBy((Ingrediente o) => o.D).ToList();
    }

    private void txtCercaIngredienti_TextChanged(object sender, TextChangedEventArgs e)
    {
        SearchIngredienti();
    }

    private void PopolaTavoli(TavoliAsporti tavoliAsporti)
    {
        _ = Dispatcher.BeginInvoke(DispatcherPriority.Input, () =>
        {
            // UpdateTavoli is read when the queued work runs, so a box unchecked in the meantime
            // stops the update.
            if (UpdateTavoli)
            {
                ucConti.PopolaTavoli(tavoliAsporti);
            }
        });
    }

    /// <summary>
    /// Swaps in the updated copies of orders that belong to the modified conto and are already
    /// held, then refreshes with the tables supplied by the event; orders not held are left for
    /// PopolaComande to fetch.
    /// </summary>
    private void RefreshComande(object sender, ContoModificatoEventArgs e)
    {
        // Under the refresh lock, so a timer refresh does not merge into the list meanwhile.
        lock (isRefreshing)
        {
            if (e.Conto != null)
            {
                foreach (Comanda comanda in e.Conto.Com)
                {
                    Comanda comandaPresente = Comande.Where((Comanda o) => o.I == comanda.I).SingleOrDefault();
                    if (comandaPresente != null)
                    {
                        // The incoming order is linked back to the event's conto, which is where
                        // the cover count and takeaway data are read from.
                        comanda.C = e.Conto;
                        _ = Comande.Remove(comandaPresente);
                        Comande.Add(comanda);
                        // Re-sorted by D after each swap, because Add puts the replacement at the
                        // end.
                        Comande = [.. Comande.OrderBy((Comanda o) => o.D)];
                    }
                }
            }
        }
        // Passing the event's tables means PopolaComande does not fetch them again, and the
        // returned tables are not passed to ucConti here.
        _ = PopolaComande(e.TavoliAsporti);
    }

    private void ChkConto_Click(object sender, RoutedEventArgs e)
    {
        UpdateTavoli = ((CheckBox)sender).IsChecked.Value;
        if (UpdateTavoli)
        {
            // Turning the panel on fills it at once instead of waiting up to 35 s for the next
            // tick.
            ucConti.PopolaTavoli(null);
        }
    }

    /// <summary>
    /// Both warehouse buttons open the same modal window for menu items; they differ only in
    /// IsScaricaMagazzino.
    /// </summary>
    private void btnCaricaMagazzino_Click(object sender, RoutedEventArgs e)
    {
        WndMagazzino wndMagazzino = new()
        {
            IsPortata = true,
            IsScaricaMagazzino = false
        };
        wndMagazzino.Mostra();
        _ = wndMagazzino.ShowDialog();
    }

    private void btnScaricaMagazzino_Click(object sender, RoutedEventArgs e)
    {
        WndMagazzino wndMagazzino = new()
        {
            IsPortata = true,
            IsScaricaMagazzino = true
        };
        wndMagazzino.Mostra();
        _ = wndMagazzino.ShowDialog();
    }

    private void btnNuovaOrdinazione_Click(object sender, RoutedEventArgs e)
    {
        // The tablet window is modal, so the refresh runs after it closes and picks up the order
        // just entered, with tables included when the panel is on.
        _ = new WndTablet(true).ShowDialog();
        PopolaTavoli(PopolaComande(null));
    }

    private void btnLinkToSite_Click(object sender, RoutedEventArgs e)
    {
        // UseShellExecute is needed on .NET Core and later so a URL opens in the default browser.
        _ = Process.Start(new ProcessStartInfo(Strings.UrlSito)
        {
            UseShellExecute = true
        });
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the timer is released; the null check covers a call before the constructor has assigned
    /// it.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            tmrUpdatePortate?.Dispose();
        }
    }
}
