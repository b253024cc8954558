namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa la struttura del sovrapprezzo
    /// </summary>
    public class Sovrapprezzo
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public Sovrapprezzo(string Descrizione, decimal Importo)
        {
            // Descrizione fills D and Importo fills S. Neither is checked, so a null description
            // or zero amount is kept.
            D = Descrizione;
            S = Importo;
        }

        /// <summary>
        /// Descrizione
        /// </summary>
        public string D { get; set; }
        /// <summary>
        /// Importo
        /// </summary>
        public decimal S { get; set; }
    }
}
