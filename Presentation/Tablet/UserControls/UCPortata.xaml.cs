/*
 * Shows one dish in an order being built on the tablet and lets the user set its quantity, course,
 * extra and removed ingredients and a note. ShowPortata must be called first: it stores the
 * Portata, sets up the photo and creates empty ingredient lists. ShowText then rebuilds the label
 * from those lists and the note after each dialog the user confirms. The remove button only raises
 * RimuoviClick, and the container decides what to do with the control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Presentation.Utilities;
using System.Linq;
using DataAccessRemote.Objects;

namespace Presentation.Tablet.UserControls
{
    /// <summary>
    /// Logica di interazione per UCPortata.xaml
    /// </summary>
    public partial class UCPortata : UserControl
    {
        /// <summary>
        /// Evento generato al click del bottone rimuovi
        /// </summary>
        public event UserControlClickHandler RimuoviClick;
        /// <summary>
        /// Interfaccia dell'evento generato al click del bottone rimuovi
        /// </summary>
        public delegate void UserControlClickHandler(Object sender, EventArgs e);

        /// <summary>
        /// Starts at 1, but setting the field does not update lblQuantita; only the Quantita setter
        /// does.
        /// </summary>
        private int _quantita = 1;

        /// <summary>
        /// Portata associata al primo ordinaPortata
        /// </summary>
        public Portata Portata { get; set; }
        /// <summary>
        /// Note
        /// </summary>
        public string Note = null;
        /// <summary>
        /// Quantità della portata ordinata
        /// </summary>
        public int Quantita
        {
            get
            {
                return _quantita;
            }
            set
            {
                this._quantita = value;
                // Keeps the displayed number in step with the stored value, so assign Quantita
                // rather than _quantita.
                lblQuantita.Content = _quantita;
            }
        }
        /// <summary>
        /// Uscita della portata
        /// 1 - uscita 1, 2 - uscita 2, 3 - uscita 3
        /// Default 1
        /// </summary>
        public int Uscita
        {
            get
            {
                // The buttons are checked in order 1, 2, 3; if none is checked, the course falls
                // back to 1.
                if (rdbUscita1.IsChecked.Value)
                    return 1;
                else if (rdbUscita2.IsChecked.Value)
                    return 2;
                else if (rdbUscita3.IsChecked.Value)
                    return 3;
                else
                    return 1;
            }
        }
        /// <summary>
        /// Lista di ingredienti in aggiunta
        /// </summary>
        public List<Ingrediente> Ingredienti { get; set; }
        /// <summary>
        /// Lista di ingredienti da rimuovere
        /// </summary>
        public List<Ingrediente> IngredientiRimossi { get; set; }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        public UCPortata()
        {
            InitializeComponent();
            InizializzaStringhe();
        }

        /// <summary>
        /// Inizializza le stringhe della grafica
        /// </summary>
        private void InizializzaStringhe()
        {
            lblUscita.Content = Presentation.Resources.Strings.Uscita;
        }

        /// <summary>
        /// Visualizza la portata
        /// </summary>
        /// <param name="Portata">Portata da visualizzare</param>
        public void ShowPortata(Portata Portata)
        {
            // The click handlers read this Portata, so it must be set before any button is used.
            this.Portata = Portata;
            //Prendi la foto
            if (!String.IsNullOrEmpty(Portata.F))
                imgPortata.Source = Utilities.ImageUtility.ByteToImage(Convert.FromBase64String(Portata.F));
            else
            {
                // F holds the photo as a base64 string; when it is empty, both the photo button
                // and its frame are collapsed.
                btnMostraFoto.Visibility = Visibility.Collapsed;
                brdFoto.Visibility = Visibility.Collapsed;
            }
            // Because the lists are created fresh here, calling ShowPortata again discards any
            // ingredients chosen earlier.
            Ingredienti = new List<Ingrediente>();
            IngredientiRimossi = new List<Ingrediente>();
            ShowText();
        }
        /// <summary>
        /// Mostra il testo nell'user control
        /// </summary>
        private void ShowText()
        {
            // Example: name Margherita, one extra Funghi, one removed Basilico and the note "ben
            // cotta" give "Margherita", "+Funghi", the Senza text, "-Basilico" and "(ben cotta)",
            // each on its own line.
            StringBuilder s = new StringBuilder();
            s.Append(Portata.N);
            if (Ingredienti != null)
                foreach (Ingrediente i in Ingredienti)
                {
                    s.Append("\n+");
                    s.Append(i.D);
                }
            // The Senza heading appears only when at least one ingredient is removed.
            if (IngredientiRimossi != null && IngredientiRimossi.Count != 0)
            {
                s.Append("\n");
                s.Append(Presentation.Resources.Strings.Senza);
                foreach (Ingrediente i in IngredientiRimossi)
                {
                    s.Append("\n-");
                    s.Append(i.D);
                }
            }
            // A note that is null, empty or only whitespace adds nothing.
            if (!String.IsNullOrWhiteSpace(Note))
            {
                s.Append("\n(");
                s.Append(Note);
                s.Append(")");
            }
            lblNomePortata.Content = s.ToString();
        }

        private void btnAggiungiIngrediente_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is given the current list, and its list is read back only when it closes
            // with true; cancelling leaves the ingredients and the label as they were. The remove
            // button works the same way on IngredientiRimossi.
            WndListaIngredienti f = new WndListaIngredienti();
            f.Ingredienti = this.Ingredienti;
            bool? result = f.ShowDialog();
            if (result.HasValue && result.Value)
            {
                this.Ingredienti = f.Ingredienti;
                this.ShowText();
            }
        }

        private void btnRimuoviIngrediente_Click(object sender, RoutedEventArgs e)
        {
            WndListaIngredienti f = new WndListaIngredienti();
            f.Ingredienti = this.IngredientiRimossi;
            bool? result = f.ShowDialog();
            if (result.HasValue && result.Value)
            {
                this.IngredientiRimossi = f.Ingredienti;
                this.ShowText();
            }
        }

        private void btnNote_Click(object sender, RoutedEventArgs e)
        {
            // MostraNote can change Note through ref; the label is redrawn only on a true result.
            bool? result = UCUtility.MostraNote(ref Note);
            if (result.HasValue && result.Value)
            {
                this.ShowText();
            }
        }

        private void btnRimuovi_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber nothing happens; the control passes itself as sender.
            RimuoviClick?.Invoke(this, e);
        }

        private void btnMostraFoto_Click(object sender, RoutedEventArgs e)
        {
            // The photo stays null when F is empty, but the dialog still opens with the name and
            // description.
            Byte[] foto = null;
            if (!String.IsNullOrEmpty(Portata.F))
                foto = Convert.FromBase64String(Portata.F);
            WndMostraFoto f = new WndMostraFoto();
            f.Foto = foto;
            f.Descrizione = Portata.D;
            f.Nome = Portata.N;
            f.MostraFoto();
            f.ShowDialog();
        }

        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the quantity at least 1, so pressing minus at 1 does nothing.
            if (Quantita > 1)
                Quantita--;
        }

        private void btnPlus_Click(object sender, RoutedEventArgs e)
        {
            Quantita++;
        }
    }
}
