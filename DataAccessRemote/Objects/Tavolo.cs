/*
 * Defines Tavolo, which is exchanged with the service and converts to and from the local
 * DataAccess model. The file also defines plain carriers that group TavoloConConto items, Asporto
 * lists and Conto lists.
 */
using DataAccessRemote.Objects.Base;
using DataAccess.Utilities;
using Newtonsoft.Json;

namespace DataAccessRemote.Objects
{
    public class TavoloConConto
    {
        public int NumT { get; set; }
        public int NumC { get; set; }
        public decimal T { get; set; }
    }
    public class TavoliAsporti
    {
        public List<TavoloConConto> T;
        public List<Asporto> A;
    }
    public class TavoliAsportiSaldati
    {
        public TavoliAsporti TA;
        public List<Conto> S;
    }
    public class Tavolo : Entity
    {

        /// <summary>
        /// A Tavolo created in code starts with A set to true.
        /// </summary>
        public Tavolo() { A = true; }

        public Tavolo(DataAccess.Models.Tavolo tavolo)
        {
            // A null model keeps the fresh Guid from Entity and leaves A false; otherwise, Id and
            // IdUtente must parse as Guids.
            if (tavolo != null)
            {
                I = Guid.Parse(tavolo.Id);
                UM = DateUtility.GetDate(tavolo.UltimaModifica);
                // Any positive Attivo counts as true, and GetLocal writes back only 1 or 0.
                A = tavolo.Attivo > 0;
                N = tavolo.Nome;
                Num = tavolo.Numero;
                IdU = Guid.Parse(tavolo.IdUtente);
            }
        }

        public DataAccess.Models.Tavolo GetLocal()
        {
            return new()
            {
                Id = I.ToString(),
                UltimaModifica = DateUtility.GetString(UM),
                Attivo = A ? 1 : 0,
                Nome = N,
                Numero = Num,
                IdUtente = IdU.ToString(),
            };
        }

        /// <summary>
        /// Excluded from JSON. Num 4 with N "Sala" gives "4 - Sala", while a null or blank N gives
        /// just "4".
        /// </summary>
        [JsonIgnore]
        public string NumeroENome {
            get {
                if (!string.IsNullOrWhiteSpace(N))
                {
                    return Num.ToString() + " - " +  N;
                }
                else
                {
                    return Num.ToString();
                }
            }
        }

        public Guid IdU { get; set; }
        public DateTime UM { get; set; }
        public string N {  get; set; }
        public int Num { get; set; }
        public bool A { get; set;}
    }
}
