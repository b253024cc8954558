namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Postazione di una schermata delle comande. I numeri sono quelli delle postazioni di stampa
    /// (1 cucina, 2 piano bar, 3 pizzeria); ogni coppia di nomi indica la stessa postazione.
    /// </summary>
    public enum EPostazione
    {
        /// <summary>
        /// Cucina
        /// </summary>
        Cuoco = 1,
        CASSA = Cuoco,
        /// <summary>
        /// Piano bar
        /// </summary>
        Barista = 2,
        Bar = Barista,
        /// <summary>
        /// Pizzeria
        /// </summary>
        Pizzaiolo = 3,
        StampanteSecondaria = Pizzaiolo
    }
}
