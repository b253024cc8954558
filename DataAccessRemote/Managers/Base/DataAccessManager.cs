/*
 * Holds one proxy object for each remote entity. Each is created by its property initializer when
 * the class is first used. None can be replaced later, because the properties have no setter.
 * Every proxy derives from ManagerProxy and reads the static Client on each call. So
 * ManagerProxy.ResetConnection switches all of them to the new connection at once, without
 * rebuilding any proxy here.
 */
namespace DataAccessRemote.Managers.Base
{
    /// <summary>
    /// One shared instance of each proxy; they all use the same client of ManagerProxy.
    /// </summary>
    public static class DataAccessManager
    {
        public static AsportoManagerProxy AsportoManager { get; } = new();
        public static BevandaManagerProxy BevandaManager { get; } = new();
        public static ComandaManagerProxy ComandaManager { get; } = new();
        public static ConsegnaBevandaManagerProxy ConsegnaBevandaManager { get; } = new();
        public static ConsegnaPizzaManagerProxy ConsegnaPizzaManager { get; } = new();
        public static ConsegnaPortataManagerProxy ConsegnaPortataManager { get; } = new();
        public static ContoManagerProxy ContoManager { get; } = new();
        public static CopertoManagerProxy CopertoManager { get; } = new();
        public static DeviceManagerProxy DeviceManager { get; } = new();
        public static ImpostazioneManagerProxy ImpostazioneManager { get; } = new();
        public static IngredienteManagerProxy IngredienteManager { get; } = new();
        public static IngredientePizzaManagerProxy IngredientePizzaManager { get; } = new();
        public static OperazioneMagazzinoBevandaManagerProxy OperazioneMagazzinoBevandaManager { get; } = new();
        public static OperazioneMagazzinoPortataManagerProxy OperazioneMagazzinoPortataManager { get; } = new();
        public static PizzaManagerProxy PizzaManager { get; } = new();
        public static PortataManagerProxy PortataManager { get; } = new();
        public static SyncManagerProxy SyncManager { get; } = new();
        public static TavoloManagerProxy TavoloManager { get; } = new();
        public static TipoBevandaManagerProxy TipoBevandaManager { get; } = new();
        public static TipoPizzaManagerProxy TipoPizzaManager { get; } = new();
        public static TipoPortataManagerProxy TipoPortataManager { get; } = new();
        public static UtenteManagerProxy UtenteManager { get; } = new();
    }
}
