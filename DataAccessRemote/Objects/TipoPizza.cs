/*
 * Converts TipoPizza between the local DataAccess model and the remote object. Id and IdUtente are
 * turned between string and Guid, and DateUtility maps UltimaModifica to UM and back.
 */
using DataAccess.Utilities;
using DataAccessRemote.Objects.Base;

namespace DataAccessRemote.Objects
{
    public class TipoPizza : Entity
    {
        public Guid IdU { get; set; }
        public DateTime UM { get; set; }
        public string D {  get; set; }

        public TipoPizza() { }

        /// <summary>
        /// Needs a non-null model whose Id and IdUtente are valid Guid strings, or Guid.Parse
        /// throws FormatException.
        /// </summary>
        public TipoPizza(DataAccess.Models.TipoPizza tipoPizza)
        {
            I = Guid.Parse(tipoPizza.Id);
            UM = DateUtility.GetDate(tipoPizza.UltimaModifica);
            D = tipoPizza.Descrizione;
            IdU = Guid.Parse(tipoPizza.IdUtente);
        }

        public DataAccess.Models.TipoPizza GetLocal()
        {
            return new()
            {
                Id = I.ToString(),
                UltimaModifica = DateUtility.GetString(UM),
                Descrizione = D,
                IdUtente = IdU.ToString(),
            };
        }
    }
}
