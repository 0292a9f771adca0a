/*
 * A kind of product that carries a numeric coefficient.
 */
namespace LanvaNo.Models;

public partial class ProductType
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public double Coefficient { get; set; }
}
