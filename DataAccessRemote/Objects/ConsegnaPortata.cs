using DataAccess.Managers;
using DataAccessRemote.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa la consegna di una portata
    /// </summary>
    public class ConsegnaPortata : Base.Entity
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public ConsegnaPortata()
        {
            // Both lists start empty so Descrizione and GetCosto can enumerate them without null
            // checks.
            Ing = new List<Ingrediente>();
            IngRim = new List<Ingrediente>();
        }

        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
        /// <summary>
        /// Id della comanda
        /// </summary>
        public Guid IdC { get; set; }
        /// <summary>
        /// Id della portata associata
        /// </summary>
        public Guid IdP { get; set; }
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
        /// <summary>
        /// Ulteriore parametro (indipendente dai precedenti) per determinare se e' stata consegnata questa portata
        /// 0 = Non Consegnata
        /// 1 = Consegnata
        /// </summary>
        public int U { get; set; }
        /// <summary>
        /// Costo di questo elemento
        /// </summary>
        public decimal C { get; set; }
        /// <summary>
        /// Ingredienti
        /// </summary>
        public List<Ingrediente> Ing { get; set; }
        /// <summary>
        /// Elenco di ingredienti da rimuovere
        /// </summary>
        public List<Ingrediente> IngRim { get; set; }

        private Portata _portata;
        /// <summary>
        /// Portata
        /// </summary>
        public virtual Portata Po
        {
            get
            {
                // Loaded from the local store on first read and cached. A null lookup caches an
                // empty Portata with default fields and is not retried.
                if (_portata == null)
                    _portata = new Portata(PortataManager.Get(IdP.ToString()));
                return _portata;
            }
            set
            {
                _portata = value;
            }
        }

        /// <summary>
        /// Descrizione portata
        /// </summary>
        [JsonIgnore]
        public string Descrizione
        {
            get
            {
                if (Po != null)
                {
                    StringBuilder Tx = new StringBuilder();
                    // Added ingredients follow the name with +. Removed ones follow with - under
                    // the Senza heading, which appears only when there is at least one.
                    Tx.Append(Po.N);
                    foreach (var o in Ing)
                        Tx.Append($"\n    +{o.D}");
                    if (IngRim.Count > 0)
                    {
                        Tx.Append($"\n    {Strings.Senza}");
                        foreach (var o in IngRim)
                            Tx.Append($"\n    -{o.D}");
                    }
                    return Tx.ToString();
                }
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Descrizione portata con note
        /// </summary>
        [JsonIgnore]
        public string DescrizioneConNote
        {
            get
            {
                return Descrizione + (string.IsNullOrEmpty(N) ? "" : $"\n    ({N})");
            }
        }

        /// <summary>
        /// Restituisce il costo di questa portata
        /// </summary>
        /// <param name="ScalaCostoIngredienti">Scala il costo degli ingredienti?</param>
        public decimal GetCosto(bool ScalaCostoIngredienti)
        {
            // Base price plus additions, minus removals only when ScalaCostoIngredienti is set: 10
            // + 2 - 1.5 = 10.5, or 12 without scaling.
            if (Po != null)
                return Po.C + Ing.Select(o => o.C).Sum() - (ScalaCostoIngredienti ? IngRim.Select(o => o.C).Sum() : decimal.Zero);
            else
                return decimal.Zero;
        }

        /// <summary>
        /// Restituisce se questa portata e' gia' stata consegnata
        /// </summary>
        [JsonIgnore]
        public bool Consegnata
        {
            // Delivered means DC has a value. The setter discards assignments, and U is a separate
            // flag that does not affect this.
            get { return DC != null; }
            set { }
        }

        /// <summary>
        /// Indica se la portata non è stata ancora consegnata al cliente
        /// </summary>
        [JsonIgnore]
        public bool NonConsegnata
        {
            get { return !Consegnata; }
        }

        /// <summary>
        /// Indica se la portata non è stata pagata
        /// </summary>
        [JsonIgnore]
        public bool NonPagata
        {
            get { return !P; }
        }
    }
}
