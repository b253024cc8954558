using System;
using System.Linq;
using System.Text;

namespace Presentation.Settings
{
    /// <summary>
    /// Print settings stored as fourteen '|' separated values. The last one, a Base64 logo, may be
    /// empty.
    /// </summary>
    public class StampeSetting
    {
        private static readonly char[] separator = new char[] { '|' };

        /// <summary>
        /// Stampa le portate
        /// </summary>
        public bool StampaPortate { get; set; }
        /// <summary>
        /// Stampa le bevande
        /// </summary>
        public bool StampaBevande { get; set; }
        /// <summary>
        /// Stampa le pizze
        /// </summary>
        public bool StampaPizze { get; set; }
        /// <summary>
        /// Postazione delle portate
        /// </summary>
        public int PostazionePortate { get; set; }
        /// <summary>
        /// Postazione delle bevande
        /// </summary>
        public int PostazioneBevande { get; set; }
        /// <summary>
        /// Postazione delle pizze
        /// </summary>
        public int PostazionePizze { get; set; }
        /// <summary>
        /// Copie delle portate
        /// </summary>
        public int CopiePortate { get; set; }
        /// <summary>
        /// Copie delle bevande
        /// </summary>
        public int CopieBevande { get; set; }
        /// <summary>
        /// Copie delle pizze
        /// </summary>
        public int CopiePizze { get; set; }
        /// <summary>
        /// Dimensione dei caratteri
        /// </summary>
        public int DimensioneCaratteri { get; set; }
        /// <summary>
        /// Nome dell'attività
        /// </summary>
        public String NomeAttivita { get; set; }
        /// <summary>
        /// Indirizzo dell'attività
        /// </summary>
        public String IndirizzoAttivita { get; set; }
        /// <summary>
        /// Telefono dell'attività
        /// </summary>
        public String TelefonoAttivita { get; set; }
        /// <summary>
        /// Logo dell'attività
        /// </summary>
        public Byte[] Logo { get; set; }

        /// <summary>
        /// Costruttore per la classe
        /// </summary>
        public StampeSetting()
        {

        }

        /// <summary>
        /// Costruttore della classe
        /// </summary>
        /// <param name="settingValue">Setting salvato come stringa</param>
        public StampeSetting(String settingValue)
        {
            // Unlike the other settings, empty pieces are kept, so an empty name, address, phone
            // or logo still holds its position. "...|Tel|" ends with an empty fourteenth value.
            String[] values = settingValue.Split(separator);
            // Fewer than 14 pieces leave every property at its default.
            if (values.Length >= 14)
            {
                this.StampaPortate = Boolean.Parse(values[0]);
                this.StampaBevande = Boolean.Parse(values[1]);
                this.StampaPizze = Boolean.Parse(values[2]);
                // The integer fields throw FormatException on non-numeric text.
                this.PostazionePortate = Int32.Parse(values[3]);
                this.PostazioneBevande = Int32.Parse(values[4]);
                this.PostazionePizze = Int32.Parse(values[5]);
                this.CopiePortate = Int32.Parse(values[6]);
                this.CopieBevande = Int32.Parse(values[7]);
                this.CopiePizze = Int32.Parse(values[8]);
                this.DimensioneCaratteri = Int32.Parse(values[9]);
                // The text fields must not contain '|', or every later field shifts.
                this.NomeAttivita = values[10];
                this.IndirizzoAttivita = values[11];
                this.TelefonoAttivita = values[12];
                //Può essere null è un opzionale
                if (!string.IsNullOrEmpty(values[13]))
                    this.Logo = Convert.FromBase64String(values[13]);
            }
        }

        /// <summary>
        /// Stampa la settings come stringa formattata
        /// </summary>
        /// <returns>Setting formattata</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(StampaPortate);
            sb.Append('|');
            sb.Append(StampaBevande);
            sb.Append('|');
            sb.Append(StampaPizze);
            sb.Append('|');
            sb.Append(PostazionePortate);
            sb.Append('|');
            sb.Append(PostazioneBevande);
            sb.Append('|');
            sb.Append(PostazionePizze);
            sb.Append('|');
            sb.Append(CopiePortate);
            sb.Append('|');
            sb.Append(CopieBevande);
            sb.Append('|');
            sb.Append(CopiePizze);
            sb.Append('|');
            sb.Append(DimensioneCaratteri);
            sb.Append('|');
            sb.Append(NomeAttivita);
            sb.Append('|');
            sb.Append(IndirizzoAttivita);
            sb.Append('|');
            sb.Append(TelefonoAttivita);
            sb.Append('|');
            // With no logo the string still ends with '|', keeping the count at 14. Example:
            // "True|False|True|1|2|3|1|1|1|12|Nome|Via|Tel|".
            if (Logo != null)
                sb.Append(Convert.ToBase64String(Logo));

            return sb.ToString();
        }
    }
}
