/*
 * Entity Framework Core context for a PostgreSQL database with partners, partner types, products,
 * product types and the sales that link partners to products. The database does not generate
 * partner or product keys.
 */
using LanvaNo.Models;
using Microsoft.EntityFrameworkCore;

namespace LanvaNo.Context;

public partial class User19Context : DbContext
{
    public virtual DbSet<Partner> Partners { get; set; }

    public virtual DbSet<PartnerType> PartnerTypes { get; set; }

    public virtual DbSet<Product> Products { get; set; }

    public virtual DbSet<ProductType> ProductTypes { get; set; }

    public virtual DbSet<PartnerProduct> PartnerProducts { get; set; }

    /// <summary>
    /// Every context made without options uses this fixed connection to the local database,
    /// including each new context the tests create.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        => optionsBuilder.UseNpgsql("Host=localhost;Port=5432;Database=user19;Username=postgres;Password=postgres");

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Partner and product Ids are given by the forms (count + 1, the generated article).
        modelBuilder.Entity<Partner>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<Product>().Property(e => e.Id).ValueGeneratedNever();
    }
}
