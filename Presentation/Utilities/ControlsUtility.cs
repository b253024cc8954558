using DataAccessRemote.Objects;
using Presentation.Resources;
using Presentation.Settings.Base;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.Utilities
{
    /// <summary>
    /// Chiusura delle finestre e righe dei riepiloghi delle comande (tablet e banco).
    /// </summary>
    public static class ControlsUtility
    {
        private const int DimensioneCarattereRiga = 20;

        /// <summary>
        /// Closes the window with the given result: every window is shown with ShowDialog, where
        /// setting DialogResult closes it. A null result closes it with none.
        /// </summary>
        public static void ChiudiFinestra(this Window finestra, bool? dialogResult)
        {
            if (dialogResult.HasValue)
                finestra.DialogResult = dialogResult;
            else
                finestra.Close();
        }

        /// <summary>
        /// Adds a line of text, wrapped to the width of the panel.
        /// </summary>
        public static void AddLabelToStackPanel(this StackPanel stackPanel, string testo, int dimensioneCarattere = DimensioneCarattereRiga, bool grassetto = false, bool centrato = false)
        {
            stackPanel.Children.Add(new TextBlock
            {
                Text = testo,
                FontSize = dimensioneCarattere,
                FontWeight = grassetto ? FontWeights.Bold : FontWeights.Normal,
                HorizontalAlignment = centrato ? HorizontalAlignment.Center : HorizontalAlignment.Stretch,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(5, 2, 5, 2)
            });
        }

        /// <summary>
        /// Adds a row of three columns: the description, the quantity and the amount on the right.
        /// </summary>
        public static void AddLabelToStackPanel(this StackPanel stackPanel, string descrizione, string quantita, string importo, int dimensioneCarattere = DimensioneCarattereRiga)
        {
            Grid riga = new Grid { Margin = new Thickness(5, 2, 5, 2) };
            riga.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            riga.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            riga.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            string[] testi = { descrizione, quantita, importo };
            for (int i = 0; i < testi.Length; i++)
            {
                TextBlock colonna = new TextBlock
                {
                    Text = testi[i],
                    FontSize = dimensioneCarattere,
                    TextWrapping = i == 0 ? TextWrapping.Wrap : TextWrapping.NoWrap,
                    TextAlignment = i == 2 ? TextAlignment.Right : TextAlignment.Left,
                    Margin = new Thickness(i == 0 ? 0 : 10, 0, 0, 0)
                };
                Grid.SetColumn(colonna, i);
                riga.Children.Add(colonna);
            }
            stackPanel.Children.Add(riga);
        }

        /// <summary>
        /// Adds the panel of one comanda (or of the totals) to the summary and returns it.
        /// </summary>
        public static StackPanel GeneraStackPanelComanda(this StackPanel contenitore)
        {
            StackPanel stackPanel = new StackPanel { Margin = new Thickness(0, 0, 0, 15) };
            contenitore.Children.Add(stackPanel);
            return stackPanel;
        }

        public static void AddHorizontalBarToStackPanel(this StackPanel stackPanel)
        {
            stackPanel.Children.Add(new Separator { Margin = new Thickness(5) });
        }

        /// <summary>
        /// Lists the waiter (when given) and the items of a comanda, equal items on one row with
        /// their count and amount, priced as the bill prices them; the amounts are added to totale.
        /// </summary>
        public static void MostraComanda(this StackPanel stackPanel, string cameriere, List<ConsegnaPortata> portate, List<ConsegnaPizza> pizze, List<ConsegnaBevanda> bevande, ref decimal totale)
        {
            if (!string.IsNullOrWhiteSpace(cameriere))
                stackPanel.AddLabelToStackPanel(Strings.Cameriere + " " + cameriere);

            bool scalaCostoIngredienti = SettingsManager.VarieSetting.ScalaCostoIngrediente;
            var righe = portate.Select(o => (o.DescrizioneConNote, o.GetCosto(scalaCostoIngredienti)))
                .Concat(pizze.Select(o => (o.DescrizioneConNote, o.GetCosto(scalaCostoIngredienti, SettingsManager.VarieSetting.PercentualeScontoPizzaBaby))))
                .Concat(bevande.Select(o => (o.DescrizioneConNote, o.B.C)));
            foreach (var gruppo in righe.GroupBy(o => o))
            {
                decimal importo = gruppo.Key.Item2 * gruppo.Count();
                stackPanel.AddLabelToStackPanel(gruppo.Key.Item1, "x" + gruppo.Count(), importo + " " + SettingsManager.VarieSetting.Valuta);
                totale += importo;
            }
        }
    }
}
