/*
 * Loads all partners from the shared database context into a list and lets the user move on to
 * other windows. Each handler opens a new window and then closes this one, so reopening the list
 * rebuilds it from the database.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using LanvaNo.Models;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using Avalonia.Input;

namespace LanvaNo
{
    public partial class ListPartner : Window
    {
        /// <summary>
        /// Filled once in the constructor, so changes made while this window is open are not shown.
        /// </summary>
        private List<Partner> partners;
        public ListPartner()
        {
            InitializeComponent();
            // Include loads PartnerType and PartnerProducts so the template's PartnerType.Name and
            // Sale bindings have data; without them the type stays blank and every discount is 0.
            partners = Helper.DbContext.Partners.Include(c => c.PartnerType).Include(c => c.PartnerProducts).ToList();
            ListPartners.ItemsSource = partners;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var dobavPartner = new DobavPartner();
            dobavPartner.Show();
            Close();
        }

        private void Border_DoubleTapped(object sender, TappedEventArgs e)
        {
            // The Border's Tag must hold an integer as text, or int.Parse throws; that integer and
            // 3 are passed to DobavPartner.
            var dobavPartner = new DobavPartner(int.Parse((sender as Border).Tag.ToString()), 3);
            dobavPartner.Show();
            Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            var history = new History(1);
            history.Show();
            Close();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            var mainWindow = new MainWindow();
            mainWindow.Show();
            Close();
        }
    }
}
