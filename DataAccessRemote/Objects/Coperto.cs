using DataAccessRemote.Objects.Base;
using System;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa il coperto sul conto
    /// </summary>
    public class Coperto : Entity
    {
        /// <summary>
        /// Indica se il coperto e' stato pagato
        /// </summary>
        public bool P { get; set; }
        /// <summary>
        /// Id del conto
        /// </summary>
        public Guid IdC { get; set; }
        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
    }
}
