using DataAccessRemote.Managers;
using DataAccessRemote.Objects;
using Presentation.Resources;
using Presentation.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.Tablet
{
    /// <summary>
    /// Interaction logic for WndListaIngredientiPizza.xaml
    /// </summary>
    public partial class WndListaIngredientiPizza : Window
    {
        #region #.VARIABLES

        /// <summary>
        /// Elenco degli ingredienti selezionati.
        /// </summary>
        private List<IngredientePizza> _Ingredienti;

        #endregion #.VARIABLES

        #region #.PROPERTIES

        /// <summary>
        /// Elenco degli ingredienti selezionati.
        /// </summary>
        public List<IngredientePizza> Ingredienti { get; set; }

        #endregion #.PROPERTIES

        #region #.CONSTRUCTOR

        /// <summary>
        /// Costruttore
        /// </summary>
        public WndListaIngredientiPizza()
        {
            InitializeComponent();
            InizializzaStringhe();
            // Focus is requested before the window is shown; the search box is meant to receive
            // typing as soon as the dialog opens.
            txtCercaIngredienti.Focus();
        }

        #endregion #.CONSTRUCTOR

        #region #.EVENT METHODS

        /// <summary>
        /// Inizializza le stringhe dell'interfaccia.
        /// </summary>
        private void InizializzaStringhe()
        {
            lblAnnulla.Content = Strings.BtnAnnulla;
            lblSalva.Content = Strings.BtnSalva;
        }

        /// <summary>
        /// Gestisce l'evento di click sul bottone annulla.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            this.ChiudiFinestra(false);
        }

        /// <summary>
        /// Gestisce l'evento di click sul bottone salva.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void btnSalva_Click(object sender, RoutedEventArgs e)
        {
            // Only Save publishes the working copy; Cancel closes without assigning, so
            // Ingredienti keeps the list the caller passed in.
            Ingredienti = _Ingredienti;

            this.ChiudiFinestra(true);
        }

        /// <summary>
        /// Gestisce l'evento di seleziona sul checkbox.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void OnSeleziona(object sender, RoutedEventArgs e)
        {
            // The sender is the row's checkbox, and the ingredient is read from its own row,
            // which need not be the selected one.
            if ((sender as CheckBox).IsChecked!.Value) //Aggiungo l'ingrediente
            {
                // The DTO holds its own copy of the ingredient, so the list gets that copy, not
                // the catalog instance.
                _Ingredienti.Add(((sender as CheckBox).DataContext as IngredientePizzaDTO).Ingrediente);
                return;
            }

            //Rimuove l'ingrediente
            _Ingredienti.Remove(_Ingredienti.Where(o => o.I == ((sender as CheckBox).DataContext as IngredientePizzaDTO).Ingrediente.I).Single());
        }

        #endregion #.EVENT METHODS

        #region #.METHODS

        /// <summary>
        /// Restituisce l'elenco degli ingredienti.
        /// </summary>
        /// <param name="allIngredienti">Elenco di tutti gli ingredienti.</param>
        /// <param name="ingredientiSelezionati">Elenco degli ingredienti selezionati.</param>
        /// <returns>Elenco degli ingredienti.</returns>
        private static IEnumerable<IngredientePizzaDTO> IngredientiSelezionati(List<IngredientePizza> allIngredienti, List<IngredientePizza> ingredientiSelezionati)
        {
            var ret = new List<IngredientePizzaDTO>();

            foreach (var ingrediente in allIngredienti)
            {
                ret.Add(new IngredientePizzaDTO
                {
                    Ingrediente = ingrediente,
                    Selezionato = ingredientiSelezionati.Where(o => o.I == ingrediente.I).Any(),
                });
            }

            // Sorting on the lowercased D gives a case-insensitive alphabetical order, so
            // "basilico" and "Burrata" sort together.
            return ret.OrderBy(o => o.Ingrediente.D.ToLower());
        }

        #endregion #.METHODS

        #region #.EVENT METHODS

        /// <summary>
        /// Gestisce l'evento di load del datagrid.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void dtgIngredienti_Loaded(object sender, RoutedEventArgs e)
        {
            // Work on a copy so that cancelling leaves the caller's Ingredienti list untouched.
            // Ingredienti must be set by the caller before the grid loads.
            _Ingredienti = new List<IngredientePizza>(Ingredienti);
            dtgIngredienti.ItemsSource = IngredientiSelezionati(IngredientePizzaManagerProxy.GetAllAttiviLocal(), _Ingredienti);
        }

        /// <summary>
        /// Gestisce l'evento di cambiamento testo della textbox di ricerca.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void txtCercaIngredienti_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The search is a case-insensitive substring match on D: "MOZ" finds "mozzarella". The
            // working copy is passed in, so ticks survive a change of filter.
            dtgIngredienti.ItemsSource = IngredientiSelezionati(IngredientePizzaManagerProxy.GetAllAttiviLocal().Where(o => o.D.ToLower().Contains(txtCercaIngredienti.Text.ToLower())).ToList(), _Ingredienti);
        }

        #endregion #.EVENT METHODS
    }
}
