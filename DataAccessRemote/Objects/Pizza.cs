using DataAccess.Managers;
using DataAccessRemote.Objects.Base;
using System;
using System.Text;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa una pizza
    /// </summary>
    public class Pizza : Entity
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
        /// Nome
        /// </summary>
        public string N { get; set; }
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
        /// Id del tipo pizza
        /// </summary>
        public Guid IdTP { get; set; }
        /// <summary>
        /// Tipo pizza
        /// </summary>
        public TipoPizza TP { get; set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public Pizza()
        {
            // New pizzas start active. The constructor taking a model does not do this, so from a
            // null model A stays false.
            A = true;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="pizza">pizza</param>
        public Pizza(DataAccess.Models.Pizza pizza)
        {
            // A null model leaves every field at its default. Otherwise Guid.Parse throws
            // FormatException on a malformed Id, IdTipoPizza or IdUtente, and any positive Attivo
            // or VisibileACliente counts as true.
            if (pizza != null)
            {
                I = Guid.Parse(pizza.Id);
                UM = DataAccess.Utilities.DateUtility.GetDate(pizza.UltimaModifica);
                A = pizza.Attivo > 0;
                V = pizza.VisibileACliente > 0;
                C = Convert.ToDecimal(pizza.Costo);
                D = pizza.Descrizione;
                F = pizza.Foto;
                IdTP = Guid.Parse(pizza.IdTipoPizza);
                IdU = Guid.Parse(pizza.IdUtente);
                N = pizza.Nome;
                // TP is set only when the nested type came with the model; IdTP is filled either
                // way.
                if (pizza.TipoPizza != null)
                    TP = new TipoPizza(pizza.TipoPizza);
            }
        }

        /// <summary>
        /// Ottiene l'oggetto pizza
        /// </summary>
        public DataAccess.Models.Pizza GetLocal()
        {
            // Flags go back as 1 or 0 and the cost as a double. TipoPizza stays unset when TP is
            // null.
            var Pz = new DataAccess.Models.Pizza
            {
                Id = I.ToString(),
                UltimaModifica = DataAccess.Utilities.DateUtility.GetString(UM),
                Attivo = A ? 1 : 0,
                VisibileACliente = V ? 1 : 0,
                Costo = Convert.ToDouble(C),
                Descrizione = D,
                Foto = F,
                IdTipoPizza = IdTP.ToString(),
                IdUtente = IdU.ToString(),
                Nome = N
            };
            if (TP != null)
                Pz.TipoPizza = TP.GetLocal();
            return Pz;
        }
    }
}
