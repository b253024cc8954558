/*
 * Shows one Portata as a user control: a label built from its N plus lists of added and removed
 * Ingrediente items, an optional image and a quantity counter. ShowPortata must run before any
 * button handler, because it stores the Portata, sets the image or hides the photo controls, and
 * creates both empty lists. The two ingredient buttons open WndListaIngredienti on one list, and a
 * confirmed dialog replaces that list, rebuilds the label and raises IngredienteClick. The
 * quantity buttons change Quantita and raise QuantitaClick, while the remove button only raises
 * RimuoviClick.
 */
using DataAccessRemote.Objects;
using Presentation.Tablet;
using Presentation.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Presentation.Banco.UserControls
{
    public partial class UCPortata : UserControl
    {
        /// <summary>
        /// Each event is raised with this control as sender and the RoutedEventArgs of the button
        /// click that caused it.
        /// </summary>
        public delegate void UserControlClickHandler(object sender, EventArgs e);
        public event UserControlClickHandler RimuoviClick;
        public event UserControlClickHandler IngredienteClick;
        public event UserControlClickHandler QuantitaClick;

        public Portata Portata { get; set; }

        /// <summary>
        /// Starts at 1, and the minus button never takes it lower; writing this field directly
        /// skips the label update that the Quantita setter does.
        /// </summary>
        public int _quantita = 1;
        public int Quantita
        {
            get
            {
                return _quantita;
            }
            set
            {
                _quantita = value;
                // Keeps the visible counter in step with every assignment through the property.
                lblQuantita.Content = _quantita;
            }
        }

        /// <summary>
        /// Null until ShowPortata runs, which replaces both lists with new empty ones.
        /// </summary>
        public List<Ingrediente> Ingredienti { get; set; }
        public List<Ingrediente> IngredientiRimossi { get; set; }

        public UCPortata()
        {
            InitializeComponent();
        }

        public void ShowPortata(Portata Portata)
        {
            this.Portata = Portata;

            // When F is empty, imgPortata gets no source and the photo button and border are
            // collapsed.
            if (!string.IsNullOrEmpty(this.Portata.F))
            {
                imgPortata.Source = ImageUtility.ByteToImage(Convert.FromBase64String(this.Portata.F));
            }
            else
            {
                btnMostraFoto.Visibility = Visibility.Collapsed;
                brdFoto.Visibility = Visibility.Collapsed;
            }

            // Each call to ShowPortata starts with empty lists, so any earlier ingredient choices
            // are dropped.
            this.Ingredienti = new List<Ingrediente>();
            this.IngredientiRimossi = new List<Ingrediente>();
            this.ShowText();
        }

        private void ShowText()
        {
            // With N "X", one added item with D "a" and no removed items, the label reads "X\n+a".
            StringBuilder sb = new StringBuilder();
            sb.Append(this.Portata.N);

            if (this.Ingredienti != null)
            {
                foreach (var item in this.Ingredienti)
                {
                    sb.Append("\n+" + item.D);
                }
            }

            // The Senza header appears only when at least one item is removed; added items need no
            // header.
            if (this.IngredientiRimossi != null && this.IngredientiRimossi.Count != 0)
            {
                sb.Append("\n" + Presentation.Resources.Strings.Senza);
                foreach (var item in this.IngredientiRimossi)
                {
                    sb.Append("\n-" + item.D);
                }
            }

            lblNomePortata.Content = sb.ToString();
        }

        private void btnAggiungiIngrediente_Click(object sender, RoutedEventArgs e)
        {
            WndListaIngredienti wndListaIngredienti = new WndListaIngredienti();
            wndListaIngredienti.Ingredienti = this.Ingredienti;
            var result = wndListaIngredienti.ShowDialog();
            // Only a true result applies the window's list; false or null leaves the control
            // unchanged and raises no event.
            if (result != null && result == true)
            {
                this.Ingredienti = wndListaIngredienti.Ingredienti;
                this.ShowText();
                this.IngredienteClick?.Invoke(this, e);
            }
        }

        private void btnRimuoviIngrediente_Click(object sender, RoutedEventArgs e)
        {
            WndListaIngredienti wndListaIngredienti = new WndListaIngredienti();
            wndListaIngredienti.Ingredienti = this.IngredientiRimossi;
            var result = wndListaIngredienti.ShowDialog();
            if (result != null && result == true)
            {
                this.IngredientiRimossi = wndListaIngredienti.Ingredienti;
                this.ShowText();
                // This raises the same event as adding, so the event alone does not tell a
                // listener which list changed.
                this.IngredienteClick?.Invoke(this, e);
            }
        }

        private void btnRimuovi_Click(object sender, RoutedEventArgs e)
        {
            // Only forwards the click; the subscriber must do the actual removal.
            RimuoviClick?.Invoke(this, e);
        }

        private void btnMostraFoto_Click(object sender, RoutedEventArgs e)
        {
            // Stays null when F is empty, and the window is still shown with the description and
            // name.
            byte[]? foto = null;
            if (!string.IsNullOrEmpty(this.Portata.F))
            {
                foto = Convert.FromBase64String(this.Portata.F);
            }

            WndMostraFoto wndMostraFoto = new WndMostraFoto();

            wndMostraFoto.Foto = foto;
            wndMostraFoto.Descrizione = this.Portata.D;
            wndMostraFoto.Nome = this.Portata.N;

            // Called after Foto, Descrizione and Nome are set and before the modal ShowDialog.
            wndMostraFoto.MostraFoto();
            wndMostraFoto.ShowDialog();
        }

        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            // At 1 the click does nothing and QuantitaClick is not raised.
            if(this.Quantita > 1)
            {
                this.Quantita--;
                this.QuantitaClick?.Invoke(this, e);
            }
        }

        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            // There is no upper bound here.
            this.Quantita++;
            this.QuantitaClick?.Invoke(this, e);
        }
    }
}
