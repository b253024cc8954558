/*
 * A WPF window for taking orders on a tablet. The user picks a table or the takeaway button and
 * sees the unpaid part of that bill. They then pick courses, pizzas and drinks from searchable
 * grids into removable panels, review a summary, and confirm. Confirming builds Conto, Comanda and
 * delivery entities from the panels and saves them through DataAccessManager. Only one grid is
 * visible at a time, and the click handlers move between them by toggling Visibility.
 * TavoloSelezionato and Asporto decide which target every step works on, and tavoliContoApertoTmp
 * carries the save result into the next rebuild of the table buttons. A one-minute timer also
 * rebuilds those buttons while the table grid is showing. SingolaOrdinazione decides whether
 * confirm and cancel close the window or clear it for another order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.Settings.Base;
using Presentation.Tablet.UserControls;
using Presentation.Utilities;
using Presentation.Resources;

namespace Presentation.Tablet
{
    public partial class WndTablet : IDisposable
    {
        /// <summary>
        /// Holds the list returned by the last ContoManager Add or Modify call. PopolaTavoli uses
        /// it once instead of querying and then sets it back to null. So only the first rebuild
        /// after a confirm reads it, and every later timer tick or reset asks ContoManager again.
        /// </summary>
        List<TavoloConConto> tavoliContoApertoTmp;
        /// <summary>
        /// Backing field for TavoliAttivi; null until the property is first read.
        /// </summary>
        private List<Tavolo> _tavoliAttivi;

        /// <summary>
        /// Loaded lazily on first read from TavoloManagerProxy.GetAllAttiviLocal and then reused
        /// for the whole life of the window. Tables activated after that first read therefore never
        /// get a button in this window.
        /// </summary>
        private List<Tavolo> TavoliAttivi
        {
            get
            {
                if (_tavoliAttivi == null)
                {
                    _tavoliAttivi = TavoloManagerProxy.GetAllAttiviLocal();
                }
                return _tavoliAttivi;
            }
        }

        /// <summary>
        /// Number of the table being ordered for. It is null when nothing is chosen or when
        /// takeaway is chosen. GeneraOrdinazione and the table branch of the confirm handler call
        /// .Value on it, so they depend on btnTavolo_Click having set it first.
        /// </summary>
        private int? TavoloSelezionato { get; set; }

        /// <summary>
        /// True while the takeaway target is chosen. btnTavolo_Click, btnTavoloAsporto_Click and
        /// ResetSchermataTavoli always set this together with TavoloSelezionato, so at most one of
        /// the two targets is active at a time.
        /// </summary>
        private bool Asporto { get; set; }

        /// <summary>
        /// When true, a confirmed or cancelled order closes the window through Esci. When false,
        /// ResetTutto clears the window so the next order can start.
        /// </summary>
        private bool SingolaOrdinazione { get; set; }

        /// <summary>
        /// Thread-pool timer that drives UpdateGui; both Esci and Dispose dispose it.
        /// </summary>
        private readonly Timer tmrUpdateTavoli;
        /// <summary>
        /// Period in milliseconds: 60 * 1000 = 60000, so one table refresh per minute.
        /// </summary>
        private readonly int intervalloAggiornamento = 60 * 1000;

        /// <summary>
        /// The flag is stored before anything else so that the later handlers read the value passed
        /// by the caller.
        /// </summary>
        public WndTablet(bool SingolaOrdinazione)
        {
            this.SingolaOrdinazione = SingolaOrdinazione;

            InitializeComponent();

            // A due time of 0 makes the first callback fire at once. UpdateGui only posts work to
            // the Dispatcher, so the table buttons are actually built after this constructor
            // returns and the UI thread is free, not while the window is being constructed.
            tmrUpdateTavoli = new Timer(UpdateGui, null, 0, intervalloAggiornamento);

            // The covers counter is a Label whose content is later read with int.Parse, so it must
            // always hold a plain integer text; "0" is the starting value.
            txtNumeroCoperti.Content = "0";
            // Fills the three product grids using whatever text the search boxes hold at this
            // point.
            BindGriglie();
            InizializzaStringhe();
        }

        /// <summary>
        /// Imposta i testi dei controlli della finestra
        /// </summary>
        private void InizializzaStringhe()
        {
            lblTavoli.Content = Strings.WndTabletLblTavoli;
            lblNomeCliente.Content = Strings.WndTabletlblNomeCliente;
            lblAsporto.Content = Strings.WndAmministrazione_Statistiche_LnsAsporto;
            lblOraAsporto.Content = Strings.WndTabletlblOraAsporto;
            lblTelefonoAsporto.Content = Strings.WndTabletlblTelefonoAsporto;
            lblIndirizzoAsporto.Content = Strings.WndTabletlblIndirizzoAsporto;
            lblCoperti.Content = Strings.WndTabletLblCoperti;
            btnAnnulla.Content = Strings.BtnAnnulla;
            btnTavoliPortate.Content = Strings.WndTabletBtnTavoliPortate;
            lblBevande.Content = Strings.WndTabletLblBevande;
            lblPortate.Content = Strings.WndTabletLblPortate;
            btnPortateTavoli.Content = Strings.WndTabletBtnPortateTavoli;
            btnBevandeRiepilogo.Content = Strings.WndTabletBtnBevandeRiepilogo;

            // When the pizzeria station is off, the pizza grid and its summary options are
            // collapsed. The course/drink navigation buttons then get captions for a direct jump,
            // which matches btnPortateBevande_Click and btnBevandePortate_Click skipping the pizza
            // grid in that case.
            if (SettingsManager.VarieSetting.AbilitaPostazionePizzeria)
            {
                lblPizze.Content = Strings.WndTabletLblPizze;
                btnPizzePortate.Content = Strings.WndTabletBtnPizzePortate;
                btnPizzeBevande.Content = Strings.WndTabletBtnPizzeBevande;
                lblPizza2Gusti.Content = Strings.Pizza2Gusti;
                btnPortateBevande.Content = Strings.WndTabletBtnPortatePizza;
                btnBevandePortate.Content = Strings.WndTabletBtnBevandePizza;
            }
            else
            {
                grdPizze.Visibility = Visibility.Collapsed;
                grbRiepilogoChkPizze.Visibility = Visibility.Collapsed;
                btnPortateBevande.Content = Strings.WndTabletBtnPortateBevande;
                btnBevandePortate.Content = Strings.WndTabletBtnBevandePortate;
            }

            lblRiepilogo.Content = Strings.WndTabletLblRiepilogo;
            lblBtnInviaComanda.Content = Strings.WndTabletBtnInviaComanda;
            lblBtnAnnullaComanda.Content = Strings.WndTabletBtnAnnullaComanda;
            btnRiepilogoBevande.Content = Strings.WndTabletBtnRiepilogoBevande;
            lblHeaderGrbPortate.Content = Strings.Portate;
            lblHeaderGrbBevande.Content = Strings.Bevande;
            lblHeaderGrbPizza.Content = Strings.Pizze;
            chkEvasaPortate.Content = Strings.GiaProcessata;
            chkEvasaBevande.Content = Strings.GiaProcessata;
            chkEvasaPizze.Content = Strings.GiaProcessata;
            chkStampaPortate.Content = Strings.StampaAutomatica;
            chkStampaBevande.Content = Strings.StampaAutomatica;
            chkStampaPizze.Content = Strings.StampaAutomatica;
        }

        /// <summary>
        /// Popola le griglie di portate, bevande e pizze
        /// </summary>
        private void BindGriglie()
        {
            // Each search replaces its grid's ItemsSource, so calling it again fully refreshes
            // that grid.
            SearchPortate();
            SearchBevande();
            SearchPizze();
        }

        /// <summary>
        /// Cerca le portate attive in base al testo inserito
        /// </summary>
        private void SearchPortate()
        {
            // OrderBy is a stable sort, so the second OrderBy becomes the main key. Items end up
            // grouped by the TP.D text, and within a group they keep the N order from the first
            // call. For example, names "b","a" of type "x" and "a" of type "w" come out as w/a,
            // x/a, x/b. Both keys are compared lower-cased.
            dtgPortate.ItemsSource = PortataManagerProxy.GetAllAttiveLocalByNome(txtCercaPortata.Text)
                                                        .OrderBy(o => o.N.ToLower())
                                                        .OrderBy(o => o.TP.D.ToLower());
        }

        /// <summary>
        /// Cerca le bevande attive in base al testo inserito
        /// </summary>
        private void SearchBevande()
        {
            // Same ordering as SearchPortate: grouped by the TB.D text, then by N within each
            // group, both lower-cased.
            dtgBevande.ItemsSource = BevandaManagerProxy.GetAllAttiveLocalByNome(txtCercaBevanda.Text)
                                                        .OrderBy(o => o.N.ToLower())
                                                        .OrderBy(o => o.TB.D.ToLower());
        }

        /// <summary>
        /// Cerca le pizze attive in base al testo inserito
        /// </summary>
        private void SearchPizze()
        {
            // Same stable two-step ordering: TP.D groups first, N inside each group.
            dtgPizze.ItemsSource = PizzaManagerProxy.GetAllAttiveLocalByNome(txtCercaPizza.Text)
                                                    .OrderBy(o => o.N.ToLower())
                                                    .OrderBy(o => o.TP.D.ToLower());
        }

        /// <summary>
        /// Aggiorna la UI dei tavoli
        /// </summary>
        /// <param name="stateInfo">L'info di stato del timer</param>
        private void UpdateGui(object stateInfo)
        {
            // The Timer calls back on a thread-pool thread, and WPF elements may only be touched
            // on the Dispatcher thread, so the refresh is posted there instead of run directly.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                // Aggiorna la UI solo se la griglia dei tavoli è visibile
                // Gli altri non vengono aggiornati perchè non viene mai dato il comando di aggiornare i tavoli
                if (grdTavoli.Visibility == Visibility.Visible)
                {
                    PopolaTavoli();
                }
            }));
        }

        /// <summary>
        /// Mostra la griglia delle portate
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnTavoliPortate_Click(object sender, RoutedEventArgs e)
        {
            // Forward chain: tables, then courses, then pizzas (pizzeria on) or drinks, then
            // summary. Each button hides its own grid and shows the next one.
            grdTavoli.Visibility = Visibility.Hidden;
            grdPortate.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Mostra la griglia dei tavoli
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnPortateTavoli_Click(object sender, RoutedEventArgs e)
        {
            // Back from courses to tables. The selected target and the panels already filled are
            // kept.
            grdTavoli.Visibility = Visibility.Visible;
            grdPortate.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Popola la pagina con i tavoli attivi
        /// </summary>
        private void PopolaTavoli()
        {
            // Every refresh discards all buttons and creates new ones. Selection state and click
            // subscriptions therefore live only on the new buttons built below.
            wrpTavoli.Children.Clear();

            // Se vi sono conti aperti temporanei usali
            // Fa in modo che il tablet veda i tavoli aggiornati
            // Anche quando ha appena inserito una comanda e non
            // Nei Wnd del webserver
            List<TavoloConConto> tavoliAsportoConConto;
            // A pending save result is used once and cleared. Otherwise the current open bills are
            // fetched from ContoManager for this user.
            if (tavoliContoApertoTmp != null)
            {
                tavoliAsportoConConto = tavoliContoApertoTmp;
                tavoliContoApertoTmp = null;
            }
            else
            {
                tavoliAsportoConConto = DataAccessManager.ContoManager.GetTavoliAsportoConConto(SettingsManager.IdUtente);
            }

            // The entry with NumT equal to -1 holds the takeaway totals. It is taken out of the
            // list and kept for the takeaway button at the end, so the per-table lookup below only
            // sees table entries.
            var conto = tavoliAsportoConConto.Where(o => o.NumT == -1).FirstOrDefault();
            if (conto != null)
            {
                tavoliAsportoConConto.Remove(conto);
            }         

            // One button per active table, in the order of TavoliAttivi.
            foreach (var tavolo in TavoliAttivi)
            {
                UCTavolo btn;
                // The name-plus-number label is used only when the setting allows it and the table
                // actually has a non-blank name; otherwise the button shows just the number.
                if (SettingsManager.VarieSetting.VisualizzaNomiTavoli && !string.IsNullOrWhiteSpace(tavolo.N))
                {
                    btn = new UCTavolo
                    {
                        NomeTavolo = tavolo.NumeroENome
                    };
                }
                else
                {
                    btn = new UCTavolo
                    {
                        NumeroTavolo = tavolo.Num
                    };
                }
         
                // SingleOrDefault throws InvalidOperationException if two entries share the same
                // NumT. A table with no entry keeps the button defaults, meaning no open bill.
                var tavoloConConto = tavoliAsportoConConto.Where(o => o.NumT == tavolo.Num).SingleOrDefault();
                if (tavoloConConto != null)
                {
                    btn.ContoAperto = true;
                    btn.Totale = tavoloConConto.T;
                    btn.NumeroCoperti = tavoloConConto.NumC;
                }

                // Colora is called only after the bill fields are assigned, so it works with their
                // final values.
                btn.Colora();
                // The subscription is made on each fresh button, since the old buttons and their
                // handlers were cleared at the top.
                btn.TavoloClick += btnTavolo_Click;

                // Keeps the highlight across the minute refresh. The int is compared with the
                // nullable selection, so nothing matches when TavoloSelezionato is null.
                if (tavolo.Num == TavoloSelezionato)
                {
                    btn.Select();
                }

                wrpTavoli.Children.Add(btn);
            }

            // The takeaway button is always added, last in the panel, even when no takeaway bill
            // is open. In that case Totale and NumeroCoperti keep their defaults.
            UCTavolo btnAsporto = new() { Asporto = true };

            if (conto != null)
            {
                btnAsporto.Totale = conto.T;
                btnAsporto.NumeroCoperti = conto.NumC;
            }

            btnAsporto.Colora();

            btnAsporto.TavoloClick += btnTavoloAsporto_Click;

            // Restores the takeaway highlight after a rebuild, the same way tables are re-selected
            // above.
            if (Asporto)
            {
                btnAsporto.Select();
            }

            wrpTavoli.Children.Add(btnAsporto);
        }

        /// <summary>
        /// Avviene quando si clicca su un tavolo
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul tavolo</param>
        /// <param name="e">Info sull'evento di click sul tavolo</param>
        private void btnTavolo_Click(object sender, EventArgs e)
        {
            // The TavoloClick event passes the table number as its sender, which is unboxed here.
            // Any other sender type would throw InvalidCastException.
            Asporto = false;
            TavoloSelezionato = (int)sender;

            grdNominativoAsporto.Visibility = Visibility.Hidden;
            stpCoperti.Visibility = Visibility.Visible;

            // GeneraOrdinazione reads TavoloSelezionato, so the number must be set first. It fills
            // the summary panel and returns the open bill, or null, which MostraContoTavolo then
            // uses for the covers count and the highlight.
            MostraContoTavolo(GeneraOrdinazione());

            // Navigation and cancel are enabled only once a target exists. ResetSchermataTavoli
            // disables them again.
            btnTavoliPortate.IsEnabled = true;
            btnAnnulla.IsEnabled = true;
        }

        /// <summary>
        /// Mostra il conto nel summary della comanda
        /// </summary>
        /// <param name="conto">Il conto di cui visualizzare il sommario</param>
        private void MostraContoTavolo(Conto conto)
        {
            // Posted at ApplicationIdle priority, so it runs after the Dispatcher has finished its
            // pending higher-priority work.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
                                                                                                  {
                                                                                                      if (conto != null)
                                                                                                      {
                                                                                                          // Shows every cover on the bill, including those
                                                                                                          // with P set. The confirm handler later compares the
                                                                                                          // counter against the same Cop.Count, so unchanged
                                                                                                          // input adds or removes nothing.
                                                                                                          txtNumeroCoperti.Content = conto.Cop.Count.ToString();
                                                                                                      }
                                                                                                      else
                                                                                                      {
                                                                                                          txtNumeroCoperti.Content = "0";
                                                                                                      }

                                                                                                      // Each child is cast to UCTavolo, which matches what
                                                                                                      // PopolaTavoli puts in this panel.
                                                                                                      foreach (UCTavolo btn in wrpTavoli.Children)
                                                                                                      {
                                                                                                          // The takeaway button is skipped by the number test
                                                                                                          // and so always falls through to Unselect here.
                                                                                                          if (!btn.Asporto)
                                                                                                          {
                                                                                                              if (btn.NumeroTavolo == TavoloSelezionato)
                                                                                                              {
                                                                                                                  btn.Select();
                                                                                                                  continue;
                                                                                                              }
                                                                                                          }

                                                                                                          btn.Unselect();
                                                                                                      }
                                                                                                  }));
        }

        /// <summary>
        /// Avviene quando si clicca su un tavolo d'asporto
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul tavolo</param>
        /// <param name="e">Info sull'evento di click sul tavolo</param>
        private void btnTavoloAsporto_Click(object sender, EventArgs e)
        {
            // Switching to takeaway clears any table number, keeping the two targets exclusive.
            Asporto = true;
            TavoloSelezionato = null;

            // Takeaway orders ask for a name, time, phone and address instead of a covers count,
            // so the two input areas swap.
            grdNominativoAsporto.Visibility = Visibility.Visible;
            stpCoperti.Visibility = Visibility.Hidden;

            txtNominativoDestinatario.Focus();

            // Unlike the table path, the highlight is updated right away rather than posted to the
            // Dispatcher.
            foreach (UCTavolo btn in wrpTavoli.Children)
            {
                if (btn.Asporto)
                {
                    btn.Select();
                }
                else
                {
                    btn.Unselect();
                }
            }
            // Fills the summary panel with every open takeaway bill, not only one, because
            // takeaway bills are not tied to a single button.
            MostraContiAsporto();

            btnTavoliPortate.IsEnabled = true;
            btnAnnulla.IsEnabled = true;
        }

        /// <summary>
        /// Mostra i conti asporto nel summary della comanda
        /// </summary>
        private void MostraContiAsporto()
        {
            // The panel is emptied first so that each call shows only the current takeaway bills.
            stpOrdinazione.Children.Clear();

            // One summary block per open takeaway account of this user. An empty list leaves the
            // panel blank.
            List<Asporto> listaAsporto = DataAccessManager.AsportoManager.GetAllContoAperto(SettingsManager.IdUtente);
            if (listaAsporto.Count != 0)
            {
                foreach (Asporto asporto in listaAsporto)
                {
                    Conto conto = asporto.C;

                    decimal totale = 0;

                    // Only the first comanda of each takeaway bill is shown. First throws
                    // InvalidOperationException if Com is empty, so each takeaway bill is expected
                    // to hold at least one comanda.
                    var comanda = conto.Com.First();

                    var listaConsegnePortate = comanda.CP.Where(o => o.NonPagata).ToList();
                    var listaConsegneBevande = comanda.CB.Where(o => o.NonPagata).ToList();
                    var listaConsegnePizze = comanda.CPz.Where(o => o.NonPagata).ToList();

                    // A bill whose lines are all paid gets no block at all, not even its customer
                    // header.
                    if (listaConsegnePortate.Count != 0 || listaConsegneBevande.Count != 0 || listaConsegnePizze.Count != 0)
                    {
                        StackPanel stpComanda = stpOrdinazione.GeneraStackPanelComanda();

                        // The customer name is written at font size 24. Time, phone and address
                        // follow only when they are non-empty.
                        stpComanda.AddLabelToStackPanel(Strings.UtilityPrint_PrintComanda_AsportoPer, string.Empty, asporto.N, 24);

                        if (!string.IsNullOrEmpty(asporto.O))
                        {
                            stpComanda.AddLabelToStackPanel(Strings.WndTabletlblOraAsporto, string.Empty, asporto.O);
                        }

                        if (!string.IsNullOrEmpty(asporto.T))
                        {
                            stpComanda.AddLabelToStackPanel(Strings.WndTabletlblTelefonoAsporto, string.Empty, asporto.T);
                        }

                        if (!string.IsNullOrEmpty(asporto.In))
                        {
                            stpComanda.AddLabelToStackPanel(Strings.WndTabletlblIndirizzoAsporto, string.Empty, asporto.In);
                        }

                        // MostraComanda writes the item lines and adds their amounts into totale
                        // through the ref argument, so totale holds the items sum after this call.
                        stpComanda.MostraComanda(comanda.Cam, listaConsegnePortate, listaConsegnePizze, listaConsegneBevande, ref totale);

                        stpComanda.AddLabelToStackPanel("");

                        bool conSconti = false;                   

                        // Only surcharge and discount are applied to takeaway bills. The service
                        // percentage and cover charge used in GeneraOrdinazione are not applied
                        // here.
                        if (conto.Sovr != null)
                        {
                            conSconti = true;
                            stpComanda.AddLabelToStackPanel(conto.DSovr + ":", string.Empty, " " + conto.Sovr + " " + SettingsManager.VarieSetting.Valuta);
                            totale += conto.Sovr.Value;
                        }

                        if (conto.Sc != null)
                        {
                            conSconti = true;
                            stpComanda.AddLabelToStackPanel(Strings.WndMostraContoSconto, string.Empty, "-" + conto.Sc + " " + SettingsManager.VarieSetting.Valuta);
                            // The discount never drives the total below zero: totale 12.00 with Sc
                            // 15.00 gives 0, while totale 20.00 with Sc 5.00 gives 15.00.
                            totale = (totale - conto.Sc) > 0 ? totale - conto.Sc.Value : 0;
                        }

                        // The separator bar appears only when at least one surcharge or discount
                        // line was written above the total.
                        if (conSconti)
                        {
                            stpComanda.AddHorizontalBarToStackPanel();
                        }

                        stpComanda.AddLabelToStackPanel(Strings.WndTablet_GeneraOrdinazione_Totale, string.Empty, totale + " " + SettingsManager.VarieSetting.Valuta, 24);
                    }
                }
            }
        }

        /// <summary>
        /// Avviene quando si clicca sul pulsante per annullare la creazione della comanda
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante per annullare</param>
        /// <param name="e">Info sull'evento di click sul pulsante per annullare</param>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            // Cancels only the target choice and the covers and takeaway fields; panels already
            // filled with products are kept.
            ResetSchermataTavoli();
        }

        /// <summary>
        /// Avviene quando si clicca sul tasto per sottrarre il numero di coperti
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante per sottrarre</param>
        /// <param name="e">Info sull'evento di click sul pulsante per sottrarre</param>
        private void btnMeno_Click(object sender, RoutedEventArgs e)
        {
            // Reads the covers label back as a number. The counter stops at 0, so a click at 0
            // changes nothing.
            int numeroCoperti = int.Parse(txtNumeroCoperti.Content.ToString());
            if (numeroCoperti > 0)
            {
                numeroCoperti--;
                txtNumeroCoperti.Content = numeroCoperti.ToString();
            }
        }

        /// <summary>
        /// Avviene quando si clicca sul tasto per aggiungere il numero di coperti
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante per aggiungere</param>
        /// <param name="e">Info sull'evento di click sul pulsante per aggiungere</param>
        private void btnPiu_Click(object sender, RoutedEventArgs e)
        {
            // No upper limit; each click adds one cover to the label read by the confirm handler.
            int numeroCoperti = int.Parse(txtNumeroCoperti.Content.ToString());
            numeroCoperti++;
            txtNumeroCoperti.Content = numeroCoperti.ToString();
        }

        /// <summary>
        /// Genera l'ordinazionea corrente (sommario)
        /// </summary>
        private Conto GeneraOrdinazione()
        {
            stpOrdinazione.Children.Clear();

            // TavoloSelezionato.Value throws if no table is chosen. When the table has no unpaid
            // bill, conto is null, the summary stays empty and null is returned.
            Conto conto = DataAccessManager.ContoManager.GetNonSaldatoByTavolo(SettingsManager.IdUtente, TavoloSelezionato.Value);
            if (conto != null)
            {
                decimal totale = 0;

                // Counts only the comande actually shown, so fully paid comande leave no gaps:
                // shown blocks are numbered 1, 2, 3.
                int numeroComanda = 1;

                // Comande are listed oldest first by D. Only lines with NonPagata set are kept,
                // and comande without such lines are skipped.
                foreach (Comanda comanda in conto.Com.OrderBy(o => o.D))
                {
                    List<ConsegnaPortata> listaConsegnePortate = comanda.CP.Where(o => o.NonPagata).ToList();
                    List<ConsegnaBevanda> listaConsegneBevande = comanda.CB.Where(o => o.NonPagata).ToList();
                    List<ConsegnaPizza> listaConsegnePizze = comanda.CPz.Where(o => o.NonPagata).ToList();
                    if (listaConsegnePortate.Count != 0 || listaConsegneBevande.Count != 0 || listaConsegnePizze.Count != 0)
                    {
                        StackPanel stpComanda = stpOrdinazione.GeneraStackPanelComanda();

                        stpComanda.AddLabelToStackPanel(Strings.WndTablet_GeneraOrdinazione_ComandaN + numeroComanda, 24);

                        stpComanda.MostraComanda(comanda.Cam, listaConsegnePortate, listaConsegnePizze, listaConsegneBevande, ref totale);

                        numeroComanda++;
                    }
                }

                // The final block collects charges and the grand total below all comanda blocks.
                StackPanel stpContoFinale = stpOrdinazione.GeneraStackPanelComanda();

                bool conSconti = false;

                if (SettingsManager.CopertoServizioSetting.ServizioAttivo)
                {
                    // Service is a percentage of the items total only, rounded to two decimals.
                    // Items 45.00 at 10 percent gives 4.50, so the total becomes 49.50. Covers and
                    // surcharge are added after this and are not part of the base.
                    decimal importo = Math.Round(totale * (SettingsManager.CopertoServizioSetting.PercentualeServizio) / 100, 2);
                    if (importo > 0)
                    {
                        conSconti = true;
                        stpContoFinale.AddLabelToStackPanel(Strings.WndMostraContoServizio, string.Empty, importo + " " + SettingsManager.VarieSetting.Valuta);
                        totale += importo;
                    }
                }

                if (SettingsManager.CopertoServizioSetting.CopertoAttivo)
                {
                    // Only covers with P false are charged: four covers, one of them with P set,
                    // at 2.00 each give x3 and 6.00.
                    int numeroCoperti = conto.Cop.Count(o => o.P == false);
                    if (numeroCoperti > 0)
                    {
                        conSconti = true;
                        decimal importo = numeroCoperti * SettingsManager.CopertoServizioSetting.CostoCoperto;                       
                        stpContoFinale.AddLabelToStackPanel(Strings.WndMostraContoCoperto, "x" + numeroCoperti, importo + " " + SettingsManager.VarieSetting.Valuta);
                        totale += importo;
                    }
                }

                // The surcharge is added as a flat amount after service and covers, using the
                // DSovr text as its label.
                if (conto.Sovr != null)
                {
                    conSconti = true;
                    stpContoFinale.AddLabelToStackPanel(conto.DSovr + ":", string.Empty, " " + conto.Sovr + " " + SettingsManager.VarieSetting.Valuta);
                    totale += conto.Sovr.Value;
                }

                if (conto.Sc != null)
                {
                    conSconti = true;
                    stpContoFinale.AddLabelToStackPanel(Strings.WndMostraContoSconto, string.Empty, "-" + conto.Sc + " " + SettingsManager.VarieSetting.Valuta);
                    // Discount comes last and is clamped at zero. Items 30.00, service 10 percent
                    // 3.00 and two covers at 1.50 give 36.00; a discount of 40.00 then shows 0,
                    // while a discount of 6.00 shows 30.00.
                    totale = (totale - conto.Sc) > 0 ? totale - conto.Sc.Value : 0;
                }

                if (conSconti)
                {
                    stpContoFinale.AddHorizontalBarToStackPanel();
                }

                // The grand total is written at font size 24 followed by the currency from
                // settings.
                stpContoFinale.AddLabelToStackPanel(Strings.WndTablet_GeneraOrdinazione_Totale, string.Empty, totale + " " + SettingsManager.VarieSetting.Valuta, 24);
            }
            // Returned so btnTavolo_Click can pass the bill on to MostraContoTavolo.
            return conto;
        }

        /// <summary>
        /// Controlla che l'input sia corretto
        /// </summary>
        private void txtOraAsporto_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox t = (TextBox)sender;
            // Handled = true blocks the keystroke. IsTextNotAllowed blocks text with no digit, so
            // only digits get through. Once the box holds two characters, nothing more is accepted.
            e.Handled = t.Text.Length == 2 ? true : IsTextNotAllowed(e.Text);
        }

        /// <summary>
        /// Controlla che l'input sia corretto
        /// </summary>
        private void txtTelefonoAsporto_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox t = (TextBox)sender;
            // Same rule as the hour box, with a limit of 15 characters for the phone number.
            e.Handled = t.Text.Length == 15 ? true : IsTextNotAllowed(e.Text);
        }

        /// <summary>
        /// Returns true (block) when the text contains no digit, so callers assign it to Handled.
        /// </summary>
        private static bool IsTextNotAllowed(string text)
        {
            // The pattern matches one digit anywhere in the text, so "7" and "a7" pass while "a"
            // is rejected. The result is negated so callers can assign it straight to Handled.
            Regex regex = new Regex("[0-9]");
            return !regex.IsMatch(text);
        }

        /// <summary>
        /// Aggiunge la portata selezionata alla lista delle portate della comanda
        /// Resetta il datagrid delle portate
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di cambiamento di selezione</param>
        /// <param name="e">Info sugli elementi selezionati</param>
        private void dtgPortate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // UnselectAll below raises SelectionChanged again with no selected item; this null
            // check ignores that second event. Clearing the selection also lets the same row be
            // picked again.
            if (dtgPortate.SelectedItem != null)
            {
                // Each pick adds its own UCPortata, so picking the same dish twice gives two
                // panels that are configured separately.
                UCPortata uc = new UCPortata();
                uc.ShowPortata((Portata)dtgPortate.SelectedItem);
                // The panel raises RimuoviClick with itself as the sender, which
                // RimuoviPortataClick uses to find what to remove.
                uc.RimuoviClick += RimuoviPortataClick;
                wrpPortate.Children.Add(uc);
                dtgPortate.UnselectAll();
            }
        }

        /// <summary>
        /// Aggiorna il gruppo di portate
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di modifica del testo</param>
        /// <param name="e">Info sull'evento di modifica del testo</param>
        private void txtCercaPortata_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The grid is re-queried on every keystroke using the new filter text.
            SearchPortate();
        }

        /// <summary>
        /// Rimuove la portata in base al bottone cliccato
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click per rimuovere</param>
        /// <param name="e">Info sull'evento di click per rimuovere</param>
        private void RimuoviPortataClick(object sender, EventArgs e)
        {
            // The sender is the UCPortata that raised RimuoviClick; it is taken out of the panel
            // that GetComanda reads.
            wrpPortate.Children.Remove((UCPortata)sender);
        }

        /// <summary>
        /// Mostra la griglia delle pizze o delle bevande
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnPortateBevande_Click(object sender, RoutedEventArgs e)
        {
            grdPortate.Visibility = Visibility.Hidden;
            // With the pizzeria station on, courses lead to pizzas; otherwise they lead straight
            // to drinks.
            if (SettingsManager.VarieSetting.AbilitaPostazionePizzeria)
            {
                grdPizze.Visibility = Visibility.Visible;
            }
            else
            {
                grdBevande.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Aggiunge la pizza selezionata alla lista delle pizze della comanda
        /// Resetta il datagrid delle pizze
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di cambiamento di selezione</param>
        /// <param name="e">Info sugli elementi selezionati</param>
        private void dtgPizze_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same pattern as dtgPortate_SelectionChanged: the null check ignores the event raised
            // by UnselectAll.
            if (dtgPizze.SelectedItem != null)
            {
                UCPizza uc = new UCPizza();
                uc.ShowPizza((Pizza)dtgPizze.SelectedItem);
                uc.RimuoviClick += RimuoviPizzaClick;
                wrpPizze.Children.Add(uc);
                dtgPizze.UnselectAll();
            }
        }

        /// <summary>
        /// Rimuove la pizza in base al bottone cliccato
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click per rimuovere</param>
        /// <param name="e">Info sull'evento di click per rimuovere</param>
        private void RimuoviPizzaClick(object sender, EventArgs e)
        {
            // Cast to UIElement, not UCPizza, because this panel holds both UCPizza and
            // UCPizzaDoppia, and both use this handler.
            wrpPizze.Children.Remove((UIElement)sender);
        }

        /// <summary>
        /// Aggiorna il gruppo di pizze
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di modifica del testo</param>
        /// <param name="e">Info sull'evento di modifica del testo</param>
        private void txtCercaPizza_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchPizze();
        }

        /// <summary>
        /// Mostra la griglia delle portate
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnPizzePortate_Click(object sender, RoutedEventArgs e)
        {
            // Back from pizzas to courses.
            grdPizze.Visibility = Visibility.Hidden;
            grdPortate.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Mostra la griglia delle bevande
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnPizzeBevande_Click(object sender, RoutedEventArgs e)
        {
            // Forward from pizzas to drinks.
            grdPizze.Visibility = Visibility.Hidden;
            grdBevande.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Mostro la finestra per la selezione delle pizze
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di selezione</param>
        /// <param name="e">Le info sull'evento</param>
        private void btnPizza2Gusti_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the picker closes and returns a nullable bool.
            WndSelezionaPizze wnd = new WndSelezionaPizze();
            var result = wnd.ShowDialog();
            // Only an explicit true result is accepted; false or null leaves the panel unchanged.
            if (result.HasValue && result.Value)
            {
                // Both halves must be chosen before a two-flavour panel is added to the pizza
                // panel.
                if (wnd.Pizza1 != null && wnd.Pizza2 != null)
                {
                    UCPizzaDoppia uc = new UCPizzaDoppia();
                    uc.ShowPizza(wnd.Pizza1, wnd.Pizza2);
                    uc.RimuoviClick += RimuoviPizzaClick;
                    wrpPizze.Children.Add(uc);
                }
            }
        }

        /// <summary>
        /// Aggiunge la bevanda selezionata alla lista delle bevande della comanda
        /// Resetta il datagrid delle bevande
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di cambiamento di selezione</param>
        /// <param name="e">Info sugli elementi selezionati</param>
        private void dtgBevande_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same pattern as dtgPortate_SelectionChanged: the null check ignores the event raised
            // by UnselectAll.
            if (dtgBevande.SelectedItem != null)
            {
                UCBevanda uc = new UCBevanda();
                uc.ShowBevanda((Bevanda)dtgBevande.SelectedItem);
                uc.RimuoviClick += RimuoviBevandaClick;
                wrpBevande.Children.Add(uc);
                dtgBevande.UnselectAll();
            }
        }

        /// <summary>
        /// Aggiorna il gruppo di bevande
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di modifica del testo</param>
        /// <param name="e">Info sull'evento di modifica del testo</param>
        private void txtCercaBevanda_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The drinks grid is re-queried on every change of its search text.
            SearchBevande();
        }

        /// <summary>
        /// Rimuove la bevanda in base al bottone cliccato
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click per rimuovere</param>
        /// <param name="e">Info sull'evento di click per rimuovere</param>
        private void RimuoviBevandaClick(object sender, EventArgs e)
        {
            // The sender is the UCBevanda that raised RimuoviClick.
            wrpBevande.Children.Remove((UCBevanda)sender);
        }

        /// <summary>
        /// Mostra la griglia delle pizze o delle portate
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnBevandePortate_Click(object sender, RoutedEventArgs e)
        {
            // Going back from drinks leads to pizzas when the pizzeria station is on, and to
            // courses otherwise.
            if (SettingsManager.VarieSetting.AbilitaPostazionePizzeria)
            {
                grdPizze.Visibility = Visibility.Visible;
            }
            else
            {
                grdPortate.Visibility = Visibility.Visible;
            }
            grdBevande.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Mostra la griglia del riepilogo comanda
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnBevandeRiepilogo_Click(object sender, RoutedEventArgs e)
        {
            // The summary is rebuilt each time this grid is opened, so it always reflects the
            // panels as they are now.
            grdRiepilogo.Visibility = Visibility.Visible;
            grdBevande.Visibility = Visibility.Hidden;

            GeneraRiepilogo();
        }

        /// <summary>
        /// Genera il riepilogo della comanda per poi inviarla
        /// </summary>
        private void GeneraRiepilogo()
        {
            // The summary panel is emptied first so that repeated visits do not stack old content.
            stpRiepilogo.Children.Clear();

            string riepilogoIntestazione;
            if (Asporto)
            {
                // The time is built only when the hour box is filled. A single-digit minute is
                // padded, so hour "20" and minute "5" give "20:05". Minutes typed without an hour
                // are ignored.
                string ora = null;
                if (!string.IsNullOrWhiteSpace(txtOraAsporto.Text))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(txtOraAsporto.Text);
                    if (!string.IsNullOrWhiteSpace(txtMinutiAsporto.Text))
                    {
                        sb.Append(':');
                        sb.Append(txtMinutiAsporto.Text.Length == 1 ? "0" + txtMinutiAsporto.Text : txtMinutiAsporto.Text);
                    }
                    ora = sb.ToString();
                }
                // The header puts the time on the same line as the customer name and adds phone
                // and address on new lines, each only when non-blank.
                riepilogoIntestazione = Strings.WndTablet_GeneraRiepilogo_AsportoPer + txtNominativoDestinatario.Text + (string.IsNullOrEmpty(ora) ? string.Empty : " - " + Strings.WndTabletlblOraAsporto + " " + ora) +
                                        (string.IsNullOrWhiteSpace(txtTelefonoAsporto.Text) ? string.Empty : "\n" + Strings.WndTabletlblTelefonoAsporto + " " + txtTelefonoAsporto.Text) +
                                        (string.IsNullOrWhiteSpace(txtIndirizzoAsporto.Text) ? string.Empty : "\n" + Strings.WndTabletlblIndirizzoAsporto + " " + txtIndirizzoAsporto.Text);
            }
            else
            {
                // Looks up the chosen number among the cached active tables so that a table with a
                // name can show it.
                Tavolo tavolo = TavoliAttivi.Find(o => o.Num == TavoloSelezionato);
                if (tavolo != null && !string.IsNullOrWhiteSpace(tavolo.N))
                {
                    // Se il tavolo ha un nome visualizzammorlo
                    riepilogoIntestazione = Strings.WndTablet_GeneraRiepilogo_TavoloN + tavolo.NumeroENome + Strings.WndTablet_GeneraRiepilogo_Coperti + txtNumeroCoperti.Content;
                }
                else
                {
                    // Altrimenti mostra solo il numero
                    riepilogoIntestazione = Strings.WndTablet_GeneraRiepilogo_TavoloN + TavoloSelezionato + Strings.WndTablet_GeneraRiepilogo_Coperti + txtNumeroCoperti.Content;
                }
            }

            // The header uses font size 28, above the item lines.
            stpRiepilogo.AddLabelToStackPanel(riepilogoIntestazione, 28);

            // Builds an unsaved comanda from the current panels only. The lines already on the
            // bill are not part of this summary.
            Comanda comandaRiepilogo = GetComandaForRiepilogo();

            // Only entries with P false are listed. MostraComanda accumulates the total through
            // the ref argument.
            var postazioneCucina = comandaRiepilogo.CP.Where(o => !o.P).ToList();
            var postazioneBevande = comandaRiepilogo.CB.Where(o => !o.P).ToList();
            var postazionePizza = comandaRiepilogo.CPz.Where(o => !o.P).ToList();

            // When nothing is selected, only the header is shown and no total line is written.
            if (postazioneCucina.Count != 0 || postazioneBevande.Count != 0 || postazionePizza.Count != 0)
            {
                decimal totale = 0;
                // The waiter passed to MostraComanda is the one from settings, the same value
                // GetComanda stores in Cam.
                stpRiepilogo.MostraComanda(SettingsManager.Cameriere, postazioneCucina, postazionePizza, postazioneBevande, ref totale);

                stpRiepilogo.AddLabelToStackPanel("\n" + Strings.WndTablet_GeneraOrdinazione_Totale, string.Empty, "\n" + totale + " " + SettingsManager.VarieSetting.Valuta, 24);
            }
        }

        /// <summary>
        /// Mostra la griglia delle bevande
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnRiepilogoBevande_Click(object sender, RoutedEventArgs e)
        {
            // Back from the summary to drinks; panels and target stay as they are.
            grdRiepilogo.Visibility = Visibility.Hidden;
            grdBevande.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resetta tutto o chiede di annullare la comanda corrente
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnAnnullaTutto_Click(object sender, RoutedEventArgs e)
        {
            // Confirmation dialog, because this discards everything picked for the current order.
            WndMessageBox msgBox = new()
            {
                FinestraDiConferma = true,
                Testo = Strings.ConfermaAnnullamentoComanda
            };
            msgBox.MostraMessaggio();
            // ShowDialog returns a nullable bool; comparing with true treats both false and null
            // as declining.
            if (msgBox.ShowDialog() == true)
            {
                if (SingolaOrdinazione)
                {
                    Esci();
                }
                else
                {
                    ResetTutto();
                }
            }
        }

        /// <summary>
        /// Conferma la comanda e resetta tutto
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnConfermaComanda_Click(object sender, RoutedEventArgs e)
        {
            Conto conto;
            // There are three save paths. Takeaway always creates a new bill. A table without an
            // open bill creates one. A table with an open bill is modified in place.
            if (Asporto)
            {
                // Same time formatting as GeneraRiepilogo, so the summary shows exactly what gets
                // saved: "9" and "5" become "9:05".
                string ora = null;
                if (!string.IsNullOrWhiteSpace(txtOraAsporto.Text))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(txtOraAsporto.Text);
                    if (!string.IsNullOrWhiteSpace(txtMinutiAsporto.Text))
                    {
                        sb.Append(':');
                        sb.Append(txtMinutiAsporto.Text.Length == 1 ? "0" + txtMinutiAsporto.Text : txtMinutiAsporto.Text);
                    }
                    ora = sb.ToString();
                }

                Asporto asporto = new Asporto
                {
                    N = txtNominativoDestinatario.Text,
                    O = ora,
                    T = txtTelefonoAsporto.Text,
                    In = txtIndirizzoAsporto.Text
                };

                // The bill points to the takeaway data both by object (A) and by its id (IdA),
                // which is read from asporto.I at this point.
                conto = new Conto
                {
                    IdU = SettingsManager.IdUtente,
                    A = asporto,
                    IdA = asporto.I,
                };


                asporto.IdU = SettingsManager.IdUtente;
                asporto.UM = DateTime.Now;

                // GetComanda takes conto.I as the comanda's IdC, so the bill object must exist
                // before the comanda is built.
                Comanda comanda = GetComanda(conto);
                conto.Com.Add(comanda);

                // The returned list is kept for the next PopolaTavoli call. ResetTutto triggers
                // that call through ResetSchermataTavoli, so the buttons show the new bill without
                // another query.
                tavoliContoApertoTmp = DataAccessManager.ContoManager.Add(conto);
            }
            else
            {
                // TavoloSelezionato.Value requires a chosen table, and btnTavolo_Click guarantees
                // one on this path.
                conto = DataAccessManager.ContoManager.GetNonSaldatoByTavoloNoComande(SettingsManager.IdUtente, TavoloSelezionato.Value);
                if (conto == null)
                {
                    // Nuova comanda
                    Guid idTavolo = DataAccessManager.TavoloManager.GetByNumero(SettingsManager.IdUtente, TavoloSelezionato.Value).I;

                    // A new bill for the table, keyed by the table id that TavoloManager returns
                    // for this user and number.
                    conto = new Conto
                    {
                        IdT = idTavolo,
                        IdU = SettingsManager.IdUtente
                    };

                    // One Coperto per unit of the counter, each linked to this bill's id; a
                    // counter of 0 adds none.
                    int numeroCoperti = int.Parse(txtNumeroCoperti.Content.ToString());
                    for (int i = 0; i < numeroCoperti; i++)
                    {
                        conto.Cop.Add(
                            new Coperto
                            {
                                IdC = conto.I,
                                IdU = SettingsManager.IdUtente
                            });
                    }

                    // The single comanda built from the panels is attached before the bill is
                    // saved in one Add call.
                    conto.Com.Add(GetComanda(conto));

                    tavoliContoApertoTmp = DataAccessManager.ContoManager.Add(conto);
                }
                else
                {
                    // Difference between the covers on screen and the covers already on the bill:
                    // 5 on screen and 3 stored gives 2, and 1 on screen and 3 stored gives -2.
                    int valore = int.Parse(txtNumeroCoperti.Content.ToString()) - conto.Cop.Count;
                    if (valore != 0)
                    {
                        if (valore > 0)
                        {
                            for (int i = 0; i < valore; i++)
                            {
                                // Extra covers are saved one at a time through CopertoManager and
                                // are not added to conto.Cop here.
                                DataAccessManager.CopertoManager.Add(
                                    new Coperto
                                    {
                                        IdC = conto.I,
                                        IdU = SettingsManager.IdUtente
                                    });
                            }
                        }
                        else
                        {
                            // For -2 the loop runs for i = -2 and -1, removing the first cover
                            // with P false each time. Once no such cover is left, later passes
                            // remove nothing, so covers with P set always stay.
                            for (int i = valore; i < 0; i++)
                            {
                                Coperto coperto = conto.Cop.Where(o => !o.P).FirstOrDefault();

                                if (coperto != null)
                                {
                                    DataAccessManager.CopertoManager.Remove(coperto.I);
                                    conto.Cop.Remove(coperto);
                                }
                            }
                        }
                    }

                    // Aggiorna la comanda corrente
                    conto.Com.Clear();
                    // Com was emptied just above, so the bill sent to Modify carries only the
                    // comanda built from the current panels.
                    conto.Com.Add(GetComanda(conto));

                    // As in the other branches, the result is kept for the next table rebuild.
                    tavoliContoApertoTmp = DataAccessManager.ContoManager.Modify(conto);
                }
            }

            // After any save, a single-order window closes; otherwise the screen is cleared for
            // the next order.
            if (SingolaOrdinazione)
            {
                Esci();
            }
            else
            {
                ResetTutto();
            }
        }

        /// <summary>
        /// Genera la comanda a partire dalle portate e bevande
        /// </summary>
        /// <returns>la comanda con i dati delle portate e bevande</returns>
        private Comanda GetComanda(Conto conto)
        {
            // Header of the comanda to be saved. The three print flags store the inverse of the
            // auto-print boxes, so each flag is true when its box is unticked.
            Comanda comanda = new Comanda
            {
                IdC = conto.I,
                D = DateTime.Now,
                Cam = SettingsManager.Cameriere,
                IdU = SettingsManager.IdUtente,
                CPS = !chkStampaPortate.IsChecked.Value,
                CBS = !chkStampaBevande.IsChecked.Value,
                CPzS = !chkStampaPizze.IsChecked.Value
            };

            // Every child is cast to UCPortata, which is the only type dtgPortate_SelectionChanged
            // adds to this panel.
            foreach (UCPortata uc in wrpPortate.Children)
            {
                // Quantity is expanded into separate lines: a panel with Quantita 3 produces three
                // ConsegnaPortata entries with the same dish, note and exit value.
                for (int i = 0; i < uc.Quantita; i++)
                {
                    ConsegnaPortata consegna = new ConsegnaPortata
                    {
                        IdC = comanda.I,
                        IdP = uc.Portata.I,
                        DC = chkEvasaPortate.IsChecked.Value ? DateTime.Now : (DateTime?)null,
                        IdU = SettingsManager.IdUtente
                    };

                    // The same ingredient objects are attached to every unit made from one panel,
                    // and F is cleared on each one first.
                    foreach (Ingrediente ingrediente in uc.Ingredienti)
                    {
                        ingrediente.F = null;
                        consegna.Ing.Add(ingrediente);
                    }

                    foreach (Ingrediente ingrediente in uc.IngredientiRimossi)
                    {
                        ingrediente.F = null;
                        consegna.IngRim.Add(ingrediente);
                    }

                    // Note and exit come from the panel, so every unit of one panel shares them.
                    consegna.N = uc.Note;
                    consegna.U = uc.Uscita;

                    comanda.CP.Add(consegna);
                }
            }

            // The pizza panel holds two control types, so each child is tested with as. A child
            // that is neither type is skipped.
            foreach (UIElement uc in wrpPizze.Children)
            {
                UCPizza ucPizza = uc as UCPizza;
                if (ucPizza != null)
                {
                    // Single pizzas also expand by quantity. The IB flag and the processed
                    // timestamp apply to every unit.
                    for (int i = 0; i < ucPizza.Quantita; i++)
                    {
                        ConsegnaPizza consegna = new ConsegnaPizza
                        {
                            IdC = comanda.I,
                            IdP = ucPizza.Pizza.I,
                            Pz = ucPizza.Pizza,
                            IB = ucPizza.IsBaby,
                            DC = chkEvasaPizze.IsChecked.Value ? DateTime.Now : (DateTime?)null,
                            IdU = SettingsManager.IdUtente
                        };

                        foreach (IngredientePizza ingrediente in ucPizza.Ingredienti)
                        {
                            ingrediente.F = null;
                            consegna.Ing.Add(ingrediente);
                        }

                        foreach (IngredientePizza ingrediente in ucPizza.IngredientiRimossi)
                        {
                            ingrediente.F = null;
                            consegna.IngRim.Add(ingrediente);
                        }

                        consegna.N = ucPizza.Note;
                        consegna.U = ucPizza.Uscita;

                        comanda.CPz.Add(consegna);
                    }
                }
                else
                {
                    UCPizzaDoppia ucPizza2 = uc as UCPizzaDoppia;
                    if (ucPizza2 != null)
                    {
                        for (int i = 0; i < ucPizza2.Quantita; i++)
                        {
                            // A two-flavour pizza becomes two linked entries. The first carries
                            // the bill link, processed time, note and exit; the second carries
                            // only its pizza, ingredients and user, and is reached through CP2 and
                            // IdCP2. IB is not set on either half.
                            ConsegnaPizza consegna1 = new ConsegnaPizza
                            {
                                IdC = comanda.I,
                                IdP = ucPizza2.Pizza1.I,
                                Pz = ucPizza2.Pizza1,
                                DC = chkEvasaPizze.IsChecked.Value ? DateTime.Now : (DateTime?)null,
                                IdU = SettingsManager.IdUtente
                            };

                            foreach (IngredientePizza ingrediente in ucPizza2.Ingredienti1)
                            {
                                ingrediente.F = null;
                                consegna1.Ing.Add(ingrediente);
                            }

                            foreach (IngredientePizza ingrediente in ucPizza2.IngredientiRimossi1)
                            {
                                ingrediente.F = null;
                                consegna1.IngRim.Add(ingrediente);
                            }

                            ConsegnaPizza consegna2 = new ConsegnaPizza
                            {
                                IdP = ucPizza2.Pizza2.I,
                                Pz = ucPizza2.Pizza2,
                                IdU = SettingsManager.IdUtente
                            };

                            foreach (IngredientePizza ingrediente in ucPizza2.Ingredienti2)
                            {
                                ingrediente.F = null;
                                consegna2.Ing.Add(ingrediente);
                            }

                            foreach (IngredientePizza ingrediente in ucPizza2.IngredientiRimossi2)
                            {
                                ingrediente.F = null;
                                consegna2.IngRim.Add(ingrediente);
                            }

                            // Only consegna1 is added to CPz below, so consegna2 reaches the bill
                            // solely through this link.
                            consegna1.IdCP2 = consegna2.I;
                            consegna1.CP2 = consegna2;
                            consegna1.N = ucPizza2.Note;
                            consegna1.U = ucPizza2.Uscita;

                            comanda.CPz.Add(consegna1);
                        }
                    }
                }
            }

            // Drinks expand by quantity too. The note is stored on each unit, and there are no
            // ingredient lists.
            foreach (UCBevanda uc in wrpBevande.Children)
            {
                for (int i = 0; i < uc.Quantita; i++)
                {
                    // The processed timestamp is set only when the drinks "already processed" box
                    // is ticked; otherwise DC stays null.
                    ConsegnaBevanda consegna = new ConsegnaBevanda
                    {
                        IdC = comanda.I,
                        IdB = uc.Bevanda.I,
                        DC = chkEvasaBevande.IsChecked.Value ? DateTime.Now : (DateTime?)null,
                        N = uc.Note,
                        IdU = SettingsManager.IdUtente
                    };

                    comanda.CB.Add(consegna);
                }
            }

            return comanda;
        }

        /// <summary>
        /// Builds the display-only comanda used by GeneraRiepilogo from the same panels as
        /// GetComanda. Unlike GetComanda it attaches the product objects (Po, Pz, B). It leaves out
        /// the bill id, waiter, processed timestamps and print flags, and nothing here is saved.
        /// </summary>
        private Comanda GetComandaForRiepilogo()
        {
            Comanda comanda = new Comanda
            {
                D = DateTime.Now,
                IdU = SettingsManager.IdUtente
            };

            foreach (UCPortata uc in wrpPortate.Children)
            {
                for (int i = 0; i < uc.Quantita; i++)
                {
                    // Po is attached so the summary can read the dish data straight from each
                    // line.
                    ConsegnaPortata consegna = new ConsegnaPortata
                    {
                        IdC = comanda.I,
                        IdP = uc.Portata.I,
                        Po = uc.Portata,
                        IdU = SettingsManager.IdUtente
                    };

                    foreach (Ingrediente ingrediente in uc.Ingredienti)
                    {
                        ingrediente.F = null;
                        consegna.Ing.Add(ingrediente);
                    }

                    foreach (Ingrediente ingrediente in uc.IngredientiRimossi)
                    {
                        ingrediente.F = null;
                        consegna.IngRim.Add(ingrediente);
                    }

                    consegna.N = uc.Note;
                    consegna.U = uc.Uscita;

                    comanda.CP.Add(consegna);
                }
            }

            // Same handling of single and two-flavour pizza panels as in GetComanda, without
            // timestamps.
            foreach (UIElement uc in wrpPizze.Children)
            {
                UCPizza ucPizza = uc as UCPizza;
                if (ucPizza != null)
                {
                    for (int i = 0; i < ucPizza.Quantita; i++)
                    {
                        ConsegnaPizza consegna = new ConsegnaPizza
                        {
                            IdC = comanda.I,
                            IdP = ucPizza.Pizza.I,
                            Pz = ucPizza.Pizza,
                            IB = ucPizza.IsBaby,
                            IdU = SettingsManager.IdUtente
                        };

                        foreach (IngredientePizza ingrediente in ucPizza.Ingredienti)
                        {
                            ingrediente.F = null;
                            consegna.Ing.Add(ingrediente);
                        }

                        foreach (IngredientePizza ingrediente in ucPizza.IngredientiRimossi)
                        {
                            ingrediente.F = null;
                            consegna.IngRim.Add(ingrediente);
                        }

                        consegna.N = ucPizza.Note;
                        consegna.U = ucPizza.Uscita;

                        comanda.CPz.Add(consegna);
                    }
                }
                else
                {
                    UCPizzaDoppia ucPizza2 = uc as UCPizzaDoppia;
                    if (ucPizza2 != null)
                    {
                        for (int i = 0; i < ucPizza2.Quantita; i++)
                        {
                            ConsegnaPizza consegna1 = new ConsegnaPizza
                            {
                                IdC = comanda.I,
                                IdP = ucPizza2.Pizza1.I,
                                Pz = ucPizza2.Pizza1,
                                IdU = SettingsManager.IdUtente
                            };

                            foreach (IngredientePizza ingrediente in ucPizza2.Ingredienti1)
                            {
                                ingrediente.F = null;
                                consegna1.Ing.Add(ingrediente);
                            }

                            foreach (IngredientePizza ingrediente in ucPizza2.IngredientiRimossi1)
                            {
                                ingrediente.F = null;
                                consegna1.IngRim.Add(ingrediente);
                            }

                            ConsegnaPizza consegna2 = new ConsegnaPizza
                            {
                                IdP = ucPizza2.Pizza2.I,
                                Pz = ucPizza2.Pizza2,
                                IdU = SettingsManager.IdUtente
                            };

                            foreach (IngredientePizza ingrediente in ucPizza2.Ingredienti2)
                            {
                                ingrediente.F = null;
                                consegna2.Ing.Add(ingrediente);
                            }

                            foreach (IngredientePizza ingrediente in ucPizza2.IngredientiRimossi2)
                            {
                                ingrediente.F = null;
                                consegna2.IngRim.Add(ingrediente);
                            }

                            consegna1.IdCP2 = consegna2.I;
                            consegna1.CP2 = consegna2;
                            consegna1.N = ucPizza2.Note;
                            consegna1.U = ucPizza2.Uscita;

                            comanda.CPz.Add(consegna1);
                        }
                    }
                }
            }

            foreach (UCBevanda uc in wrpBevande.Children)
            {
                for (int i = 0; i < uc.Quantita; i++)
                {
                    // B is attached for display, the drinks counterpart of Po and Pz above.
                    ConsegnaBevanda consegna = new ConsegnaBevanda
                    {
                        IdC = comanda.I,
                        IdB = uc.Bevanda.I,
                        B = uc.Bevanda,
                        N = uc.Note,
                        IdU = SettingsManager.IdUtente
                    };

                    comanda.CB.Add(consegna);
                }
            }

            return comanda;
        }

        /// <summary>
        /// Ticking "already processed" forces auto-print off and locks it. Unticking unlocks the
        /// box but leaves it unticked, so auto-print stays off until it is ticked again.
        /// </summary>
        private void ChkEvasaPortate_Click(object sender, RoutedEventArgs e)
        {
            if (chkEvasaPortate.IsChecked.Value)
            {
                chkStampaPortate.IsChecked = false;
                chkStampaPortate.IsEnabled = false;
            }
            else
            {
                chkStampaPortate.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same lock rule for the drinks boxes.
        /// </summary>
        private void ChkEvasaBevande_Click(object sender, RoutedEventArgs e)
        {
            if (chkEvasaBevande.IsChecked.Value)
            {
                chkStampaBevande.IsChecked = false;
                chkStampaBevande.IsEnabled = false;
            }
            else
            {
                chkStampaBevande.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same lock rule for the pizza boxes.
        /// </summary>
        private void chkEvasaPizze_Click(object sender, RoutedEventArgs e)
        {
            if (chkEvasaPizze.IsChecked.Value)
            {
                chkStampaPizze.IsChecked = false;
                chkStampaPizze.IsEnabled = false;
            }
            else
            {
                chkStampaPizze.IsEnabled = true;
            }
        }

        /// <summary>
        /// Chiude la pagina corrente
        /// </summary>
        /// <param name="sender">Chi ha mandato l'evento di click sul pulsante</param>
        /// <param name="e">Info sull'evento di click</param>
        private void btnEsci_Click(object sender, RoutedEventArgs e)
        {
            // Closing by button takes the same path as a single-order confirm or cancel.
            Esci();
        }

        /// <summary>
        /// Esce dalla pagina corrente
        /// </summary>
        private void Esci()
        {
            // The timer is disposed before the window closes, so no later tick posts a
            // PopolaTavoli call for a closed window.
            tmrUpdateTavoli.Dispose();
            ControlsUtility.ChiudiFinestra(this, true);
        }

        /// <summary>
        /// Resetta tutti i controlli nelle varie griglie
        /// </summary>
        private void ResetTutto()
        {
            // Discards every picked product panel so that the next order starts empty.
            wrpBevande.Children.Clear();
            wrpPortate.Children.Clear();
            wrpPizze.Children.Clear();

            // Returns to the table grid. The summary grid is hidden; if the user was already on
            // another grid, that grid keeps its own visibility value.
            grdTavoli.Visibility = Visibility.Visible;
            grdRiepilogo.Visibility = Visibility.Hidden;

            // This rebuilds the table buttons through PopolaTavoli, which also uses up any pending
            // tavoliContoApertoTmp left by the confirm.
            ResetSchermataTavoli();

            // Clearing the search boxes raises TextChanged when the text actually changes, which
            // re-queries the grids without a filter.
            txtCercaPortata.Text = string.Empty;
            txtCercaBevanda.Text = string.Empty;
            txtCercaPizza.Text = string.Empty;

            // Setting IsChecked in code does not raise Click, so the Evasa click handlers do not
            // run here. That is why the print boxes are reset explicitly below.
            chkEvasaBevande.IsChecked = false;
            chkEvasaPortate.IsChecked = false;
            chkEvasaPizze.IsChecked = false;

            // A processed box locked auto-print; unticked again, it unlocks it.
            chkStampaPortate.IsChecked = true;
            chkStampaBevande.IsChecked = true;
            chkStampaPizze.IsChecked = true;
            chkStampaPortate.IsEnabled = true;
            chkStampaBevande.IsEnabled = true;
            chkStampaPizze.IsEnabled = true;
        }

        /// <summary>
        /// Resetta la UI dei tavoli
        /// </summary>
        private void ResetSchermataTavoli()
        {
            // Every button loses its highlight before the panel is rebuilt.
            foreach (UCTavolo ucTav in wrpTavoli.Children)
            {
                ucTav.Unselect();
            }
            // With no target chosen, navigation and cancel are disabled until a table or takeaway
            // is clicked again.
            btnTavoliPortate.IsEnabled = false;
            btnAnnulla.IsEnabled = false;
            txtNumeroCoperti.Content = "0";
            txtNominativoDestinatario.Text = string.Empty;
            txtOraAsporto.Text = string.Empty;
            txtMinutiAsporto.Text = string.Empty;
            txtTelefonoAsporto.Text = string.Empty;
            txtIndirizzoAsporto.Text = string.Empty;

            // The target state is cleared before PopolaTavoli runs. Otherwise the rebuilt buttons
            // would re-select the old table or the takeaway button.
            Asporto = false;
            TavoloSelezionato = null;
            stpCoperti.Visibility = Visibility.Visible;
            grdNominativoAsporto.Visibility = Visibility.Hidden;
            // Rebuilds the buttons so that totals reflect any save that just happened.
            PopolaTavoli();
            // Empties the bill summary, since no target is chosen any more.
            stpOrdinazione.Children.Clear();
        }

        private void btnLinkToSite_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute must be true for Process.Start to hand a URL to the default browser
            // in .NET Core and later, where it defaults to false.
            Process.Start(new ProcessStartInfo(Strings.UrlSito) {UseShellExecute = true});
        }

        /// <summary>
        /// Dispose il contesto di questa finestra
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern: the managed cleanup runs in Dispose(true), and
            // SuppressFinalize tells the GC no finalizer work is left.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only managed cleanup exists: when disposing is true the refresh timer is disposed; the
        /// null check covers a timer that was never created.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                tmrUpdateTavoli?.Dispose();
            }
        }
    }
}
