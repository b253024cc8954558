/*
 * Edits the menu and the tables from a single window. The constructor registers each grid with its
 * read, add, modify and remove delegates, stored in a dictionary keyed by grid. The three buttons
 * find the grid of the selected tab and call its stored delegates. Each change runs the remote
 * step first and the local step second, and the grid is then reread from the local cache. A failed
 * remote step therefore never reaches the local cache.
 */
using DataAccess.Managers;
using DataAccessRemote.Managers;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using DataAccessRemote.Objects.Base;
using Presentation.EditWindows;
using Presentation.Resources;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Presentation
{
    /// <summary>
    /// Menu and tables editor: one tab per kind, each listed from the local cache, with new, edit
    /// and delete. A change goes to the service first and then to the local cache, as the
    /// stations do; the edit windows stamp IdU and UM themselves in GetFromForm.
    /// </summary>
    public partial class WndMenu : Window
    {
        #region Variabili

        /// <summary>
        /// What the buttons do on one tab's grid. Modifica takes null for a new item.
        /// </summary>
        private sealed class Elenco
        {
            /// <summary>
            /// Takes the grid's selected item as an object; Registra casts it back to its own
            /// entity type.
            /// </summary>
            public Action<object> Modifica;
            public Action<object> Elimina;
        }

        /// <summary>
        /// One entry per registered grid. The buttons look a grid up here, so a tab whose grid was
        /// not registered would throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<DataGrid, Elenco> _elenchi = new();

        #endregion

        #region Constructors

        public WndMenu()
        {
            InitializeComponent();
            InizializzaStringhe();

            // Each registration pairs a grid with its edit window and ten delegates, in the order
            // Registra expects. Local removal takes the id as a string, remote removal takes the
            // Guid.
            Registra<TipoPortata, WndEditTipoPortata>(dtgTipiPortata, TipoPortataManagerProxy.GetAllLocal,
                (w, x) => w.TipoPortata = x, w => w.TipoPortata,
                x => DataAccessManager.TipoPortataManager.Add(x), x => TipoPortataManager.Add(x.GetLocal()),
                x => DataAccessManager.TipoPortataManager.Modify(x), x => TipoPortataManager.Update(x.GetLocal()),
                id => DataAccessManager.TipoPortataManager.Remove(id), id => TipoPortataManager.Remove(id.ToString()));
            // Readers that take a filter are wrapped in a lambda that passes string.Empty, so they
            // fit the parameterless Func<List<T>>.
            Registra<Portata, WndEditPortata>(dtgPortate, () => PortataManagerProxy.GetAllLocal(string.Empty),
                (w, x) => w.Portata = x, w => w.Portata,
                x => DataAccessManager.PortataManager.Add(x), x => PortataManager.Add(x.GetLocal()),
                x => DataAccessManager.PortataManager.Modify(x), x => PortataManager.Update(x.GetLocal()),
                id => DataAccessManager.PortataManager.Remove(id), id => PortataManager.Remove(id.ToString()));
            Registra<TipoBevanda, WndEditTipoBevanda>(dtgTipiBevanda, TipoBevandaManagerProxy.GetAllLocal,
                (w, x) => w.TipoBevanda = x, w => w.TipoBevanda,
                x => DataAccessManager.TipoBevandaManager.Add(x), x => TipoBevandaManager.Add(x.GetLocal()),
                x => DataAccessManager.TipoBevandaManager.Modify(x), x => TipoBevandaManager.Update(x.GetLocal()),
                id => DataAccessManager.TipoBevandaManager.Remove(id), id => TipoBevandaManager.Remove(id.ToString()));
            Registra<Bevanda, WndEditBevanda>(dtgBevande, () => BevandaManagerProxy.GetAllLocal(string.Empty),
                (w, x) => w.Bevanda = x, w => w.Bevanda,
                x => DataAccessManager.BevandaManager.Add(x), x => BevandaManager.Add(x.GetLocal()),
                x => DataAccessManager.BevandaManager.Modify(x), x => BevandaManager.Update(x.GetLocal()),
                id => DataAccessManager.BevandaManager.Remove(id), id => BevandaManager.Remove(id.ToString()));
            Registra<TipoPizza, WndEditTipoPizza>(dtgTipiPizza, TipoPizzaManagerProxy.GetAllLocal,
                (w, x) => w.TipoPizza = x, w => w.TipoPizza,
                x => DataAccessManager.TipoPizzaManager.Add(x), x => TipoPizzaManager.Add(x.GetLocal()),
                x => DataAccessManager.TipoPizzaManager.Modify(x), x => TipoPizzaManager.Update(x.GetLocal()),
                id => DataAccessManager.TipoPizzaManager.Remove(id), id => TipoPizzaManager.Remove(id.ToString()));
            Registra<Pizza, WndEditPizza>(dtgPizze, () => PizzaManagerProxy.GetAllLocal(string.Empty),
                (w, x) => w.Pizza = x, w => w.Pizza,
                x => DataAccessManager.PizzaManager.Add(x), x => PizzaManager.Add(x.GetLocal()),
                x => DataAccessManager.PizzaManager.Modify(x), x => PizzaManager.Update(x.GetLocal()),
                id => DataAccessManager.PizzaManager.Remove(id), id => PizzaManager.Remove(id.ToString()));
            Registra<Ingrediente, WndEditIngrediente>(dtgIngredienti, () => IngredienteManagerProxy.GetAllLocal(string.Empty),
                (w, x) => w.Ingrediente = x, w => w.Ingrediente,
                x => DataAccessManager.IngredienteManager.Add(x), x => IngredienteManager.Add(x.GetLocal()),
                x => DataAccessManager.IngredienteManager.Modify(x), x => IngredienteManager.Update(x.GetLocal()),
                id => DataAccessManager.IngredienteManager.Remove(id), id => IngredienteManager.Remove(id.ToString()));
            // This edit window exposes its item through a property named Ingrediente, the same
            // name WndEditIngrediente uses.
            Registra<IngredientePizza, WndEditIngredientePizza>(dtgIngredientiPizza, () => IngredientePizzaManagerProxy.GetAllLocal(string.Empty),
                (w, x) => w.Ingrediente = x, w => w.Ingrediente,
                x => DataAccessManager.IngredientePizzaManager.Add(x), x => IngredientePizzaManager.Add(x.GetLocal()),
                x => DataAccessManager.IngredientePizzaManager.Modify(x), x => IngredientePizzaManager.Update(x.GetLocal()),
                id => DataAccessManager.IngredientePizzaManager.Remove(id), id => IngredientePizzaManager.Remove(id.ToString()));
            Registra<Tavolo, WndEditTavolo>(dtgTavoli, TavoloManagerProxy.GetAllLocal,
                (w, x) => w.Tavolo = x, w => w.Tavolo,
                x => DataAccessManager.TavoloManager.Add(x), x => TavoloManager.Add(x.GetLocal()),
                x => DataAccessManager.TavoloManager.Modify(x), x => TavoloManager.Update(x.GetLocal()),
                id => DataAccessManager.TavoloManager.Remove(id), id => TavoloManager.Remove(id.ToString()));
        }

        #endregion

        #region Metodi Privati

        private void InizializzaStringhe()
        {
            Title = Strings.WndMainWindowBtnMenu;
            tbiTipiPortata.Header = Strings.LblTipoPortata;
            tbiPortate.Header = Strings.Portate;
            tbiTipiBevanda.Header = Strings.LblTipoBevanda;
            tbiBevande.Header = Strings.Bevande;
            tbiTipiPizza.Header = Strings.LblTipoPizza;
            tbiPizze.Header = Strings.Pizze;
            tbiIngredienti.Header = Strings.WndComandePortateChkIngredienti;
            tbiIngredientiPizza.Header = Strings.WndComandePortateChkIngredienti + " (" + Strings.Pizze + ")";
            tbiTavoli.Header = Strings.WndTabletLblTavoli;
            btnNuovo.Content = Strings.BtnNuovo;
            btnModifica.Content = Strings.BtnModifica;
            btnElimina.Content = Strings.BtnElimina;
        }

        /// <summary>
        /// Fills the grid and records how its items are edited and stored. New and edit open TWnd
        /// (its property set only for an edit), and on true send the item to the service and then
        /// to the local cache. The grid is read again from the local cache after every change.
        /// </summary>
        private void Registra<T, TWnd>(DataGrid griglia, Func<List<T>> leggi,
            Action<TWnd, T> imposta, Func<TWnd, T> prendi,
            Action<T> aggiungiRemoto, Action<T> aggiungiLocale,
            Action<T> modificaRemoto, Action<T> modificaLocale,
            Action<Guid> eliminaRemoto, Action<Guid> eliminaLocale)
            where T : Entity
            where TWnd : Window, IEditWindow, new()
        {
            // The local reader runs on every refresh, so the grid always shows a new list taken
            // from the cache.
            void aggiorna() => griglia.ItemsSource = leggi();

            // Registering the same grid twice would replace its entry, not add a second one.
            _elenchi[griglia] = new Elenco
            {
                Modifica = item =>
                {
                    // Setting Owner keeps the modal editor above this window. A new window is
                    // created for each edit, so no state carries over between edits.
                    var wnd = new TWnd { Owner = this };
                    // For a new item the property is left unset, so PopolaForm starts from the
                    // window's own defaults.
                    if (item != null)
                        imposta(wnd, (T)item);
                    wnd.PopolaForm();
                    // ShowDialog returns a nullable bool. False or null means the user cancelled,
                    // and nothing is written.
                    if (wnd.ShowDialog() != true)
                        return;
                    // The item is read back from the window after it closes, so it carries the
                    // form's values, not those of the grid's object.
                    T x = prendi(wnd);
                    Esegui(() =>
                    {
                        // A null item is the signal from btnNuovo_Click, and this check uses it to
                        // choose between add and modify.
                        if (item == null)
                        {
                            // If the remote call throws, the local call after it is skipped, so
                            // the cache never holds a change the service refused.
                            aggiungiRemoto(x);
                            aggiungiLocale(x);
                        }
                        else
                        {
                            modificaRemoto(x);
                            modificaLocale(x);
                        }
                    }, aggiorna);
                },
                Elimina = item => Esegui(() =>
                {
                    // The id is taken from the grid's object, so removal needs no edit window. The
                    // local removal runs only after the remote one returns without throwing.
                    eliminaRemoto(((T)item).I);
                    eliminaLocale(((T)item).I);
                }, aggiorna),
            };
            // Called once during registration, so each grid is already filled when the window
            // first shows.
            aggiorna();
        }

        /// <summary>
        /// Runs one change, shows its error if any, then rereads the grid, so it always shows what
        /// the local cache holds.
        /// </summary>
        private static void Esegui(Action operazione, Action aggiorna)
        {
            // Any exception, remote or local, becomes a warning, so a failed change leaves the
            // window open and usable.
            try
            {
                operazione();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // This is outside the try, so the refresh runs after success and after failure alike.
            // If the local step failed, the grid shows the cache without the change.
            aggiorna();
        }

        /// <summary>
        /// Requires the selected tab's Content to be a DataGrid; any other content makes the cast
        /// throw InvalidCastException.
        /// </summary>
        private DataGrid GrigliaCorrente => (DataGrid)((TabItem)tabMenu.SelectedItem).Content;

        #endregion

        #region Eventi

        private void btnNuovo_Click(object sender, RoutedEventArgs e)
        {
            // Passing null opens an empty editor and routes the save to the add delegates.
            _elenchi[GrigliaCorrente].Modifica(null);
        }

        private void btnModifica_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected the button does nothing, and no empty editor opens.
            var item = GrigliaCorrente.SelectedItem;
            if (item != null)
                _elenchi[GrigliaCorrente].Modifica(item);
        }

        private void btnElimina_Click(object sender, RoutedEventArgs e)
        {
            var item = GrigliaCorrente.SelectedItem;
            if (item == null)
                return;
            // Nothing is deleted unless the confirmation dialog returns true; closing it any other
            // way keeps the item.
            var conferma = new WndMessageBox { FinestraDiConferma = true, Testo = Strings.ConfermaEliminazione };
            conferma.MostraMessaggio();
            if (conferma.ShowDialog() == true)
                _elenchi[GrigliaCorrente].Elimina(item);
        }

        #endregion
    }
}
