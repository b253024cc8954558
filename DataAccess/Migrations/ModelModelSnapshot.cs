/*
 * Describes the Model context's full schema to EF Core's migrations tooling: each entity type, its
 * columns with SQLite storage types, keys, indexes and relationships. When a new migration is
 * added, the tooling compares the current model with this description to work out which schema
 * changes to emit. BuildModel first declares the nine entity types with their scalar properties.
 * It then configures the three type-to-item relationships in later blocks that reopen the same
 * entity types by name.
 */
using DataAccess;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace DataAccess.Migrations
{
    /// <summary>
    /// The attribute binds this snapshot to the Model context, so the tooling uses it for that
    /// context.
    /// </summary>
    [DbContext(typeof(Model))]
    class ModelModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "5.0.0");

            // Bevanda's property names and CLR types have to stay in step with the Bevanda class,
            // or the next migration will alter the table.
            modelBuilder.Entity("DataAccess.Models.Bevanda", b =>
                {
                    // Every table here has a string Id stored as TEXT as its only key;
                    // BevandaManager.GetUpdatable parses these as GUIDs.
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    // Attivo, VisibileACliente and GestisciInMagazzino are long INTEGER columns
                    // rather than booleans; BevandaManager treats Attivo above zero as active.
                    b.Property<long>("Attivo")
                        .HasColumnType("INTEGER");

                    // Costo is a double stored as REAL, so prices carry binary floating-point
                    // rounding.
                    b.Property<double>("Costo")
                        .HasColumnType("REAL");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("Foto")
                        .HasColumnType("TEXT");

                    b.Property<long>("GestisciInMagazzino")
                        .HasColumnType("INTEGER");

                    b.Property<long>("GiacenzaMagazzino")
                        .HasColumnType("INTEGER");

                    // Nullable foreign key to TipoBevanda; the relationship below has no
                    // IsRequired, so a Bevanda row can exist without a type.
                    b.Property<string>("IdTipoBevanda")
                        .HasColumnType("TEXT");

                    // IdUtente is present on all nine entities; BevandaManager's field copy never
                    // writes it, so it keeps the value the row was added with.
                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("Nome")
                        .HasColumnType("TEXT");

                    b.Property<long>("SogliaMagazzino")
                        .HasColumnType("INTEGER");

                    // UltimaModifica is kept as TEXT, not a date type; GetUpdatable turns it into
                    // a value through DateUtility.GetDate.
                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.Property<long>("VisibileACliente")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Index on the foreign key column, available to lookups by type and to the
                    // join behind Include("TipoBevanda").
                    b.HasIndex("IdTipoBevanda");

                    b.ToTable("Bevanda");
                });

            // Ingrediente has no Nome column and takes part in no relationship in this model.
            modelBuilder.Entity("DataAccess.Models.Ingrediente", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<long>("Attivo")
                        .HasColumnType("INTEGER");

                    b.Property<double>("Costo")
                        .HasColumnType("REAL");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("Foto")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.Property<long>("VisibileACliente")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Ingrediente");
                });

            // IngredientePizza declares no foreign key to Pizza or Ingrediente, so the schema does
            // not enforce any link between them.
            modelBuilder.Entity("DataAccess.Models.IngredientePizza", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<long>("Attivo")
                        .HasColumnType("INTEGER");

                    b.Property<double>("Costo")
                        .HasColumnType("REAL");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("Foto")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.Property<long>("VisibileACliente")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("IngredientePizza");
                });

            // Pizza has Bevanda's columns minus the three warehouse ones, linked to TipoPizza
            // through IdTipoPizza.
            modelBuilder.Entity("DataAccess.Models.Pizza", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<long>("Attivo")
                        .HasColumnType("INTEGER");

                    b.Property<double>("Costo")
                        .HasColumnType("REAL");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("Foto")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdTipoPizza")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("Nome")
                        .HasColumnType("TEXT");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.Property<long>("VisibileACliente")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("IdTipoPizza");

                    b.ToTable("Pizza");
                });

            // Portata has the same column set as Bevanda, with IdTipoPortata in place of
            // IdTipoBevanda.
            modelBuilder.Entity("DataAccess.Models.Portata", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<long>("Attivo")
                        .HasColumnType("INTEGER");

                    b.Property<double>("Costo")
                        .HasColumnType("REAL");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("Foto")
                        .HasColumnType("TEXT");

                    b.Property<long>("GestisciInMagazzino")
                        .HasColumnType("INTEGER");

                    b.Property<long>("GiacenzaMagazzino")
                        .HasColumnType("INTEGER");

                    b.Property<string>("IdTipoPortata")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("Nome")
                        .HasColumnType("TEXT");

                    b.Property<long>("SogliaMagazzino")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.Property<long>("VisibileACliente")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("IdTipoPortata");

                    b.ToTable("Portata");
                });

            // Tavolo carries no price, photo or visibility columns.
            modelBuilder.Entity("DataAccess.Models.Tavolo", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<long>("Attivo")
                        .HasColumnType("INTEGER");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("Nome")
                        .HasColumnType("TEXT");

                    // Numero is the only int property in the model; other whole-number columns map
                    // to long, though all use SQLite INTEGER.
                    b.Property<int>("Numero")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Tavolo");
                });

            // TipoBevanda, TipoPizza and TipoPortata share the same four columns and are
            // referenced from their item tables through the relationships below.
            modelBuilder.Entity("DataAccess.Models.TipoBevanda", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("TipoBevanda");
                });

            modelBuilder.Entity("DataAccess.Models.TipoPizza", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("TipoPizza");
                });

            modelBuilder.Entity("DataAccess.Models.TipoPortata", b =>
                {
                    b.Property<string>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("Descrizione")
                        .HasColumnType("TEXT");

                    b.Property<string>("IdUtente")
                        .HasColumnType("TEXT");

                    b.Property<string>("UltimaModifica")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("TipoPortata");
                });

            // Reopens Bevanda by name to add its relationship; calling Entity again with the same
            // name configures the existing type rather than creating a second one.
            modelBuilder.Entity("DataAccess.Models.Bevanda", b =>
                {
                    // Many Bevanda rows point to one TipoBevanda through IdTipoBevanda; "Bevanda"
                    // names the collection navigation on TipoBevanda, declared in a block further
                    // down.
                    b.HasOne("DataAccess.Models.TipoBevanda", "TipoBevanda")
                        .WithMany("Bevanda")
                        .HasForeignKey("IdTipoBevanda");

                    // Registers TipoBevanda as the reference navigation that
                    // Include("TipoBevanda") in BevandaManager loads.
                    b.Navigation("TipoBevanda");
                });

            // Same one-to-many pattern for Pizza and TipoPizza through IdTipoPizza.
            modelBuilder.Entity("DataAccess.Models.Pizza", b =>
                {
                    b.HasOne("DataAccess.Models.TipoPizza", "TipoPizza")
                        .WithMany("Pizza")
                        .HasForeignKey("IdTipoPizza");

                    b.Navigation("TipoPizza");
                });

            modelBuilder.Entity("DataAccess.Models.Portata", b =>
                {
                    b.HasOne("DataAccess.Models.TipoPortata", "TipoPortata")
                        .WithMany("Portata")
                        .HasForeignKey("IdTipoPortata");

                    b.Navigation("TipoPortata");
                });

            // Declares the inverse collection navigations, whose names must match those passed to
            // WithMany above.
            modelBuilder.Entity("DataAccess.Models.TipoBevanda", b =>
                {
                    b.Navigation("Bevanda");
                });

            modelBuilder.Entity("DataAccess.Models.TipoPizza", b =>
                {
                    b.Navigation("Pizza");
                });

            modelBuilder.Entity("DataAccess.Models.TipoPortata", b =>
                {
                    b.Navigation("Portata");
                });
#pragma warning restore 612, 618
        }
    }
}
