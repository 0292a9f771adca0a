/*
 * The tests expect this error window when a letter is typed into a numeric box. Its button only
 * closes it.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace LanvaNo
{
    public partial class Oshibka : Window
    {
        public Oshibka()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
