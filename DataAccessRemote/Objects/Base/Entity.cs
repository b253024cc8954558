/*
 * Gives each new remote object a fresh random Guid in I.
 */
namespace DataAccessRemote.Objects.Base
{
    public class Entity
    {
        public Entity()
        {
            I = Guid.NewGuid();
        }
        public Guid I { get; set; }
    }
}
