using System.Collections.Generic;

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

    public virtual PartnerType PartnerType { get; set; } = null!;

    public virtual ICollection<PartnerProduct> PartnerProducts { get; set; } = new List<PartnerProduct>();
}
