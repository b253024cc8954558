using DataAccess.Managers;
using DataAccessRemote.Objects.Base;
using Newtonsoft.Json;
using System;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa la consegna di una bevanda
    /// </summary>
    public class ConsegnaBevanda : Entity
    {
        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
        /// <summary>
        /// Id della comanda
        /// </summary>
        public Guid IdC { get; set; }
        /// <summary>
        /// Id della bevanda associata
        /// </summary>
        public Guid IdB { get; set; }
        /// <summary>
        /// Data di consegna
        /// </summary>
        public DateTime? DC { get; set; }
        /// <summary>
        /// Note della consegna
        /// </summary>
        public string N { get; set; }
        /// <summary>
        /// Indica se l'elemento è stato pagato
        /// </summary>
        public bool P { get; set; }

        private Bevanda _bevanda;
        /// <summary>
        /// Bevanda
        /// </summary>
        public virtual Bevanda B
        {
            get
            {
                // Loaded from the local store on first read and cached. A null lookup caches an
                // empty Bevanda with default fields, and no later read retries.
                if (_bevanda == null)
                    _bevanda = new Bevanda(BevandaManager.Get(IdB.ToString()));
                return _bevanda;
            }
            set
            {
                _bevanda = value;
            }
        }

        /// <summary>
        /// Descrizione bevanda con note
        /// </summary>
        [JsonIgnore]
        public string DescrizioneConNote
        {
            get
            {
                // Notes go on their own indented line in parentheses, e.g. "Acqua" with note
                // "frizzante" gives "Acqua\n    (frizzante)". Empty notes add nothing.
                if (B != null)
                    return B.N + (string.IsNullOrEmpty(N) ? "" : $"\n    ({N})");
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Restituisce se questa bevanda e' gia' stata consegnata
        /// </summary>
        [JsonIgnore]
        public bool Consegnata
        {
            // Delivered means DC has a value. The setter discards assignments, so this changes
            // only through DC.
            get { return DC != null; }
            set { }
        }

        /// <summary>
        /// Indica se la bevanda non è stata ancora consegnata al cliente
        /// </summary>
        [JsonIgnore]
        public bool NonConsegnata
        {
            get { return !Consegnata; }
        }

        /// <summary>
        /// Indica se la bevanda non è stata pagata
        /// </summary>
        [JsonIgnore]
        public bool NonPagata
        {
            get { return !P; }
        }
    }
}
