using DataAccessRemote;
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Presentation.Settings.Base;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Presentation.Tablet.UserControls
{
    /// <summary>
    /// Interaction logic for UCTavolo.xaml
    /// </summary>
    public partial class UCTavolo : UserControl
    {
        /// <summary>
        /// Evento generato al click del tavolo
        /// </summary>
        public event UserControlClickHandler TavoloClick;
        /// <summary>
        /// Interfaccia dell'evento generato al click del tavolo
        /// </summary>
        /// <param name="sender">Tavolo cliccato</param>
        /// <param name="e">Argomenti</param>
        public delegate void UserControlClickHandler(object sender, EventArgs e);

        /// <summary>
        /// Numero del tavolo
        /// </summary>
        public int NumeroTavolo
        {
            // Reads the number before the first '-', so content "12 - Sala" gives 12. Throws for a
            // takeaway entry, which has no number.
            get
            {
                if (!Asporto)
                {
                    return int.Parse(btnTavolo.Content.ToString().Split('-').First().Trim());
                }
                else
                {
                    throw new InvalidOperationException(Presentation.Resources.Strings.NumeroTavoloDaComandaAsporto);
                }
            }
            // The number becomes the content, which is what the getter parses and Asporto
            // compares.
            set { btnTavolo.Content = value; }
        }
        /// <summary>
        /// Nome del tavolo
        /// </summary>
        public string NomeTavolo
        {
            set
            {
                // Replaces the content. For NumeroTavolo to parse, the name must still start with
                // the number.
                btnTavolo.FontSize = 20;
                btnTavolo.Content = value;
            }
        }
        /// <summary>
        /// Totale della comanda
        /// </summary>
        public decimal Totale
        {
            set
            {
                // Zero or negative leaves the label as it was. Append uses the current culture, so
                // 24.5 with Valuta "€" reads "24,5€" under it-IT.
                if (value > 0)
                {
                    lblTotale.Visibility = Visibility.Visible;
                    StringBuilder s = new StringBuilder();
                    s.Append(value);
                    s.Append(SettingsManager.VarieSetting.Valuta);
                    lblTotale.Content = s.ToString();
                }
            }
        }
        /// <summary>
        /// Numero dei coperti della comanda
        /// </summary>
        public int NumeroCoperti
        {
            set
            {
                // Zero or negative leaves the label as it was.
                if (value > 0)
                {
                    lblNumeroCoperti.Visibility = Visibility.Visible;

                    StringBuilder s = new StringBuilder();
                    // The prefix depends on Asporto, so Asporto must be set before this property.
                    if (!Asporto)
                    {
                        s.Append(Presentation.Resources.Strings.WndAmministrazione_Statistiche_PltStatisticheCoperti_Title);
                        s.Append(": ");
                    }
                    s.Append(value);
                    lblNumeroCoperti.Content = s.ToString();
                }
            }
        }
        /// <summary>
        /// Informazione della comanda asporto
        /// </summary>
        public string AsportoPer
        {
            set
            {
                // Shares lblTotale with Totale, so whichever is set last is shown.
                if (!String.IsNullOrWhiteSpace(value))
                {
                    lblTotale.Visibility = Visibility.Visible;
                    lblTotale.Content = value;
                }
            }
        }
        /// <summary>
        /// Se il conto è aperto
        /// </summary>
        public bool ContoAperto { get; set; }
        /// <summary>
        /// Se il tavolo è d'asporto
        /// </summary>
        public bool Asporto
        {
            get
            {
                // Takeaway is recognised only by the content matching LetteraAsporto. Any later
                // NumeroTavolo or NomeTavolo value ends it.
                return btnTavolo.Content.ToString() == Presentation.Resources.Strings.LetteraAsporto;
            }
            set
            {
                // Setting false changes nothing.
                if (value)
                {
                    btnTavolo.Content = Presentation.Resources.Strings.LetteraAsporto;
                }
            }
        }

        /// <summary>
        /// Se il tavolo è d'asporto contiene l'id della comanda
        /// </summary>
        public Guid? IdAsporto { get; set; }

        /// <summary>
        /// Contruttore della classe
        /// </summary>
        public UCTavolo()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Seleziona il tavolo con il colore blu
        /// </summary>
        public void Select()
        {
            // The selection colors stay until Unselect, which recomputes the color from the state.
            btnTavolo.Background = new SolidColorBrush(Colors.Blue);
            btnTavolo.Foreground = new SolidColorBrush(Colors.LightCyan);
        }
        /// <summary>
        /// Deseleziona il tavolo lasciando il colore corretto associato al tavolo
        /// </summary>
        public void Unselect()
        {
            Colora();
        }
        /// <summary>
        /// Colora il tavolo in base allo stato:
        /// rosso asporto
        /// corallo con conto aperto
        /// nero senza conto aperto
        /// </summary>
        public void Colora()
        {
            //Se asporto diventa rosso
            if (Asporto)
            {
                // Takeaway is checked first, so it wins over an open bill.
                btnTavolo.Background = new SolidColorBrush(Colors.Red);
                btnTavolo.Foreground = new SolidColorBrush(Colors.White);
            }
            //Se ha un conto aperto diventa coral
            else if (ContoAperto)
            {
                btnTavolo.Background = new SolidColorBrush(Colors.LightCoral);
                btnTavolo.Foreground = new SolidColorBrush(Colors.Black);
            }
            //In tutti gli altri casi nero
            else
            {
                btnTavolo.Background = new SolidColorBrush(Colors.Black);
                btnTavolo.Foreground = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Also handles MouseUp from both labels, since clicks on them do not reach the button.
        /// </summary>
        private void btnTavolo_Click(object sender, RoutedEventArgs e)
        {
            if (TavoloClick != null)
            {
                // Listeners do not get this control as sender. They get IdAsporto for takeaway and
                // the table number otherwise.
                if (Asporto)
                {
                    TavoloClick(IdAsporto, e);
                }
                else
                {
                    TavoloClick(NumeroTavolo, e);
                }
            }
        }
    }
}
