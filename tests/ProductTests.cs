/*
 * Headless UI tests for adding and editing products through DobavRedactProduct and through the
 * form in the demo0411 namespace. Saved products appear in ProductList with their article, type,
 * cost and partners. Empty, duplicate or non-numeric input opens an Oshibka window without saving.
 * Saved products come from Ui.Partner, which creates one new product of type 4 with cost 4456.9.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using LanvaNo.Models;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace LanvaNo.Tests;

public class ProductTests
{
    static DobavRedactProduct AddForm() => Ui.Click<DobavRedactProduct>(Ui.Show(new ProductList()), "Добавить товар");

    static Product Listed(ProductList list, int id) => Ui.Items<Product>(list, "ListPartnerProduct").Single(p => p.Id == id);

    /// <summary>A product of type 4 (Пробковое покрытие) with a cost of 4456.9, sold once.</summary>
    static Product SavedProduct() => Ui.Partner(1).PartnerProducts.First().Product;

    [AvaloniaFact]
    public void AddedProductIsListedWithItsArticleAndType()
    {
        var form = AddForm();
        // A new form shows a generated seven-digit article, which becomes the product's Id once
        // saved.
        int article = int.Parse(Ui.Text(form, "Art")!);
        Assert.InRange(article, 1000000, 9999999);
        string name = Ui.NewName("Товар");
        Ui.Type(form, "NameProduct", name);
        // Index 3 is expected to be Пробковое покрытие, whose coefficient is 1.5, as checked
        // below.
        Ui.Choose(form, "TypeProd", 3);
        Ui.Type(form, "MinCostProduct", "1500");

        var list = Ui.Click<ProductList>(form, "Добавить");

        var product = Listed(list, article);
        Assert.Equal((name, "Пробковое покрытие", 1.5, 1500f), (product.Name, product.Type!.Name, product.Type.Coefficient, product.MinCost));
    }

    [AvaloniaFact]
    public void EditedProductIsListedWithItsChangesAndPartners()
    {
        var product = SavedProduct();
        var list = Ui.Show(new ProductList());

        var form = Ui.DoubleClick<DobavRedactProduct>(list, "ListPartnerProduct", Listed(list, product.Id));
        // The edit form must show the saved values: type Id 4 as index 3, the cost formatted as
        // the current culture prints a float, and the article in a disabled box.
        Assert.Equal((product.Name, 3, 4456.9f.ToString(), product.Id.ToString(), false), (Ui.Text(form, "NameProduct"),
            form.FindControl<ComboBox>("TypeProd")!.SelectedIndex, Ui.Text(form, "MinCostProduct"), Ui.Text(form, "Art"), form.FindControl<TextBox>("Art")!.IsEnabled));
        string name = Ui.NewName("Товар");
        Ui.Type(form, "NameProduct", name);
        Ui.Choose(form, "TypeProd", 1);
        Ui.Type(form, "MinCostProduct", "250");
        list = Ui.Click<ProductList>(form, "Добавить");

        var shown = Listed(list, product.Id);
        Assert.Equal((name, "Массивная доска", 5.15, 250f), (shown.Name, shown.Type!.Name, shown.Type.Coefficient, shown.MinCost));
        // The edit must keep the product's single sale and the partner linked to it.
        Assert.Equal(product.PartnerProducts.First().Partner.Name, shown.PartnerProducts.Single().Partner.Name);
        var card = Ui.Card(list, "ListPartnerProduct", shown);
        // The card's background must be the colour parsed from Product.BackgroundColor.
        Assert.Equal(Color.Parse(shown.BackgroundColor), ((ISolidColorBrush)card.Background!).Color);
    }

    [AvaloniaFact]
    public void NameOfAnotherProductOpensOshibka3WhenAddingAndEditing()
    {
        var other = SavedProduct();
        var form = AddForm();
        Ui.Type(form, "NameProduct", other.Name);
        // The type and cost are set so that only the duplicate name can cause the refusal.
        Ui.Choose(form, "TypeProd", 0);
        Ui.Type(form, "MinCostProduct", "10");
        Assert.NotNull(Ui.Click<Oshibka3>(form, "Добавить"));

        var mine = SavedProduct();
        var list = Ui.Show(new ProductList());
        form = Ui.DoubleClick<DobavRedactProduct>(list, "ListPartnerProduct", Listed(list, mine.Id));
        Ui.Type(form, "NameProduct", other.Name);
        Assert.NotNull(Ui.Click<Oshibka3>(form, "Добавить"));
        Assert.Equal(mine.Name, Helper.DbContext.Products.AsNoTracking().Single(p => p.Id == mine.Id).Name);
    }

    [AvaloniaFact]
    public void EmptyCostOrNoTypeOpensOshibka2AndSavesNothing()
    {
        var form = AddForm();
        Ui.Type(form, "NameProduct", Ui.NewName("Товар"));
        Ui.Choose(form, "TypeProd", 0);
        int count = Helper.DbContext.Products.Count();
        // No cost was typed, so this click tests an empty cost.
        Assert.NotNull(Ui.Click<Oshibka2>(form, "Добавить"));

        Ui.Type(form, "MinCostProduct", "10");
        // With the cost filled, clearing the type leaves a missing type as the only fault.
        Ui.Choose(form, "TypeProd", -1);
        Assert.NotNull(Ui.Click<Oshibka2>(form, "Добавить"));
        Assert.Equal(count, Helper.DbContext.Products.Count());
    }

    [AvaloniaFact]
    public void Demo0411FormKeepsTypeAndCostOnSaveAndChecksEmptyCostAndType()
    {
        var product = SavedProduct();
        // The demo0411 form takes the product Id to edit an existing product and no argument to
        // add a new one.
        var form = Ui.Show(new demo0411.DobavRedactProduct(product.Id));
        Assert.Equal(4456.9f.ToString(), Ui.Text(form, "MinCostProduct"));
        Ui.Click<ProductList>(form, "Добавить");
        var saved = Helper.DbContext.Products.AsNoTracking().Single(p => p.Id == product.Id);
        // Saving without touching any field must keep type 4 and cost 4456.9.
        Assert.Equal((4, 4456.9f), (saved.TypeId, saved.MinCost));

        form = Ui.Show(new demo0411.DobavRedactProduct());
        Ui.Type(form, "NameProduct", Ui.NewName("Товар"));
        // With a name but no cost or type, and then with a cost but still no type, each click must
        // open Oshibka2.
        Assert.NotNull(Ui.Click<Oshibka2>(form, "Добавить"));
        Ui.Type(form, "MinCostProduct", "10");
        Assert.NotNull(Ui.Click<Oshibka2>(form, "Добавить"));
    }

    [AvaloniaFact]
    public void LetterInCostOpensOshibkaAndIsStripped()
    {
        var form = AddForm();
        // The comma is stripped like a letter, so the box keeps 125 rather than a decimal 12,5.
        Assert.NotNull(Ui.Opens<Oshibka>(() => Ui.Type(form, "MinCostProduct", "12,5")));
        Assert.Equal("125", Ui.Text(form, "MinCostProduct"));
    }
}
