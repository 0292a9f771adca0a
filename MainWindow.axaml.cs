/*
 * Start window with two buttons. One shows the partner list and the other the product list, and
 * each closes this window after the new one is shown.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace LanvaNo
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            new ListPartner().Show();
            Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            new ProductList().Show();
            Close();
        }
    }
}
