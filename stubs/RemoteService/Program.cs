// Stand-in of the restaurant's remote REST service, which is not available: a small ASP.NET Core
// service that keeps its state in memory, per user, and answers the routes of the *ManagerProxy
// classes in DataAccessRemote with Newtonsoft JSON, as they read and write it.
// Start: dotnet run --project stubs/RemoteService -- --urls http://127.0.0.1:5080
RemoteService.Server.Build(args).Run();
