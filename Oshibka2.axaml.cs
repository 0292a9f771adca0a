/*
 * The tests expect this error window when a field is empty or no type is chosen. Its button only
 * closes it.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace LanvaNo
{
    public partial class Oshibka2 : Window
    {
        public Oshibka2()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
