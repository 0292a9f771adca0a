/*
 * Headless UI tests for the History window. It opens from the partner list or the product list,
 * lists the sales of the partner chosen in its box, and its back button returns to the window it
 * came from.
 */
using System.Linq;
using Avalonia.Headless.XUnit;
using LanvaNo.Models;
using Xunit;

namespace LanvaNo.Tests;

public class HistoryTests
{
    [AvaloniaFact]
    public void ChosenPartnerSalesAreListedAfterAPartnerWasEdited()
    {
        var edited = Ui.Partner(5);
        var other = Ui.Partner(7, 8);
        var list = Ui.Show(new ListPartner());
        var form = Ui.DoubleClick<DobavPartner>(list, "ListPartners", Ui.Items<Partner>(list, "ListPartners").Single(p => p.Id == edited.Id));
        Ui.Type(form, "FIO", "Сидоров С. С.");
        list = Ui.Click<ListPartner>(form, "Добавить");

        var history = Ui.Click<History>(list, "История товаров");
        var names = Ui.Items<string>(history, "PartName").ToList();
        foreach (var partner in new[] { edited, other })
        {
            // The index is looked up in the box's own items, so it follows their order whatever it
            // is.
            Ui.Choose(history, "PartName", names.IndexOf(partner.Name));
            var sales = Ui.Items<PartnerProduct>(history, "ListProducts");
            Assert.Equal(partner.PartnerProducts.Select(s => s.Amount), sales.Select(s => s.Amount));
            // Each test partner's sales are all of one product. So every listed row must carry
            // that partner's Id and that product's name, and the amounts must match in order.
            Assert.All(sales, s => Assert.Equal((partner.Id, partner.PartnerProducts.First().Product.Name), (s.PartnerId, s.Product.Name)));
        }
    }

    [AvaloniaFact]
    public void BackReturnsToTheListItCameFrom()
    {
        var fromPartners = Ui.Click<History>(Ui.Show(new ListPartner()), "История товаров");
        Assert.NotNull(Ui.Click<ListPartner>(fromPartners, "Назад"));

        var fromProducts = Ui.Click<History>(Ui.Show(new ProductList()), "История реализации товаров");
        Assert.NotNull(Ui.Click<ProductList>(fromProducts, "Назад"));
    }
}
