/*
 * Bundles three settable values, Tipo, Nome and Numero, which the constructor fills.
 */
namespace Presentation
{
    public class OggettoConsumabile
    {
        public OggettoConsumabile(string Tipo, string Nome, int Numero)
        {
            // Stored without checks, so null strings and negative Numero are kept as given.
            this.Tipo = Tipo;
            this.Nome = Nome;
            this.Numero = Numero;
        }

        public string Tipo { get; set; }
        public string Nome { get; set; }
        public int Numero { get; set; }
    }
}
