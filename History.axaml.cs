/*
 * Shows the product sales of one partner chosen from a drop-down list. Both constructors load all
 * partner-product rows (with product and partner) and all partners (with type) into memory once,
 * then fill the drop-down with partner names. Choosing a name turns its position into a partner Id
 * and filters the cached rows by it. The back button opens another window and closes this one.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using LanvaNo.Models;

namespace LanvaNo
{
    public partial class History : Window
    {
        /// <summary>
        /// Leaves retur at 0, so the back button returns to ProductList.
        /// </summary>
        public History()
        {
            InitializeComponent();
            partnerProducts = Helper.DbContext.PartnerProducts.Include(c => c.Product).Include(s => s.Partner).ToList();
            partners = Helper.DbContext.Partners.Include(c => c.PartnerType).ToList();
            // Names keep the order of partners, so a selected index points straight at its
            // partner.
            this.PartName.ItemsSource = partners.Select(s => s.Name).ToList();
        }

        private List<PartnerProduct> partnerProducts;
        private List<Partner> partners;
        private int partnerId;
        private int retur;

        public History(int returnTo)
        {
            InitializeComponent();
            retur = returnTo;
            partnerProducts = Helper.DbContext.PartnerProducts.Include(c => c.Product).Include(s => s.Partner).ToList();
            partners = Helper.DbContext.Partners.Include(c => c.PartnerType).ToList();
            this.PartName.ItemsSource = partners.Select(s => s.Name).ToList();
        }

        private void Button_Click(object? sender, RoutedEventArgs e)
        {
            // Any value other than 1 returns to ProductList.
            if (retur == 1)
            {
                ListPartner lp = new ListPartner();
                lp.Show();
                this.Close();
            }
            else
            {
                ProductList pl = new ProductList();
                pl.Show();
                this.Close();
            }
        }

        private void ComboBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
        {
            // The chosen item's own partner Id, in whatever order the database returned the
            // partners. No selection gives 0.
            partnerId = PartName.SelectedIndex < 0 ? 0 : partners[PartName.SelectedIndex].Id;
            ShowSales(partnerId);
        }

        private void ShowSales(int id)
        {
            // Filters the rows loaded at construction, so database changes made later don't appear
            // until the window is opened again.
            ListProducts.ItemsSource = partnerProducts.Where(s => s.PartnerId == id);
        }
    }
}
