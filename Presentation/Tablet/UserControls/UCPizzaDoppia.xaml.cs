/*
 * Shows one row made of two pizzas, each with its own photo and its own added and removed
 * ingredient lists. The row also has a shared quantity, output choice (1 to 3) and note. ShowPizza
 * stores both pizzas and creates the four empty lists, then draws both labels and the note area.
 * Each of the four ingredient buttons opens a WndListaIngredientiPizza on its own list and, when
 * confirmed, replaces only that list. Unlike the single pizza row, the note is kept out of the
 * pizza labels and shown in a separate border that is hidden while the note is blank.
 */
using DataAccessRemote.Objects;
using Presentation.Resources;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Presentation.Tablet.UserControls
{
    /// <summary>
    /// Logica di interazione per UCPizzaDoppia.xaml
    /// </summary>
    public partial class UCPizzaDoppia : UserControl
    {
        #region Events

        public delegate void UserControlClickHandler(object sender, EventArgs e);
        public event UserControlClickHandler? RimuoviClick;

        #endregion

        #region Properties

        /// <summary>
        /// Pizza1 and Pizza2 each have their own pair of added and removed lists. The index suffix
        /// ties each list to the label and buttons with the same number.
        /// </summary>
        public Pizza Pizza1 { get; set; }
        public List<IngredientePizza> Ingredienti1 { get; set; }
        public List<IngredientePizza> IngredientiRimossi1 { get; set; }
        public Pizza Pizza2 { get; set; }
        public List<IngredientePizza> Ingredienti2 { get; set; }
        public List<IngredientePizza> IngredientiRimossi2 { get; set; }
        /// <summary>
        /// This is a field so btnNote_Click can pass it by ref. A note assigned before ShowPizza is
        /// shown, because ShowPizza calls ShowNote.
        /// </summary>
        public string Note;
        private int _quantita = 1;
        public int Quantita
        {
            get
            {
                return _quantita;
            }
            set
            {
                _quantita = value;
                lblQuantita.Content = _quantita;
            }
        }

        /// <summary>
        /// Returns 1, 2 or 3 for the first checked radio button, in that order. If none is checked,
        /// it defaults to 1. The value applies to both pizzas in the row.
        /// </summary>
        public int Uscita
        {
            get
            {
                if (rdbUscita1.IsChecked.Value)
                {
                    return 1;
                }
                else if (rdbUscita2.IsChecked.Value)
                {
                    return 2;
                }
                else if (rdbUscita3.IsChecked.Value)
                {
                    return 3;
                }
                return 1;
            }
        }

        #endregion

        #region Constructors

        public UCPizzaDoppia()
        {
            InitializeComponent();
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            lblUscita.Content = Strings.Uscita;
        }

        #endregion

        #region Gestione View

        /// <summary>
        /// Both pizzas must be set before ShowText, which reads Pizza1.N and Pizza2.N. Each F is
        /// Base64-decoded independently. Invalid Base64 in either one throws FormatException before
        /// any list is created.
        /// </summary>
        public void ShowPizza(Pizza Pizza1, Pizza Pizza2)
        {
            this.Pizza1 = Pizza1;
            this.Pizza2 = Pizza2;
            if (!string.IsNullOrEmpty(Pizza1.F))
            {
                imgPortata1.Source = ImageUtility.ByteToImage(Convert.FromBase64String(Pizza1.F));
            }
            else
            {
                // Only the photo button is collapsed here. There is no per-pizza frame to hide,
                // unlike the single pizza row.
                btnMostraFoto1.Visibility = Visibility.Collapsed;
            }
            if (!string.IsNullOrEmpty(Pizza2.F))
            {
                imgPortata2.Source = ImageUtility.ByteToImage(Convert.FromBase64String(Pizza2.F));
            }
            else
            {
                btnMostraFoto2.Visibility = Visibility.Collapsed;
            }
            Ingredienti1 = new List<IngredientePizza>();
            IngredientiRimossi1 = new List<IngredientePizza>();
            Ingredienti2 = new List<IngredientePizza>();
            IngredientiRimossi2 = new List<IngredientePizza>();
            // ShowText draws the pizza labels and ShowNote sets the note area, so both are needed
            // to show the full initial state.
            ShowText();
            ShowNote();
        }

        /// <summary>
        /// Each label follows the single pizza format without the note: N, one "+" line per added
        /// ingredient, and a Senza heading followed by "-" lines if anything was removed. For
        /// example, Pizza2 with one removed ingredient gives N, the Senza heading, then "-"
        /// followed by that ingredient's D.
        /// </summary>
        private void ShowText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Pizza1.N);
            if (Ingredienti1 != null)
            {
                foreach (IngredientePizza ip in Ingredienti1)
                {
                    sb.Append("\n+" + ip.D);
                }
            }
            if (IngredientiRimossi1 != null && IngredientiRimossi1.Count > 0)
            {
                sb.Append("\n" + Strings.Senza);
                foreach (IngredientePizza ip in IngredientiRimossi1)
                {
                    sb.Append("\n-" + ip.D);
                }
            }
            lblNomePizza1.Content = sb.ToString();

            // A fresh builder keeps Pizza1's text from leaking into the second label.
            sb = new StringBuilder();
            sb.Append(Pizza2.N);
            if (Ingredienti2 != null)
            {
                foreach (IngredientePizza ip in Ingredienti2)
                {
                    sb.Append("\n+" + ip.D);
                }
            }
            if (IngredientiRimossi2 != null && IngredientiRimossi2.Count > 0)
            {
                sb.Append("\n" + Strings.Senza);
                foreach (IngredientePizza ip in IngredientiRimossi2)
                {
                    sb.Append("\n-" + ip.D);
                }
            }
            lblNomePizza2.Content = sb.ToString();
        }

        /// <summary>
        /// Both the border and the label are toggled together. A null, empty or whitespace-only
        /// note hides the whole area instead of showing an empty box.
        /// </summary>
        private void ShowNote()
        {
            if (!string.IsNullOrWhiteSpace(Note))
            {
                brdNote.Visibility = Visibility.Visible;
                lblNote.Visibility = Visibility.Visible;
                lblNote.Content = Note;
            }
            else
            {
                brdNote.Visibility = Visibility.Collapsed;
                lblNote.Visibility = Visibility.Collapsed;
            }
        }

        private void btnMostraFoto1_Click(object sender, RoutedEventArgs e)
        {
            byte[]? foto = null;
            if (!string.IsNullOrEmpty(Pizza1.F))
            {
                foto = Convert.FromBase64String(Pizza1.F);
            }
            WndMostraFoto wndMostraFoto = new WndMostraFoto { Foto = foto, Descrizione = Pizza1.D, Nome = Pizza1.N };
            wndMostraFoto.MostraFoto();
            wndMostraFoto.ShowDialog();
        }

        private void btnMostraFoto2_Click(object sender, RoutedEventArgs e)
        {
            byte[]? foto = null;
            if (!string.IsNullOrEmpty(Pizza2.F))
            {
                foto = Convert.FromBase64String(Pizza2.F);
            }
            WndMostraFoto wndMostraFoto = new WndMostraFoto { Foto = foto, Descrizione = Pizza2.D, Nome = Pizza2.N };
            wndMostraFoto.MostraFoto();
            wndMostraFoto.ShowDialog();
        }

        private void btnAggiungiIngrediente1_Click(object sender, RoutedEventArgs e)
        {
            // Only Ingredienti1 is passed to and replaced from the dialog, and only on a true
            // result. The other three lists are untouched, though ShowText redraws both labels.
            WndListaIngredientiPizza wndAggiungiIngredienti = new WndListaIngredientiPizza { Ingredienti = Ingredienti1 };
            var result = wndAggiungiIngredienti.ShowDialog();
            if (result.HasValue && result.Value)
            {
                Ingredienti1 = wndAggiungiIngredienti.Ingredienti;
                ShowText();
            }
        }

        private void btnRimuoviIngrediente1_Click(object sender, RoutedEventArgs e)
        {
            WndListaIngredientiPizza wndRimuoviIngredienti = new WndListaIngredientiPizza { Ingredienti = IngredientiRimossi1 };
            var result = wndRimuoviIngredienti.ShowDialog();
            if (result.HasValue && result.Value)
            {
                IngredientiRimossi1 = wndRimuoviIngredienti.Ingredienti;
                ShowText();
            }
        }

        private void btnAggiungiIngrediente2_Click(object sender, RoutedEventArgs e)
        {
            WndListaIngredientiPizza wndAggiungiIngredienti = new WndListaIngredientiPizza { Ingredienti = Ingredienti2 };
            var result = wndAggiungiIngredienti.ShowDialog();
            if (result.HasValue && result.Value)
            {
                Ingredienti2 = wndAggiungiIngredienti.Ingredienti;
                ShowText();
            }
        }

        private void btnRimuoviIngrediente2_Click(object sender, RoutedEventArgs e)
        {
            WndListaIngredientiPizza wndRimuoviIngredienti = new WndListaIngredientiPizza { Ingredienti = IngredientiRimossi2 };
            var result = wndRimuoviIngredienti.ShowDialog();
            if (result.HasValue && result.Value)
            {
                IngredientiRimossi2 = wndRimuoviIngredienti.Ingredienti;
                ShowText();
            }
        }

        private void btnNote_Click(object sender, RoutedEventArgs e)
        {
            // A confirmed note refreshes only the note area, since the pizza labels never include
            // the note.
            var result = UCUtility.MostraNote(ref Note);
            if (result.HasValue && result.Value)
            {
                ShowNote();
            }
        }

        /// <summary>
        /// The whole two-pizza row is the sender, so removal covers both pizzas at once.
        /// </summary>
        private void btnRimuovi_Click(object sender, RoutedEventArgs e)
        {
            if (RimuoviClick != null)
            {
                RimuoviClick(this, e);
            }
        }

        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            // The shared quantity for the pair never goes below 1. The plus button has no upper
            // limit.
            if (Quantita > 1)
            {
                Quantita--;
            }
        }

        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            Quantita++;
        }

        #endregion
    }
}
