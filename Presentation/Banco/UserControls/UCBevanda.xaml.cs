/*
 * Shows one Bevanda item with its photo, its N text and a quantity counter, and reports user
 * actions to its host through events instead of changing any order itself. ShowBevanda must run
 * first, because the photo handler reads the Bevanda it stores.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.Banco.UserControls
{
    /// <summary>
    /// Logica di interazione per UCBevanda.xaml
    /// </summary>
    public partial class UCBevanda : UserControl
    {
        public delegate void UserControlClickHandler(object sender, EventArgs e);

        public event UserControlClickHandler RimuoviClick;
        public event UserControlClickHandler QuantitaClick;

        public DataAccessRemote.Objects.Bevanda Bevanda { get; set; }

        /// <summary>
        /// Set the count through this property, since its setter is what keeps lblQuantita in step
        /// with the value.
        /// </summary>
        public int Quantita
        {
            get { return _quantita; }
            set
            {
                _quantita = value;
                lblQuantita.Content = _quantita;
            }
        }
        public int _quantita = 1;

        public UCBevanda()
        {
            InitializeComponent();
        }

        public void ShowBevanda(DataAccessRemote.Objects.Bevanda Bevanda)
        {
            this.Bevanda = Bevanda;

            // When F is null or empty, both the photo button and its border are collapsed, so the
            // photo dialog can only be opened for an item that has F.
            if (!string.IsNullOrEmpty(Bevanda.F))
                imgBevanda.Source = Utilities.ImageUtility.ByteToImage(Convert.FromBase64String(Bevanda.F));
            else
            {
                btnMostraFoto.Visibility = Visibility.Collapsed;
                brdFoto.Visibility = Visibility.Collapsed;
            }

            lblNomeBevanda.Content = Bevanda.N;
        }

        private void btnRimuovi_Click(object sender, RoutedEventArgs e)
        {
            RimuoviClick?.Invoke(this, e);
        }

        private void btnMostraFoto_Click(object sender, RoutedEventArgs e)
        {
            // foto stays null when there is no photo, though the button is hidden in that case
            // anyway.
            byte[] foto = null;
            if (!string.IsNullOrEmpty(Bevanda.F))
                foto = Convert.FromBase64String(Bevanda.F);

            WndMostraFoto w = new WndMostraFoto() { Foto = foto, Descrizione = Bevanda.D, Nome = Bevanda.N };

            w.MostraFoto();

            w.ShowDialog();
        }

        /// <summary>
        /// Minus never takes the count below 1. At 1 the click does nothing and raises no event; at
        /// 3 it becomes 2 and QuantitaClick fires. Plus has no upper limit.
        /// </summary>
        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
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
    }
}
