/*
 * Adds a new product or edits an existing one, using the database context shared through Helper.
 * The parameterless constructor draws a fresh random article number. The id constructor loads that
 * product into the fields, locks the article box and sets redact. Saving validates the input,
 * rejects a name held by another product, then inserts or updates and reopens ProductList. The
 * type combo box and typeProduct stay in step through the selection handler.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using LanvaNo;
using LanvaNo.Models;
using System;
using System.Linq;

namespace demo0411;

public partial class DobavRedactProduct : Window
{
    public DobavRedactProduct()
    {
        InitializeComponent();
        // Combo box entries follow the type names in query order, and the selection handler turns
        // their index into a type id by adding one.
        TypeProd.ItemsSource = Helper.DbContext.ProductTypes.Select(a => a.Name).ToList();
        GeneretArticl();
        Art.Text = Convert.ToString(idArticl);
    }
    /// <summary>
    /// Article number used as the product Id: random for a new product, or the constructor argument
    /// when editing.
    /// </summary>
    int idArticl = 0;
    int typeProduct = 0;
  
    /// <summary>
    /// True in edit mode. On save it chooses update over insert and lets the edited product keep
    /// its own name.
    /// </summary>
    bool redact = false;
    public DobavRedactProduct(int id)
    {
        InitializeComponent();

        TypeProd.ItemsSource = Helper.DbContext.ProductTypes.Select(a => a.Name).ToList();
        idArticl = id;
        // Loads the whole product table and takes the row whose Id equals the argument.
        Product product = Helper.DbContext.Products.ToList().FirstOrDefault(s => s.Id == idArticl);



        NameProduct.Text = product.Name;
        // The stored type id is turned into a combo box index: id n maps to index n-1, so id 4
        // selects index 3.
        typeProduct = product.TypeId.Value;
        typeProduct--;
        MinCostProduct.Text = Convert.ToString(product.MinCost);


       

        Art.Text = Convert.ToString(idArticl);
        Art.IsEnabled = false;
        // Setting the index raises ComboBox_SelectionChanged, which adds one back, so typeProduct
        // again holds the stored type id: index 3 gives 4.
        TypeProd.SelectedIndex = typeProduct;
        redact = true;

    }


    private void Button_Click(object sender, RoutedEventArgs e)
    {
        // Returns to the product list without saving anything.
        new ProductList().Show();
        this.Close();
    }

    private void Button_Click_1(object sender, RoutedEventArgs e)
    {
        // An empty cost or no chosen type opens Oshibka2 instead of a failed save.
        if (string.IsNullOrEmpty(MinCostProduct.Text) || TypeProd.SelectedIndex < 0)
        {
            Oshibka2 oshibka2 = new Oshibka2();
            oshibka2.ShowDialog(this);
            return;
        }
        if (redact == false)
        {
            // For an insert, any existing product with the same name blocks the save.
            if (Helper.DbContext.Products.ToList().Where(t => t.Name == NameProduct.Text).Count() != 0)
            {
                Oshibka3 oshibka3 = new Oshibka3();
                oshibka3.ShowDialog(this);
                return;

            }
            else
            {
                Product product = new Product();
                // The random article number becomes the Id of the new row.
                product.Id = idArticl;
                product.TypeId = typeProduct;
                product.Name = NameProduct.Text;
                product.MinCost = float.Parse(MinCostProduct.Text);
                Helper.DbContext.Products.Add(product);
                Helper.DbContext.SaveChanges();
            }
        }
        else
        {
            foreach (Product existing in Helper.DbContext.Products)
            {
                if (NameProduct.Text == existing.Name)
                {
                    // A matching name is allowed only when it belongs to the product being edited,
                    // so saving without renaming passes.
                    if (!(idArticl == existing.Id))
                    {
                        Oshibka3 oshibka3 = new Oshibka3();
                        oshibka3.ShowDialog(this);
                        return;
                    }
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
        this.Close();
    }

    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        var textBox = (TextBox)sender;
        var text = textBox.Text;


        // Only typing into the loaded window is checked, so a stored cost with a fraction is kept.
        // Non-digits are stripped, and setting Text raises this handler again, which then finds
        // nothing to strip.
        if (IsLoaded && text.Any(c => !char.IsDigit(c)))
        {
            OshibkaWindow();
            
            textBox.Text = new string(text.Where(c => char.IsDigit(c)).ToArray());
        }
    }
    void OshibkaWindow()
    {
        var oshibka = new Oshibka();
        oshibka.ShowDialog(this);
    }

    private void ComboBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Index to type id: index 0 gives 1, index 3 gives 4.
        typeProduct = TypeProd.SelectedIndex;
        typeProduct++;
    }

    void GeneretArticl()
    {

        Random random = new Random();
        // Random.Next excludes its upper bound, so values run from 1000000 to 9999998. When a
        // value clashes with an existing Id, the method calls itself to draw again.
        idArticl = random.Next(1000000, 9999999);
        foreach (var product in Helper.DbContext.Products)
        {
            if ( product.Id == idArticl)
            { GeneretArticl(); }
        }

    }
}
