/*
 * Checks start-up navigation. MainWindow opens each list and is no longer visible, and each list's
 * back button brings MainWindow back.
 */
using Avalonia.Headless.XUnit;
using Xunit;

namespace LanvaNo.Tests;

public class StartTests
{
    [AvaloniaFact]
    public void MainWindowOpensBothListsAndTheyLeadBack()
    {
        var main = Ui.Show(new MainWindow());
        var partners = Ui.Click<ListPartner>(main, "Список партнеров");
        Assert.NotNull(partners);
        // The button handler closes MainWindow after showing the list, so it must no longer be
        // visible.
        Assert.False(main.IsVisible);

        var back = Ui.Click<MainWindow>(partners, "Назад");
        var products = Ui.Click<ProductList>(back, "Список продуктов");
        Assert.NotNull(products);
        Assert.NotNull(Ui.Click<MainWindow>(products, "Назад"));
    }
}
