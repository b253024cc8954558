/*
 * Static add, update, remove and query helpers for TipoPizza rows. The class itself is not static,
 * but all its members are. Every call opens and disposes its own Model context. Batch overloads
 * collect their changes and save with one SaveChanges. Updates copy the description and timestamp
 * onto the stored row found by Id, ignoring unknown Ids. GetAll orders rows by description
 * ignoring case. GetUpdatable maps every row to a UO from its parsed Id and UltimaModifica.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;

namespace DataAccess.Managers
{
    public class TipoPizzaManager
    {
        #region Add
        public static void Add(TipoPizza tipoPizza)
        {
            using (var db = new Model())
            {
                db.TipoPizza.Add(tipoPizza);
                db.SaveChanges();
            }
        }
        public static void Add(IEnumerable<TipoPizza> tipiPizza)
        {
            using (var db = new Model())
            {
                // Saved with one SaveChanges, so either all items are stored or none are.
                db.TipoPizza.AddRange(tipiPizza);
                db.SaveChanges();
            }
        }
        #endregion

        #region Update
        public static void Update(TipoPizza tipoPizza)
        {
            using (var db = new Model())
            {
                var oldTipoPizza = db.TipoPizza.Where(o => o.Id == tipoPizza.Id).SingleOrDefault();
                if (oldTipoPizza != null)
                {
                    Update(oldTipoPizza, tipoPizza);
                    db.SaveChanges();
                }
            }
        }
        public static void Update(IEnumerable<TipoPizza> tipiPizza)
        {
            using (var db = new Model())
            {
                foreach (var tipoPizza in tipiPizza)
                {
                    // SingleOrDefault gives null for an Id with no row, so that item is skipped,
                    // and it throws if the Id is duplicated.
                    var oldTipoPizza = db.TipoPizza.Where(o => o.Id == tipoPizza.Id).SingleOrDefault();
                    if (oldTipoPizza != null)
                        Update(oldTipoPizza, tipoPizza);
                }

                db.SaveChanges();
            }
        }
        /// <summary>
        /// Copies only UltimaModifica and Descrizione onto the tracked row; everything else is left
        /// as stored.
        /// </summary>
        private static void Update(TipoPizza oldTipoPizza, TipoPizza newTipoPizza)
        {
            oldTipoPizza.UltimaModifica = newTipoPizza.UltimaModifica;
            oldTipoPizza.Descrizione = newTipoPizza.Descrizione;
        }
        #endregion

        #region Remove
        public static void Remove(string Id)
        {
            using (var db = new Model())
            {
                // An unknown Id leaves the table unchanged.
                var tipoPizza = db.TipoPizza.Where(o => o.Id == Id).SingleOrDefault();
                if (tipoPizza != null)
                {
                    db.TipoPizza.Remove(tipoPizza);
                    db.SaveChanges();
                }
            }
        }
        public static void Remove(IEnumerable<string> Ids)
        {
            using (var db = new Model())
            {
                foreach (var Id in Ids)
                {
                    var tipoPizza = db.TipoPizza.Where(o => o.Id == Id).SingleOrDefault();
                    if (tipoPizza != null)
                        db.TipoPizza.Remove(tipoPizza);
                }

                db.SaveChanges();
            }
        }
        #endregion

        #region Get
        public static List<TipoPizza> GetAll()
        {
            using (var db = new Model())
            {
                var lst = new List<TipoPizza>();
                // Ordered by lowercased Descrizione, so case does not affect the position.
                lst.AddRange(db.TipoPizza.OrderBy(o => o.Descrizione.ToLower()));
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
                var lst = new List<TipoPizza>();
                // Loads every row first; Guid.Parse throws FormatException if any Id is not in
                // GUID form.
                lst.AddRange(db.TipoPizza);
                foreach (var item in lst)
                    res.Add(new UO(Guid.Parse(item.Id), DateUtility.GetDate(item.UltimaModifica)));

                return res;
            }
        }
        #endregion
    }
}
