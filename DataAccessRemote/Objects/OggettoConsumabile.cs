namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa il nome e la quantità di uno degli oggetti che possono essere contenuti in una categoria
    /// </summary>
    public class OggettoConsumabile
    {
        /// <summary>
        /// Nome
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Quantità
        /// </summary>
        public int Quantita { get; set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public OggettoConsumabile() { }

        /// <summary>
        /// Costruttore
        /// </summary>
        public OggettoConsumabile(string Nome, int Quantita)
        {
            // Values are stored as given, so Nome may be null and Quantita zero or negative.
            this.Nome = Nome;
            this.Quantita = Quantita;
        }
    }
}
