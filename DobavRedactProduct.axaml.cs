/*
 * Creates a product or edits an existing one, depending on which constructor runs; the id-taking
 * constructor loads the product and sets the redact flag that the save handler reads. Both paths
 * use the shared context in Helper and fill the type combo box from ProductTypes names. The
 * selection handler keeps the chosen type as a TypeId in typeProduct. Saving checks the inputs and
 * name uniqueness, writes through the context, then opens the product list and closes this window;
 * the other button does the same without saving.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using LanvaNo.Models;

namespace LanvaNo
{
    public partial class DobavRedactProduct : Window
    {
        /// <summary>
        /// Article number used as the product's Id: random when adding, passed in when editing.
        /// </summary>
        private int idArticl;
        private int typeProduct;
        /// <summary>
        /// True only after the editing constructor runs; it makes Button_Click_1 update instead of
        /// insert.
        /// </summary>
        private bool redact = false;

        public DobavRedactProduct()
        {
            InitializeComponent();
            TypeProd.ItemsSource = Helper.DbContext.ProductTypes.Select(a => a.Name).ToList();
            GeneretArticl();
            Art.Text = Convert.ToString(idArticl);
        }

        public DobavRedactProduct(int id)
        {
            InitializeComponent();
            TypeProd.ItemsSource = Helper.DbContext.ProductTypes.Select(a => a.Name).ToList();
            idArticl = id;
            // Loads all products into memory and matches by Id; the lines below assume a match and
            // a non-null TypeId.
            Product product = Helper.DbContext.Products.ToList().FirstOrDefault(s => s.Id == idArticl);
            NameProduct.Text = product.Name;
            typeProduct = product.TypeId.Value;
            // Maps the stored TypeId to a list index: TypeId n becomes index n-1, e.g. 4 becomes 3.
            typeProduct--;
            MinCostProduct.Text = Convert.ToString(product.MinCost);
            Art.Text = Convert.ToString(idArticl);
            // The Id stays fixed while editing, so the article box is locked.
            Art.IsEnabled = false;
            TypeProd.SelectedIndex = typeProduct;
            redact = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            new ProductList().Show();
            Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // An empty cost or no chosen type opens Oshibka2 instead of a failed save.
            if (string.IsNullOrEmpty(MinCostProduct.Text) || TypeProd.SelectedIndex < 0)
            {
                Oshibka2 error2 = new Oshibka2();
                error2.ShowDialog(this);
                return;
            }
            if(redact == false)
            {
                // Adding rejects any existing product with the same name and shows Oshibka3.
                if (Helper.DbContext.Products.ToList().Where(t => t.Name == NameProduct.Text).Count() != 0 )
                {
                    Oshibka3 error3 = new Oshibka3();
                    error3.ShowDialog(this);
                    return;
                }
                Product product = new Product();
                product.Id = idArticl;
                product.TypeId = typeProduct;
                product.Name = NameProduct.Text;
                // When adding, the box only holds text the text handler let through, so the text
                // is all digits.
                product.MinCost = float.Parse(MinCostProduct.Text);
                Helper.DbContext.Products.Add(product);
                Helper.DbContext.SaveChanges();
            }
            else
            {
                foreach (Product other in Helper.DbContext.Products.ToList())
                {
                    // An edited product may keep its own name; only another Id with that name is
                    // rejected.
                    if (NameProduct.Text == other.Name && idArticl != other.Id)
                    {
                        Oshibka3 error3 = new Oshibka3();
                        error3.ShowDialog(this);
                        return;
                    }
                }
                Product product = Helper.DbContext.Products.ToList().FirstOrDefault(s => s.Id == idArticl);
                product.TypeId = typeProduct;
                product.Name = NameProduct.Text;
                product.MinCost = float.Parse(MinCostProduct.Text);
                Helper.DbContext.Products.Update(product);
                Helper.DbContext.SaveChanges();
            }
            new ProductList().Show();
            Close();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = (TextBox)sender;
            string str = textBox.Text;
            // Only what is typed once the window is loaded is checked, so a stored cost with a
            // fraction is kept as loaded. There every non-digit, including a decimal separator or
            // minus sign, is stripped after the error dialog closes.
            if (IsLoaded && str.Any(c => !char.IsDigit(c)))
            {
                OshibkaWindow();
                // Setting Text raises this handler again, but the digits-only text passes the
                // check.
                textBox.Text = new string(str.Where(c => char.IsDigit(c)).ToArray());
            }
        }

        private void OshibkaWindow()
        {
            Oshibka error = new Oshibka();
            error.ShowDialog(this);
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Turns the list index back into a TypeId: index 0 gives 1, index 3 gives 4.
            typeProduct = TypeProd.SelectedIndex;
            typeProduct++;
        }

        private void GeneretArticl()
        {
            var rnd = new Random();
            // Next excludes its upper bound, so the ids run from 1000000 to 9999998.
            idArticl = rnd.Next(1000000, 9999999);
            // If a stored Id matches the number, the method calls itself to draw a new one.
            foreach (Product product in Helper.DbContext.Products)
            {
                if (product.Id == idArticl)
                {
                    GeneretArticl();
                }
            }
        }
    }
}
