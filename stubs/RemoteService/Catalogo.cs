// Part of the stand-in of the restaurant's remote REST service (see Program.cs): one catalogue kind,
// served the same way for all nine.
using DataAccess.Objects;
using DataAccessRemote.Objects.Base;

namespace RemoteService;

/// <summary>
/// One catalogue kind: its rows in Store, and how to read a row's user (IdU) and last change (UM).
/// A write keeps the UM it is sent. Fill, when given, sets the nested type of an item from the type
/// list as it is now, on every read. InUse, when given, tells whether items still have a type, which
/// then is not deleted, as the clients' local foreign keys keep it.
/// </summary>
public sealed class Catalogo<T>(List<T> rows, Func<T, Guid> idU, Func<T, DateTime> um, Action<T> fill = null,
    Func<Guid, bool> inUse = null) where T : Entity
{
    /// <summary>
    /// PUT x/ adds (or replaces a row with the same I), POST x/ modifies a stored row, DELETE x/{Id}
    /// removes one (409 while it is in use), POST x/filtered gives the rows whose I is in the body.
    /// </summary>
    public void Map(WebApplication app, string path)
    {
        app.MapPut(path + "/", async (HttpRequest request) => Save(await Server.Body<T>(request), true));
        app.MapPost(path + "/", async (HttpRequest request) => Save(await Server.Body<T>(request), false));
        app.MapDelete(path + "/{id:guid}", (Guid id) =>
        {
            lock (Store.Lock)
            {
                if (inUse != null && inUse(id))
                    return Results.Conflict();
                rows.RemoveAll(o => o.I == id);
                return Results.Ok();
            }
        });
        app.MapPost(path + "/filtered", async (HttpRequest request) =>
        {
            List<Guid> ids = await Server.Body<List<Guid>>(request);
            return Store.Answer(() => Read(o => ids.Contains(o.I)));
        });
    }

    private void Save(T row, bool add) => Store.Change(() =>
    {
        int i = rows.FindIndex(o => o.I == row.I);
        if (i >= 0)
            rows[i] = row;
        else if (add)
            rows.Add(row);
    });

    public List<T> Read(Func<T, bool> where)
    {
        List<T> found = rows.Where(where).ToList();
        if (fill != null)
            found.ForEach(fill);
        return found;
    }

    public List<T> OfUser(Guid idUtente) => Read(o => idU(o) == idUtente);

    /// <summary>
    /// Every row of the user, active or not, with its UM.
    /// </summary>
    public List<UO> Sync(Guid idUtente) => rows.Where(o => idU(o) == idUtente).Select(o => new UO(o.I, um(o))).ToList();
}
