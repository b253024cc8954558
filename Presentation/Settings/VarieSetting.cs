using System;
using System.Linq;
using System.Text;

namespace Presentation.Settings
{
    /// <summary>
    /// Impostazioni varie
    /// </summary>
    public class VarieSetting
    {
        /// <summary>
        /// Separatore per la stringa delle impostazioni
        /// </summary>
        private static readonly char[] separator = new char[] { '|' };

        /// <summary>
        /// Valuta da visualizzare nell'applicazione
        /// </summary>
        public String Valuta { get; set; }
        /// <summary>
        /// Visualizza nomi tavoli
        /// </summary>
        public bool VisualizzaNomiTavoli { get; set; }
        /// <summary>
        /// Abilita pazione pizzeria
        /// </summary>
        public bool AbilitaPostazionePizzeria { get; set; }
        /// <summary>
        /// Scala il costo dell'ingrediente da quello dell'aggiunta
        /// </summary>
        public bool ScalaCostoIngrediente { get; set; }
        /// <summary>
        /// Percentuale da scontare dalla pizza baby
        /// </summary>
        public int PercentualeScontoPizzaBaby { get; set; }

        /// <summary>
        /// Costruttore per la classe Varie Setting
        /// </summary>
        public VarieSetting()
        {

        }

        /// <summary>
        /// Costruttore per la clsse Varie Setting
        /// </summary>
        /// <param name="settingValue">Stringa che rappresenta l'impostazione</param>
        public VarieSetting(String settingValue)
        {
            // Empty pieces keep their place, so an empty Valuta ("|True|...") still gives five
            // values and the options after it are read back.
            String[] values = settingValue.Split(separator);
            if (values.Length >= 5)
            {
                // Valuta is shown after totals on the table buttons and must not contain '|'.
                this.Valuta = values[0];
                this.VisualizzaNomiTavoli = Boolean.Parse(values[1]);
                this.AbilitaPostazionePizzeria = Boolean.Parse(values[2]);
                this.ScalaCostoIngrediente = Boolean.Parse(values[3]);
                // Int32.Parse throws on non-numeric text. The value is not range checked here.
                this.PercentualeScontoPizzaBaby = Int32.Parse(values[4]);
            }
        }

        /// <summary>
        /// Stringa rappresentativa dell'impostazione
        /// </summary>
        /// <returns>Stringa contenente la rappresentazione dell'impostazione</returns>
        public override String ToString()
        {
            // The field order must match the constructor's indexes.
            StringBuilder sb = new StringBuilder();
            sb.Append(Valuta);
            sb.Append('|');
            sb.Append(VisualizzaNomiTavoli);
            sb.Append('|');
            sb.Append(AbilitaPostazionePizzeria);
            sb.Append('|');
            sb.Append(ScalaCostoIngrediente);
            sb.Append('|');
            sb.Append(PercentualeScontoPizzaBaby);
            return sb.ToString();
        }
    }
}
