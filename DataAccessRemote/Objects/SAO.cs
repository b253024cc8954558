using DataAccess.Objects;
using System.Collections.Generic;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa il quadro delle aggiunte/modifiche/rimozioni
    /// </summary>
    public class SAO
    {
        /// <summary>
        /// TipiPortate
        /// </summary>
        public List<UO> TP { get; set; }
        /// <summary>
        /// Portate
        /// </summary>
        public List<UO> P { get; set; }
        /// <summary>
        /// TipiBevande
        /// </summary>
        public List<UO> TB { get; set; }
        /// <summary>
        /// Bevande
        /// </summary>
        public List<UO> B { get; set; }
        /// <summary>
        /// TipoPizze
        /// </summary>
        public List<UO> TPz { get; set; }
        /// <summary>
        /// Pizze
        /// </summary>
        public List<UO> Pz { get; set; }
        /// <summary>
        /// Ingredienti
        /// </summary>
        public List<UO> I { get; set; }
        /// <summary>
        /// IngredientiPizze
        /// </summary>
        public List<UO> IP { get; set; }
        /// <summary>
        /// Tavoli
        /// </summary>
        public List<UO> T { get; set; }
    }
}
