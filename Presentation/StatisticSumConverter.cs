using System.Globalization;
using System.Windows.Data;

namespace Presentation
{
    /// <summary>
    /// Converter utilizzato per calcolare la somma totale delle vendite di una carta 
    /// (in caso di rinunce quantità venduta negativa)
    /// </summary>
    public class StatisticSumConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, 
            object parameter, CultureInfo culture)
        {
            System.Windows.Data.CollectionViewGroup grp = (CollectionViewGroup)value;
            // A long sum stays exact across many items. Returns (an int64) are boxed, and an empty
            // group gives 0.
            long somma = 0;
            // Every item in the group must be an OggettoConsumabile, or the cast throws. Negative
            // quantities for renunciations lower the total, e.g. 3, 2 and -1 give 4.
            foreach (OggettoConsumabile consumabile in grp.Items)
            {
                somma += consumabile.Numero;
            }

            return somma;
        }

        public object ConvertBack(object value, System.Type targetType, 
            object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
