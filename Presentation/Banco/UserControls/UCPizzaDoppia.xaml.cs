/*
 * Displays a line made of two pizzas, each with its own photo, text block and pair of added and
 * removed ingredient lists, sharing one quantity counter. ShowPizza stores both Pizza objects,
 * resets all four lists to empty and renders both texts. It must run before any handler, since
 * every text and photo path reads Pizza1 or Pizza2. Each of the four ingredient buttons opens
 * WndListaIngredientiPizza on its own list, takes the list back on confirmation, re-renders both
 * labels and raises IngredienteClick. That event does not say which half changed.
 */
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
    /// Logica di interazione per UCPizzaDoppia.xaml
    /// </summary>
    public partial class UCPizzaDoppia : UserControl
    {
        public delegate void UserControlClickHandler(object sender, EventArgs e);

        public event UserControlClickHandler RimuoviClick;
        public event UserControlClickHandler IngredienteClick;
        public event UserControlClickHandler QuantitaClick;

        /// <summary>
        /// Both stay null until ShowPizza assigns them.
        /// </summary>
        public DataAccessRemote.Objects.Pizza Pizza1 { get; set; }
        public DataAccessRemote.Objects.Pizza Pizza2 { get; set; }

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

        /// <summary>
        /// Lists ending in 1 belong to Pizza1 and lblNomePizza1, and those ending in 2 belong to
        /// Pizza2 and lblNomePizza2.
        /// </summary>
        public List<DataAccessRemote.Objects.IngredientePizza> Ingredienti1 { get; set; }
        public List<DataAccessRemote.Objects.IngredientePizza> IngredientiRimossi1 { get; set; }

        public List<DataAccessRemote.Objects.IngredientePizza> Ingredienti2 { get; set; }
        public List<DataAccessRemote.Objects.IngredientePizza> IngredientiRimossi2 { get; set; }

        public UCPizzaDoppia()
        {
            InitializeComponent();
        }

        public void ShowPizza(DataAccessRemote.Objects.Pizza Pizza1, DataAccessRemote.Objects.Pizza Pizza2)
        {
            this.Pizza1 = Pizza1;
            this.Pizza2 = Pizza2;

            // Each half is checked on its own, so one can show a photo while the other does not. A
            // missing F only collapses that half's photo button, and imgPortata is left
            // unassigned.
            if (!string.IsNullOrEmpty(Pizza1.F))
                imgPortata1.Source = Utilities.ImageUtility.ByteToImage(Convert.FromBase64String(Pizza1.F));
            else
            {
                btnMostraFoto1.Visibility = Visibility.Collapsed;
            }

            if (!string.IsNullOrEmpty(Pizza2.F))
                imgPortata2.Source = Utilities.ImageUtility.ByteToImage(Convert.FromBase64String(Pizza2.F));
            else
            {
                btnMostraFoto2.Visibility = Visibility.Collapsed;
            }

            // Every call resets all four lists, discarding earlier ingredient changes on both
            // halves.
            Ingredienti1 = new List<DataAccessRemote.Objects.IngredientePizza>();
            IngredientiRimossi1 = new List<DataAccessRemote.Objects.IngredientePizza>();
            Ingredienti2 = new List<DataAccessRemote.Objects.IngredientePizza>();
            IngredientiRimossi2 = new List<DataAccessRemote.Objects.IngredientePizza>();

            ShowText();
        }

        /// <summary>
        /// Renders each half by the same rule: the name, one "+" line per added D, then a Senza
        /// header and "-" lines only when that removed list is non-empty. Both labels are rebuilt
        /// on every call, even when only one list changed. For example, Pizza1 N "A" with no
        /// changes shows just A, while Pizza2 N "B" with removed "y" shows B, the Senza text and
        /// -y.
        /// </summary>
        private void ShowText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Pizza1.N);

            if (Ingredienti1 != null)
            {
                foreach (var item in Ingredienti1)
                {
                    sb.Append("\n+" + item.D);
                }
            }
            if (IngredientiRimossi1 != null && IngredientiRimossi1.Count > 0)
            {
                sb.Append("\n" + Presentation.Resources.Strings.Senza);
                foreach (var item in IngredientiRimossi1)
                {
                    sb.Append("\n-" + item.D);
                }
            }

            lblNomePizza1.Content = sb.ToString();

            // A fresh builder is needed here. Reusing the first one would put Pizza1's text in
            // front of Pizza2's label.
            sb = new StringBuilder();
            sb.Append(Pizza2.N);

            if (Ingredienti2 != null)
            {
                foreach (var item in Ingredienti2)
                {
                    sb.Append("\n+" + item.D);
                }
            }
            if (IngredientiRimossi2 != null && IngredientiRimossi2.Count > 0)
            {
                sb.Append("\n" + Presentation.Resources.Strings.Senza);
                foreach (var item in IngredientiRimossi2)
                {
                    sb.Append("\n-" + item.D);
                }
            }

            lblNomePizza2.Content = sb.ToString();
        }

        /// <summary>
        /// The two photo handlers differ only in which Pizza they read. F is decoded from Base64
        /// only when present, and D and N go to the dialog as Descrizione and Nome.
        /// </summary>
        private void btnMostraFoto1_Click(object sender, RoutedEventArgs e)
        {
            byte[] foto = null;
            if (!string.IsNullOrEmpty(Pizza1.F))
                foto = Convert.FromBase64String(Pizza1.F);

            WndMostraFoto w = new WndMostraFoto() { Foto = foto, Descrizione = Pizza1.D, Nome = Pizza1.N };

            w.MostraFoto();

            w.ShowDialog();
        }

        private void btnMostraFoto2_Click(object sender, RoutedEventArgs e)
        {
            byte[] foto = null;
            if (!string.IsNullOrEmpty(Pizza2.F))
                foto = Convert.FromBase64String(Pizza2.F);

            WndMostraFoto w = new WndMostraFoto() { Foto = foto, Descrizione = Pizza2.D, Nome = Pizza2.N };

            w.MostraFoto();

            w.ShowDialog();
        }

        private void btnAggiungiIngrediente1_Click(object sender, RoutedEventArgs e)
        {
            var w = new Presentation.Tablet.WndListaIngredientiPizza() { Ingredienti = Ingredienti1 };
            var res = w.ShowDialog();

            // Only an explicit true from ShowDialog applies the returned list. The four ingredient
            // handlers share this pattern and differ only in which list they pass and replace.
            if (res != null && res.Value)
            {
                Ingredienti1 = w.Ingredienti;
                ShowText();
                IngredienteClick?.Invoke(this, e);
            }
        }

        private void btnRimuoviIngrediente1_Click(object sender, RoutedEventArgs e)
        {
            var w = new Presentation.Tablet.WndListaIngredientiPizza() { Ingredienti = IngredientiRimossi1 };
            var res = w.ShowDialog();

            if (res != null && res.Value)
            {
                IngredientiRimossi1 = w.Ingredienti;
                ShowText();
                IngredienteClick?.Invoke(this, e);
            }
        }

        private void btnAggiungiIngrediente2_Click(object sender, RoutedEventArgs e)
        {
            var w = new Presentation.Tablet.WndListaIngredientiPizza() { Ingredienti = Ingredienti2 };
            var res = w.ShowDialog();

            if (res != null && res.Value)
            {
                Ingredienti2 = w.Ingredienti;
                ShowText();
                IngredienteClick?.Invoke(this, e);
            }
        }

        private void btnRimuoviIngrediente2_Click(object sender, RoutedEventArgs e)
        {
            var w = new Presentation.Tablet.WndListaIngredientiPizza() { Ingredienti = IngredientiRimossi2 };
            var res = w.ShowDialog();

            if (res != null && res.Value)
            {
                IngredientiRimossi2 = w.Ingredienti;
                ShowText();
                IngredienteClick?.Invoke(this, e);
            }
        }

        private void btnRimuovi_Click(object sender, RoutedEventArgs e)
        {
            RimuoviClick?.Invoke(this, e);
        }

        /// <summary>
        /// One count covers both pizzas together. At 1 the click does nothing and raises no event;
        /// at 4 it becomes 3 and QuantitaClick fires.
        /// </summary>
        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            if (Quantita > 1)
            {
                Quantita--;
                QuantitaClick?.Invoke(this, e);
            }
        }

        /// <summary>
        /// No upper limit is applied. Each press adds 1 and raises QuantitaClick.
        /// </summary>
        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            Quantita++;
            QuantitaClick?.Invoke(this, e);
        }
    }
}
