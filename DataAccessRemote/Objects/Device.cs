using DataAccessRemote.Objects.Base;
using System;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa un device
    /// </summary>
    public class Device : Entity
    {
        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
        /// <summary>
        /// Device Id
        /// </summary>
        public string DI { get; set; }
        /// <summary>
        /// Device nome
        /// </summary>
        public string DN { get; set; }
        /// <summary>
        /// Device tipo
        /// </summary>
        public string DT { get; set; }
        /// <summary>
        /// Solo ordini
        /// </summary>
        public bool SO { get; set; }
        /// <summary>
        /// Ultimo accesso
        /// </summary>
        public DateTime UA { get; set; }
        /// <summary>
        /// Ultima modifica
        /// </summary>
        public DateTime UM { get; set; }
    }
}
