using System;
using System.Linq;
using System.Text;

namespace Presentation.Settings
{
    /// <summary>
    /// Twelve interface locks stored as one '|' separated string, in the order written by ToString.
    /// </summary>
    public class BloccaInterfacciaSetting
    {
        private static readonly char[] separator = new char[] { '|' };

        /// <summary>
        /// Blocca interfaccia
        /// </summary>
        public bool BloccaInterfaccia { get; set; }
        /// <summary>
        /// Blocca cucina
        /// </summary>
        public bool BloccaCucina { get; set; }
        /// <summary>
        /// Blocca bevande
        /// </summary>
        public bool BloccaBevande { get; set; }
        /// <summary>
        /// Blocca pizzeria
        /// </summary>
        public bool BloccaPizzeria { get; set; }
        /// <summary>
        /// Blocca cassa
        /// </summary>
        public bool BloccaCassa { get; set; }
        /// <summary>
        /// Blocca ordinazioni
        /// </summary>
        public bool BloccaOrdinazioni { get; set; }
        /// <summary>
        /// Blocca il banco
        /// </summary>
        public bool BloccaBanco { get; set; }
        /// <summary>
        /// Blocca il menù
        /// </summary>
        public bool BloccaMenu { get; set; }
        /// <summary>
        /// Blocca le statistiche
        /// </summary>
        public bool BloccaStatistiche { get; set; }
        /// <summary>
        /// Blocca il magazzino
        /// </summary>
        public bool BloccaMagazzino { get; set; }
        /// <summary>
        /// Blocca le impostazioni
        /// </summary>
        public bool BloccaImpostazioni { get; set; }
        /// <summary>
        /// Blocca l'account
        /// </summary>
        public bool BloccaAccount { get; set; }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="settingValue">Valore per inizializzare la classe</param>
        public BloccaInterfacciaSetting(String settingValue)
        {
            // Empty pieces are dropped before counting. Fewer than 12 values leave every lock
            // false, values after the twelfth are ignored, and a null string throws.
            String[] values = settingValue.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length >= 12)
            {
                // Boolean.Parse accepts True or False in any case, with surrounding spaces. Any
                // other text throws FormatException.
                this.BloccaInterfaccia = Boolean.Parse(values[0]);
                this.BloccaCucina = Boolean.Parse(values[1]);
                this.BloccaBevande = Boolean.Parse(values[2]);
                this.BloccaPizzeria = Boolean.Parse(values[3]);
                this.BloccaCassa = Boolean.Parse(values[4]);
                this.BloccaOrdinazioni = Boolean.Parse(values[5]);
                this.BloccaBanco = Boolean.Parse(values[6]);
                this.BloccaMenu = Boolean.Parse(values[7]);
                this.BloccaStatistiche = Boolean.Parse(values[8]);
                this.BloccaMagazzino = Boolean.Parse(values[9]);
                this.BloccaImpostazioni = Boolean.Parse(values[10]);
                this.BloccaAccount = Boolean.Parse(values[11]);
            }
        }

        /// <summary>
        /// Restituisce l'impostazione come stringa
        /// </summary>
        /// <returns>Impostazione come stringa</returns>
        public override string ToString()
        {
            // The order here must match the indexes read in the constructor, so a new lock goes at
            // the same position in both. Example: all locks off give "False|False|...|False" with
            // 12 items.
            StringBuilder sb = new StringBuilder();
            sb.Append(this.BloccaInterfaccia);
            sb.Append('|');
            sb.Append(this.BloccaCucina);
            sb.Append('|');
            sb.Append(this.BloccaBevande);
            sb.Append('|');
            sb.Append(this.BloccaPizzeria);
            sb.Append('|');
            sb.Append(this.BloccaCassa);
            sb.Append('|');
            sb.Append(this.BloccaOrdinazioni);
            sb.Append('|');
            sb.Append(this.BloccaBanco);
            sb.Append('|');
            sb.Append(this.BloccaMenu);
            sb.Append('|');
            sb.Append(this.BloccaStatistiche);
            sb.Append('|');
            sb.Append(this.BloccaMagazzino);
            sb.Append('|');
            sb.Append(this.BloccaImpostazioni);
            sb.Append('|');
            sb.Append(this.BloccaAccount);
            return sb.ToString();
        }
    }
}
