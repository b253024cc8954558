using System;
using System.Linq;
using System.Text;

namespace Presentation.Settings
{
    /// <summary>
    /// Classe per gestire le impostazioni metti servizio
    /// </summary>
    public class CopertoServizioSetting
    {
        private static readonly char[] separator = new char[] { '|' };

        /// <summary>
        /// Copertoe attivo
        /// </summary>
        public bool CopertoAttivo { get; set; }
        /// <summary>
        /// Servizio attivo
        /// </summary>
        public bool ServizioAttivo { get; set; }
        /// <summary>
        /// Costo del coperto
        /// </summary>
        public decimal CostoCoperto { get; set; }
        /// <summary>
        /// Percentuale di servizio
        /// </summary>
        public int PercentualeServizio { get; set; }

        /// <summary>
        /// Costruttore per la classe
        /// </summary>
        public CopertoServizioSetting()
        {

        }

        /// <summary>
        /// Costruttore per la classe
        /// </summary>
        /// <param name="settingValue">Stringa contenente le impostazioni</param>
        public CopertoServizioSetting(String settingValue)
        {
            // Fewer than four non-empty values keep the defaults: both charges off, cost 0,
            // percentage 0.
            String[] values = settingValue.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length >= 4)
            {
                this.CopertoAttivo = Boolean.Parse(values[0]);
                this.ServizioAttivo = Boolean.Parse(values[1]);
                // Decimal.Parse and the Append in ToString both use the current culture, so the
                // string must be read under the culture it was written in. Under it-IT, 2.5 is
                // written "2,5".
                this.CostoCoperto = Decimal.Parse(values[2]);
                this.PercentualeServizio = Int32.Parse(values[3]);
            }
        }

        /// <summary>
        /// Restituisce le impostazioni in formato stringa
        /// </summary>
        /// <returns>Impostazioni in formato stringa</returns>
        public override string ToString()
        {
            // The field order must match the constructor's indexes.
            StringBuilder sb = new StringBuilder();
            sb.Append(CopertoAttivo);
            sb.Append('|');
            sb.Append(ServizioAttivo);
            sb.Append('|');
            sb.Append(CostoCoperto);
            sb.Append('|');
            sb.Append(PercentualeServizio);
            return sb.ToString();
        }
    }
}
