/*
 * One sale: a partner took an amount of a product on a date. Partner.Sale adds up these amounts to
 * pick the discount.
 */
using System;

namespace LanvaNo.Models;

public partial class PartnerProduct
{
    public int Id { get; set; }

    public int PartnerId { get; set; }

    public int ProductId { get; set; }

    public int Amount { get; set; }

    public DateOnly SaleDate { get; set; }

    public virtual Partner Partner { get; set; } = null!;

    public virtual Product Product { get; set; } = null!;
}
