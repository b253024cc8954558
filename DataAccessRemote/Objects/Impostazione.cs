using DataAccessRemote.Objects.Base;
using System;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa un'impostazione del server
    /// </summary>
    public class Impostazione : Entity
    {
        /// <summary>
        /// Nome impostazione
        /// </summary>
        public string N { get; set; }
        /// <summary>
        /// Valore impostazione
        /// </summary>
        public string V { get; set; }
        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
    }
}
