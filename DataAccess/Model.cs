/*
 * Gives Entity Framework Core one queryable table per entity class, each reached through a
 * same-named DbSet, and points every context instance at a SQLite file.
 */
using DataAccess.Models;
using Microsoft.EntityFrameworkCore;

namespace DataAccess;

public class Model : DbContext
{
    public virtual DbSet<Bevanda> Bevanda { get; set; }

    public virtual DbSet<Ingrediente> Ingrediente { get; set; }

    public virtual DbSet<IngredientePizza> IngredientePizza { get; set; }

    public virtual DbSet<Portata> Portata { get; set; }

    public virtual DbSet<Pizza> Pizza { get; set; }

    public virtual DbSet<TipoBevanda> TipoBevanda { get; set; }

    public virtual DbSet<TipoPortata> TipoPortata { get; set; }

    public virtual DbSet<TipoPizza> TipoPizza { get; set; }

    public virtual DbSet<Tavolo> Tavolo { get; set; }

    /// <summary>
    /// The path db.db is relative, so SQLite opens or creates the file in the process's working
    /// directory.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) =>
        optionsBuilder.UseSqlite("Data Source=db.db");
}
