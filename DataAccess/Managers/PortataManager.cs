/*
 * Static add, update, remove and query helpers for Portata rows. Each call opens its own Model
 * context and disposes it before returning, so no state or transaction spans two calls. Batch
 * overloads queue every item and save them with one SaveChanges. Updates load the stored row by Id
 * and copy chosen fields onto it through the private Update. Queries build lists before the
 * context is disposed and load TipoPortata with each row, so callers can read it afterwards.
 */
using DataAccess.Models;
using DataAccess.Objects;
using DataAccess.Utilities;
using Microsoft.EntityFrameworkCore;

namespace DataAccess.Managers;

public static class PortataManager
{
    #region Add
    public static void Add(Portata portata)
    {
        using (var db = new Model())
        {
            // Clearing the navigation makes Add track only this row, so the link to its type rests
            // on IdTipoPortata alone; the caller's object is changed too.
            portata.TipoPortata = null;
            db.Portata.Add(portata);
            db.SaveChanges();
        }
    }
    public static void Add(IEnumerable<Portata> portate)
    {
        foreach (var portata in portate)
            portata.TipoPortata = null;

        using (var db = new Model())
        {
            db.Portata.AddRange(portate);
            db.SaveChanges();
        }
    }
    #endregion

    #region Update
    public static void Update(Portata portata)
    {
        using (var db = new Model())
        {
            // SingleOrDefault gives null when no row has this Id, so an unknown Id is ignored
            // without error; it throws if two rows share the Id.
            var oldPortata = db.Portata.Where(o => o.Id == portata.Id).SingleOrDefault();
            if (oldPortata != null)
            {
                Update(oldPortata, portata);
                db.SaveChanges();
            }
        }
    }
    public static void Update(IEnumerable<Portata> portate)
    {
        using (var db = new Model())
        {
            foreach (var portata in portate)
            {
                // One query per item; items with no stored row are skipped, and the rest are still
                // saved by the single SaveChanges below.
                var oldPortata = db.Portata.Where(o => o.Id == portata.Id).SingleOrDefault();
                if (oldPortata != null)
                    Update(oldPortata, portata);
            }

            db.SaveChanges();
        }
    }
    /// <summary>
    /// Writing onto the tracked row lets the change tracker pick up the edits. Id and the
    /// TipoPortata navigation are not copied, so a change of type travels only through
    /// IdTipoPortata.
    /// </summary>
    private static void Update(Portata oldPortata, Portata newPortata)
    {
        oldPortata.Attivo = newPortata.Attivo;
        oldPortata.VisibileACliente = newPortata.VisibileACliente;
        oldPortata.Costo = newPortata.Costo;
        oldPortata.UltimaModifica = newPortata.UltimaModifica;
        oldPortata.Descrizione = newPortata.Descrizione;
        oldPortata.Foto = newPortata.Foto;
        oldPortata.GestisciInMagazzino = newPortata.GestisciInMagazzino;
        oldPortata.GiacenzaMagazzino = newPortata.GiacenzaMagazzino;
        oldPortata.IdTipoPortata = newPortata.IdTipoPortata;
        oldPortata.Nome = newPortata.Nome;
        oldPortata.SogliaMagazzino = newPortata.SogliaMagazzino;
    }
    #endregion

    #region Remove
    public static void Remove(string Id)
    {
        using (var db = new Model())
        {
            var portata = db.Portata.Where(o => o.Id == Id).SingleOrDefault();
            if (portata != null)
            {
                db.Portata.Remove(portata);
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
                var portata = db.Portata.Where(o => o.Id == Id).SingleOrDefault();
                if (portata != null)
                    db.Portata.Remove(portata);
            }

            db.SaveChanges();
        }
    }
    #endregion

    #region Get
    /// <summary>
    /// Nome must not be null, since Equals is called on it. An empty string returns every row;
    /// otherwise matching is a case-insensitive substring, e.g. "mar" finds "Margherita". Rows are
    /// ordered by the lowercased type description, then by lowercased name.
    /// </summary>
    public static List<Portata> GetAll(string Nome)
    {
        using (var db = new Model())
        {
            if (Nome.Equals(string.Empty))
                return new List<Portata>(db.Portata.Include("TipoPortata").OrderBy(o => o.TipoPortata.Descrizione.ToLower()).ThenBy(o => o.Nome.ToLower()));
            else
                return new List<Portata>(db.Portata.Include("TipoPortata").Where(o => o.Nome.ToLower().Contains(Nome.ToLower())).OrderBy(o => o.TipoPortata.Descrizione.ToLower()).ThenBy(o => o.Nome.ToLower()));
        }
    }
    /// <summary>
    /// Returns null when no row matches; the entity is no longer tracked once the context is
    /// disposed.
    /// </summary>
    public static Portata Get(string Id)
    {
        using (var db = new Model())
        {
            return db.Portata.Include("TipoPortata").Where(o => o.Id == Id).SingleOrDefault();
        }
    }
    public static List<Portata> GetAllAttiveByNome(string nome)
    {
        using (var db = new Model())
        {
            var lst = new List<Portata>();
            // Attivo above zero counts as active; the ordering is the same as GetAll's.
            lst.AddRange(db.Portata.Include("TipoPortata").Where(o => o.Nome.ToLower().Contains(nome.ToLower()) && o.Attivo > 0).OrderBy(o => o.TipoPortata.Descrizione.ToLower()).ThenBy(o => o.Nome.ToLower()));
            return lst;
        }
    }
    public static List<Portata> GetAllAttive()
    {
        using (var db = new Model())
        {
            var lst = new List<Portata>();
            lst.AddRange(db.Portata.Include("TipoPortata").Where(o => o.Attivo > 0).OrderBy(o => o.TipoPortata.Descrizione.ToLower()).ThenBy(o => o.Nome.ToLower()));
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
            var lst = new List<Portata>();
            // All rows are read into memory first; Guid.Parse throws FormatException if any Id is
            // not in GUID form, which aborts the whole list.
            lst.AddRange(db.Portata);
            foreach (var item in lst)
                res.Add(new UO(Guid.Parse(item.Id), DateUtility.GetDate(item.UltimaModifica)));

            return res;
        }
    }
    #endregion
}
