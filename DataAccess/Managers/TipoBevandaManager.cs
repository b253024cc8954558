/*
 * Static add, update, remove and query helpers for TipoBevanda rows. Each call uses its own Model
 * context and disposes it before returning. Single-item methods save at once, while batch
 * overloads gather their changes and save them with one SaveChanges. Updates locate the stored row
 * by Id and copy its description and timestamp onto it, skipping unknown Ids. GetAll lists rows by
 * description ignoring case. GetUpdatable pairs every row's parsed Id with what
 * DateUtility.GetDate returns for its UltimaModifica.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;
using Microsoft.EntityFrameworkCore;

namespace DataAccess.Managers
{
    public static class TipoBevandaManager
    {
        #region Add
        public static void Add(TipoBevanda tipoBevanda)
        {
            using (var db = new Model())
            {
                db.TipoBevanda.Add(tipoBevanda);
                db.SaveChanges();
            }
        }
        public static void Add(IEnumerable<TipoBevanda> tipiBevanda)
        {
            using (var db = new Model())
            {
                // A single SaveChanges saves the whole set together, so an error on one item stops
                // all of them.
                db.TipoBevanda.AddRange(tipiBevanda);
                db.SaveChanges();
            }
        }
        #endregion

        #region Update
        public static void Update(TipoBevanda tipoBevanda)
        {
            using (var db = new Model())
            {
                var oldTipoBevanda = db.TipoBevanda.Where(o => o.Id == tipoBevanda.Id).SingleOrDefault();
                if (oldTipoBevanda != null)
                {
                    Update(oldTipoBevanda, tipoBevanda);
                    db.SaveChanges();
                }
            }
        }
        public static void Update(IEnumerable<TipoBevanda> tipiBevanda)
        {
            using (var db = new Model())
            {
                foreach (var tipoBevanda in tipiBevanda)
                {
                    // One lookup per item; SingleOrDefault returns null for an unknown Id, so that
                    // item is skipped, and it throws on duplicate Ids.
                    var oldTipoBevanda = db.TipoBevanda.Where(o => o.Id == tipoBevanda.Id).SingleOrDefault();
                    if (oldTipoBevanda != null)
                        Update(oldTipoBevanda, tipoBevanda);
                }

                db.SaveChanges();
            }
        }
        /// <summary>
        /// Only UltimaModifica and Descrizione are copied; Id stays as stored.
        /// </summary>
        private static void Update(TipoBevanda oldTipoBevanda, TipoBevanda newTipoBevanda)
        {
            oldTipoBevanda.UltimaModifica = newTipoBevanda.UltimaModifica;
            oldTipoBevanda.Descrizione = newTipoBevanda.Descrizione;
        }
        #endregion

        #region Remove
        public static void Remove(string Id)
        {
            using (var db = new Model())
            {
                // Removing an Id that matches nothing does nothing and saves nothing.
                var tipoBevanda = db.TipoBevanda.Where(o => o.Id == Id).SingleOrDefault();
                if (tipoBevanda != null)
                {
                    db.TipoBevanda.Remove(tipoBevanda);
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
                    var tipoBevanda = db.TipoBevanda.Where(o => o.Id == Id).SingleOrDefault();
                    if (tipoBevanda != null)
                        db.TipoBevanda.Remove(tipoBevanda);
                }

                db.SaveChanges();
            }
        }
        #endregion

        #region Get
        public static List<TipoBevanda> GetAll()
        {
            using (var db = new Model())
            {
                var lst = new List<TipoBevanda>();
                // Lowercasing makes the order ignore case, e.g. "analcolici" sorts before "Birre".
                lst.AddRange(db.TipoBevanda.OrderBy(o => o.Descrizione.ToLower()));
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
                var lst = new List<TipoBevanda>();
                // All rows are read before conversion; an Id not in GUID form makes Guid.Parse
                // throw FormatException.
                lst.AddRange(db.TipoBevanda);
                foreach (var item in lst)
                    res.Add(new UO(Guid.Parse(item.Id), DateUtility.GetDate(item.UltimaModifica)));

                return res;
            }
        }
        #endregion
    }
}
