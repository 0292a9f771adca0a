/*
 * Headless UI tests for adding and editing partners through DobavPartner. A saved partner appears
 * in ListPartner with its type and discount, and wrong input opens one of the Oshibka windows
 * without saving. Partners from Ui.Partner stand in as rows that already exist, and the discount
 * theory works on a bare Partner object.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using LanvaNo.Models;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace LanvaNo.Tests;

public class PartnerTests
{
    static DobavPartner AddForm() => Ui.Click<DobavPartner>(Ui.Show(new ListPartner()), "Добавить партнера");

    static void Fill(Window form, string name)
    {
        Ui.Type(form, "Name", name);
        Ui.Type(form, "Reiting", "7");
        Ui.Type(form, "Adress", "Казань");
        Ui.Type(form, "FIO", "Петров П. П.");
        Ui.Type(form, "Telephone", "8431234567");
        Ui.Type(form, "Email", "petrov@example.org");
        Ui.Type(form, "inn", "1600000000");
        // The form is expected to show index 2 as the type named ПАО, as the first test checks.
        Ui.Choose(form, "PartType", 2);
    }

    static Partner Listed(ListPartner list, int id) => Ui.Items<Partner>(list, "ListPartners").Single(p => p.Id == id);

    [AvaloniaFact]
    public void AddedPartnerIsListedWithItsType()
    {
        var form = AddForm();
        string name = Ui.NewName("Партнер");
        Fill(form, name);

        var list = Ui.Click<ListPartner>(form, "Добавить");

        var partner = Ui.Items<Partner>(list, "ListPartners").Single(p => p.Name == name);
        // A new partner has no sales, so its discount is 0.
        Assert.Equal(("ПАО", "8431234567", 7, 0), (partner.PartnerType.Name, partner.Phone, partner.Raiting, partner.Sale));
    }

    [AvaloniaFact]
    public void EditedPartnerIsListedWithItsChangesAndDiscount()
    {
        // Sales of 15000 and 10000 add up to 25000, which falls in the 10000 to 49999 band, so the
        // discount shown after the edit is 5.
        var partner = Ui.Partner(15000, 10000);
        var list = Ui.Show(new ListPartner());

        var form = Ui.DoubleClick<DobavPartner>(list, "ListPartners", Listed(list, partner.Id));
        Assert.Equal((partner.Name, "4950000000", "7700000000"), (Ui.Text(form, "Name"), Ui.Text(form, "Telephone"), Ui.Text(form, "inn")));
        // The saved PartnerTypeId 2 is expected to appear as index 1 in the type box.
        Assert.Equal(1, form.FindControl<ComboBox>("PartType")!.SelectedIndex);
        Ui.Type(form, "Telephone", "4951111111");
        // Index 3 is expected to be ОАО. The edit must keep the Id and name while the phone and
        // type change.
        Ui.Choose(form, "PartType", 3);
        list = Ui.Click<ListPartner>(form, "Добавить");

        var shown = Listed(list, partner.Id);
        Assert.Equal((partner.Name, "4951111111", "ОАО", 5), (shown.Name, shown.Phone, shown.PartnerType.Name, shown.Sale));
    }

    [Theory]
    [InlineData(9999, 0)]
    [InlineData(10000, 5)]
    [InlineData(49999, 5)]
    [InlineData(50000, 10)]
    [InlineData(299999, 10)]
    [InlineData(300000, 15)]
    public void DiscountFollowsTheTotalAmountOfSales(int total, int sale)
    {
        var partner = new Partner();
        // Splitting the total over two sales checks that Sale adds every sale. For a total of
        // 10000, 9999 + 1 reaches the 5 percent band exactly.
        partner.PartnerProducts.Add(new PartnerProduct { Amount = total - 1 });
        partner.PartnerProducts.Add(new PartnerProduct { Amount = 1 });
        Assert.Equal(sale, partner.Sale);
    }

    [AvaloniaFact]
    public void EmptyFieldOrNoTypeOpensOshibka2AndSavesNothing()
    {
        var form = AddForm();
        Fill(form, Ui.NewName("Партнер"));
        Ui.Type(form, "Email", "");
        int count = Helper.DbContext.Partners.Count();

        Assert.NotNull(Ui.Click<Oshibka2>(form, "Добавить"));
        Ui.Type(form, "Email", "petrov@example.org");
        // Index -1 clears the selection, so the second click tests a missing type while every text
        // field is filled.
        Ui.Choose(form, "PartType", -1);
        Assert.NotNull(Ui.Click<Oshibka2>(form, "Добавить"));
        Assert.Equal(count, Helper.DbContext.Partners.Count());
    }

    [AvaloniaFact]
    public void NameOfAnotherPartnerOpensOshibka3WhenAddingAndEditing()
    {
        var other = Ui.Partner();
        var form = AddForm();
        Fill(form, other.Name);
        Assert.NotNull(Ui.Click<Oshibka3>(form, "Добавить"));

        var mine = Ui.Partner();
        var list = Ui.Show(new ListPartner());
        form = Ui.DoubleClick<DobavPartner>(list, "ListPartners", Listed(list, mine.Id));
        Ui.Type(form, "Name", other.Name);
        Assert.NotNull(Ui.Click<Oshibka3>(form, "Добавить"));
        // AsNoTracking reads the row from the database instead of an entity the context may
        // already track, so it shows that the refused edit was not written.
        Assert.Equal(mine.Name, Helper.DbContext.Partners.AsNoTracking().Single(p => p.Id == mine.Id).Name);
    }

    [AvaloniaFact]
    public void LetterInRatingPhoneOrInnOpensOshibkaAndIsStrippedWhenAddingAndEditing()
    {
        var partner = Ui.Partner();
        var list = Ui.Show(new ListPartner());
        foreach (var form in new[] { AddForm(), Ui.DoubleClick<DobavPartner>(list, "ListPartners", Listed(list, partner.Id)) })
        {
            foreach (var box in new[] { "Reiting", "Telephone", "inn" })
            {
                // The check runs as the text is set, not on save. Oshibka must open at once, and
                // only the digits stay, on both an add form and an edit form.
                Assert.NotNull(Ui.Opens<Oshibka>(() => Ui.Type(form, box, "12a3")));
                Assert.Equal("123", Ui.Text(form, box));
            }
        }
    }
}
