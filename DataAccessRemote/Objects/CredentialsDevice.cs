namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa le credenziali di un device
    /// </summary>
    public class CredentialsDevice
    {
        /// <summary>
        /// Credenziali
        /// </summary>
        public Credentials C { get; set; }
        /// <summary>
        /// Device
        /// </summary>
        public Device D { get; set; }
    }
}
