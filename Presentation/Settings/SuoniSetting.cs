using System;
using System.Linq;
using System.Text;

namespace Presentation.Settings
{
    /// <summary>
    /// Classe per le impostazioni dei suoni
    /// </summary>
    public class SuoniSetting
    {

        /// <summary>
        /// Separatore per la stringa delle impostazioni
        /// </summary>
        private static readonly char[] separator = new char[] { '|' };

        /// <summary>
        /// Suoni per le portate
        /// </summary>
        public bool SuoniPortate { get; set; }
        /// <summary>
        /// Suoni per le bevande
        /// </summary>
        public bool SuoniBevande { get; set; }
        /// <summary>
        /// Suoni per le pizze
        /// </summary>
        public bool SuoniPizze { get; set; }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        public SuoniSetting()
        {

        }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="settingValue">Stringa contenente il setting come stringa</param>
        public SuoniSetting(String settingValue)
        {
            // Fewer than three non-empty values keep all sounds off. Extra values are ignored.
            String[] values = settingValue.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length >= 3)
            {
                // Text other than True or False, in any case, throws FormatException.
                this.SuoniPortate = Boolean.Parse(values[0]);
                this.SuoniBevande = Boolean.Parse(values[1]);
                this.SuoniPizze = Boolean.Parse(values[2]);
            }
        }

        /// <summary>
        /// Restituisce la indicazioni sonore come stringga
        /// </summary>
        /// <returns>Indicazione sonore come stringa</returns>
        public override String ToString()
        {
            // The order must match the constructor's indexes: portate, bevande, pizze. Example:
            // "True|False|True".
            StringBuilder sb = new StringBuilder();
            sb.Append(SuoniPortate);
            sb.Append('|');
            sb.Append(SuoniBevande);
            sb.Append('|');
            sb.Append(SuoniPizze);
            return sb.ToString();
        }
    }
}
