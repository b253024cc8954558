/*
 * Static create, read, update and delete helpers for TipoPortata records. Each public method opens
 * its own Model in a using block, does its work and calls SaveChanges at most once, so the batch
 * overloads commit all their changes together. Update and Remove look up each record by Id and
 * silently skip any that are not found. GetUpdatable turns every record into a UO built from its
 * Id, parsed as a Guid, and its converted last-modified date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;

namespace DataAccess.Managers
{
    public static class TipoPortataManager
    {
        public static void Add(TipoPortata tipoPortata)
        {
            using (var model = new Model())
            {
                model.TipoPortata.Add(tipoPortata);
                model.SaveChanges();
            }
        }

        public static void Add(IEnumerable<TipoPortata> tipiPortata)
        {
            using (var model = new Model())
            {
                model.TipoPortata.AddRange(tipiPortata);
                model.SaveChanges();
            }
        }

        public static void Update(TipoPortata tipoPortata)
        {
            using (var model = new Model())
            {
                // SingleOrDefault returns null when no row matches and throws if more than one row
                // has the same Id.
                var existing = model.TipoPortata.Where(o => o.Id == tipoPortata.Id).SingleOrDefault();
                if (existing != null)
                {
                    // Values are copied onto the entity loaded from this context, so SaveChanges
                    // persists them.
                    Update(existing, tipoPortata);
                    model.SaveChanges();
                }
            }
        }

        public static void Update(IEnumerable<TipoPortata> tipiPortata)
        {
            using (var model = new Model())
            {
                foreach (var tipoPortata in tipiPortata)
                {
                    var existing = model.TipoPortata.Where(o => o.Id == tipoPortata.Id).SingleOrDefault();
                    if (existing != null)
                    {
                        Update(existing, tipoPortata);
                    }
                }   
                // A single SaveChanges after the loop writes all found records together; unknown
                // Ids cause no error.
                model.SaveChanges();
            }
        }

        /// <summary>
        /// Only these two fields are copied; the Id and any other properties of the stored record
        /// keep their values.
        /// </summary>
        private static void Update(TipoPortata oldTipoPortata, TipoPortata newTipoPortata)
        {
            oldTipoPortata.UltimaModifica = newTipoPortata.UltimaModifica;
            oldTipoPortata.Descrizione = newTipoPortata.Descrizione;
        }

        public static void Remove(String Id)
        {
            using (var model = new Model())
            {
                var tipoPortata = model.TipoPortata.Where(o => o.Id == Id).SingleOrDefault();
                if (tipoPortata != null)
                {
                    model.TipoPortata.Remove(tipoPortata);
                    model.SaveChanges();
                }    
            }
        }

        public static void Remove(IEnumerable<String> Ids)
        {
            using (var model = new Model())
            {
                foreach (var Id in Ids)
                {
                    var tipoPortata = model.TipoPortata.Where(o => o.Id == Id).SingleOrDefault();
                    if (tipoPortata != null)
                    {
                        model.TipoPortata.Remove(tipoPortata);
                    }
                }
                // Matches are removed together in one save; Ids with no record are skipped.
                model.SaveChanges();
            }
        }

        public static List<TipoPortata> GetAll()
        {
            var result = new List<TipoPortata>();
            using (var model = new Model())
            {
                // Sorting is case-insensitive through ToLower, and the list is filled before the
                // context is disposed.
                result.AddRange(model.TipoPortata.OrderBy(o => o.Descrizione.ToLower()));
            }
            return result;
        }

        public static List<UO> GetUpdatable()
        {
            using (var model = new Model())
            {
                var result = new List<UO>();

                var tipiPortata = new List<TipoPortata>();
                tipiPortata.AddRange(model.TipoPortata);

                foreach (var tipoPortata in tipiPortata)
                {
                    // Guid.Parse throws a FormatException if an Id is not a valid Guid string.
                    result.Add(new UO(Guid.Parse(tipoPortata.Id), DateUtility.GetDate(tipoPortata.UltimaModifica)));
                }

                return result;
            }
        }
    }
}
