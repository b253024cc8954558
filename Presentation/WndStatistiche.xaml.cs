/*
 * Shows daily, monthly and yearly statistics on takings and consumption for the current user in
 * three tabs, with line charts for the monthly and yearly views, and lets each set be saved to an
 * XML file and opened again. Each tab follows the same path. Combo boxes pick the period, and a
 * refresh click queues a fetch through DataAccessManager.ContoManager on the dispatcher. The
 * result goes into a property whose setter enables that tab's save button, and a mostra method
 * fills the labels, plots and grouped grids from it. Opening a file uses the same display path.
 * Closing plays a fade-out first, tracked by dissolvenzaCompletata.
 */
using DataAccessRemote.Managers.Base;
using DataAccessRemote.Objects;
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using Presentation.Utilities;
using Presentation.Settings.Base;
using Presentation.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Presentation
{
    /// <summary>
    /// Interaction logic for WndStatistiche.xaml
    /// </summary>
    public partial class WndStatistiche : Window
    {
        /// <summary>
        /// Splits each consumption key into pieces. With RemoveEmptyEntries, "A||B" still gives the
        /// two pieces A and B.
        /// </summary>
        private static readonly char[] separator = { '|' };
        /// <summary>
        /// Stays false until the fade-out storyboard has finished. OnClosing reads it to decide
        /// between cancelling the close and letting it through.
        /// </summary>
        private bool dissolvenzaCompletata;
        /// <summary>
        /// The daily result that is shown and saved. Assigning a non-null value enables the daily
        /// save button. Assigning null leaves the button as it was, so once a result has been
        /// loaded the button stays enabled.
        /// </summary>
        private StatisticaGiornaliera statisticaGiornaliera
        {
            get
            {
                return _statisticaGiornaliera;
            }
            set
            {
                _statisticaGiornaliera = value;
                if (_statisticaGiornaliera != null)
                {
                    btnSalvaStatisticheGiornaliere.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// The monthly result. Like the daily property, a non-null value enables
        /// btnSalvaStatisticheMensili and a null value does not disable it.
        /// </summary>
        private Statistica statisticaMensile
        {
            get
            {
                return _statisticaMensile;
            }
            set
            {
                _statisticaMensile = value;
                if (_statisticaMensile != null)
                {
                    btnSalvaStatisticheMensili.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// The yearly result. A non-null value enables btnSalvaStatisticheAnnuali, and null changes
        /// nothing on the button.
        /// </summary>
        private Statistica statisticaAnnuale
        {
            get
            {
                return _statisticaAnnuale;
            }
            set
            {
                _statisticaAnnuale = value;
                if (_statisticaAnnuale != null)
                {
                    btnSalvaStatisticheAnnuali.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// Backing fields for the three properties above. The code below writes them only through
        /// the properties, which keeps the save buttons in step with the data.
        /// </summary>
        private StatisticaGiornaliera _statisticaGiornaliera;
        private Statistica _statisticaMensile;
        private Statistica _statisticaAnnuale;

        /// <summary>
        /// Strings and combos are set up after InitializeComponent because both touch controls
        /// created by it. No statistics are fetched here: each tab stays empty until its refresh
        /// button is clicked or a file is opened.
        /// </summary>
        public WndStatistiche()
        {
            InitializeComponent();
            InizializzaStringhe();
            CaricaStatistiche();
        }

        #region InitComponents
        /// <summary>
        /// Fills every caption from the Strings resources. Some entries, such as the consumption
        /// group titles, are reused across the daily, monthly and yearly tabs.
        /// </summary>
        private void InizializzaStringhe()
        {
            Title = Strings.WndAmministrazioneTbiStatistiche;
            lblBtnEliminaStatistiche.Content = Strings.WndStatisticheBtnEliminaStatistiche;
            lblTbiStatisticheGiornaliere.Content = Strings.WndAmministrazioneTbiStatisticheGiornaliere;
            lblTbiStatisticheMensili.Content = Strings.WndAmministrazioneTbiStatisticheMensili;
            lblTbiStatisticheAnnuali.Content = Strings.WndAmministrazioneTbiStatisticheAnnuali;

            lblGiornoStatisticheGiornaliere.Content = Strings.WndAmministrazione_Statistiche_LblGiorno;
            lblMeseStatisticheGiornaliere.Content = Strings.WndAmministrazione_Statistiche_LblMese;
            lblAnnoStatisticheGiornaliere.Content = Strings.WndAmministrazione_Statistiche_LblAnno;
            lblGrpStatisticheGiornaliereIncassi.Content = Strings.WndAmministrazione_Statistiche_lblGrbIncassi;
            lblLblIncassiAsporto.Content = Strings.WndAmministrazione_Statistiche_LblIncassiAsporto;
            lblLblIncassiBanco.Content = Strings.WndAmministrazione_Statistiche_LblIncassiBanco;
            lblLblIncassiTavoli.Content = Strings.WndAmministrazione_Statistiche_LblIncassiTavoli;
            lblLblIncassiTotali.Content = Strings.WndAmministrazione_Statistiche_LblIncassiTotali;
            lblLblSconti.Content = Strings.WndAmministrazione_Statistiche_LblSconti;
            lblLblSovrapprezzi.Content = Strings.WndAmministrazione_Statistiche_LblSovrapprezzi;
            lblLblNumeroConti.Content = Strings.WndAmministrazione_Statistiche_LblNumeroConti;
            lblLblNumeroComande.Content = Strings.WndAmministrazione_Statistiche_LblNumeroComande;
            lblLblNumeroCoperti.Content = Strings.WndAmministrazione_Statistiche_LblNumeroCoperti;
            lblGrpPortateConsumate.Content = Strings.WndAmministrazione_Statistiche_LblGrpPortateConsumate;
            lblGrpBevandeConsumate.Content = Strings.WndAmministrazione_Statistiche_LblGrpBevandeConsumate;
            lblGrpPizzeConsumate.Content = Strings.WndAmministrazione_Statistiche_LblGrpPizzeConsumate;
            lblGrpPortateConsumateMensili.Content = Strings.WndAmministrazione_Statistiche_LblGrpPortateConsumate;
            lblGrpBevandeConsumateMensili.Content = Strings.WndAmministrazione_Statistiche_LblGrpBevandeConsumate;
            lblGrpPizzeConsumateMensili.Content = Strings.WndAmministrazione_Statistiche_LblGrpPizzeConsumate;
            lblGrpPortateConsumateAnnuali.Content = Strings.WndAmministrazione_Statistiche_LblGrpPortateConsumate;
            lblGrpBevandeConsumateAnnuali.Content = Strings.WndAmministrazione_Statistiche_LblGrpBevandeConsumate;
            lblGrpPizzeConsumateAnnuali.Content = Strings.WndAmministrazione_Statistiche_LblGrpPizzeConsumate;
            lblMeseStatisticheMensili.Content = Strings.WndAmministrazione_Statistiche_LblMese;
            lblAnnoStatisticheMensili.Content = Strings.WndAmministrazione_Statistiche_LblAnno;
            lblAnnoStatisticheAnnuali.Content = Strings.WndAmministrazione_Statistiche_LblAnno;
            lblBtnAggiornaGiornaliere.Content = Strings.Aggiorna;
            lblBtnAggiornaMensili.Content = Strings.Aggiorna;
            lblBtnAggiornaAnnuali.Content = Strings.Aggiorna;
            lblBtnSalvaStatisticheGiornaliere.Content = Strings.BtnSalva;
            lblBtnCaricaStatisticheGiornaliere.Content = Strings.BtnApri;
            lblBtnSalvaStatisticheMensili.Content = Strings.BtnSalva;
            lblBtnCaricaStatisticheMensili.Content = Strings.BtnApri;
            lblBtnSalvaStatisticheAnnuali.Content = Strings.BtnSalva;
            lblBtnCaricaStatisticheAnnuali.Content = Strings.BtnApri;
        }

        /// <summary>
        /// The daily year and month combos are filled before the day combo, because the day list
        /// length is read from their selections. Today's day number is then selected, and it exists
        /// because both combos were just set to the current year and month.
        /// </summary>
        private void CaricaStatistiche()
        {
            CaricaComboAnnoStatisticheGiornaliere();
            CaricaComboMeseStatisticheGiornaliere();
            CaricaComboGiornoStatisticheGiornaliere(DateTime.Now.Day);
            CaricaComboMeseStatisticheMensili();
            CaricaComboAnnoStatisticheMensili();
            CaricaComboAnnoStatisticheAnnuali();
        }
        #endregion

        #region Giornaliere
        /// <summary>
        /// Offers the years from TimeUtility.GetAnni and preselects the current year. If that year
        /// is not in the list, nothing is selected.
        /// </summary>
        private void CaricaComboAnnoStatisticheGiornaliere()
        {
            cmbAnnoStatisticheGiornaliere.ItemsSource = TimeUtility.GetAnni();
            cmbAnnoStatisticheGiornaliere.SelectedValue = DateTime.Now.Year;
        }

        /// <summary>
        /// Offers the months from TimeUtility.GetMesi and preselects the current month by value.
        /// </summary>
        private void CaricaComboMeseStatisticheGiornaliere()
        {
            cmbMeseStatisticheGiornaliere.ItemsSource = TimeUtility.GetMesi();
            cmbMeseStatisticheGiornaliere.SelectedValue = DateTime.Now.Month;
        }

        /// <summary>
        /// Rebuilds the day list as 1 to the month length returned by TimeUtility.GetGiorniMese,
        /// then selects giorno. If it returns 30, the list holds 1..30. If giorno is larger than
        /// that length, no item matches and the day combo is left with no selection.
        /// </summary>
        private void CaricaComboGiornoStatisticheGiornaliere(int giorno)
        {
            List<int> giorni = new List<int>();
            int numeroGiorni;
            // When either combo has no selection yet, for example before the month combo has been
            // filled, the current year and month decide the length instead.
            if (cmbAnnoStatisticheGiornaliere.SelectedValue != null && cmbMeseStatisticheGiornaliere.SelectedValue != null)
            {
                numeroGiorni = TimeUtility.GetGiorniMese((int)cmbAnnoStatisticheGiornaliere.SelectedValue, (int)cmbMeseStatisticheGiornaliere.SelectedValue);
            }
            else
            {
                numeroGiorni = TimeUtility.GetGiorniMese(DateTime.Now.Year, DateTime.Now.Month);
            }
            for (int giornoMese = 1; giornoMese <= numeroGiorni; giornoMese++)
            {
                giorni.Add(giornoMese);
            }
            // Swapping ItemsSource drops the old list, so a day valid for a longer month never
            // survives into a shorter one.
            cmbGiornoStatisticheGiornaliere.ItemsSource = giorni;
            cmbGiornoStatisticheGiornaliere.SelectedValue = null;
            cmbGiornoStatisticheGiornaliere.SelectedValue = giorno;
        }

        /// <summary>
        /// A new year can change February's length, so the day list is rebuilt and reset to day 1,
        /// which exists in every month.
        /// </summary>
        private void cmbAnnoStatisticheGiornaliere_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CaricaComboGiornoStatisticheGiornaliere(1);
        }

        /// <summary>
        /// A new month changes the list length, so the days are rebuilt and day 1 is selected.
        /// </summary>
        private void cmbMeseStatisticheGiornaliere_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CaricaComboGiornoStatisticheGiornaliere(1);
        }

        /// <summary>
        /// Task.Run only queues a delegate on the dispatcher at ApplicationIdle priority. The fetch
        /// and the display both run on the UI thread once it is idle, and the await finishes as
        /// soon as the delegate is queued. The refresh button is re-enabled at the end of that
        /// delegate.
        /// </summary>
        private async void BindStatisticheGiornaliere()
        {
            await Task.Run(() =>
            {
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    // All three combos need a selection here: unboxing a null SelectedItem to int
                    // throws.
                    int anno = (int)cmbAnnoStatisticheGiornaliere.SelectedItem;
                    int mese = (int)cmbMeseStatisticheGiornaliere.SelectedItem;
                    int giorno = (int)cmbGiornoStatisticheGiornaliere.SelectedItem;
                    // Going through the property also enables the daily save button once a result
                    // arrives.
                    statisticaGiornaliera = DataAccessManager.ContoManager.GetStatisticheGiornaliere(SettingsManager.IdUtente, anno, mese, giorno).GetStatistica();
                    mostraStatisticaGiornaliera();
                    btnAggiornaGiornaliere.IsEnabled = true;
                }));
            });
        }

        /// <summary>
        /// Writes the counters and the amounts, each followed by a space and the configured
        /// currency. The total is recomputed from the three takings rather than read: 10 + 5 + 20
        /// gives 35. Each consumption dictionary then becomes a list for a grouped grid.
        /// </summary>
        private void mostraStatisticaGiornaliera()
        {
            lblNumeroComande.Content = statisticaGiornaliera.NumeroComande;
            lblNumeroConti.Content = statisticaGiornaliera.NumeroConti;
            lblNumeroCoperti.Content = statisticaGiornaliera.NumeroCoperti;
            lblIncassiAsporto.Content = statisticaGiornaliera.IncassiAsporto.ToString() + " " + SettingsManager.VarieSetting.Valuta;
            lblIncassiBanco.Content = statisticaGiornaliera.IncassiBanco.ToString() + " " + SettingsManager.VarieSetting.Valuta;
            lblIncassiTavoli.Content = statisticaGiornaliera.IncassiTavoli.ToString() + " " + SettingsManager.VarieSetting.Valuta;
            lblIncassiTotali.Content = (statisticaGiornaliera.IncassiAsporto + statisticaGiornaliera.IncassiBanco + statisticaGiornaliera.IncassiTavoli).ToString() + " " + SettingsManager.VarieSetting.Valuta;
            lblSconti.Content = statisticaGiornaliera.Sconti.ToString() + " " + SettingsManager.VarieSetting.Valuta;
            lblSovrapprezzi.Content = statisticaGiornaliera.Sovrapprezzi.ToString() + " " + SettingsManager.VarieSetting.Valuta;
            List<OggettoConsumabile> portateConsumate = new List<OggettoConsumabile>();
            // Each key must hold at least two non-empty '|' pieces. The first two pieces and the
            // count are passed to OggettoConsumabile, and a key with fewer pieces fails at
            // keys[1].
            foreach (var portata in statisticaGiornaliera.PortateConsumate)
            {
                var keys = portata.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                portateConsumate.Add(new OggettoConsumabile(keys[0], keys[1], portata.Value));
            }
            // Items are ordered by Numero, highest first, before grouping by Tipo. Inside each
            // group the view keeps that descending order.
            var portateCollection = new ListCollectionView(portateConsumate.OrderByDescending(o => o.Numero).ToList());
            portateCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgPortateConsumate.ItemsSource = portateCollection;

            List<OggettoConsumabile> bevandeConsumate = new List<OggettoConsumabile>();
            foreach (var bevanda in statisticaGiornaliera.BevandeConsumate)
            {
                var keys = bevanda.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                bevandeConsumate.Add(new OggettoConsumabile(keys[0], keys[1], bevanda.Value));
            }
            var bevandeCollection = new ListCollectionView(bevandeConsumate.OrderByDescending(o => o.Numero).ToList());
            bevandeCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgBevandeConsumate.ItemsSource = bevandeCollection;

            List<OggettoConsumabile> pizzeConsumate = new List<OggettoConsumabile>();
            foreach (var pizza in statisticaGiornaliera.PizzeConsumate)
            {
                var keys = pizza.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                pizzeConsumate.Add(new OggettoConsumabile(keys[0], keys[1], pizza.Value));
            }
            var pizzeCollection = new ListCollectionView(pizzeConsumate.OrderByDescending(o => o.Numero).ToList());
            pizzeCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgPizzeConsumate.ItemsSource = pizzeCollection;
        }

        /// <summary>
        /// The method does nothing until a daily result exists. The suggested name is
        /// day_month_year.xml from the current combo values: day 5 and month 3 give a name starting
        /// 5_3_. The dialog opens on the desktop.
        /// </summary>
        private void BtnSalvaStatisticheGiornaliere_Click(object sender, RoutedEventArgs e)
        {
            if (statisticaGiornaliera != null)
            {
                int anno = (int)cmbAnnoStatisticheGiornaliere.SelectedItem;
                int mese = (int)cmbMeseStatisticheGiornaliere.SelectedItem;
                int giorno = (int)cmbGiornoStatisticheGiornaliere.SelectedItem;
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog.Filter = "Xml|*.xml";
                saveFileDialog.FileName = giorno.ToString() + "_" + mese.ToString() + "_" + anno.ToString() + ".xml";
                bool? result = saveFileDialog.ShowDialog();
                if (result == true)
                {
                    // The result is wrapped in StatisticaGiornalieraSerializzabile, and that
                    // wrapper is what XmlSerializer writes. Opening a file reverses this through
                    // GetStatistica.
                    SerializeObject(new StatisticaGiornalieraSerializzabile(statisticaGiornaliera), saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Only existing .xml files can be picked. The loaded data replaces the current daily
        /// result and enables saving through the property setter.
        /// </summary>
        private void BtnCaricaStatisticheGiornaliere_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Xml|*.xml";
            openFileDialog.CheckFileExists = true;
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                // A failed deserialization returns null, and the view stays as it was.
                if (DeSerializeObject<StatisticaGiornalieraSerializzabile>(openFileDialog.FileName) is { } letta)
                {
                    statisticaGiornaliera = letta.GetStatistica();
                    mostraStatisticaGiornaliera();
                }
            }
        }

        #endregion

        #region Mensili
        /// <summary>
        /// Builds a fresh model with four line series: total, tables, takeaway and counter. These
        /// are red, green, blue and orange, and the legend sits top left. The bottom axis runs from
        /// 1 to the count of takeaway points, so 30 points give the range 1..30, and the four lists
        /// are expected to share that length. The left axis starts at 0, shows the currency in its
        /// title, and has zoom disabled.
        /// </summary>
        private void BindPltStatisticheIncassiMensili(List<DataPoint> puntiIncassi, List<DataPoint> puntiTavoli, List<DataPoint> puntiAsporto, List<DataPoint> puntiBanco)
        {
            PlotModel plotModel = new PlotModel()
            {
                Title = Strings.WndAmministrazione_Statistiche_PltStatisticheIncassi_Title
            };
            plotModel.Series.Clear();
            plotModel.Legends.Add(new OxyPlot.Legends.Legend
            {
                LegendPosition = OxyPlot.Legends.LegendPosition.TopLeft
            });
            LineSeries serieIncassi = new LineSeries()
            {
                ItemsSource = puntiIncassi,
                Title = Strings.WndAmministrazione_Statistiche_LnsIncassi,
                Color = OxyColor.FromRgb(255, 0, 0)
            };
            plotModel.Series.Add(serieIncassi);
            LineSeries serieTavoli = new LineSeries()
            {
                ItemsSource = puntiTavoli,
                Title = Strings.WndAmministrazione_Statistiche_LnsTavoli,
                Color = OxyColor.FromRgb(0, 255, 0)
            };
            plotModel.Series.Add(serieTavoli);
            LineSeries serieAsporto = new LineSeries()
            {
                ItemsSource = puntiAsporto,
                Title = Strings.WndAmministrazione_Statistiche_LnsAsporto,
                Color = OxyColor.FromRgb(0, 0, 255)
            };
            plotModel.Series.Add(serieAsporto);
            LineSeries serieBanco = new LineSeries()
            {
                ItemsSource = puntiBanco,
                Title = Strings.WndAmministrazione_Statistiche_LnsBanco,
                Color = OxyColor.FromRgb(255, 165, 0)
            };
            plotModel.Series.Add(serieBanco);
            // Neither axis has a Key, so all four series plot against these default axes.
            plotModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Bottom,
                Minimum = 1,
                MinimumMinorStep = 1,
                Maximum = puntiAsporto.Count,
                Title = Strings.WndAmministrazione_Statistiche_LnrGiorni,
                IsZoomEnabled = false
            });
            plotModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                Minimum = 0,
                IsZoomEnabled = false,
                Title = string.Format(Strings.WndAmministrazione_Statistiche_LnrYIncassi, SettingsManager.VarieSetting.Valuta)
            });
            pltStatisticheIncassiMensili.Model = plotModel;
        }

        /// <summary>
        /// Draws the covers series only while both monthly combos have a selection. The series is
        /// tied to the left axis through the shared key "y2".
        /// </summary>
        private void BindPltStatisticheCopertiMensili(List<DataPoint> punti)
        {
            if (cmbAnnoStatisticheMensili.SelectedItem != null && cmbMeseStatisticheMensili.SelectedItem != null)
            {
                var plotModel = new PlotModel
                {
                    Title = Strings.WndAmministrazione_Statistiche_PltStatisticheCoperti_Title
                };
                plotModel.Series.Clear();
                plotModel.Legends.Add(new OxyPlot.Legends.Legend
                {
                    LegendPosition = OxyPlot.Legends.LegendPosition.TopLeft
                });
                LineSeries serieCoperti = new LineSeries()
                {
                    ItemsSource = punti,
                    Title = Strings.WndAmministrazione_Statistiche_LnrYCoperti,
                    YAxisKey = "y2"
                };
                plotModel.Series.Add(serieCoperti);
                serieCoperti.Color = OxyColor.FromRgb(0, 0, 0);
                plotModel.Axes.Add(new LinearAxis
                {
                    Position = AxisPosition.Bottom,
                    Minimum = 1,
                    MinimumMinorStep = 1,
                    Maximum = punti.Count,
                    Title = Strings.WndAmministrazione_Statistiche_LnrGiorni,
                    IsZoomEnabled = false
                });
                // The top of the axis is the highest Y plus 1, so a peak of 42 gives a maximum of
                // 43. Max needs at least one point, and an empty list throws here.
                plotModel.Axes.Add(new LinearAxis
                {
                    Key = "y2",
                    Position = AxisPosition.Left,
                    Minimum = 0,
                    MinimumMinorStep = 1,
                    IsZoomEnabled = false,
                    Maximum = punti.Max(o => o.Y) + 1,
                    Title = Strings.WndAmministrazione_Statistiche_LnrYCoperti
                });
                pltStatisticheCopertiMensili.Model = plotModel;
            }
        }

        /// <summary>
        /// Preselects the current year in the monthly year combo, by value.
        /// </summary>
        private void CaricaComboAnnoStatisticheMensili()
        {
            cmbAnnoStatisticheMensili.ItemsSource = TimeUtility.GetAnni();
            cmbAnnoStatisticheMensili.SelectedValue = DateTime.Now.Year;
        }

        /// <summary>
        /// Preselects the current month in the monthly month combo.
        /// </summary>
        private void CaricaComboMeseStatisticheMensili()
        {
            cmbMeseStatisticheMensili.ItemsSource = TimeUtility.GetMesi();
            cmbMeseStatisticheMensili.SelectedValue = DateTime.Now.Month;
        }

        /// <summary>
        /// Follows the same dispatcher path as the daily refresh. Both combos must have a selection
        /// when the queued delegate runs, and the refresh button is re-enabled once the display has
        /// been filled.
        /// </summary>
        private async void BindStatisticheMensili()
        {
            await Task.Run(() =>
            {
                int anno = 0, mese = 0;
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    anno = (int)cmbAnnoStatisticheMensili.SelectedItem;
                    mese = (int)cmbMeseStatisticheMensili.SelectedItem;
                    // Assigning through the property enables the monthly save button.
                    statisticaMensile = DataAccessManager.ContoManager.GetStatisticheMensili(SettingsManager.IdUtente, anno, mese).GetStatistica();
                    mostraStatisticaMensile();
                    btnAggiornaMensili.IsEnabled = true;
                }));
            });
        }

        /// <summary>
        /// Draws both charts, then the counters and a single takings line. Unlike the daily tab,
        /// the total comes from Incassi rather than a sum, and the currency follows each amount
        /// without a space. The consumption grids are built the same way as in the daily view.
        /// </summary>
        private void mostraStatisticaMensile()
        {
            BindPltStatisticheIncassiMensili(statisticaMensile.PuntiIncassiMensili, statisticaMensile.PuntiTavoli, statisticaMensile.PuntiAsporto, statisticaMensile.PuntiBanco);
            BindPltStatisticheCopertiMensili(statisticaMensile.PuntiStatisticheCoperti);
            // Each counter is appended straight after its resource caption, with nothing added
            // between them.
            lblComandeEffettuateMensili.Content = Strings.ComandeEffettuate + statisticaMensile.NumeroComande.ToString();
            lblContiSaldatiMensili.Content = Strings.ContiSaldati + statisticaMensile.NumeroContiSaldati.ToString();
            lblCopertiEffettuatiMensili.Content = Strings.CopertiEffettuati + statisticaMensile.NumeroCoperti.ToString();
            lblIncassiMensili.Content = Strings.WndAmministrazione_Statistiche_LblIncassiTavoli + " " + statisticaMensile.IncassiTavoli.ToString() + SettingsManager.VarieSetting.Valuta + "  " +
                Strings.WndAmministrazione_Statistiche_LblIncassiAsporto + " " + statisticaMensile.IncassiAsporto.ToString() + SettingsManager.VarieSetting.Valuta + "  " +
                Strings.WndAmministrazione_Statistiche_LblIncassiBanco + " " + statisticaMensile.IncassiBanco.ToString() + SettingsManager.VarieSetting.Valuta + "  " + Strings.WndAmministrazione_Statistiche_LblIncassiTotali + " " + statisticaMensile.Incassi.ToString() + SettingsManager.VarieSetting.Valuta;
            lblScontiMensili.Content = Strings.WndAmministrazione_Statistiche_LblSconti + " " + statisticaMensile.Sconti.ToString() + SettingsManager.VarieSetting.Valuta;
            lblSovrapprezziMensili.Content = Strings.WndAmministrazione_Statistiche_LblSovrapprezzi + " " + statisticaMensile.Sovrapprezzi.ToString() + SettingsManager.VarieSetting.Valuta;
            List<OggettoConsumabile> portateConsumate = new List<OggettoConsumabile>();
            // Keys are split on '|' as in the daily view. The first two pieces and the count make
            // each grid row.
            foreach (var portata in statisticaMensile.PortateConsumate)
            {
                var keys = portata.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                portateConsumate.Add(new OggettoConsumabile(keys[0], keys[1], portata.Value));
            }
            // Rows are sorted by Numero, highest first, then grouped by Tipo for the monthly grid.
            var portateCollection = new ListCollectionView(portateConsumate.OrderByDescending(o => o.Numero).ToList());
            portateCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgPortateConsumateMensili.ItemsSource = portateCollection;

            List<OggettoConsumabile> bevandeConsumate = new List<OggettoConsumabile>();
            foreach (var bevanda in statisticaMensile.BevandeConsumate)
            {
                var keys = bevanda.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                bevandeConsumate.Add(new OggettoConsumabile(keys[0], keys[1], bevanda.Value));
            }
            var bevandeCollection = new ListCollectionView(bevandeConsumate.OrderByDescending(o => o.Numero).ToList());
            bevandeCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgBevandeConsumateMensili.ItemsSource = bevandeCollection;

            List<OggettoConsumabile> pizzeConsumate = new List<OggettoConsumabile>();
            foreach (var pizza in statisticaMensile.PizzeConsumate)
            {
                var keys = pizza.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                pizzeConsumate.Add(new OggettoConsumabile(keys[0], keys[1], pizza.Value));
            }
            var pizzeCollection = new ListCollectionView(pizzeConsumate.OrderByDescending(o => o.Numero).ToList());
            pizzeCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgPizzeConsumateMensili.ItemsSource = pizzeCollection;
        }

        /// <summary>
        /// The suggested file name is month_year.xml from the current combo values. Nothing happens
        /// when no monthly result exists.
        /// </summary>
        private void BtnSalvaStatisticheMensili_Click(object sender, RoutedEventArgs e)
        {
            if (statisticaMensile != null)
            {
                int anno = (int)cmbAnnoStatisticheMensili.SelectedItem;
                int mese = (int)cmbMeseStatisticheMensili.SelectedItem;
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog.Filter = "Xml|*.xml";
                saveFileDialog.FileName = mese.ToString() + "_" + anno.ToString() + ".xml";
                bool? result = saveFileDialog.ShowDialog();
                if (result == true)
                {
                    // Monthly and yearly results share StatisticaSerializzabile, so the saved file
                    // carries nothing that marks which period it covers.
                    SerializeObject(new StatisticaSerializzabile(statisticaMensile), saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Either tab accepts the other's file, since both read StatisticaSerializzabile. A file
        /// that fails to load leaves the monthly view unchanged.
        /// </summary>
        private void BtnCaricaStatisticheMensili_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Xml|*.xml";
            openFileDialog.CheckFileExists = true;
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                if (DeSerializeObject<StatisticaSerializzabile>(openFileDialog.FileName) is { } letta)
                {
                    statisticaMensile = letta.GetStatistica();
                    mostraStatisticaMensile();
                }
            }
        }
        #endregion

        #region Annuali
        /// <summary>
        /// Mirrors the monthly takings chart, with months on the bottom axis. That axis still runs
        /// from 1 to the count of takeaway points, so 12 points give 1..12.
        /// </summary>
        private void BindPltStatisticheIncassiAnnuali(List<DataPoint> puntiIncassi, List<DataPoint> puntiTavoli, List<DataPoint> puntiAsporto, List<DataPoint> puntiBanco)
        {
            PlotModel plotModel = new PlotModel()
            {
                Title = Strings.WndAmministrazione_Statistiche_PltStatisticheIncassi_Title
            };
            plotModel.Series.Clear();
            plotModel.Legends.Add(new OxyPlot.Legends.Legend
            {
                LegendPosition = OxyPlot.Legends.LegendPosition.TopLeft
            });
            LineSeries serieIncassi = new LineSeries()
            {
                ItemsSource = puntiIncassi,
                Title = Strings.WndAmministrazione_Statistiche_LnsIncassi,
                Color = OxyColor.FromRgb(255, 0, 0)
            };
            plotModel.Series.Add(serieIncassi);
            LineSeries serieTavoli = new LineSeries()
            {
                ItemsSource = puntiTavoli,
                Title = Strings.WndAmministrazione_Statistiche_LnsTavoli,
                Color = OxyColor.FromRgb(0, 255, 0)
            };
            plotModel.Series.Add(serieTavoli);
            LineSeries serieAsporto = new LineSeries()
            {
                ItemsSource = puntiAsporto,
                Title = Strings.WndAmministrazione_Statistiche_LnsAsporto,
                Color = OxyColor.FromRgb(0, 0, 255)
            };
            plotModel.Series.Add(serieAsporto);
            LineSeries serieBanco = new LineSeries()
            {
                ItemsSource = puntiBanco,
                Title = Strings.WndAmministrazione_Statistiche_LnsBanco,
                Color = OxyColor.FromRgb(255, 165, 0)
            };
            plotModel.Series.Add(serieBanco);
            // This axis spans 1 to the point count and uses the months caption.
            plotModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Bottom,
                Minimum = 1,
                MinimumMinorStep = 1,
                Maximum = puntiAsporto.Count,
                Title = Strings.WndAmministrazione_Statistiche_LnrMesi,
                IsZoomEnabled = false
            });
            plotModel.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                Minimum = 0,
                IsZoomEnabled = false,
                Title = string.Format(Strings.WndAmministrazione_Statistiche_LnrYIncassi, SettingsManager.VarieSetting.Valuta)
            });
            pltStatisticheIncassiAnnuali.Model = plotModel;
        }

        /// <summary>
        /// Draws the yearly covers chart only when a year is selected. The series and the axis are
        /// linked by the key "y2", as in the monthly chart.
        /// </summary>
        private void BindPltStatisticheCopertiAnnuali(List<DataPoint> punti)
        {
            if (cmbAnnoStatisticheAnnuali.SelectedItem != null)
            {
                var plotModel = new PlotModel
                {
                    Title = Strings.WndAmministrazione_Statistiche_PltStatisticheCoperti_Title
                };
                plotModel.Series.Clear();
                plotModel.Legends.Add(new OxyPlot.Legends.Legend
                {
                    LegendPosition = OxyPlot.Legends.LegendPosition.TopLeft
                });
                LineSeries serieCoperti = new LineSeries()
                {
                    ItemsSource = punti,
                    Title = Strings.WndAmministrazione_Statistiche_LnrYCoperti,
                    YAxisKey = "y2"
                };
                plotModel.Series.Add(serieCoperti);
                serieCoperti.Color = OxyColor.FromRgb(0, 0, 0);
                plotModel.Axes.Add(new LinearAxis
                {
                    Position = AxisPosition.Bottom,
                    Minimum = 1,
                    MinimumMinorStep = 1,
                    Maximum = punti.Count,
                    Title = Strings.WndAmministrazione_Statistiche_LnrMesi,
                    IsZoomEnabled = false
                });
                // The axis goes from 0 to the highest monthly value plus 1, and needs a non-empty
                // list for Max.
                plotModel.Axes.Add(new LinearAxis
                {
                    Key = "y2",
                    Position = AxisPosition.Left,
                    Minimum = 0,
                    MinimumMinorStep = 1,
                    IsZoomEnabled = false,
                    Maximum = punti.Max(o => o.Y) + 1,
                    Title = Strings.WndAmministrazione_Statistiche_LnrYCoperti
                });
                pltStatisticheCopertiAnnuali.Model = plotModel;
            }
        }

        /// <summary>
        /// Queues the yearly fetch and display on the dispatcher at idle priority. A year must be
        /// selected by the time the delegate runs.
        /// </summary>
        private async void BindStatisticheAnnuali()
        {
            await Task.Run(() =>
            {
                int anno = 0;
                Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                {
                    anno = (int)cmbAnnoStatisticheAnnuali.SelectedItem;
                    // Through the property, a non-null yearly result enables its save button.
                    statisticaAnnuale = DataAccessManager.ContoManager.GetStatisticheAnnuali(SettingsManager.IdUtente, anno).GetStatistica();
                    mostraStatisticaAnnuale();
                    btnAggiornaAnnuali.IsEnabled = true;
                }));
            });
        }

        /// <summary>
        /// Same layout as the monthly display, fed from the yearly result. Total takings come from
        /// Incassi, and each amount is followed by the currency without a space.
        /// </summary>
        private void mostraStatisticaAnnuale()
        {
            BindPltStatisticheIncassiAnnuali(statisticaAnnuale.PuntiIncassiMensili, statisticaAnnuale.PuntiTavoli, statisticaAnnuale.PuntiAsporto, statisticaAnnuale.PuntiBanco);
            BindPltStatisticheCopertiAnnuali(statisticaAnnuale.PuntiStatisticheCoperti);
            lblComandeEffettuateAnnuali.Content = Strings.ComandeEffettuate + statisticaAnnuale.NumeroComande.ToString();
            lblContiSaldatiAnnuali.Content = Strings.ContiSaldati + statisticaAnnuale.NumeroContiSaldati.ToString();
            lblCopertiEffettuatiAnnuali.Content = Strings.CopertiEffettuati + statisticaAnnuale.NumeroCoperti.ToString();
            lblIncassiAnnuali.Content = Strings.WndAmministrazione_Statistiche_LblIncassiTavoli + " " + statisticaAnnuale.IncassiTavoli.ToString() + SettingsManager.VarieSetting.Valuta + "  " +
                Strings.WndAmministrazione_Statistiche_LblIncassiAsporto + " " + statisticaAnnuale.IncassiAsporto.ToString() + SettingsManager.VarieSetting.Valuta + "  " +
                Strings.WndAmministrazione_Statistiche_LblIncassiBanco + " " + statisticaAnnuale.IncassiBanco.ToString() + SettingsManager.VarieSetting.Valuta + "  " + Strings.WndAmministrazione_Statistiche_LblIncassiTotali + " " + statisticaAnnuale.Incassi.ToString() + SettingsManager.VarieSetting.Valuta;
            lblScontiAnnuali.Content = Strings.WndAmministrazione_Statistiche_LblSconti + " " + statisticaAnnuale.Sconti.ToString() + SettingsManager.VarieSetting.Valuta;
            lblSovrapprezziAnnuali.Content = Strings.WndAmministrazione_Statistiche_LblSovrapprezzi + " " + statisticaAnnuale.Sovrapprezzi.ToString() + SettingsManager.VarieSetting.Valuta;
            List<OggettoConsumabile> portateConsumate = new List<OggettoConsumabile>();
            // Each '|' key needs two non-empty pieces, which are passed to OggettoConsumabile with
            // the count.
            foreach (var portata in statisticaAnnuale.PortateConsumate)
            {
                var keys = portata.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                portateConsumate.Add(new OggettoConsumabile(keys[0], keys[1], portata.Value));
            }
            // Highest Numero first, then grouped by Tipo, for the yearly grid.
            var portateCollection = new ListCollectionView(portateConsumate.OrderByDescending(o => o.Numero).ToList());
            portateCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgPortateConsumateAnnuali.ItemsSource = portateCollection;

            List<OggettoConsumabile> bevandeConsumate = new List<OggettoConsumabile>();
            foreach (var bevanda in statisticaAnnuale.BevandeConsumate)
            {
                var keys = bevanda.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                bevandeConsumate.Add(new OggettoConsumabile(keys[0], keys[1], bevanda.Value));
            }
            var bevandeCollection = new ListCollectionView(bevandeConsumate.OrderByDescending(o => o.Numero).ToList());
            bevandeCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgBevandeConsumateAnnuali.ItemsSource = bevandeCollection;

            List<OggettoConsumabile> pizzeConsumate = new List<OggettoConsumabile>();
            foreach (var pizza in statisticaAnnuale.PizzeConsumate)
            {
                var keys = pizza.Key.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                pizzeConsumate.Add(new OggettoConsumabile(keys[0], keys[1], pizza.Value));
            }
            var pizzeCollection = new ListCollectionView(pizzeConsumate.OrderByDescending(o => o.Numero).ToList());
            pizzeCollection.GroupDescriptions.Add(new PropertyGroupDescription("Tipo"));
            dtgPizzeConsumateAnnuali.ItemsSource = pizzeCollection;
        }

        /// <summary>
        /// Suggests the year alone as the file name, for example the year followed by .xml. The
        /// method does nothing until a yearly result exists.
        /// </summary>
        private void BtnSalvaStatisticheAnnuali_Click(object sender, RoutedEventArgs e)
        {
            if (statisticaAnnuale != null)
            {
                int anno = (int)cmbAnnoStatisticheAnnuali.SelectedItem;
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog.Filter = "Xml|*.xml";
                saveFileDialog.FileName = anno.ToString() + ".xml";
                bool? result = saveFileDialog.ShowDialog();
                if (result == true)
                {
                    SerializeObject(new StatisticaSerializzabile(statisticaAnnuale), saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Reads a StatisticaSerializzabile file into the yearly tab. A null from DeSerializeObject
        /// keeps the current view.
        /// </summary>
        private void BtnCaricaStatisticheAnnuali_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Xml|*.xml";
            openFileDialog.CheckFileExists = true;
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                if (DeSerializeObject<StatisticaSerializzabile>(openFileDialog.FileName) is { } letta)
                {
                    statisticaAnnuale = letta.GetStatistica();
                    mostraStatisticaAnnuale();
                }
            }
        }

        /// <summary>
        /// Fills the yearly combo from TimeUtility.GetAnni and selects the current year.
        /// </summary>
        private void CaricaComboAnnoStatisticheAnnuali()
        {
            cmbAnnoStatisticheAnnuali.ItemsSource = TimeUtility.GetAnni();
            cmbAnnoStatisticheAnnuali.SelectedValue = DateTime.Now.Year;
        }
        #endregion

        #region Eventi
        //Handles the closing event of the form by fading the form out.
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The close raised after the fade finds the flag set and proceeds normally.
            if (dissolvenzaCompletata)
            {
                base.OnClosing(e);
                return;
            }
            //The first close is cancelled, so the fade out animation is seen
            e.Cancel = true;
            // Read here while the window is still open, so the repeated close can pass the same
            // dialog result on.
            bool? risultato = DialogResult;
            //Begin the fade out animation
            Storyboard fadeOutStoryboard = FindResource("FadeOut") as Storyboard;
            //When the animation is complete the form closes again, with the same result.
            fadeOutStoryboard.Completed += new EventHandler(delegate (object sender1, EventArgs e1)
            {
                // Every cancelled close adds another handler to the storyboard. This check makes
                // only the first completion close the window.
                if (dissolvenzaCompletata)
                    return;
                dissolvenzaCompletata = true;
                ControlsUtility.ChiudiFinestra(this, risultato);
            });
            // The storyboard is aimed at this window before it starts, so its animation applies
            // here.
            Storyboard.SetTarget(fadeOutStoryboard, this);
            fadeOutStoryboard.Begin();
        }

        /// <summary>
        /// The button is disabled while the request is queued. BindStatisticheGiornaliere enables
        /// it again after the display is filled.
        /// </summary>
        private void btnAggiornaGiornaliere_Click(object sender, RoutedEventArgs e)
        {
            btnAggiornaGiornaliere.IsEnabled = false;
            BindStatisticheGiornaliere();
        }

        /// <summary>
        /// The button is disabled until BindStatisticheMensili has shown the new result.
        /// </summary>
        private void btnAggiornaMensili_Click(object sender, RoutedEventArgs e)
        {
            btnAggiornaMensili.IsEnabled = false;
            BindStatisticheMensili();
        }

        /// <summary>
        /// The button stays disabled until the yearly fetch and display have run.
        /// </summary>
        private void btnAggiornaAnnuali_Click(object sender, RoutedEventArgs e)
        {
            btnAggiornaAnnuali.IsEnabled = false;
            BindStatisticheAnnuali();
        }
        /// <summary>
        /// The method does nothing unless the user answers Yes. It deletes the statistics for
        /// SettingsManager.IdUtente, then refetches all three tabs so they show the emptied data.
        /// This needs a selection in every period combo.
        /// </summary>
        private void BtnEliminaStatistiche_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show(Strings.ConfermaCancellazioneStatistiche, Strings.Conferma, MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                DataAccessManager.ContoManager.EliminaStatistiche(SettingsManager.IdUtente);
                BindStatisticheGiornaliere();
                BindStatisticheMensili();
                BindStatisticheAnnuali();
            }
        }
        #endregion

        #region Serialize
        /// <summary>
        /// Writes the object as XML to fileName. A null object writes nothing, and a serialization
        /// or IO failure is shown to the user.
        /// </summary>
        public static void SerializeObject<T>(T serializableObject, string fileName)
        {
            // Returning early also keeps the GetType call below from being made on a null object.
            if (serializableObject == null) { return; }

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // The serializer is built from the runtime type, so a derived object is written
                // with its own members.
                XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());
                // The object is serialized to memory first and then loaded into an XmlDocument.
                // The file is therefore written by XmlDocument.Save.
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.Serialize(stream, serializableObject);
                    // The stream is rewound so Load reads from the first byte. Left at the end,
                    // Load would find no content and throw.
                    stream.Position = 0;
                    xmlDocument.Load(stream);
                    xmlDocument.Save(fileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Reads fileName into T; returns default(T) when the name is null or empty, and also when
        /// loading or deserializing throws, after showing the error. Callers show nothing then.
        /// </summary>
        public static T DeSerializeObject<T>(string fileName)
        {
            // For an empty name, no dialog is shown and the default value comes back directly.
            if (string.IsNullOrEmpty(fileName)) { return default(T); }

            T objectOut = default(T);

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, loading does not fetch external entities or DTDs referenced by
                // the file.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                // The loaded document is turned back into a string and parsed a second time, this
                // time by the serializer's reader.
                string xmlString = xmlDocument.OuterXml;

                using (StringReader read = new StringReader(xmlString))
                {
                    // The type comes from T rather than from the file, so the root element must
                    // match what T serializes to, or Deserialize throws.
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    // DTDs are prohibited here as well, so a file carrying a DOCTYPE throws at
                    // this reader, and that exception is then shown.
                    using (XmlReader reader = new XmlTextReader(read) { DtdProcessing = DtdProcessing.Prohibit })
                    {
                        objectOut = (T)serializer.Deserialize(reader);
                        reader.Close();
                    }

                    read.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Strings.Attenzione, MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            // Holds default(T) when any step above threw.
            return objectOut;
        }
        #endregion
    }
}
