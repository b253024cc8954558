using System;
using System.Linq;
using System.Text;

namespace Presentation.Settings
{
    /// <summary>
    /// Impostazioni per il magazzino
    /// </summary>
    public class MagazzinoSetting
    {
        /// <summary>
        /// Separatore per la conversione da stringa a impostazione e viceversa
        /// </summary>
        private static readonly char[] separator = new char[] { '|' };

        /// <summary>
        /// Abilita email avviso
        /// </summary>
        public bool AbilitaAlertEmail { get; set; }
        /// <summary>
        /// Email per l'avviso magazzino
        /// </summary>
        public String Email { get; set; }

        /// <summary>
        /// Costruttore per la classe
        /// </summary>
        public MagazzinoSetting()
        {

        }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="settingValue">Stringa contente le informazioni come da ToString</param>
        public MagazzinoSetting(String settingValue)
        {
            // Empty pieces are dropped. A null or empty Email writes "True|" or "False|", which
            // yields one value and leaves both properties at their defaults.
            String[] values = settingValue.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length >= 2)
            {
                this.AbilitaAlertEmail = Boolean.Parse(values[0]);
                // Email must not contain '|', or it splits into extra values and only the first
                // part is kept.
                this.Email = values[1];
            }
        }

        /// <summary>
        /// Ritorna le impostazioni magazzino come stringa
        /// </summary>
        /// <returns>Impostazioni magazzini come stringa</returns>
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(AbilitaAlertEmail);
            sb.Append('|');
            sb.Append(Email);
            return sb.ToString();
        }
    }
}
