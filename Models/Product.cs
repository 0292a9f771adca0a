using System.Collections.Generic;

namespace LanvaNo.Models;

public partial class Product
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public int? TypeId { get; set; }

    public float MinCost { get; set; }

    /// <summary>
    /// The background of the product's card in ProductList; the same for every product. Not a
    /// database column.
    /// </summary>
    public string BackgroundColor => "#F4E8D3";

    public virtual ProductType? Type { get; set; }

    public virtual ICollection<PartnerProduct> PartnerProducts { get; set; } = new List<PartnerProduct>();
}
