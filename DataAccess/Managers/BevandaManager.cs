/*
 * Reads and writes Bevanda rows. Each public method opens its own Model context and disposes it
 * before returning, so calls share no state and returned entities are no longer tracked. Writes
 * look rows up by Id, then add, copy fields onto or delete them, and commit with one SaveChanges
 * per call; batch overloads commit the whole batch together. Queries load the related TipoBevanda
 * and sort by its lowercased Descrizione, then by lowercased Nome. GetUpdatable instead returns
 * one UO per row, built from its Id and UltimaModifica.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Managers
{
    public static class BevandaManager
    {
        public static void Add(Bevanda bevanda)
        {
            using (Model model = new Model())
            {
                // Clearing the navigation stops Add from also marking the referenced TipoBevanda
                // as new and inserting it a second time; the link is kept through IdTipoBevanda.
                // The caller's object is changed in place.
                bevanda.TipoBevanda = null;

                model.Bevanda.Add(bevanda);
                model.SaveChanges();
            }
        }

        public static void Add(IEnumerable<Bevanda> bevande)
        {
            foreach (Bevanda item in bevande)
                item.TipoBevanda = null;

            using (Model model = new Model())
            {
                model.Bevanda.AddRange(bevande);
                model.SaveChanges();
            }
        }

        public static void Update(Bevanda bevanda)
        {
            using (Model model = new Model())
            {
                // Id is the key, so at most one row matches; when none does, the call does nothing
                // and reports nothing.
                Bevanda old = model.Bevanda.Where(o => o.Id == bevanda.Id).SingleOrDefault();
                if (old != null)
                {
                    // Values are copied onto the tracked row so change tracking notices them and
                    // SaveChanges writes only the columns that changed.
                    Update(old, bevanda);

                    model.SaveChanges();
                }
            }
        }

        public static void Update(IEnumerable<Bevanda> bevande)
        {
            using (Model model = new Model())
            {
                foreach (Bevanda bevanda in bevande)
                {
                    Bevanda old = model.Bevanda.Where(o => o.Id == bevanda.Id).SingleOrDefault();
                    if (old != null)
                    {
                        Update(old, bevanda);
                    }
                }
                // A single SaveChanges covers the batch, so a failure leaves none of the matched
                // rows updated.
                model.SaveChanges();
            }
        }

        /// <summary>
        /// Copies eleven fields; Id, IdUtente and the TipoBevanda navigation keep their stored
        /// values, so a change of type has to come through IdTipoBevanda.
        /// </summary>
        private static void Update(Bevanda oldBevanda, Bevanda newBevanda)
        {
            oldBevanda.Attivo = newBevanda.Attivo;
            oldBevanda.VisibileACliente = newBevanda.VisibileACliente;
            oldBevanda.Costo = newBevanda.Costo;
            oldBevanda.UltimaModifica = newBevanda.UltimaModifica;

            oldBevanda.Descrizione = newBevanda.Descrizione;
            oldBevanda.Foto = newBevanda.Foto;
            oldBevanda.GestisciInMagazzino = newBevanda.GestisciInMagazzino;
            oldBevanda.GiacenzaMagazzino = newBevanda.GiacenzaMagazzino;
            oldBevanda.IdTipoBevanda = newBevanda.IdTipoBevanda;
            oldBevanda.Nome = newBevanda.Nome;
            oldBevanda.SogliaMagazzino = newBevanda.SogliaMagazzino;
        }

        public static void Remove(string Id)
        {
            using (Model model = new Model())
            {
                Bevanda bevanda = model.Bevanda.Where(o => o.Id == Id).SingleOrDefault();
                // An unknown Id is ignored without error.
                if (bevanda != null)
                {
                    model.Bevanda.Remove(bevanda);
                    model.SaveChanges();
                }
            }
        }

        public static void Remove(IEnumerable<string> ids)
        {
            using (Model model = new Model())
            {
                foreach (string Id in ids)
                {
                    Bevanda bevanda = model.Bevanda.Where(o => o.Id == Id).SingleOrDefault();
                    if (bevanda != null)
                    {
                        model.Bevanda.Remove(bevanda);
                    }
                }
                // All removals found in the loop are committed together.
                model.SaveChanges();
            }
        }

        /// <summary>
        /// Matches Nome as a case-insensitive substring and keeps only rows whose Attivo is above
        /// zero; for example "cola" matches both "Coca-Cola" and "COLA".
        /// </summary>
        public static List<Bevanda> GetAllAttiveByNome(string Nome)
        {
            using (Model model = new Model())
            {
                List<Bevanda> bevande = new List<Bevanda>();
                bevande.AddRange(
                    model.Bevanda.Include("TipoBevanda")
                    .Where(o => o.Nome.ToLower().Contains(Nome.ToLower()) && o.Attivo > 0)
                    .OrderBy(o => o.TipoBevanda.Descrizione.ToLower())
                    .ThenBy(o => o.Nome.ToLower())
                    );
                return bevande;
            }
        }

        public static List<Bevanda> GetAll(string Nome)
        {
            List<Bevanda> bevande;
            using (Model model = new Model())
            {
                // An empty string returns every row, active or not; a null Nome throws
                // NullReferenceException at this Equals call.
                if (Nome.Equals(String.Empty))
                {
                    bevande = new List<Bevanda>();
                    bevande.AddRange(
                        model.Bevanda.Include("TipoBevanda")
                        .OrderBy(o => o.TipoBevanda.Descrizione.ToLower())
                        .ThenBy(o => o.Nome.ToLower())
                        );
                    return bevande;
                }
                bevande = new List<Bevanda>();
                bevande.AddRange(
                    model.Bevanda.Include("TipoBevanda")
                    .Where(o => o.Nome.ToLower().Contains(Nome.ToLower()))
                    .OrderBy(o => o.TipoBevanda.Descrizione.ToLower())
                    .ThenBy(o => o.Nome.ToLower())
                    );
                return bevande;
            }
        }

        public static Bevanda Get(string Id)
        {
            using (Model model = new Model())
            {
                // Returns null when no row has this Id.
                return model.Bevanda.Include("TipoBevanda").Where(o => o.Id == Id).SingleOrDefault();
            }
        }

        /// <summary>
        /// Same ordering as GetAll, filtered to Attivo above zero with no name filter.
        /// </summary>
        public static List<Bevanda> GetAllAttive()
        {
            using (Model model = new Model())
            {
                List<Bevanda> bevande = new List<Bevanda>();
                bevande.AddRange(
                    model.Bevanda.Include("TipoBevanda")
                    .Where(o => o.Attivo > 0)
                    .OrderBy(o => o.TipoBevanda.Descrizione.ToLower())
                    .ThenBy(o => o.Nome.ToLower())
                    );
                return bevande;
            }
        }

        public static List<UO> GetUpdatable()
        {
            using (Model model = new Model())
            {
                List<UO> uos = new List<UO>();
                List<Bevanda> bevande = new List<Bevanda>();
                // Loads every row without TipoBevanda, since only Id and UltimaModifica are read.
                bevande.AddRange(model.Bevanda);
                foreach (Bevanda bevanda in bevande)
                {
                    // Guid.Parse throws FormatException for any Id that is not GUID text, which
                    // ends the whole call.
                    uos.Add(new UO(Guid.Parse(bevanda.Id), DateUtility.GetDate(bevanda.UltimaModifica)));
                }
                return uos;
            }
        }
    }
}
