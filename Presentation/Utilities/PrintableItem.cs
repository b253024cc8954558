using System;

namespace Presentation.Utilities
{
    /// <summary>
    /// Riga di una stampa: quantita, descrizione e totale di un articolo.
    /// </summary>
    public class PrintableItem
    {
        public Guid Id { get; set; }
        public int Quantita { get; set; }
        public string Descrizione { get; set; }
        public decimal Totale { get; set; }
    }
}
