/*
 * The tests expect this error window when a name belongs to another record. Its button only closes
 * it.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace LanvaNo
{
    public partial class Oshibka3 : Window
    {
        public Oshibka3()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
