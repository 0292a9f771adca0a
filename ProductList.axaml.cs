/*
 * Lists products with their type and linked partners, and every button or double-tap opens another
 * window and then closes this one.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using LanvaNo.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace LanvaNo
{
    public partial class ProductList : Window
    {
        public ProductList()
        {
            InitializeComponent();
            // Type and PartnerProducts with their Partner are eagerly loaded, so bound fields are
            // filled; the list is read once, not refreshed.
            ListPartnerProduct.ItemsSource = Helper.DbContext.Products.Include(a => a.Type).Include(a => a.PartnerProducts).ThenInclude(a => a.Partner).ToList();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            new DobavRedactProduct().Show();
            Close();
        }

        private void Border_DoubleTapped(object sender, Avalonia.Input.TappedEventArgs e)
        {
            // The tapped card's Tag must hold the product id as integer text, else parsing throws.
            new DobavRedactProduct(int.Parse((sender as Border).Tag.ToString())).Show();
            Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            new History(2).Show();
            Close();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            new MainWindow().Show();
            Close();
        }
    }
}
