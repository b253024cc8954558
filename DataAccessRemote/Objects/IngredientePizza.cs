using DataAccess.Managers;
using DataAccessRemote.Objects.Base;
using System;
using System.Text;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa un ingrediente per pizza
    /// </summary>
    public class IngredientePizza : Entity
    {
        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
        /// <summary>
        /// Ultima modifica
        /// </summary>
        public DateTime UM { get; set; }
        /// <summary>
        /// Descrizione
        /// </summary>
        public string D { get; set; }
        /// <summary>
        /// Foto
        /// </summary>
        public string F { get; set; }
        /// <summary>
        /// Costo senza iva
        /// </summary>
        public decimal C { get; set; }
        /// <summary>
        /// Attivo
        /// </summary>
        public bool A { get; set; }
        /// <summary>
        /// Visibile a cliente
        /// </summary>
        public bool V { get; set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public IngredientePizza()
        {
            // New pizza ingredients start active. The constructor taking a model does not do this,
            // so a null model leaves A false.
            A = true;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="ingrediente">ingrediente</param>
        public IngredientePizza(DataAccess.Models.IngredientePizza ingrediente)
        {
            // A null model leaves every field at its default. Otherwise Guid.Parse throws
            // FormatException on a malformed Id or IdUtente, and any positive Attivo or
            // VisibileACliente counts as true.
            if (ingrediente != null)
            {
                I = Guid.Parse(ingrediente.Id);
                UM = DataAccess.Utilities.DateUtility.GetDate(ingrediente.UltimaModifica);
                A = ingrediente.Attivo > 0;
                V = ingrediente.VisibileACliente > 0;
                C = Convert.ToDecimal(ingrediente.Costo);
                D = ingrediente.Descrizione;
                F = ingrediente.Foto;
                IdU = Guid.Parse(ingrediente.IdUtente);
            }
        }

        /// <summary>
        /// Ottiene l'oggetto ingrediente pizza
        /// </summary>
        public DataAccess.Models.IngredientePizza GetLocal()
        {
            // Flags go back as 1 or 0, so a stored 2 reads back as 1 after a round trip. The cost
            // goes back as a double.
            return new DataAccess.Models.IngredientePizza
            {
                Id = I.ToString(),
                UltimaModifica = DataAccess.Utilities.DateUtility.GetString(UM),
                Attivo = A ? 1 : 0,
                VisibileACliente = V ? 1 : 0,
                Costo = Convert.ToDouble(C),
                Descrizione = D,
                Foto = F,
                IdUtente = IdU.ToString()
            };
        }
    }
}
