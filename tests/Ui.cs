using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using Avalonia.VisualTree;
using LanvaNo;
using LanvaNo.Context;
using LanvaNo.Models;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(LanvaNo.Tests.Ui))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanvaNo.Tests;

/// <summary>
/// The program's App on the headless platform, and what the tests do as a user would: click a
/// button, double-click a card, see which windows open.
/// </summary>
public static class Ui
{
    static readonly List<Window> opened = new();

    public static AppBuilder BuildAvaloniaApp()
    {
        Window.WindowOpenedEvent.AddClassHandler(typeof(Window), (s, _) => opened.Add((Window)s!));
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }

    /// <summary>Runs the action and returns the one window of type T that it opened, or null.</summary>
    public static T? Opens<T>(Action action) where T : Window
    {
        int before = opened.Count;
        action();
        Dispatcher.UIThread.RunJobs();
        return opened.Skip(before).OfType<T>().SingleOrDefault();
    }

    public static T Show<T>(T window) where T : Window
    {
        window.Show();
        return window;
    }

    public static T Click<T>(Window window, string content) where T : Window =>
        Opens<T>(() => window.GetLogicalDescendants().OfType<Button>().Single(b => Equals(b.Content, content))
            .RaiseEvent(new RoutedEventArgs(Button.ClickEvent)))!;

    /// <summary>The card of the item in the window's list, scrolled into view.</summary>
    public static Border Card(Window window, string list, object item)
    {
        window.FindControl<ListBox>(list)!.ScrollIntoView(item);
        Dispatcher.UIThread.RunJobs();
        return window.GetVisualDescendants().OfType<Border>().Single(b => b.Tag != null && b.DataContext == item);
    }

    /// <summary>Double-clicks the card of the item in the window's list.</summary>
    public static T DoubleClick<T>(Window window, string list, object item) where T : Window
    {
        var point = Card(window, list, item).TranslatePoint(new Point(3, 3), window)!.Value;
        // The second press is the double tap, and the window closes on it.
        return Opens<T>(() =>
        {
            window.MouseDown(point, MouseButton.Left);
            window.MouseUp(point, MouseButton.Left);
            window.MouseDown(point, MouseButton.Left);
        })!;
    }

    public static void Type(Window window, string box, string text) => window.FindControl<TextBox>(box)!.Text = text;

    public static string? Text(Window window, string box) => window.FindControl<TextBox>(box)!.Text;

    public static void Choose(Window window, string box, int index) => window.FindControl<ComboBox>(box)!.SelectedIndex = index;

    public static T[] Items<T>(Window window, string list) => window.FindControl<ItemsControl>(list)!.ItemsSource!.Cast<T>().ToArray();

    public static string NewName(string kind) => kind + " " + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// A partner with the next Id, as DobavPartner gives it, and its sales of a new product, saved
    /// through a context of their own, as rows that were in the database before the program ran.
    /// </summary>
    public static Partner Partner(params int[] sales)
    {
        using var db = new User19Context();
        var partner = new Partner
        {
            Id = db.Partners.Count() + 1, Name = NewName("Партнер"), PartnerTypeId = 2, Director = "Иванов И. И.",
            Addres = "Москва", Inn = "7700000000", Phone = "4950000000", Email = "mail@example.org", Raiting = 5
        };
        var product = new Product { Id = Random.Shared.Next(1000000, 9999999), Name = NewName("Товар"), TypeId = 4, MinCost = 4456.9f };
        foreach (int amount in sales)
            partner.PartnerProducts.Add(new PartnerProduct { Product = product, Amount = amount, SaleDate = new DateOnly(2026, 12, 1) });
        db.Partners.Add(partner);
        db.SaveChanges();
        return partner;
    }
}
