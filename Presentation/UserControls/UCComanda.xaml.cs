/*
 * Builds one order tile for a preparation station: MostraComanda fills the table or takeaway
 * label, the elapsed-minutes label and the partial-order marker, then calls Colora to pick the
 * tile colours. The station passed to the constructor decides which item list (CP, CPz or CB) is
 * checked and which minute thresholds apply. Select paints a fixed blue highlight, and Unselect
 * clears isSelected and repaints through Colora. A click on the tile's button is passed on through
 * ComandaClick, so the owner learns which tile was pressed.
 */
using DataAccessRemote.Objects;
using Presentation.Resources;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Presentation.UserControls
{
    public partial class UCComanda : UserControl
    {
        #region Constructors

        /// <summary>
        /// The station is fixed for the control's lifetime, so the item list that is checked and
        /// the colour thresholds never change after construction.
        /// </summary>
        public UCComanda(EPostazione postazione)
        {
            InitializeComponent();
            this.postazione = postazione;
        }

        #endregion

        #region Callbacks

        public delegate void UserControlClickHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised from btnDettaglioComanda_Click with this control as sender, so a handler shared
        /// by many tiles can tell which one was clicked.
        /// </summary>
        public event UserControlClickHandler ComandaClick;

        #endregion

        #region Properties

        /// <summary>
        /// Set this before calling MostraComanda or Unselect, because both read it through Colora.
        /// </summary>
        public Comanda Comanda { get; set; }

        private readonly EPostazione postazione;

        /// <summary>
        /// Thresholds are in minutes since D. Cuoco and Pizzaiolo use the Portata pair (10 and 15),
        /// and every other station uses the Bevanda pair (5 and 10).
        /// </summary>
        private readonly int _minutiArancioneBevanda = 5;
        private readonly int _minutiRossoBevanda = 10;

        private readonly int _minutiArancionePortata = 10;
        private readonly int _minutiRossoPortata = 15;

        #endregion

        #region Other Properties

        private int minutiArancione
        {
            get
            {
                return (postazione == EPostazione.Cuoco || postazione == EPostazione.Pizzaiolo) ? _minutiArancionePortata : _minutiArancioneBevanda;
            }
        }

        private int minutiRosso
        {
            get
            {
                return (postazione == EPostazione.Cuoco || postazione == EPostazione.Pizzaiolo) ? _minutiRossoPortata : _minutiRossoBevanda;
            }
        }

        /// <summary>
        /// A blank value leaves the label as it was, so the label is only ever shown here and never
        /// hidden again.
        /// </summary>
        private string AsportoPer
        {
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    lblAsportoPer.Visibility = Visibility.Visible;
                    lblAsportoPer.Content = value;
                }
            }
        }

        /// <summary>
        /// Read by Colora: while it is true, an order that is not complete keeps the blue highlight
        /// set by Select.
        /// </summary>
        private bool isSelected { get; set; }

        #endregion

        #region Methods

        public void MostraComanda(bool VisualizzaNomiTavoli)
        {
            if (Comanda != null)
            {
                Colora();
                // A non-null C.A takes precedence and shows the takeaway letter plus N, with O on
                // a second line when O is not blank. Otherwise the table is shown as NumeroENome
                // at font size 20 when names are requested and C.T.N is not blank, or else as Num.
                if (Comanda.C.A != null)
                {
                    lblNumeroTavolo.Content = Strings.LetteraAsporto;
                    AsportoPer = Comanda.C.A.N + (string.IsNullOrWhiteSpace(Comanda.C.A.O) ? string.Empty : "\n" + Comanda.C.A.O);
                }
                else if (VisualizzaNomiTavoli && !string.IsNullOrWhiteSpace(Comanda.C.T.N))
                {
                    lblNumeroTavolo.FontSize = 20;
                    lblNumeroTavolo.Content = Comanda.C.T.NumeroENome;
                }
                else
                {
                    lblNumeroTavolo.Content = Comanda.C.T.Num;
                }

                // The cast truncates: 7.9 elapsed minutes shows as "7" followed by the
                // abbreviation.
                lblMinuti.Content = ((int)(DateTime.Now - Comanda.D).TotalMinutes).ToString() + Strings.MinutiAbbreviati;

                // Partial means the station's list has at least one item with DC set and at least
                // one with DC null. An empty list, or a station outside the three cases, leaves it
                // false and the marker hidden.
                bool parziale = false;
                switch (postazione)
                {
                    case EPostazione.Cuoco:
                        parziale = Comanda.CP.Where(o => o.DC != null).Any() && Comanda.CP.Where(o => o.DC == null).Any();
                        break;
                    case EPostazione.Pizzaiolo:
                        parziale = Comanda.CPz.Where(o => o.DC != null).Any() && Comanda.CPz.Where(o => o.DC == null).Any();
                        break;
                    case EPostazione.Barista:
                        parziale = Comanda.CB.Where(o => o.DC != null).Any() && Comanda.CB.Where(o => o.DC == null).Any();
                        break;
                    default:
                        break;
                }

                if (parziale)
                {
                    lblParziale.Visibility = Visibility.Visible;
                }
                else
                {
                    lblParziale.Visibility = Visibility.Hidden;
                }
            }
        }

        private void btnDettaglioComanda_Click(object sender, RoutedEventArgs e)
        {
            ComandaClick?.Invoke(this, e);
        }

        /// <summary>
        /// Overwrites the colours chosen by Colora. Colora will not paint over them while
        /// isSelected is true and the order is not complete.
        /// </summary>
        public void Select()
        {
            isSelected = true;
            btnDettaglioComanda.Background = new SolidColorBrush(Colors.Blue);
            lblNumeroTavolo.Foreground = new SolidColorBrush(Colors.LightCyan);
            lblMinuti.Foreground = new SolidColorBrush(Colors.White);
            lblAsportoPer.Foreground = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Clears the flag first, so that Colora repaints the elapsed-time colours.
        /// </summary>
        public void Unselect()
        {
            isSelected = false;
            Colora();
        }

        /// <summary>
        /// Complete means no item in the station's list has a null DC. An empty list therefore
        /// counts as complete, and any other station leaves completa false.
        /// </summary>
        private void Colora()
        {
            bool completa = false;

            switch (postazione)
            {
                case EPostazione.Cuoco:
                    completa = !Comanda.CP.Where(o => o.DC == null).Any();
                    break;
                case EPostazione.Barista:
                    completa = !Comanda.CB.Where(o => o.DC == null).Any();
                    break;
                case EPostazione.Pizzaiolo:
                    completa = !Comanda.CPz.Where(o => o.DC == null).Any();
                    break;
                default:
                    break;
            }

            // A complete order is painted light blue, the button is disabled and the minutes are
            // hidden, even if the tile is selected.
            if (completa)
            {
                btnDettaglioComanda.Background = new SolidColorBrush(Colors.LightBlue);
                lblNumeroTavolo.Foreground = new SolidColorBrush(Colors.Black);

                btnDettaglioComanda.IsEnabled = false;
                lblMinuti.Visibility = Visibility.Hidden;
            }
            else
            {
                if (!isSelected)
                {
                    double minuti = (DateTime.Now - Comanda.D).TotalMinutes;
                    // Both comparisons are strict. At Barista, exactly 10 minutes is orange (above
                    // 5 but not above 10), while 12 minutes is red. At Cuoco, 12 minutes is
                    // orange.
                    if (minuti > minutiRosso)
                    {
                        btnDettaglioComanda.Background = new SolidColorBrush(Colors.Red);
                        lblNumeroTavolo.Foreground = new SolidColorBrush(Colors.White);
                        lblMinuti.Foreground = new SolidColorBrush(Colors.Yellow);
                        lblAsportoPer.Foreground = new SolidColorBrush(Colors.Yellow);
                    }
                    else if (minuti > minutiArancione)
                    {
                        btnDettaglioComanda.Background = new SolidColorBrush(Colors.Orange);
                        lblNumeroTavolo.Foreground = new SolidColorBrush(Colors.Black);
                        lblMinuti.Foreground = new SolidColorBrush(Colors.Yellow);
                        lblAsportoPer.Foreground = new SolidColorBrush(Colors.Yellow);
                    }
                    else
                    {
                        btnDettaglioComanda.Background = new SolidColorBrush(Colors.LightGreen);
                        lblNumeroTavolo.Foreground = new SolidColorBrush(Colors.Black);
                        lblMinuti.Foreground = new SolidColorBrush(Colors.Black);
                        lblAsportoPer.Foreground = new SolidColorBrush(Colors.Black);
                    }
                }
            }
        }
        #endregion
    }
}
