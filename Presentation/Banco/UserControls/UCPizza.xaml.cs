/*
 * Displays one pizza line with its photo, a text block of name and ingredient changes, a quantity
 * counter and a baby checkbox, and forwards each change to its host as an event. ShowPizza stores
 * the Pizza, resets both ingredient lists to empty and renders the text. It must run before
 * ShowText or the photo handler, which both read Pizza. The add and remove buttons each open
 * WndListaIngredientiPizza, take its list back on confirmation, re-render the text and raise
 * IngredienteClick.
 */
using Presentation.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Presentation.Banco.UserControls
{
    /// <summary>
    /// Logica di interazione per UCPizza.xaml
    /// </summary>
    public partial class UCPizza : UserControl
    {
        public delegate void UserControlClickHandler(object sender, EventArgs e);

        public event UserControlClickHandler RimuoviClick;
        public event UserControlClickHandler IngredienteClick;
        public event UserControlClickHandler QuantitaClick;

        public DataAccessRemote.Objects.Pizza Pizza { get; set; }

        /// <summary>
        /// Reads the checkbox at the moment of the call rather than a stored flag, so it always
        /// matches what is on screen.
        /// </summary>
        public bool IsBaby { get { return chkPizzaBaby.IsChecked.Value; } }

        public int Quantita
        {
            get { return _quantita; }
            set
            {
                _quantita = value;
                lblQuantita.Content = _quantita;
            }
        }

        private int _quantita = 1;

        public List<DataAccessRemote.Objects.IngredientePizza> Ingredienti { get; set; }
        public List<DataAccessRemote.Objects.IngredientePizza> IngredientiRimossi { get; set; }

        public UCPizza()
        {
            InitializeComponent();
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            chkPizzaBaby.Content = Strings.PizzaBaby;
        }

        /// <summary>
        /// Each call replaces Ingredienti and IngredientiRimossi with new empty lists, so earlier
        /// additions or removals are dropped.
        /// </summary>
        public void ShowPizza(DataAccessRemote.Objects.Pizza Pizza)
        {
            this.Pizza = Pizza;
            if (!string.IsNullOrEmpty(Pizza.F))
                imgPortata.Source = Utilities.ImageUtility.ByteToImage(Convert.FromBase64String(Pizza.F));
            else
            {
                btnMostraFoto.Visibility = Visibility.Collapsed;
                brdFoto.Visibility = Visibility.Collapsed;
            }

            Ingredienti = new List<DataAccessRemote.Objects.IngredientePizza>();
            IngredientiRimossi = new List<DataAccessRemote.Objects.IngredientePizza>();

            ShowText();
        }

        /// <summary>
        /// Builds the label line by line. It starts with the name, adds one "+" line per added
        /// ingredient D, and then, only when something was removed, adds a Strings.Senza line and
        /// one "-" line per removed D. For N "A", one added "x" and one removed "y", the label
        /// shows A, +x, the Senza text and -y on four lines.
        /// </summary>
        private void ShowText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Pizza.N);

            if (Ingredienti != null)
            {
                foreach (var item in Ingredienti)
                {
                    sb.Append("\n+" + item.D);
                }
            }
            if (IngredientiRimossi != null && IngredientiRimossi.Count > 0)
            {
                sb.Append("\n" + Strings.Senza);
                foreach (var item in IngredientiRimossi)
                {
                    sb.Append("\n-" + item.D);
                }
            }

            lblNomePizza.Content = sb.ToString();
        }

        private void btnAggiungiIngrediente_Click(object sender, RoutedEventArgs e)
        {
            var w = new Presentation.Tablet.WndListaIngredientiPizza() { Ingredienti = Ingredienti };
            var res = w.ShowDialog();

            // ShowDialog returns a nullable bool, and only an explicit true takes the dialog's
            // list. Closing the dialog any other way keeps the current list and raises no event.
            if (res != null && res.Value)
            {
                Ingredienti = w.Ingredienti;
                ShowText();
                IngredienteClick?.Invoke(this, e);
            }
        }

        private void btnRimuoviIngrediente_Click(object sender, RoutedEventArgs e)
        {
            // The same dialog serves removals: it is handed IngredientiRimossi, and its result
            // replaces that list.
            var w = new Presentation.Tablet.WndListaIngredientiPizza() { Ingredienti = IngredientiRimossi };
            var res = w.ShowDialog();

            if (res != null && res.Value)
            {
                IngredientiRimossi = w.Ingredienti;
                ShowText();
                IngredienteClick?.Invoke(this, e);
            }

        }

        private void btnRimuovi_Click(object sender, RoutedEventArgs e)
        {
            RimuoviClick?.Invoke(this, e);
        }

        private void btnMostraFoto_Click(object sender, RoutedEventArgs e)
        {
            byte[] foto = null;
            if (!string.IsNullOrEmpty(Pizza.F))
                foto = Convert.FromBase64String(Pizza.F);

            WndMostraFoto w = new WndMostraFoto() { Foto = foto, Descrizione = Pizza.D, Nome = Pizza.N };

            w.MostraFoto();

            w.ShowDialog();
        }

        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            // The count stays at least 1. At 1 the click does nothing and raises no event.
            if (Quantita > 1)
            {
                Quantita--;
                QuantitaClick?.Invoke(this, e);
            }
        }

        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            Quantita++;
            QuantitaClick?.Invoke(this, e);
        }

        /// <summary>
        /// Toggling the checkbox raises QuantitaClick rather than a separate event, so a host
        /// listening for quantity changes also hears about this one.
        /// </summary>
        private void chkPizzaBaby_Click(object sender, RoutedEventArgs e)
        {
            QuantitaClick?.Invoke(this, e);
        }
    }
}
