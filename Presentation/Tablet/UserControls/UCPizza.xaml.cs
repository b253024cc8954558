/*
 * Shows one pizza row with its quantity, output choice (1 to 3), baby flag, note, and lists of
 * added and removed ingredients. ShowPizza must run before the label can be drawn, because it
 * stores the Pizza and creates both lists. Each list is edited through its own
 * WndListaIngredientiPizza dialog, and a confirmed result replaces the list. After each change,
 * ShowText rebuilds the whole label from the current state, so the label always reflects the
 * stored lists and note.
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
    /// Logica di interazione per UCPizza.xaml
    /// </summary>
    public partial class UCPizza : UserControl
    {
        #region Events

        public delegate void UserControlClickHandler(object sender, EventArgs e);
        public event UserControlClickHandler? RimuoviClick;

        #endregion

        #region Properties

        public Pizza Pizza { get; set; }
        /// <summary>
        /// Both lists are null until ShowPizza creates them empty. Each can later be replaced by
        /// the list returned from a confirmed ingredient dialog.
        /// </summary>
        public List<IngredientePizza> Ingredienti { get; set; }
        public List<IngredientePizza> IngredientiRimossi { get; set; }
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
        /// Maps the first checked radio button to 1, 2 or 3, checking them in that order. If none
        /// is checked, it falls back to 1.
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

        /// <summary>
        /// Se checked, vuol dire che si tratta di una pizza baby.
        /// </summary>
        public bool IsBaby
        {
            get
            {
                return chkPizzaBaby.IsChecked.Value;
            }
        }

        #endregion

        #region Constructors

        public UCPizza()
        {
            InitializeComponent();
            InizializzaStringhe();
        }

        private void InizializzaStringhe()
        {
            lblUscita.Content = Strings.Uscita;
            chkPizzaBaby.Content = Strings.PizzaBaby;
        }

        #endregion

        #region Gestione View

        /// <summary>
        /// The Pizza is stored before ShowText runs, because ShowText reads Pizza.N. Calling
        /// ShowPizza again resets both ingredient lists to empty. The note and quantity are not
        /// reset.
        /// </summary>
        public void ShowPizza(Pizza Pizza)
        {
            this.Pizza = Pizza;
            if (!string.IsNullOrEmpty(Pizza.F))
            {
                imgPortata.Source = ImageUtility.ByteToImage(Convert.FromBase64String(Pizza.F));
            }
            else
            {
                btnMostraFoto.Visibility = Visibility.Collapsed;
                brdFoto.Visibility = Visibility.Collapsed;
            }
            Ingredienti = new List<IngredientePizza>();
            IngredientiRimossi = new List<IngredientePizza>();
            ShowText();
        }

        /// <summary>
        /// Builds one line per part, in this order: N, one "+" line per added ingredient, then the
        /// Strings.Senza heading followed by one "-" line per removed ingredient, and finally the
        /// note in parentheses. For example, one added ingredient and no removed ones gives two
        /// lines: N, then "+" followed by that ingredient's D. The Senza heading appears only when
        /// the removed list is non-empty.
        /// </summary>
        private void ShowText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Pizza.N);
            if (Ingredienti != null)
            {
                foreach (IngredientePizza ip in Ingredienti)
                {
                    sb.Append("\n+" + ip.D);
                }
            }
            if (IngredientiRimossi != null && IngredientiRimossi.Count > 0)
            {
                sb.Append("\n" + Strings.Senza);
                foreach (IngredientePizza ip in IngredientiRimossi)
                {
                    sb.Append("\n-" + ip.D);
                }
            }
            if (!string.IsNullOrWhiteSpace(Note))
            {
                sb.Append("\n(" + Note + ")");
            }
            lblNomePizza.Content = sb.ToString();
        }

        private void btnAggiungiIngrediente_Click(object sender, RoutedEventArgs e)
        {
            // The dialog starts from the current list. Only a true dialog result copies back its
            // Ingredienti and redraws the label. Cancel leaves the property as it was.
            WndListaIngredientiPizza wndAggiungiIngredienti = new WndListaIngredientiPizza { Ingredienti = Ingredienti };
            var result = wndAggiungiIngredienti.ShowDialog();
            if (result.HasValue && result.Value)
            {
                Ingredienti = wndAggiungiIngredienti.Ingredienti;
                ShowText();
            }
        }

        private void btnRimuoviIngrediente_Click(object sender, RoutedEventArgs e)
        {
            // This uses the same dialog type as the add button, but fills it from and writes back
            // to IngredientiRimossi. The two lists stay separate.
            WndListaIngredientiPizza wndRimuoviIngredienti = new WndListaIngredientiPizza { Ingredienti = IngredientiRimossi };
            var result = wndRimuoviIngredienti.ShowDialog();
            if (result.HasValue && result.Value)
            {
                IngredientiRimossi = wndRimuoviIngredienti.Ingredienti;
                ShowText();
            }
        }

        private void btnNote_Click(object sender, RoutedEventArgs e)
        {
            // The note is passed by ref so the helper can replace it. The label is redrawn only
            // when the helper returns true.
            var result = UCUtility.MostraNote(ref Note);
            if (result.HasValue && result.Value)
            {
                ShowText();
            }
        }

        private void btnRimuovi_Click(object sender, RoutedEventArgs e)
        {
            if (RimuoviClick != null)
            {
                RimuoviClick(this, e);
            }
        }

        private void btnMostraFoto_Click(object sender, RoutedEventArgs e)
        {
            byte[]? foto = null;
            if (!string.IsNullOrEmpty(Pizza.F))
            {
                foto = Convert.FromBase64String(Pizza.F);
            }
            WndMostraFoto wndMostraFoto = new WndMostraFoto { Foto = foto, Descrizione = Pizza.D, Nome = Pizza.N };
            wndMostraFoto.MostraFoto();
            wndMostraFoto.ShowDialog();
        }

        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            // The lower bound is 1, so a row cannot be set to zero through these buttons.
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
