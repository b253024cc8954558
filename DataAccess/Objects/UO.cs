/*
 * Pairs a Guid with a DateTime, both set by the constructor and writable later.
 */
namespace DataAccess.Objects;

public class UO
{
    public UO(Guid Id, DateTime DataUltimaModifica)
    {
        this.I = Id;
        this.D = DataUltimaModifica;
    }

    public Guid I { get; set; }

    public DateTime D { get; set; }
}
