/*
 * A kind of partner, referenced by Partner.PartnerTypeId.
 */
namespace LanvaNo.Models;

public partial class PartnerType
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;
}
