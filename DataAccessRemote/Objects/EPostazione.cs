namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Postazione di una schermata delle comande. I numeri sono quelli delle postazioni di stampa
    /// (1 cucina, 2 piano bar, 3 pizzeria).
    /// </summary>
    public enum EPostazione
    {
        /// <summary>
        /// Cucina
        /// </summary>
        Cuoco = 1,
        /// <summary>
        /// Piano bar
        /// </summary>
        Barista = 2,
        /// <summary>
        /// Pizzeria
        /// </summary>
        Pizzaiolo = 3
    }
}
