namespace DataAccessRemote.Objects
{
    /// <summary>
    /// Classe che implementa le credenziali
    /// </summary>
    public class Credentials
    {
        /// <summary>
        /// Username
        /// </summary>
        public string U { get; set; }
        /// <summary>
        /// Password 1
        /// </summary>
        public string P1 { get; set; }
        /// <summary>
        /// Password 2
        /// </summary>
        public string P2 { get; set; }
        /// <summary>
        /// eMail
        /// </summary>
        public string E { get; set; }
    }
}
