using DataAccess;

namespace Tests;

/// <summary>
/// Model opens db.db relative to the working directory, so the tests that use the local cache
/// run in one temporary directory, one at a time, each on a freshly created schema. The collection
/// also starts the remote-service stand-in, for the tests that go through the proxies.
/// </summary>
[CollectionDefinition("local db", DisableParallelization = true)]
public class LocalDatabase : ICollectionFixture<RemoteServiceFixture>
{
    static LocalDatabase()
    {
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory("restaurant-tests").FullName;
    }

    public static void Reset()
    {
        using Model model = new();
        model.Database.EnsureDeleted();
        model.Database.EnsureCreated();
    }

    public static string Now() => DataAccess.Utilities.DateUtility.GetString(DateTime.Now);
}
