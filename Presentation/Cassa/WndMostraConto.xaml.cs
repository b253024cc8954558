/*
 * Shows one bill (Conto) in a window, works out its totals from the items in its orders, and lets
 * the user pay it fully or partly, toggle a discount and a surcharge, delete single items or the
 * whole bill, and print it. MostraConto fills the shared accumulators Totale and Pagato and resets
 * the selection. The checkbox handlers and the cover counter then move amounts into Selezione,
 * whose setter keeps _Residuo and its label current. The settle buttons read those fields and then
 * refresh uCContiAperti with the list the server returns. After a deletion, the bill is reloaded,
 * the grids are rebound and MostraConto runs again, in that order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.Cassa.UserControls;
using Presentation.Resources;
using Presentation.Settings.Base;
using Presentation.Utilities;
using System.Windows.Media;

namespace Presentation.Cassa
{
    public partial class WndMostraConto : Window
    {
        /// <summary>
        /// Control that gets the list returned by the settle calls, through TavoliAsporti and
        /// PopolaTavoli, so its view matches the server after a payment.
        /// </summary>
        private readonly UCContiAperti uCContiAperti;
        /// <summary>
        /// Every handler reads this; GetContoFromServer replaces it with a fresh object after an
        /// item is deleted.
        /// </summary>
        public Conto Conto { get; private set; }
        /// <summary>
        /// Backing fields; _Residuo is also read by btnSaldaParziale_Click to choose between a full
        /// and a partial settlement.
        /// </summary>
        private decimal _Selezione, _Residuo, _ResiduoCoperto;

        /// <summary>
        /// Sum of item costs, plus service and covers for bills without Conto.A; discount and
        /// surcharge are kept out of it and applied wherever a payable amount is needed.
        /// </summary>
        private decimal Totale { get; set; }
        /// <summary>
        /// Amount of items whose P flag is set, plus service on that amount and paid covers; it
        /// stays 0 when Conto.A is set.
        /// </summary>
        private decimal Pagato { get; set; }

        /// <summary>
        /// Cover amount not yet selected for payment; the setter also refreshes lblCoperto, so
        /// assign through the property rather than the field.
        /// </summary>
        private decimal ResiduoCoperto
        {
            get => _ResiduoCoperto;
            set
            {
                _ResiduoCoperto = value;
                lblCoperto.Content = Strings.WndMostraContoResiduo + " " + _ResiduoCoperto.ToString() + SettingsManager.VarieSetting.Valuta;
            }
        }

        /// <summary>
        /// Reads and writes Conto.Sc directly, so assigning it changes the bill object itself; null
        /// hides the label and switches the button caption to "add".
        /// </summary>
        private decimal? Sconto
        {
            get => Conto.Sc;
            set
            {
                Conto.Sc = value;
                if (value != null)
                {
                    lblSconto.Visibility = Visibility.Visible;
                    lblSconto.Content = Strings.WndMostraContoSconto + " " + Conto.Sc.ToString() + SettingsManager.VarieSetting.Valuta;
                    btnAggiungi_Rimuovi_Sconto.Content = Strings.RimuoviSconto;
                }
                else
                {
                    lblSconto.Visibility = Visibility.Hidden;
                    btnAggiungi_Rimuovi_Sconto.Content = Strings.AggiungiSconto;
                }
            }
        }

        /// <summary>
        /// Like Sconto but backed by Conto.Sovr; the label caption comes from Conto.DSovr, so that
        /// must be set before a non-null value is assigned.
        /// </summary>
        private decimal? Sovrapprezzo
        {
            get => Conto.Sovr;
            set
            {
                Conto.Sovr = value;
                if (value != null)
                {
                    lblSovrapprezzo.Visibility = Visibility.Visible;
                    lblSovrapprezzo.Content = Conto.DSovr + ": " + Conto.Sovr.ToString() + SettingsManager.VarieSetting.Valuta;
                    btnAggiungiRimuovi_Sovrapprezzo.Content = Strings.RimuoviSovrapprezzo;
                }
                else
                {
                    lblSovrapprezzo.Visibility = Visibility.Hidden;
                    btnAggiungiRimuovi_Sovrapprezzo.Content = Strings.AggiungiSovrapprezzo;
                }
            }
        }

        /// <summary>
        /// Assigning the selection recomputes the remaining balance; assign through this property
        /// so lblRimasto stays in step.
        /// </summary>
        private decimal Selezione
        {
            get => _Selezione;
            set
            {
                _Selezione = value;
                lblSelezione.Content = Strings.WndMostraContoSelezione + value.ToString() + SettingsManager.VarieSetting.Valuta;
                // E.g. Totale 50, Pagato 10, Sconto 5, no surcharge and selection 20 gives 15; a
                // selection of 40 gives -5, which is clamped to 0 so a full payment is detected.
                decimal residuo = Totale - Pagato - (Sconto ?? 0) + (Sovrapprezzo ?? 0) - value;
                _Residuo = residuo > 0 ? residuo : 0;
                lblRimasto.Content = Strings.WndMostraContoResiduo + " " + _Residuo.ToString() + SettingsManager.VarieSetting.Valuta;
            }
        }

        /// <summary>
        /// Only stores its arguments and sets captions; totals stay at 0 until MostraConto is
        /// called.
        /// </summary>
        public WndMostraConto(UCContiAperti uCContiAperti, Conto Conto)
        {
            InitializeComponent();
            this.Conto = Conto;
            this.uCContiAperti = uCContiAperti;
            InizializzaStringhe();
        }

        private void GetContoFromServer()
        {
            if (Conto.A != null)
            {
                Asporto Asp = DataAccessManager.AsportoManager.Get(Conto.A.I);
                Conto = Asp.C;
                // Reattaches the Asporto so Conto.A stays non-null and MostraConto keeps taking
                // the same branch for the reloaded bill.
                Conto.A = Asp;
            }
            else
            {
                Conto = DataAccessManager.ContoManager.GetNonSaldatoByTavolo(SettingsManager.IdUtente, Conto.T.Num);
            }
        }

        /// <summary>
        /// Sets the fixed captions from the resource strings; run once from the constructor.
        /// </summary>
        private void InizializzaStringhe()
        {
            lblSaldaTutto.Content = Strings.WndMostraContoLblSaldaTutto;
            lblAnnulla.Content = Strings.WndMostraContoLblAnnulla;
            lblSaldoParziale.Content = Strings.WndMostraContoLblSaldoParziale;
            lblStampa.Content = Strings.WndMostraContoLblStampa;
            lblEliminaConto.Content = Strings.EliminaConto;
            grbCoperti.Header = Strings.WndAmministrazione_Statistiche_PltStatisticheCoperti_Title;
            grbSconto.Header = Strings.Sconto;
            grbSovrapprezzo.Header = Strings.Sovrapprezzo;
            lblCopertiDaPagare.Content = Strings.WndMostraContoLblCoperti;
        }

        /// <summary>
        /// Recomputes everything from Conto; does nothing when Conto is null. Accumulators are
        /// reset first because every call, including those after deletions, adds up from scratch.
        /// </summary>
        public void MostraConto()
        {
            if (Conto != null)
            {
                Totale = 0;
                Pagato = 0;
                // The fields are set directly so no setter updates the labels before the totals
                // exist.
                _Selezione = 0;
                _Residuo = 0;

                // Reassigns the same values through the setters only to refresh the discount and
                // surcharge labels and button captions.
                Sconto = Conto.Sc;
                Sovrapprezzo = Conto.Sovr;

                // With Conto.A set there is no partial payment, service or cover: those controls
                // are hidden and every item counts toward Totale whatever its P flag.
                if (Conto.A != null)
                {
                    //Nasconde conti
                    btnSaldaParziale.Visibility = Visibility.Hidden;
                    lblSelezione.Visibility = Visibility.Hidden;
                    lblRimasto.Visibility = Visibility.Hidden;
                    stpCoperti.Visibility = Visibility.Hidden;
                    grbCoperti.Visibility = Visibility.Hidden;
                    lblCoperto.Visibility = Visibility.Hidden;

                    //Popola controlli
                    dtgComandeBevande.Columns[0].Visibility = Visibility.Hidden;
                    dtgComandePortate.Columns[0].Visibility = Visibility.Hidden;
                    dtgComandePizze.Columns[0].Visibility = Visibility.Hidden;
                    lblNumeroTavolo.Content = Strings.WndMostraContoAsportoPer + " " + Conto.A.N;
                    foreach (ConsegnaBevanda ConsComBevanda in Conto.Com.SelectMany(o => o.CB))
                    {
                        Totale += ConsComBevanda.B.C;
                    }
                    foreach (ConsegnaPortata ConsComPortata in Conto.Com.SelectMany(o => o.CP))
                    {
                        Totale += ConsComPortata.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente);
                    }
                    foreach (ConsegnaPizza ConsComPizza in Conto.Com.SelectMany(o => o.CPz))
                    {
                        Totale += ConsComPizza.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente,
                                                        SettingsManager.VarieSetting.PercentualeScontoPizzaBaby);
                    }
                    // E.g. items 30, Sconto 3, Sovrapprezzo 2 shows 29; Totale itself stays 30.
                    lblTotale.Content = Strings.WndMostraContoTot + " " + (Totale - (Sconto ?? 0) + (Sovrapprezzo ?? 0)).ToString() + SettingsManager.VarieSetting.Valuta;
                }
                else
                {
                    // The table name is shown only when the setting allows it and the name is not
                    // blank; otherwise only the number.
                    if(SettingsManager.VarieSetting.VisualizzaNomiTavoli && !string.IsNullOrWhiteSpace(Conto.T.N))
                    {
                        lblNumeroTavolo.Content = Strings.WndMostraContoTavoloN + Conto.T.NumeroENome;
                    }
                    else
                    {
                        lblNumeroTavolo.Content = Strings.WndMostraContoTavoloN + Conto.T.Num.ToString();
                    }

                    // Each item adds its cost to Totale, and also to Pagato when its P flag is
                    // set; the cost scale settings are passed the same way in both sums.
                    foreach (ConsegnaBevanda ConsComBevanda in Conto.Com.SelectMany(o => o.CB))
                    {
                        Totale += ConsComBevanda.B.C;
                        if (ConsComBevanda.P)
                        {
                            Pagato += ConsComBevanda.B.C;
                        }
                    }
                    foreach (ConsegnaPortata ConsComPortata in Conto.Com.SelectMany(o => o.CP))
                    {
                        Totale += ConsComPortata.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente);
                        if (ConsComPortata.P)
                        {
                            Pagato += ConsComPortata.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente);
                        }
                    }
                    foreach (ConsegnaPizza ConsComPizza in Conto.Com.SelectMany(o => o.CPz))
                    {
                        Totale += ConsComPizza.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente,
                                                        SettingsManager.VarieSetting.PercentualeScontoPizzaBaby);
                        if (ConsComPizza.P)
                        {
                            Pagato += ConsComPizza.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente,
                                                            SettingsManager.VarieSetting.PercentualeScontoPizzaBaby);
                        }
                    }

                    // Service is added after the items and before the covers, so covers are never
                    // charged service.
                    if (SettingsManager.CopertoServizioSetting.ServizioAttivo)
                    {
                        // Pagato gains service on its own amount, rounded to 2 decimals; e.g. with
                        // 10%, Totale 40 and Pagato 10 become 44 and 11.
                        Pagato += Math.Round(Pagato * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2);
                        decimal ImportoServizio = Math.Round(Totale * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2);
                        lblServizio.Visibility = Visibility.Visible;
                        lblServizio.Content = Strings.WndMostraContoServizio + " " + ImportoServizio.ToString() + SettingsManager.VarieSetting.Valuta;
                        Totale += ImportoServizio;
                    }
                    // E.g. 4 covers at 2.00 with 2 whose P is set: 8.00 is added to Totale, 4.00
                    // to Pagato, and ResiduoCoperto becomes 4.00.
                    if (SettingsManager.CopertoServizioSetting.CopertoAttivo)
                    {
                        decimal TotaleCopertoDaPagare = Conto.Cop.Count * SettingsManager.CopertoServizioSetting.CostoCoperto;
                        decimal CopertoPagato = Conto.Cop.Where(o => o.P).Count() * SettingsManager.CopertoServizioSetting.CostoCoperto;
                        Pagato += CopertoPagato;

                        lblStatoCoperti.Content = Strings.WndAmministrazione_Statistiche_LblNumeroCoperti + " " + Conto.Cop.Count.ToString() + Strings.WndMostraContoCopertoPagato + " x" + Conto.Cop.Where(o => o.P).Count().ToString()
                                                + " " + CopertoPagato.ToString() + SettingsManager.VarieSetting.Valuta;
                        ResiduoCoperto = TotaleCopertoDaPagare - CopertoPagato;
                        Totale += TotaleCopertoDaPagare;
                    }
                    else
                    {
                        // With covers off the cover controls are hidden and ResiduoCoperto is left
                        // unchanged.
                        stpCoperti.Visibility = Visibility.Hidden;
                        grbCoperti.Visibility = Visibility.Hidden;
                        lblCoperto.Visibility = Visibility.Hidden;
                    }
                    // For these bills the total label shows Totale and Pagato without discount or
                    // surcharge; those appear only in the balance.
                    lblTotale.Content = Strings.WndMostraContoTot + " " + Totale.ToString() + string.Format(Strings.WndMostraContoPagato, SettingsManager.VarieSetting.Valuta) + " " + Pagato.ToString() + SettingsManager.VarieSetting.Valuta;
                    
                    // Resets the cover counter, then sets Selezione to 0, which also recomputes
                    // _Residuo and lblRimasto.
                    txtNumeroCoperti.Content = "0";
                    Selezione = 0;
                }
            }
        }

        /// <summary>
        /// Binds the grid to the items flattened across all orders, ordered by B.N; with no bill
        /// the window closes.
        /// </summary>
        private void dtgComandeBevande_Loaded(object sender, RoutedEventArgs e)
        {
            if (Conto != null)
            {
                dtgComandeBevande.ItemsSource = Conto.Com
                            .Where(o => o.CB.Count > 0).SelectMany(o => o.CB).OrderBy(a => a.B.N);
            }
            else
            {
                ControlsUtility.ChiudiFinestra(this, true);
            }
        }

        /// <summary>
        /// Rows whose P flag is already set get a GreenYellow background.
        /// </summary>
        private void dtgComandeBevande_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if(((ConsegnaBevanda)e.Row.DataContext).P)
            {
                e.Row.Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }

        /// <summary>
        /// Asks for confirmation and, if accepted, removes the row's item on the server by its I.
        /// </summary>
        private void OnDeleteBevanda(object sender, RoutedEventArgs e)
        {
            WndMessageBox msgconferma = new WndMessageBox
            {
                FinestraDiConferma = true,
                Testo = Strings.ConfermaEliminazioneComandaBevanda
            };
            msgconferma.MostraMessaggio();
            if (msgconferma.ShowDialog() == true)
            {
                ConsegnaBevanda toDelete = (ConsegnaBevanda)((Button)sender).DataContext;
                DataAccessManager.ConsegnaBevandaManager.Remove(toDelete.I);

                // Order matters: the bill is reloaded first because RefreshGriglie and MostraConto
                // both read Conto.
                GetContoFromServer();
                RefreshGriglie();
                MostraConto();
            }
        }

        /// <summary>
        /// Writes the checkbox state into the item's P flag and moves the item's cost plus its
        /// rounded service share into or out of Selezione.
        /// </summary>
        private void OnSelezionaBevanda(object sender, RoutedEventArgs e)
        {
            ConsegnaBevanda cbev = (ConsegnaBevanda)((CheckBox)sender).DataContext;
            bool selezionato = ((CheckBox)sender).IsChecked.Value;
            cbev.P = selezionato;

            if (selezionato)
            {
                // E.g. an item of 10.00 with 10% service adds 11.00; without service it adds
                // 10.00.
                Selezione += cbev.B.C + (SettingsManager.CopertoServizioSetting.ServizioAttivo ? Math.Round(cbev.B.C * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2) : 0);
            }
            else
            {
                Selezione -= cbev.B.C + (SettingsManager.CopertoServizioSetting.ServizioAttivo ? Math.Round(cbev.B.C * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2) : 0);
            }
        }

        /// <summary>
        /// Same highlighting as for the other grids, for rows whose P flag is set.
        /// </summary>
        private void dtgComandePortate_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (((ConsegnaPortata)e.Row.DataContext).P)
            {
                e.Row.Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }

        /// <summary>
        /// Same binding as the first grid, ordered by Po.N.
        /// </summary>
        private void dtgComandePortate_Loaded(object sender, RoutedEventArgs e)
        {
            if (Conto != null)
            {
                dtgComandePortate.ItemsSource = Conto.Com
                            .Where(o => o.CP.Count > 0).SelectMany(o => o.CP).OrderBy(a => a.Po.N);
            }
            else
            {
                ControlsUtility.ChiudiFinestra(this, true);
            }
        }

        /// <summary>
        /// Same confirm, delete, reload, rebind and recompute sequence as for the first grid.
        /// </summary>
        private void OnDeletePortata(object sender, RoutedEventArgs e)
        {
            WndMessageBox msgconferma = new WndMessageBox
            {
                FinestraDiConferma = true,
                Testo = Strings.ConfermaEliminazioneComandaPortata
            };
            msgconferma.MostraMessaggio();
            if (msgconferma.ShowDialog() == true)
            {
                ConsegnaPortata toDelete = (ConsegnaPortata)((Button)sender).DataContext;
                DataAccessManager.ConsegnaPortataManager.Remove(toDelete.I);
                
                GetContoFromServer();
                RefreshGriglie();
                MostraConto();
            }
        }

        /// <summary>
        /// Same as OnSelezionaBevanda, using GetCosto with the ingredient cost scale.
        /// </summary>
        private void OnSelezionaPortata(object sender, RoutedEventArgs e)
        {
            ConsegnaPortata cp = (ConsegnaPortata)((CheckBox)sender).DataContext;
            bool selezionato = ((CheckBox)sender).IsChecked.Value;
            cp.P = selezionato;

            if (selezionato)
            {
                Selezione += cp.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente) + 
                    (SettingsManager.CopertoServizioSetting.ServizioAttivo ? Math.Round(cp.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente) * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2) : 0);
            }
            else
            {
                Selezione -= cp.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente) + 
                    (SettingsManager.CopertoServizioSetting.ServizioAttivo ? Math.Round(cp.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente) * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2) : 0);
            }
        }
        
        /// <summary>
        /// Highlights rows whose P flag is set.
        /// </summary>
        private void dtgComandePizze_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (((ConsegnaPizza)e.Row.DataContext).P)
            {
                e.Row.Background = new SolidColorBrush(Colors.GreenYellow);
            }
        }

        /// <summary>
        /// Same binding as the first grid, ordered by Pz.N.
        /// </summary>
        private void dtgComandePizze_Loaded(object sender, RoutedEventArgs e)
        {
            if (Conto != null)
            {
                dtgComandePizze.ItemsSource = Conto.Com
                            .Where(o => o.CPz.Count > 0).SelectMany(o => o.CPz).OrderBy(a => a.Pz.N);
            }
            else
            {
                ControlsUtility.ChiudiFinestra(this, true);
            }
        }

        /// <summary>
        /// Same confirm, delete, reload, rebind and recompute sequence as the other grids.
        /// </summary>
        private void OnDeletePizza(object sender, RoutedEventArgs e)
        {
            WndMessageBox msgconferma = new WndMessageBox
            {
                FinestraDiConferma = true,
                Testo = Strings.ConfermaEliminazioneComandaPizza
            };
            msgconferma.MostraMessaggio();
            if (msgconferma.ShowDialog() == true)
            {
                ConsegnaPizza toDelete = (ConsegnaPizza)((Button)sender).DataContext;
                DataAccessManager.ConsegnaPizzaManager.Remove(toDelete.I);

                GetContoFromServer();
                RefreshGriglie();
                MostraConto();
            }
        }

        /// <summary>
        /// Same as OnSelezionaBevanda; this GetCosto also takes the percentage setting, as in
        /// MostraConto.
        /// </summary>
        private void OnSelezionaPizza(object sender, RoutedEventArgs e)
        {
            ConsegnaPizza cpizz = (ConsegnaPizza)((CheckBox)sender).DataContext;
            bool selezionato = ((CheckBox)sender).IsChecked.Value;
            cpizz.P = selezionato;

            if (selezionato)
            {
                Selezione += cpizz.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente,
                                            SettingsManager.VarieSetting.PercentualeScontoPizzaBaby) + 
                    (SettingsManager.CopertoServizioSetting.ServizioAttivo ? Math.Round(cpizz.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente,
                                            SettingsManager.VarieSetting.PercentualeScontoPizzaBaby) * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2) : 0);
            }
            else
            {
                Selezione -= cpizz.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente,
                                            SettingsManager.VarieSetting.PercentualeScontoPizzaBaby) + 
                    (SettingsManager.CopertoServizioSetting.ServizioAttivo ? Math.Round(cpizz.GetCosto(SettingsManager.VarieSetting.ScalaCostoIngrediente,
                                            SettingsManager.VarieSetting.PercentualeScontoPizzaBaby) * SettingsManager.CopertoServizioSetting.PercentualeServizio / 100, 2) : 0);
            }
        }

        /// <summary>
        /// Closes without settling anything, passing false.
        /// </summary>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, false);
        }

        /// <summary>
        /// Settles the whole bill for Totale minus discount plus surcharge, then shows the list
        /// returned by the server in uCContiAperti.
        /// </summary>
        private void PagaTutto()
        {
            uCContiAperti.TavoliAsporti = DataAccessManager.ContoManager.SaldaConto(Conto.I, Totale - (Sconto ?? 0) + (Sovrapprezzo ?? 0), DateTime.Now);
            uCContiAperti.PopolaTavoli(uCContiAperti.TavoliAsporti);
        }

        /// <summary>
        /// Settles fully and closes with true.
        /// </summary>
        private void btnSaldaConto_Click(object sender, RoutedEventArgs e)
        {
            PagaTutto();            

            ControlsUtility.ChiudiFinestra(this, true);
        }
        
        /// <summary>
        /// When the selection covers the whole balance (_Residuo clamped to 0), a full settlement
        /// is done instead.
        /// </summary>
        private void btnSaldaParziale_Click(object sender, RoutedEventArgs e)
        {
            if (_Residuo == 0)
            {
                PagaTutto();
            }
            else
            {
                DateTime now = DateTime.Now;
                // Sends the bill with the P flags set by the checkboxes and the cover count from
                // the counter, then repopulates uCContiAperti.
                uCContiAperti.TavoliAsporti = DataAccessManager.ContoManager.SaldaContoParziale(Conto, int.Parse(txtNumeroCoperti.Content.ToString()), now);
                uCContiAperti.PopolaTavoli(uCContiAperti.TavoliAsporti);

                //Aggiorna dataconsegna solo dei piatti selezionati
                foreach (Comanda com in Conto.Com)
                {
                    foreach (ConsegnaBevanda Cb in com.CB)
                    {
                        if (Cb.P)
                        {
                            // An existing DC is kept; only items with none get the time used for
                            // the settlement.
                            Cb.DC = Cb.DC == null ? now : Cb.DC;
                        }
                    }
                    foreach (ConsegnaPortata Cp in com.CP)
                    {
                        if (Cp.P)
                        {
                            Cp.DC = Cp.DC == null ? now : Cp.DC;
                        }
                    }
                    foreach (ConsegnaPizza Cpz in com.CPz)
                    {
                        if (Cpz.P)
                        {
                            Cpz.DC = Cpz.DC == null ? now : Cpz.DC;
                        }
                    }
                }
            }

            ControlsUtility.ChiudiFinestra(this, true);
        }

        /// <summary>
        /// Deletes the bill on the server only after a Yes, then closes with true.
        /// </summary>
        private void btnEliminaConto_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(Strings.ConfermaCancellazioneConto, Strings.Conferma, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                DataAccessManager.ContoManager.EliminaConto(Conto.I);
                ControlsUtility.ChiudiFinestra(this, true);
            }
        }        

        /// <summary>
        /// Adds one cover to the partial payment, capped at the number of covers whose P is false;
        /// e.g. with 3 such covers a counter at 3 does nothing.
        /// </summary>
        private void btnPiu_Click(object sender, RoutedEventArgs e)
        {
            int NumeroCoperti = int.Parse(txtNumeroCoperti.Content.ToString()); //Numero da pagare precedentemente

            if (NumeroCoperti < Conto.Cop.Where(o => !o.P).Count())
            {
                NumeroCoperti++;
                // One cover cost moves from ResiduoCoperto into Selezione, so the sum of the two
                // stays the same.
                ResiduoCoperto -= SettingsManager.CopertoServizioSetting.CostoCoperto;
                txtNumeroCoperti.Content = NumeroCoperti.ToString();
                Selezione += SettingsManager.CopertoServizioSetting.CostoCoperto;
            }
        }

        /// <summary>
        /// Removes one cover from the partial payment; the counter never goes below 0.
        /// </summary>
        private void btnMeno_Click(object sender, RoutedEventArgs e)
        {
            int NumeroCoperti = int.Parse(txtNumeroCoperti.Content.ToString());

            if (NumeroCoperti > 0)
            {
                NumeroCoperti--;
                ResiduoCoperto += SettingsManager.CopertoServizioSetting.CostoCoperto;
                txtNumeroCoperti.Content = NumeroCoperti.ToString();
                Selezione -= SettingsManager.CopertoServizioSetting.CostoCoperto;
            }
        }

        /// <summary>
        /// Prints the current bill with the configured logo.
        /// </summary>
        private void btnStampaConto_Click(object sender, RoutedEventArgs e)
        {     
            Prints.PrintConto(Conto, SettingsManager.StampeSetting.Logo);
        }

        /// <summary>
        /// Rebinds all three grids with the same queries as the Loaded handlers; needed after Conto
        /// is replaced, since the old bindings refer to the previous object.
        /// </summary>
        private void RefreshGriglie()
        {
            dtgComandeBevande.ItemsSource = Conto.Com
                            .Where(o => o.CB.Count > 0).SelectMany(o => o.CB).OrderBy(a => a.B.N);
            dtgComandeBevande.UpdateLayout();
            dtgComandePortate.ItemsSource = Conto.Com
                            .Where(o => o.CP.Count > 0).SelectMany(o => o.CP).OrderBy(a => a.Po.N);
            dtgComandePortate.UpdateLayout();
            dtgComandePizze.ItemsSource = Conto.Com
                            .Where(o => o.CPz.Count > 0).SelectMany(o => o.CPz).OrderBy(a => a.Pz.N);
            dtgComandePizze.UpdateLayout();
        }

        /// <summary>
        /// Toggles the discount: a set discount is cleared and null is saved; otherwise WndSconto,
        /// given Totale, supplies a value that is applied and saved.
        /// </summary>
        private void btnAggiungi_Rimuovi_Sconto_Click(object sender, RoutedEventArgs e)
        {
            decimal residuo;

            if (Sconto != null)
            {
                Sconto = null;
                // Only bills with Conto.A show the discount inside the total label; for other
                // bills it only affects the balance below.
                if (Conto.A != null)
                {
                    // Sconto is null by now, so this total is Totale plus any surcharge.
                    lblTotale.Content = Strings.WndMostraContoTot + " " + (Totale + (Sovrapprezzo ?? 0)).ToString() + SettingsManager.VarieSetting.Valuta;
                }
                DataAccessManager.ContoManager.ImpostaSconto(Conto.I, Sconto);
            }
            else
            {
                WndSconto wnd = new WndSconto(Totale);

                if (wnd.ShowDialog() == true)
                {
                    Sconto = wnd.Sconto;
                    DataAccessManager.ContoManager.ImpostaSconto(Conto.I, Sconto);

                    if (Conto.A != null)
                    {
                        lblTotale.Content = Strings.WndMostraContoTot + " " + (Totale - (Sconto ?? 0) + (Sovrapprezzo ?? 0)).ToString() + SettingsManager.VarieSetting.Valuta;
                    }
                }
            }
            // Same formula as the Selezione setter, repeated here because Selezione itself has not
            // changed.
            residuo = Totale - Pagato - (Sconto ?? 0) + (Sovrapprezzo ?? 0) - Selezione;
            _Residuo = residuo > 0 ? residuo : 0;
            lblRimasto.Content = Strings.WndMostraContoResiduo + " " + _Residuo.ToString() + SettingsManager.VarieSetting.Valuta;
        }

        /// <summary>
        /// Toggles the surcharge; WndSovrapprezzo receives Totale and the cover count to work out a
        /// value.
        /// </summary>
        private void btnAggiungiRimuovi_Sovrapprezzo_Click(object sender, RoutedEventArgs e)
        {
            decimal residuo;
            if (Sovrapprezzo == null)
            {
                WndSovrapprezzo wnd = new WndSovrapprezzo(Totale, Conto.Cop.Count);

                if (wnd.ShowDialog() == true)
                {
                    Sovrapprezzo sovrapprezzo = new Sovrapprezzo(wnd.DescrizioneSovrapprezzo, wnd.Sovrapprezzo);
                    // DSovr is set before the Sovrapprezzo property because its setter writes
                    // DSovr into the label.
                    Conto.DSovr = sovrapprezzo.D;

                    Sovrapprezzo = sovrapprezzo.S;
                    DataAccessManager.ContoManager.ImpostaSovrapprezzo(Conto.I, sovrapprezzo);

                    if (Conto.A != null)
                    {
                        lblTotale.Content = Strings.WndMostraContoTot + " " + (Totale - (Sconto ?? 0) + (Sovrapprezzo ?? 0)).ToString() + SettingsManager.VarieSetting.Valuta;
                    }
                }
            }
            else
            {
                // Clearing through the setter hides the label before the null is saved on the
                // server.
                Sovrapprezzo = null;
                if (Conto.A != null)
                {
                    lblTotale.Content = Strings.WndMostraContoTot + " " + (Totale - (Sconto ?? 0)).ToString() + SettingsManager.VarieSetting.Valuta;
                }
                DataAccessManager.ContoManager.ImpostaSovrapprezzo(Conto.I, null);
            }
            // Recomputes the balance with the new surcharge, using the same formula as the
            // Selezione setter.
            residuo = Totale - Pagato - (Sconto ?? 0) + (Sovrapprezzo ?? 0) - Selezione;
            _Residuo = residuo > 0 ? residuo : 0;
            lblRimasto.Content = Strings.WndMostraContoResiduo + " " + _Residuo.ToString() + SettingsManager.VarieSetting.Valuta;
        }
    }
}
