using System.Collections.Generic;
using System.Linq;

namespace LanvaNo.Models;

public partial class Partner
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public int PartnerTypeId { get; set; }

    public string Director { get; set; } = null!;

    public string Addres { get; set; } = null!;

    public string Inn { get; set; } = null!;

    public string Phone { get; set; } = null!;

    public string Email { get; set; } = null!;

    public int Raiting { get; set; }

    /// <summary>
    /// The discount in percent from the total amount of the partner's sales: under 10000 gives 0,
    /// under 50000 gives 5, under 300000 gives 10, and more gives 15. Not a database column.
    /// </summary>
    public int Sale
    {
        get
        {
            int amount = PartnerProducts.Sum(s => s.Amount);
            return amount < 10000 ? 0 : amount < 50000 ? 5 : amount < 300000 ? 10 : 15;
        }
    }

    public virtual PartnerType PartnerType { get; set; } = null!;

    public virtual ICollection<PartnerProduct> PartnerProducts { get; set; } = new List<PartnerProduct>();
}
