/*
 * Runs a counter sale: the cashier picks courses, drinks, single pizzas and two-flavour pizzas
 * from three searchable grids, and each pick becomes an editable control in its own wrap panel.
 * Every change rebuilds the order from those panels, redraws the summary and recalculates the
 * total and the change due. The discount and surcharge are kept as nullable fields and only
 * applied when the discounted total is read, so the displayed total, the change and the settled
 * amount all come from the same getter. Printing and settling each build a fresh bill from the
 * panels. A successful settlement clears every panel and amount, so printing has to happen before
 * settling.
 */
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.Banco.UserControls;
using Presentation.Cassa;
using Presentation.Settings.Base;
using Presentation.Tablet;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.Banco
{
    public partial class WndBanco : Window
    {
        #region Proprietà

        /// <summary>
        /// Raw order total as summed by the summary builder, before any surcharge or discount.
        /// </summary>
        private decimal _totale;
        /// <summary>
        /// Assigning this is the only way the total label gets refreshed, so code that changes the
        /// discount or surcharge assigns it again afterwards to redraw the label.
        /// </summary>
        private decimal Totale
        {
            get
            {
                return _totale;
            }
            set
            {
                _totale = value;
                lblTotale2.Content = TotaleScontato;
            }
        }

        /// <summary>
        /// Adds the surcharge, then subtracts the discount only when it is below the raw total;
        /// otherwise the whole running amount is subtracted and the result is zero. With total 30
        /// and surcharge 5, a discount of 10 gives 25, while a discount of 30 or 40 gives 0. The
        /// check compares against the raw total, not against total plus surcharge.
        /// </summary>
        private decimal TotaleScontato
        {
            get
            {
                decimal result = _totale;
                result += Sovrapprezzo ?? 0;
                if (Sconto != null)
                {
                    result -= Sconto < _totale ? Sconto.Value : result;
                }

                return result;
            }
        }

        private decimal? _Sconto;
        /// <summary>
        /// Null means no discount. The setter updates the discount label and swaps the toggle
        /// button caption, but it does not refresh the total label.
        /// </summary>
        private decimal? Sconto
        {
            get
            {
                return _Sconto;
            }
            set
            {
                _Sconto = value;
                if (value != null)
                {
                    lblSconto2.Content = _Sconto;
                    btnAggiungi_Rimuovi_Sconto.Content = Presentation.Resources.Strings.RimuoviSconto;
                }
                else
                {
                    btnAggiungi_Rimuovi_Sconto.Content = Presentation.Resources.Strings.AggiungiSconto;
                    lblSconto2.Content = "0";
                }
            }
        }

        /// <summary>
        /// Text shown next to the surcharge amount and stored on the bill. It must be assigned
        /// before the surcharge amount, because the amount's setter builds the label from it.
        /// </summary>
        private string DescrizioneSovrapprezzo;
        private decimal? _Sovrapprezzo;
        /// <summary>
        /// Null means no surcharge. Like the discount, setting it updates only its own label and
        /// button, not the total.
        /// </summary>
        private decimal? Sovrapprezzo
        {
            get
            {
                return _Sovrapprezzo;
            }
            set
            {
                _Sovrapprezzo = value;
                if (value != null)
                {
                    lblSovrapprezzo2.Content = DescrizioneSovrapprezzo + " - " + _Sovrapprezzo.ToString();
                    btnAggiungiRimuovi_Sovrapprezzo.Content = Presentation.Resources.Strings.RimuoviSovrapprezzo;
                }
                else
                {
                    btnAggiungiRimuovi_Sovrapprezzo.Content = Presentation.Resources.Strings.AggiungiSovrapprezzo;
                    lblSovrapprezzo2.Content = "0";
                }
            }
        }

        #endregion Proprietà

        #region Costruttori

        /// <summary>
        /// InitializeComponent must run first so the named controls exist before captions are set
        /// and the grids are filled.
        /// </summary>
        public WndBanco()
        {
            InitializeComponent();
            InizializzaStringhe();
            BindGriglie();
        }

        /// <summary>
        /// Fills every caption from the resource strings and appends the configured currency to the
        /// amount labels and the quick-cash buttons. The numeric labels start at "0".
        /// </summary>
        private void InizializzaStringhe()
        {
            chkVisualizzaPortate.Content = Presentation.Resources.Strings.Portate;
            chkVisualizzaBevande.Content = Presentation.Resources.Strings.Bevande;
            chkVisualizzaPizze.Content = Presentation.Resources.Strings.Pizze;
            lblPizza2Gusti.Content = Presentation.Resources.Strings.Pizza2Gusti;
            lblSaldaEStampa.Content = Presentation.Resources.Strings.WndBancoSaldaEStampa;
            lblSalda.Content = Presentation.Resources.Strings.WndMostraContoLblSaldaTutto;
            lblStampa.Content = Presentation.Resources.Strings.WndMostraContoLblStampa;
            lblTotale1.Content = Presentation.Resources.Strings.WndTablet_GeneraOrdinazione_Totale;
            lblTotale2.Content = "0";
            lblTotale3.Content = SettingsManager.VarieSetting.Valuta;
            btnAggiungi_Rimuovi_Sconto.Content = Presentation.Resources.Strings.AggiungiSconto;
            lblSconto1.Content = Presentation.Resources.Strings.WndMostraContoSconto;
            lblSconto2.Content = "0";
            lblSconto3.Content = SettingsManager.VarieSetting.Valuta;
            btnAggiungiRimuovi_Sovrapprezzo.Content = Presentation.Resources.Strings.AggiungiSovrapprezzo;
            lblSovrapprezzo1.Content = Presentation.Resources.Strings.WndMostraContoSovrapprezzo;
            lblSovrapprezzo2.Content = "0";
            lblSovrapprezzo3.Content = SettingsManager.VarieSetting.Valuta;
            lblCalcolaResto.Content = Presentation.Resources.Strings.WndBancoCalcolaResto;
            btn5.Content = "5 " + SettingsManager.VarieSetting.Valuta;
            btn10.Content = "10 " + SettingsManager.VarieSetting.Valuta;
            btn20.Content = "20 " + SettingsManager.VarieSetting.Valuta;
            btn50.Content = "50 " + SettingsManager.VarieSetting.Valuta;
            btn100.Content = "100 " + SettingsManager.VarieSetting.Valuta;
            lblContante.Content = Presentation.Resources.Strings.WndBancoContante;
            lblResto1.Content = Presentation.Resources.Strings.WndBancoResto;
            lblResto2.Content = "0";
            lblResto3.Content = SettingsManager.VarieSetting.Valuta;
        }

        /// <summary>
        /// Loads all three grids with the current (empty) search text, which lists every active
        /// item.
        /// </summary>
        private void BindGriglie()
        {
            SearchPortate();
            SearchBevande();
            SearchPizze();
        }
        #endregion Costruttori

        #region Eventi

        /// <summary>
        /// Shared handler for the ingredient and quantity events raised by the item controls, so
        /// any edit inside a control redraws the summary.
        /// </summary>
        private void AggiornaRiepilogo(object sender, EventArgs e)
        {
            GeneraRiepilogo();
        }

        /// <summary>
        /// Rebuilds the summary from scratch on each call. Only rows whose P flag is false are
        /// shown. MostraComanda adds up their prices into totale through the ref parameter. The
        /// total is updated before the change because the change reads the discounted total.
        /// </summary>
        private void GeneraRiepilogo()
        {
            stpRiepilogo.Children.Clear();

            Comanda comanda = GetComandaForRiepilogo();

            List<ConsegnaPortata> portate = comanda.CP.Where(o => o.P == false).ToList();
            List<ConsegnaBevanda> bevande = comanda.CB.Where(o => o.P == false).ToList();
            List<ConsegnaPizza> pizze = comanda.CPz.Where(o => o.P == false).ToList();

            decimal totale = 0;
            // With no rows, the heading is skipped and the total falls back to 0.
            if (portate.Count > 0 || bevande.Count > 0 || pizze.Count > 0)
            {
                ControlsUtility.AddLabelToStackPanel(this.stpRiepilogo, Presentation.Resources.Strings.WndTabletLblRiepilogo, 24, true, true);
                ControlsUtility.MostraComanda(this.stpRiepilogo, string.Empty, portate, pizze, bevande, ref totale);
            }
            AggiornaTotale(totale);
            AggiornaResto();
        }


        /// <summary>
        /// Builds an unsaved order straight from the controls in the three panels. A control with
        /// quantity 3 produces three separate rows, each with U = 1.
        /// </summary>
        private Comanda GetComandaForRiepilogo()
        {
            Comanda comanda = new Comanda()
            {
                D = DateTime.Now,
                IdU = Presentation.Settings.Base.SettingsManager.IdUtente,
                CBS = true,
                CPS = true,
                CPzS = true
            };

            // The cast in the foreach assumes this panel contains only UCPortata controls. Any
            // other child would throw here.
            foreach (UCPortata item in wrpPortate.Children)
            {
                for (int x = 0; x < item.Quantita; x++)
                {
                    ConsegnaPortata riga = new ConsegnaPortata()
                    {
                        IdC = comanda.I,
                        IdP = item.Portata.I,
                        Po = item.Portata,
                        N = string.Empty,
                        IdU = Presentation.Settings.Base.SettingsManager.IdUtente,
                        P = false
                    };
                    // The ingredient objects owned by the control are modified in place (F
                    // cleared) and added to the row. Every row made from the same control
                    // therefore shares the same ingredient instances.
                    foreach (Ingrediente ing in item.Ingredienti)
                    {
                        ing.F = null;
                        riga.Ing.Add(ing);
                    }
                    foreach (Ingrediente ing in item.IngredientiRimossi)
                    {
                        ing.F = null;
                        riga.IngRim.Add(ing);
                    }
                    riga.U = 1;
                    comanda.CP.Add(riga);
                }
            }

            foreach (UCBevanda item in wrpBevande.Children)
            {
                for (int x = 0; x < item.Quantita; x++)
                {
                    ConsegnaBevanda riga = new ConsegnaBevanda()
                    {
                        IdC = comanda.I,
                        IdB = item.Bevanda.I,
                        B = item.Bevanda,
                        N = string.Empty,
                        IdU = Presentation.Settings.Base.SettingsManager.IdUtente,
                        P = false
                    };
                    comanda.CB.Add(riga);
                }
            }

            // The pizza panel holds both single and two-flavour controls, so each child is tested
            // with as instead of a hard cast.
            foreach (UIElement item in wrpPizze.Children)
            {
                UCPizza ucPizza = item as UCPizza;
                if (ucPizza != null)
                {
                    for (int x = 0; x < ucPizza.Quantita; x++)
                    {
                        ConsegnaPizza riga = new ConsegnaPizza()
                        {
                            IdC = comanda.I,
                            IdP = ucPizza.Pizza.I,
                            Pz = ucPizza.Pizza,
                            IB = ucPizza.IsBaby,
                            N = string.Empty,
                            IdU = SettingsManager.IdUtente,
                            P = false
                        };
                        foreach (IngredientePizza ing in ucPizza.Ingredienti)
                        {
                            ing.F = null;
                            riga.Ing.Add(ing);
                        }
                        foreach (IngredientePizza ing in ucPizza.IngredientiRimossi)
                        {
                            ing.F = null;
                            riga.IngRim.Add(ing);
                        }
                        riga.U = 1;
                        comanda.CPz.Add(riga);
                    }
                }
                else
                {
                    // A two-flavour pizza becomes one row for the first pizza with a nested row
                    // for the second. Only the outer row is added to CPz, so the second half is
                    // reachable only through CP2.
                    UCPizzaDoppia ucPizza2 = item as UCPizzaDoppia;
                    if (ucPizza2 != null)
                    {
                        for (int x = 0; x < ucPizza2.Quantita; x++)
                        {
                            ConsegnaPizza riga = new ConsegnaPizza()
                            {
                                IdC = comanda.I,
                                IdP = ucPizza2.Pizza1.I,
                                Pz = ucPizza2.Pizza1,
                                IdU = SettingsManager.IdUtente
                            };
                            foreach (IngredientePizza ing in ucPizza2.Ingredienti1)
                            {
                                ing.F = null;
                                riga.Ing.Add(ing);
                            }
                            foreach (IngredientePizza ing in ucPizza2.IngredientiRimossi1)
                            {
                                ing.F = null;
                                riga.IngRim.Add(ing);
                            }
                            ConsegnaPizza riga2 = new ConsegnaPizza()
                            {
                                IdP = ucPizza2.Pizza2.I,
                                Pz = ucPizza2.Pizza2,
                                IdU = SettingsManager.IdUtente
                            };
                            foreach (IngredientePizza ing in ucPizza2.Ingredienti2)
                            {
                                ing.F = null;
                                riga2.Ing.Add(ing);
                            }
                            foreach (IngredientePizza ing in ucPizza2.IngredientiRimossi2)
                            {
                                ing.F = null;
                                riga2.IngRim.Add(ing);
                            }
                            // The link is set after riga2 is fully built, using whatever
                            // identifier the new object already carries.
                            riga.IdCP2 = riga2.I;
                            riga.CP2 = riga2;
                            riga.N = string.Empty;
                            riga.U = 1;
                            comanda.CPz.Add(riga);
                        }
                    }
                }
            }
            return comanda;
        }

        /// <summary>
        /// Wraps a newly built order in a counter bill (B = true) that carries the current
        /// discount, surcharge and description. Each call builds new objects, so two calls never
        /// share a bill.
        /// </summary>
        private Conto GetConto()
        {
            Conto conto = new Conto()
            {
                IdU = SettingsManager.IdUtente,
                Sc = Sconto,
                Sovr = Sovrapprezzo,
                DSovr = DescrizioneSovrapprezzo,
                B = true
            };

            // The order is linked to the bill by the bill's identifier before being attached.
            Comanda comanda = GetComandaForRiepilogo();
            comanda.IdC = conto.I;
            conto.Com.Add(comanda);

            return conto;
        }

        /// <summary>
        /// Printing must come first: SaldaConto clears the panels, so a print afterwards would find
        /// no rows and print nothing.
        /// </summary>
        private void btnSaldaEStampa_Click(object sender, RoutedEventArgs e)
        {
            StampaConto();
            SaldaConto();
        }

        private void btnStampa_Click(object sender, RoutedEventArgs e)
        {
            StampaConto();
        }

        private void btnSalda_Click(object sender, RoutedEventArgs e)
        {
            SaldaConto();
        }

        /// <summary>
        /// Prints only when the rebuilt order has at least one row of any kind. An empty sale
        /// prints nothing.
        /// </summary>
        private void StampaConto()
        {
            Conto conto = GetConto();
            Comanda comanda = conto.Com.First();
            if (comanda.CP.Count > 0 || comanda.CB.Count > 0 || comanda.CPz.Count > 0)
            {
                Prints.PrintConto(conto, Presentation.Settings.Base.SettingsManager.StampeSetting.Logo);
            }
        }

        /// <summary>
        /// Saves the bill, then settles it for the discounted total. Both calls happen before any
        /// state is reset, because the amount passed comes from the current total, discount and
        /// surcharge. Nothing happens when there are no rows.
        /// </summary>
        private void SaldaConto()
        {
            Conto conto = GetConto();
            Comanda comanda = conto.Com.First();
            if (comanda.CP.Count > 0 || comanda.CB.Count > 0 || comanda.CPz.Count > 0)
            {
                DataAccessManager.ContoManager.AddBanco(conto);
                DataAccessManager.ContoManager.SaldaConto(conto.I, TotaleScontato, DateTime.Now);

                // The reset clears the discount and surcharge before zeroing the total, so the
                // total label's final redraw shows 0. Clearing the cash text raises TextChanged
                // whenever it held text, which resets the change label.
                this.Sconto = null;
                this.Sovrapprezzo = null;
                this.DescrizioneSovrapprezzo = null;
                this.Totale = Decimal.Zero;
                this.wrpPortate.Children.Clear();
                this.wrpBevande.Children.Clear();
                this.wrpPizze.Children.Clear();
                this.txtCalcolaResto.Text = string.Empty;
                this.stpRiepilogo.Children.Clear();
            }
        }

        /// <summary>
        /// WPF can raise Checked while the XAML is still loading, before the column field is
        /// assigned, so this handler checks for null.
        /// </summary>
        private void chkVisualizzaPortate_Checked(object sender, RoutedEventArgs e)
        {
            if (clmPortate != null)
            {
                clmPortate.Width = new GridLength(1, GridUnitType.Star);
            }
        }

        private void chkVisualizzaPortate_Unchecked(object sender, RoutedEventArgs e)
        {
            // A zero-width column hides the whole list without removing the controls already
            // added.
            this.clmPortate.Width = new GridLength(0);
        }

        /// <summary>
        /// Re-queries on every keystroke.
        /// </summary>
        private void txtCercaPortata_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchPortate();
        }

        private void SearchPortate()
        {
            // Filters active items by name, then sorts case-insensitively by lower-casing each
            // name.
            this.dtgPortate.ItemsSource = PortataManagerProxy.GetAllAttiveLocalByNome(this.txtCercaPortata.Text).OrderBy(o => o.N.ToLower());
        }

        /// <summary>
        /// Each selection adds a new control, even if the same item was already added. UnselectAll
        /// raises this event again with no selected item, and the null check ignores that second
        /// call. Clearing the selection also lets the same row be picked again.
        /// </summary>
        private void dtgPortate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.dtgPortate.SelectedItem != null)
            {
                UCPortata ucPortata = new UCPortata();
                ucPortata.ShowPortata((Portata)this.dtgPortate.SelectedItem);
                ucPortata.RimuoviClick += RimuoviPortataClick;
                ucPortata.IngredienteClick += AggiornaRiepilogo;
                ucPortata.QuantitaClick += AggiornaRiepilogo;
                wrpPortate.Children.Add(ucPortata);
                dtgPortate.UnselectAll();
                GeneraRiepilogo();
            }
        }

        /// <summary>
        /// The sender is the control that raised the remove event, so exactly that entry is taken
        /// out before the summary is rebuilt.
        /// </summary>
        private void RimuoviPortataClick(object sender, EventArgs e)
        {
            wrpPortate.Children.Remove((UCPortata)sender);
            GeneraRiepilogo();
        }

        private void chkVisualizzaBevande_Checked(object sender, RoutedEventArgs e)
        {
            if (clmBevande != null)
            {
                clmBevande.Width = new GridLength(1, GridUnitType.Star);
            }
        }

        private void chkVisualizzaBevande_Unchecked(object sender, RoutedEventArgs e)
        {
            this.clmBevande.Width = new GridLength(0);
        }

        private void txtCercaBevanda_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchBevande();
        }

        private void SearchBevande()
        {
            // Same name filter and case-insensitive sort as the course search, applied to drinks.
            this.dtgBevande.ItemsSource = BevandaManagerProxy.GetAllAttiveLocalByNome(this.txtCercaBevanda.Text).OrderBy(o => o.N.ToLower());
        }

        /// <summary>
        /// Drink controls expose no ingredient event, so only quantity changes are wired to the
        /// summary.
        /// </summary>
        private void dtgBevande_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.dtgBevande.SelectedItem != null)
            {
                UCBevanda ucBevanda = new UCBevanda();
                ucBevanda.ShowBevanda((Bevanda)this.dtgBevande.SelectedItem);
                ucBevanda.RimuoviClick += RimuoviBevandaClick;
                ucBevanda.QuantitaClick += AggiornaRiepilogo;
                wrpBevande.Children.Add(ucBevanda);
                dtgBevande.UnselectAll();
                GeneraRiepilogo();
            }
        }

        private void RimuoviBevandaClick(object sender, EventArgs e)
        {
            wrpBevande.Children.Remove((UCBevanda)sender);
            GeneraRiepilogo();
        }

        private void chkVisualizzaPizze_Checked(object sender, RoutedEventArgs e)
        {
            if (clmPizze != null)
            {
                clmPizze.Width = new GridLength(1, GridUnitType.Star);
            }
        }

        private void chkVisualizzaPizze_Unchecked(object sender, RoutedEventArgs e)
        {
            this.clmPizze.Width = new GridLength(0);
        }

        private void txtCercaPizza_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchPizze();
        }

        private void SearchPizze()
        {
            // Same name filter and case-insensitive sort, applied to pizzas.
            this.dtgPizze.ItemsSource = PizzaManagerProxy.GetAllAttiveLocalByNome(this.txtCercaPizza.Text).OrderBy(o => o.N.ToLower());
        }

        /// <summary>
        /// Same pattern as for courses: add a control, clear the selection, rebuild the summary.
        /// </summary>
        private void dtgPizze_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.dtgPizze.SelectedItem != null)
            {
                UCPizza ucPizza = new UCPizza();
                ucPizza.ShowPizza((Pizza)this.dtgPizze.SelectedItem);
                ucPizza.RimuoviClick += RimuoviPizzaClick;
                ucPizza.IngredienteClick += AggiornaRiepilogo;
                ucPizza.QuantitaClick += AggiornaRiepilogo;
                wrpPizze.Children.Add(ucPizza);
                dtgPizze.UnselectAll();
                GeneraRiepilogo();
            }
        }

        /// <summary>
        /// Shared by single and two-flavour pizza controls, so the sender is cast only to
        /// UIElement.
        /// </summary>
        private void RimuoviPizzaClick(object sender, EventArgs e)
        {
            wrpPizze.Children.Remove((UIElement)sender);
            GeneraRiepilogo();
        }

        /// <summary>
        /// ShowDialog returns a nullable bool. The control is added only when the dialog returns
        /// true and both pizzas were chosen. Cancelling, or choosing only one, adds nothing.
        /// </summary>
        private void btnPizza2Gusti_Click(object sender, RoutedEventArgs e)
        {
            WndSelezionaPizze wndSelezionaPizze = new WndSelezionaPizze();
            bool? result = wndSelezionaPizze.ShowDialog();
            if (result != null && result.Value && wndSelezionaPizze.Pizza1 != null && wndSelezionaPizze.Pizza2 != null)
            {
                UCPizzaDoppia ucPizza = new UCPizzaDoppia();
                ucPizza.ShowPizza(wndSelezionaPizze.Pizza1, wndSelezionaPizze.Pizza2);
                ucPizza.RimuoviClick += RimuoviPizzaClick;
                ucPizza.IngredienteClick += AggiornaRiepilogo;
                ucPizza.QuantitaClick += AggiornaRiepilogo;
                wrpPizze.Children.Add(ucPizza);
                GeneraRiepilogo();
            }
        }

        private void txtCalcolaResto_TextChanged(object sender, TextChangedEventArgs e)
        {
            AggiornaResto();
        }

        /// <summary>
        /// Shows 0 unless the cash text parses as a decimal that is strictly greater than the
        /// discounted total. With a total of 23.50, entering 50 shows 26.50, while entering 20 or
        /// 23.50 shows 0. Parsing follows the current culture's decimal separator.
        /// </summary>
        private void AggiornaResto()
        {
            decimal result = 0;
            decimal consegnato;
            if (!string.IsNullOrWhiteSpace(txtCalcolaResto.Text) && Decimal.TryParse(txtCalcolaResto.Text, out consegnato) && consegnato > 0 && consegnato > TotaleScontato)
            {
                result = consegnato - TotaleScontato;
            }

            lblResto2.Content = result;
        }

        /// <summary>
        /// Routes the new amount through the Totale setter so the label is redrawn.
        /// </summary>
        private void AggiornaTotale(decimal totale)
        {
            Totale = totale;
        }

        /// <summary>
        /// The quick-cash buttons only set the text. The change is then recalculated by the
        /// TextChanged handler.
        /// </summary>
        private void btn5_Click(object sender, RoutedEventArgs e)
        {
            txtCalcolaResto.Text = "5";
        }

        private void btn10_Click(object sender, RoutedEventArgs e)
        {
            txtCalcolaResto.Text = "10";
        }

        private void btn20_Click(object sender, RoutedEventArgs e)
        {
            txtCalcolaResto.Text = "20";
        }

        private void btn50_Click(object sender, RoutedEventArgs e)
        {
            txtCalcolaResto.Text = "50";
        }

        private void btn100_Click(object sender, RoutedEventArgs e)
        {
            txtCalcolaResto.Text = "100";
        }

        /// <summary>
        /// Acts as a toggle. With a discount present it removes it. Otherwise it opens the discount
        /// dialog, passing the raw total, and keeps the result only when the dialog returns true.
        /// Cancelling leaves the discount null.
        /// </summary>
        private void btnAggiungi_Rimuovi_Sconto_Click(object sender, RoutedEventArgs e)
        {
            if (Sconto != null)
            {
                Sconto = null;
            }
            else
            {
                WndSconto wndSconto = new WndSconto(this.Totale);
                bool? result = wndSconto.ShowDialog();
                if (result != null && result.Value)
                {
                    Sconto = wndSconto.Sconto;
                }
            }
            // Reassigning the unchanged total forces the total label to show the new discounted
            // amount. The change is then recalculated from that amount.
            AggiornaTotale(_totale);
            AggiornaResto();
        }

        /// <summary>
        /// Toggles the surcharge the same way as the discount. The dialog receives the raw total,
        /// and nothing is stored unless it returns true.
        /// </summary>
        private void btnAggiungiRimuovi_Sovrapprezzo_Click(object sender, RoutedEventArgs e)
        {
            if (Sovrapprezzo != null)
            {
                Sovrapprezzo = null;
            }
            else
            {
                WndSovrapprezzo wndSovrapprezzo = new WndSovrapprezzo(this.Totale, 0);
                bool? result = wndSovrapprezzo.ShowDialog();
                if (result != null && result.Value)
                {
                    // The description is stored before the amount, so the amount's setter puts it
                    // into the label.
                    DescrizioneSovrapprezzo = wndSovrapprezzo.DescrizioneSovrapprezzo;
                    Sovrapprezzo = wndSovrapprezzo.Sovrapprezzo;
                }
            }
            // Refreshes the total label and the change after the surcharge is added or removed.
            AggiornaTotale(_totale);
            AggiornaResto();
        }

        private void btnLinkToSite_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the operating system open the string with its default handler,
            // instead of treating it as a path to an executable.
            Process.Start(new ProcessStartInfo(Presentation.Resources.Strings.UrlSito) { UseShellExecute = true });
        }

        private void btnEsci_Click(object sender, RoutedEventArgs e)
        {
            ControlsUtility.ChiudiFinestra(this, true);
        }
        #endregion Eventi

    }
}
