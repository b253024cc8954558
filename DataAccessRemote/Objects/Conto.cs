using DataAccessRemote.Objects.Base;
using DataAccessRemote.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa il conto
    /// </summary>
    public class Conto : Entity
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public Conto()
        {
            // Both lists start empty rather than null. Numero shows the takeaway letter whenever T
            // is null, even if IdT is set, so T has to be loaded for a table number to appear.
            Com = new List<Comanda>();
            Cop = new List<Coperto>();
        }

        /// <summary>
        /// Numero del tavolo
        /// </summary>
        [JsonIgnore]
        public string Numero => T == null ? Strings.LetteraAsporto : T.Num.ToString();
        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
        /// <summary>
        /// Id del tavolo
        /// </summary>
        public Guid? IdT { get; set; }
        /// <summary>
        /// Tavolo
        /// </summary>
        public Tavolo T { get; set; }
        /// <summary>
        /// Data chiusura
        /// </summary>
        public DateTime? DS { get; set; }
        /// <summary>
        /// Sconto
        /// </summary>
        public decimal? Sc { get; set; }
        /// <summary>
        /// Descrizione sovrapprezzo
        /// </summary>
        public string DSovr { get; set; }
        /// <summary>
        /// Sovrapprezzo
        /// </summary>
        public decimal? Sovr { get; set; }
        /// <summary>
        /// Totale inserito manualmente
        /// </summary>
        public decimal? TI { get; set; }
        /// <summary>
        /// Id asporto
        /// </summary>
        public Guid? IdA { get; set; }
        /// <summary>
        /// Asporto
        /// </summary>
        public Asporto A { get; set; }
        /// <summary>
        /// Comande
        /// </summary>
        public List<Comanda> Com { get; set; }
        /// <summary>
        /// Coperto
        /// </summary>
        public List<Coperto> Cop { get; set; }
        /// <summary>
        /// Indica se debba essere visualizzato in blu nella lista dei conti chiusi
        /// </summary>
        public bool B { get; set; }
    }
}
