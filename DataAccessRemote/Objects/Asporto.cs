using DataAccessRemote.Objects.Base;
using System;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa un Asporto
    /// </summary>
    public class Asporto : Entity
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
        /// Nominativo
        /// </summary>
        public string N { get; set; }
        /// <summary>
        /// Ora
        /// </summary>
        public string O { get; set; }
        /// <summary>
        /// Numero di telefono
        /// </summary>
        public string T { get; set; }
        /// <summary>
        /// Indirizzo
        /// </summary>
        public string In { get; set; }
        /// <summary>
        /// Conto relativo
        /// </summary>
        public virtual Conto C { get; set; }
    }
}
