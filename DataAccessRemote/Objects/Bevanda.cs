using DataAccess.Managers;
using DataAccess.Models;
using DataAccess.Utilities;
using DataAccessRemote.Objects.Base;
using System;
using System.Text;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa una bevanda
    /// </summary>
    public class Bevanda : Entity
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public Bevanda()
        {
            // A drink built here starts active. The constructor taking a model does not set A this
            // way, so from a null model A stays false.
            A = true;
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="bevanda">bevanda</param>
        public Bevanda(DataAccess.Models.Bevanda bevanda)
        {
            if (bevanda != null)
            {
                I = Guid.Parse(bevanda.Id);
                UM = DateUtility.GetDate(bevanda.UltimaModifica);
                // Any positive flag counts as true; zero or negative counts as false.
                A = bevanda.Attivo > 0;
                V = bevanda.VisibileACliente > 0;
                C = Convert.ToDecimal(bevanda.Costo);
                D = bevanda.Descrizione;
                F = bevanda.Foto;
                GestM = bevanda.GestisciInMagazzino > 0;
                // Stock values outside the int range make Convert.ToInt32 throw OverflowException.
                GiacM = Convert.ToInt32(bevanda.GiacenzaMagazzino);
                IdTB = Guid.Parse(bevanda.IdTipoBevanda);
                IdU = Guid.Parse(bevanda.IdUtente);
                N = bevanda.Nome;
                SogliaM = Convert.ToInt32(bevanda.SogliaMagazzino);
                // TB is set only when the nested type came with the model; IdTB is filled either
                // way.
                if (bevanda.TipoBevanda != null)
                    TB = new TipoBevanda(bevanda.TipoBevanda);
            }
        }

        /// <summary>
        /// Ottiene l'oggetto bevanda
        /// </summary>
        public DataAccess.Models.Bevanda GetLocal()
        {
            // Flags go back as 1 or 0, so a stored 2 reads back as 1 after a round trip. The cost
            // goes back as a double.
            var B = new DataAccess.Models.Bevanda()
            {
                Id = I.ToString(),
                UltimaModifica = DataAccess.Utilities.DateUtility.GetString(UM),
                Attivo = A ? 1 : 0,
                VisibileACliente = V ? 1 : 0,
                Costo = Convert.ToDouble(C),
                Descrizione = D,
                Foto = F,
                GestisciInMagazzino = GestM ? 1 : 0,
                GiacenzaMagazzino = GiacM,
                IdTipoBevanda = IdTB.ToString(),
                IdUtente = IdU.ToString(),
                Nome = N,
                SogliaMagazzino = SogliaM
            };
            if (TB != null)
                B.TipoBevanda = TB.GetLocal();
            return B;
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
        /// Costo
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
        /// Id del tipo bevanda
        /// </summary>
        public Guid IdTB { get; set; }
        /// <summary>
        /// Tipo bevanda
        /// </summary>
        public TipoBevanda TB { get; set; }
    }
}
