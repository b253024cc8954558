/*
 * Converts TipoPortata between the local DataAccess model and the remote object. Id and IdUtente
 * go between string and Guid, and DateUtility carries UltimaModifica to UM and back again.
 */
using DataAccess.Utilities;
using DataAccessRemote.Objects.Base;

namespace DataAccessRemote.Objects
{
    public class TipoPortata : Entity
    {
        public TipoPortata() { }

        /// <summary>
        /// Needs a non-null model whose Id and IdUtente are valid Guid strings, or Guid.Parse
        /// throws FormatException.
        /// </summary>
        public TipoPortata(DataAccess.Models.TipoPortata tipoPortata)
        {
            I = Guid.Parse(tipoPortata.Id);
            UM = DateUtility.GetDate(tipoPortata.UltimaModifica);
            D = tipoPortata.Descrizione;
            IdU = Guid.Parse(tipoPortata.IdUtente);
        }

        public DataAccess.Models.TipoPortata GetLocal()
        {
            return new()
            {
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
