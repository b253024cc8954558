using DataAccessRemote.Objects.Base;

namespace DataAccessRemote.Objects
{
    /// <summary>
    /// User as exchanged with the service; property names are the JSON field names.
    /// </summary>
    public class Utente : Entity
    {
        public DateTime UM { get; set; }
        public string U {  get; set; }
        public string P { get; set; }
        public bool V { get; set; }
        public bool N { get; set; }
        public DateTime DSL { get; set; }
        public string E { get; set; }

        public Utente(){ }
    }
}
