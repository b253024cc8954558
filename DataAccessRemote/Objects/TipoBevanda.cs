/*
 * Converts TipoBevanda between the local DataAccess model and the remote object. Id and IdUtente
 * go between string and Guid, and UltimaModifica and UM pass through DateUtility in both
 * directions.
 */
using DataAccessRemote.Objects.Base;
using DataAccess.Utilities;

namespace DataAccessRemote.Objects
{
    public class TipoBevanda : Entity
    {
        public TipoBevanda() { }

        /// <summary>
        /// The model must not be null, and Id and IdUtente must be valid Guid strings, or
        /// Guid.Parse throws FormatException.
        /// </summary>
        public TipoBevanda(DataAccess.Models.TipoBevanda tipoBevanda)
        {
            I = Guid.Parse(tipoBevanda.Id);
            UM = DateUtility.GetDate(tipoBevanda.UltimaModifica);
            D = tipoBevanda.Descrizione;
            IdU = Guid.Parse(tipoBevanda.IdUtente);
        }

        public DataAccess.Models.TipoBevanda GetLocal() {
            return new() { 
                Id = I.ToString(),
                UltimaModifica = DateUtility.GetString(UM),
                Descrizione = D,
                IdUtente = IdU.ToString(),
            };
        }

        public Guid IdU { get; set; }
        public DateTime UM { get; set; }
        public string D {  get; set; }
    }
}
