/*
 * Static add, update, remove and query helpers for Tavolo rows. Each call opens and disposes its
 * own Model context, so nothing is shared between calls. Batch overloads queue every item and save
 * with a single SaveChanges. Updates find the stored row by Id and copy four fields onto it,
 * skipping any Id that matches nothing. Queries return lists built before the context is disposed
 * and ordered by Numero. GetUpdatable reduces every row to a UO built from its Id and
 * UltimaModifica.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;
using Microsoft.EntityFrameworkCore;

namespace DataAccess.Managers
{
    public static class TavoloManager
    {

        #region Add
        public static void Add(Tavolo tavolo)
        {
            using (var db = new Model())
            {
                db.Tavolo.Add(tavolo);
                db.SaveChanges();
            }
        }
        public static void Add(IEnumerable<Tavolo> tavoli)
        {
            using (var db = new Model())
            {
                // One SaveChanges covers the whole set, so a failure on any item leaves none of
                // them saved.
                db.Tavolo.AddRange(tavoli);
                db.SaveChanges();
            }
        }
        #endregion

        #region Update
        public static void Update(Tavolo tavolo)
        {
            using (var db = new Model())
            {
                var oldTavolo = db.Tavolo.Where(o => o.Id == tavolo.Id).SingleOrDefault();
                if (oldTavolo != null)
                {
                    Update(oldTavolo, tavolo);
                    db.SaveChanges();
                }
            }
        }
        public static void Update(IEnumerable<Tavolo> tavoli)
        {
            using (var db = new Model())
            {
                foreach (var tavolo in tavoli)
                {
                    // SingleOrDefault throws if two rows share this Id; null means no stored row,
                    // and that item is skipped.
                    var oldTavolo = db.Tavolo.Where(o => o.Id == tavolo.Id).SingleOrDefault();
                    if (oldTavolo != null)
                        Update(oldTavolo, tavolo);
                }

                db.SaveChanges();
            }
        }
        /// <summary>
        /// Only Attivo, Numero, UltimaModifica and Nome are copied; the stored row's other fields
        /// keep their values.
        /// </summary>
        private static void Update(Tavolo oldTavolo, Tavolo newTavolo)
        {
            oldTavolo.Attivo = newTavolo.Attivo;
            oldTavolo.Numero = newTavolo.Numero;
            oldTavolo.UltimaModifica = newTavolo.UltimaModifica;
            oldTavolo.Nome = newTavolo.Nome;
        }
        #endregion

        #region Remove
        public static void Remove(string Id)
        {
            using (var db = new Model())
            {
                // An Id with no row is ignored, and nothing is saved.
                var tavolo = db.Tavolo.Where(o => o.Id == Id).SingleOrDefault();
                if (tavolo != null)
                {
                    db.Tavolo.Remove(tavolo);
                    db.SaveChanges();
                }
            }
        }
        public static void Remove(IEnumerable<string> ids)
        {
            using (var db = new Model())
            {
                foreach (var Id in ids)
                {
                    var tavolo = db.Tavolo.Where(o => o.Id == Id).SingleOrDefault();
                    if (tavolo != null)
                        db.Tavolo.Remove(tavolo);
                }

                db.SaveChanges();
            }
        }
        #endregion

        #region Get
        public static List<Tavolo> GetAll()
        {
            using (var db = new Model())
            {
                var lst = new List<Tavolo>();
                lst.AddRange(db.Tavolo.OrderBy(o => o.Numero));
                return lst;
            }
        }
        public static List<Tavolo> GetAllAttivi()
        {
            using (var db = new Model())
            {
                var lst = new List<Tavolo>();
                // Attivo above zero counts as active. Ordering by Numero alone leaves rows with
                // equal numbers in whatever order the database returns.
                lst.AddRange(db.Tavolo.Where(o => o.Attivo > 0).OrderBy(o => o.Numero));
                return lst;
            }
        }
        #endregion

        #region IO
        public static List<UO> GetUpdatable()
        {
            using (var db = new Model())
            {
                var res = new List<UO>();
                var lst = new List<Tavolo>();
                // All rows are loaded first; Guid.Parse throws FormatException on any Id not in
                // GUID form.
                lst.AddRange(db.Tavolo);
                foreach (var item in lst)
                    res.Add(new UO(Guid.Parse(item.Id), DateUtility.GetDate(item.UltimaModifica)));

                return res;
            }
        }
        #endregion
    }
}
