using DataAccessRemote.Managers;
using DataAccessRemote.Objects;
using Presentation.Resources;
using Presentation.Utilities;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.Tablet
{
    /// <summary>
    /// Interaction logic for WndSelezionaPizze.xaml
    /// </summary>
    public partial class WndSelezionaPizze : Window
    {
        #region #.PROPERTIES

        /// <summary>
        /// Restituisce o imposta la Pizza 1.
        /// </summary>
        public Pizza Pizza1 { get; private set; }

        /// <summary>
        /// Restituisce o imposta la Pizza 2.
        /// </summary>
        public Pizza Pizza2 { get; private set; }

        #endregion #.PROPERTIES

        #region #.CONSTRUCTOR

        /// <summary>
        /// Costruttore
        /// </summary>
        public WndSelezionaPizze()
        {
            InitializeComponent();
            InizializzaStringhe();
            // Both grids are filled at once; with the search boxes still empty, the search is run
            // with their initial text.
            SearchPizze(dtgPizze1, txtCercaPizza1);
            SearchPizze(dtgPizze2, txtCercaPizza2);
        }

        #endregion #.CONSTRUCTOR

        #region #.EVENT METHODS

        /// <summary>
        /// Inizializza le stringhe dell'interfaccia.
        /// </summary>
        private void InizializzaStringhe()
        {
            lblPizza1.Content = Strings.Pizza1;
            lblPizza2.Content = Strings.Pizza2;
            lblAnnulla.Content = Strings.BtnAnnulla;
            lblSalva.Content = Strings.BtnSalva;
        }

        /// <summary>
        /// Cerca e popola un DataGrid con le pizze attive, ordinandole per nome di tipo pizza e nome della pizza.
        /// </summary>
        /// <param name="dataGrid">Il DataGrid da popolare.</param>
        /// <param name="textBox">La TextBox contenente la stringa di ricerca.</param>
        private static void SearchPizze(DataGrid dataGrid, TextBox textBox)
        {
            dataGrid.ItemsSource = PizzaManagerProxy
                                    .GetAllAttiveLocalByNome(textBox.Text)
                                    .OrderBy(o => o.N.ToLower()) //Nome della pizza
                                    .OrderBy(o => o.TP.D.ToLower());  //Tipo pizza
        }

        /// <summary>
        /// Gestisce l'evento di cambiamento del testo nella TextBox di ricerca per la prima griglia.
        /// </summary>
        /// <param name="sender">L'oggetto che ha generato l'evento.</param>
        /// <param name="e">Argomenti dell'evento.</param>
        private void txtCercaPizza1_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchPizze(dtgPizze1, txtCercaPizza1);
        }

        /// <summary>
        /// Gestisce l'evento di cambiamento del testo nella TextBox di ricerca per la seconda griglia.
        /// </summary>
        /// <param name="sender">L'oggetto che ha generato l'evento.</param>
        /// <param name="e">Argomenti dell'evento.</param>
        private void txtCercaPizza2_TextChanged(object sender, TextChangedEventArgs e)
        {
            SearchPizze(dtgPizze2, txtCercaPizza2);
        }

        /// <summary>
        /// Gestisce l'evento di cambiamento della selezione nella prima DataGrid.
        /// </summary>
        /// <param name="sender">L'oggetto che ha generato l'evento.</param>
        /// <param name="e">Argomenti dell'evento.</param>
        private void dtgPizze1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Pizza pizza = dtgSelectionChanged(dtgPizze1, imgPizza1, lblNomePizza1);

            // A null result comes from the grid being cleared, not from a new choice, so the
            // earlier pick is kept.
            if (pizza != null)
            {
                Pizza1 = pizza;
            }
        }

        /// <summary>
        /// Gestisce l'evento di cambiamento della selezione nella seconda DataGrid.
        /// </summary>
        /// <param name="sender">L'oggetto che ha generato l'evento.</param>
        /// <param name="e">Argomenti dell'evento.</param>
        private void dtgPizze2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Pizza pizza = dtgSelectionChanged(dtgPizze2, imgPizza2, lblNomePizza2);

            if (pizza != null)
            {
                Pizza2 = pizza;
            }
        }

        /// <summary>
        /// Gestisce l'evento di cambiamento della selezione in un DataGrid e aggiorna l'interfaccia utente.
        /// </summary>
        /// <param name="dataGrid">Il DataGrid che ha generato l'evento.</param>
        /// <param name="imgPizza">L'immagine della pizza da aggiornare.</param>
        /// <param name="lblNomePizza">L'etichetta del nome della pizza da aggiornare.</param>
        /// <returns>La pizza selezionata o null se nessuna pizza è stata selezionata.</returns>
        private static Pizza dtgSelectionChanged(DataGrid dataGrid, Image imgPizza, Label lblNomePizza)
        {
            if (dataGrid.SelectedItem != null)
            {
                Pizza pizza = (Pizza)dataGrid.SelectedItem;

                lblNomePizza.Content = pizza.N;
                // With no picture data, the previous image stays on screen while the name label
                // changes.
                if(!string.IsNullOrEmpty(pizza.F))
                    imgPizza.Source = Utilities.ImageUtility.ByteToImage(Convert.FromBase64String(pizza.F));
				// Clearing the selection lets the same row be tapped again. It raises
				// SelectionChanged once more with nothing selected, which returns null.
				dataGrid.UnselectAll();
                return pizza;
            }

            return null;
        }

        /// <summary>
        /// Gestisce l'evento di click sul bottone 'Annulla'.
        /// </summary>
        /// <param name="sender">L'oggetto che ha generato l'evento.</param>
        /// <param name="e">Argomenti dell'evento.</param>
        private void btnAnnulla_Click(object sender, RoutedEventArgs e)
        {
            this.ChiudiFinestra(false);
        }

        /// <summary>
        /// Gestisce l'evento di click sul bottone 'Salva'.
        /// </summary>
        /// <param name="sender">L'oggetto che ha generato l'evento.</param>
        /// <param name="e">Argomenti dell'evento.</param>
        private void btnSalva_Click(object sender, RoutedEventArgs e)
        {
            // Save closes only when both grids have produced a pick; otherwise the dialog stays
            // open and shows a warning.
            if (Pizza1 != null && Pizza2 != null)
            {
                this.ChiudiFinestra(true);
                return;
            }

            MessageBox.Show(Strings.Selezionare2Pizza, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        #endregion #.EVENT METHODS
    }

}
