using DataAccess.Managers;
using DataAccess.Models;
using DataAccess.Utilities;
using DataAccessRemote.Objects.Base;
using System;
using System.Text;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa una portata
    /// </summary>
    public class Portata : Entity
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public Portata()
        {
            // New dishes start active. The constructor taking a model does not do this, so from a
            // null model A stays false.
            A = true;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="portata">portata</param>
        public Portata(DataAccess.Models.Portata portata)
        {
            if (portata != null)
            {
                I = Guid.Parse(portata.Id);
                UM = DateUtility.GetDate(portata.UltimaModifica);
                // Any positive flag counts as true; zero or negative counts as false.
                A = portata.Attivo > 0;
                V = portata.VisibileACliente > 0;
                C = Convert.ToDecimal(portata.Costo);
                D = portata.Descrizione;
                F = portata.Foto;
                GestM = portata.GestisciInMagazzino > 0;
                // Stock values outside the int range make Convert.ToInt32 throw OverflowException.
                GiacM = Convert.ToInt32(portata.GiacenzaMagazzino);
                IdTP = Guid.Parse(portata.IdTipoPortata);
                IdU = Guid.Parse(portata.IdUtente);
                N = portata.Nome;
                SogliaM = Convert.ToInt32(portata.SogliaMagazzino);
                // TP is set only when the nested type came with the model; IdTP is filled either
                // way.
                if (portata.TipoPortata != null)
                    TP = new TipoPortata(portata.TipoPortata);
            }
        }

        /// <summary>
        /// Ottiene l'oggetto portata
        /// </summary>
        public DataAccess.Models.Portata GetLocal()
        {
            // Flags go back as 1 or 0, so a stored 2 reads back as 1 after a round trip. The cost
            // goes back as a double, and TipoPortata stays unset when TP is null.
            var Po = new DataAccess.Models.Portata
            {
                Id = I.ToString(),
                UltimaModifica = DateUtility.GetString(UM),
                Attivo = A ? 1 : 0,
                VisibileACliente = V ? 1 : 0,
                Costo = Convert.ToDouble(C),
                Descrizione = D,
                Foto = F,
                GestisciInMagazzino = GestM ? 1 : 0,
                GiacenzaMagazzino = GiacM,
                IdTipoPortata = IdTP.ToString(),
                IdUtente = IdU.ToString(),
                Nome = N,
                SogliaMagazzino = SogliaM
            };
            if (TP != null)
                Po.TipoPortata = TP.GetLocal();
            return Po;
        }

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
        /// Gestisci in magazzino
        /// </summary>
        public bool GestM { get; set; }
        /// <summary>
        /// Giacenza magazzino
        /// </summary>
        public int GiacM { get; set; }
        /// <summary>
        /// Soglia magazzino
        /// </summary>
        public int SogliaM { get; set; }
        /// <summary>
        /// Id del tipo portata
        /// </summary>
        public Guid IdTP { get; set; }
        /// <summary>
        /// Tipo portata
        /// </summary>
        public TipoPortata TP { get; set; }
    }
}
