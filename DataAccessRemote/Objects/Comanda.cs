using DataAccessRemote.Objects.Base;
using System;
using System.Collections.Generic;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa una comanda
    /// </summary>
    public class Comanda : Entity
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public Comanda()
        {
            // The three lists start empty rather than null, so callers can add deliveries straight
            // away. CBS, CPS and CPzS are stored separately and are not derived from these lists
            // here, so they do not change when an entry's DC changes.
            CB = new List<ConsegnaBevanda>();
            CP = new List<ConsegnaPortata>();
            CPz = new List<ConsegnaPizza>();
        }

        /// <summary>
        /// Id dell'utente
        /// </summary>
        public Guid IdU { get; set; }
        /// <summary>
        /// Id del conto
        /// </summary>
        public Guid IdC { get; set; }
        /// <summary>
        /// Conto
        /// </summary>
        public Conto C { get; set; }
        /// <summary>
        /// Data comanda
        /// </summary>
        public DateTime D { get; set; }
        /// <summary>
        /// Cameriere
        /// </summary>
        public string Cam { get; set; }
        /// <summary>
        /// Consegna di tutte le bevande effettuata
        /// </summary>
        public bool CBS { get; set; }
        /// <summary>
        /// Consegna di tutte le portate effettuata
        /// </summary>
        public bool CPS { get; set; }
        /// <summary>
        /// Consegna di tutte le pizze effettuata
        /// </summary>
        public bool CPzS { get; set; }
        /// <summary>
        /// Consegne bevande
        /// </summary>
        public List<ConsegnaBevanda> CB { get; set; }
        /// <summary>
        /// Consegne portate
        /// </summary>
        public List<ConsegnaPortata> CP { get; set; }
        /// <summary>
        /// Consegne pizze
        /// </summary>
        public List<ConsegnaPizza> CPz { get; set; }
    }

    /// <summary>
    /// Rappresenta la struttura che viene ritornata dopo aver effettuato l'ordinazione al server
    /// </summary>
    public class ComandeTavoliAsporti
    {
        /// <summary>
        /// Tavoli asporti, ovvero il tavolo o l'asporto sul quale si è effettuata l'ordinazione
        /// </summary>
        public TavoliAsporti TA;

        /// <summary>
        /// Comande aggiornate/aggiunte in quel tavolo/asporto
        /// </summary>
        public List<Comanda> C;
    }
}
