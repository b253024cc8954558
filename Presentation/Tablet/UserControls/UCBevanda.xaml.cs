/*
 * Shows one drink row and keeps its quantity, free-text note and drink. ShowBevanda must run
 * first, because the label text and the photo handler both read the stored Bevanda. Removing the
 * row is left to whoever handles RimuoviClick.
 */
using DataAccessRemote.Objects;
using Presentation.Utilities;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Presentation.Tablet.UserControls
{
    /// <summary>
    /// Logica di interazione per UCBevanda.xaml
    /// </summary>
    public partial class UCBevanda : UserControl
    {
        #region Events

        public delegate void UserControlClickHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised by the remove button with this control as the sender; with no subscriber nothing
        /// happens.
        /// </summary>
        public event UserControlClickHandler? RimuoviClick;

        #endregion

        #region Properties

        public Bevanda Bevanda { get; set; }
        /// <summary>
        /// This is a field so btnNote_Click can pass it by ref to UCUtility.MostraNote, which a
        /// property would not allow. It stays null until a note is entered.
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

        #endregion

        #region Constructors

        public UCBevanda()
        {
            InitializeComponent();
        }

        #endregion

        #region Gestione View UC

        /// <summary>
        /// Decodes the Base64 text in F into the image. When F is null or empty, the photo button
        /// and its frame are collapsed instead. Invalid Base64 makes Convert.FromBase64String throw
        /// FormatException.
        /// </summary>
        public void ShowBevanda(Bevanda Bevanda)
        {
            this.Bevanda = Bevanda;
            if (!string.IsNullOrEmpty(Bevanda.F))
            {
                imgBevanda.Source = ImageUtility.ByteToImage(Convert.FromBase64String(Bevanda.F));
            }
            else
            {
                btnMostraFoto.Visibility = Visibility.Collapsed;
                brdFoto.Visibility = Visibility.Collapsed;
            }
            ShowText();
        }

        /// <summary>
        /// The label is N, plus a second line with the note in parentheses if the note has any
        /// non-whitespace text.
        /// </summary>
        private void ShowText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Bevanda.N);
            if (!string.IsNullOrWhiteSpace(Note))
            {
                sb.Append("\n(" + Note + ")");
            }
            lblNomeBevanda.Content = sb.ToString();
        }

        private void btnNote_Click(object sender, RoutedEventArgs e)
        {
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
            if (!string.IsNullOrEmpty(Bevanda.F))
            {
                foto = Convert.FromBase64String(Bevanda.F);
            }
            WndMostraFoto wndMostraFoto = new WndMostraFoto { Foto = foto, Descrizione = Bevanda.D, Nome = Bevanda.N };
            wndMostraFoto.MostraFoto();
            wndMostraFoto.ShowDialog();
        }

        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            // Quantity never goes below 1: from 2 it drops to 1, and at 1 it stays. The plus
            // button has no upper limit.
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
