/*
 * Form for adding a new partner or editing an existing one, with choice of partner type, stored
 * through Helper.DbContext. The parameterless constructor opens an empty form, while the (ind,
 * stop) constructor loads partner ind and sets redact so that Button_Click updates that partner
 * instead of adding one. Both paths check that the name is not already in use, save, and then
 * replace this window with ListPartner. The type combo box and the digit-only text handler keep
 * their results in the fields type and zapusk, which Button_Click and TextBox_TextChanged read
 * later.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNo.Models;

namespace LanvaNo;

public partial class DobavPartner : Window
{
    List<PartnerType> partnerTypes;
    int index = 0;
    /// <summary>
    /// Number of upcoming TextChanged events that skip the digit check; each skipped event lowers
    /// it by one.
    /// </summary>
    int zapusk;
    /// <summary>
    /// Partner type id to save, set only by ComboBox_SelectionChanged as SelectedIndex + 1.
    /// </summary>
    int type;
    /// <summary>
    /// True when the form edits the partner whose id is in index; false when it adds a new one.
    /// </summary>
    bool redact;
    int typeIndex;

    public DobavPartner()
    {
        InitializeComponent();
        partnerTypes = Helper.DbContext.PartnerTypes.ToList();
        PartType.ItemsSource = Helper.DbContext.PartnerTypes.Select(s => s.Name).ToList();
        zapusk = 0;
    }

    public DobavPartner(int ind, int stop)
    {
        zapusk = stop;
        InitializeComponent();
        // The value is set again after InitializeComponent so that the loaded texts below are
        // counted against zapusk.
        zapusk = stop;
        partnerTypes = Helper.DbContext.PartnerTypes.ToList();
        Partner part = Helper.DbContext.Partners.ToList().FirstOrDefault(s => s.Id == ind);
        Name.Text = part.Name;
        Adress.Text = part.Addres;
        FIO.Text = part.Director;
        inn.Text = Convert.ToString(part.Inn);
        Telephone.Text = part.Phone;
        Email.Text = part.Email;
        Reiting.Text = Convert.ToString(part.Raiting);

        PartType.ItemsSource = Helper.DbContext.PartnerTypes.Select(s => s.Name).ToList();
        // The combo box position is worked out from the partner's type id minus one; for example,
        // type id 3 selects item 2, which matches only if ids follow list order starting at 1.
        foreach (var i in partnerTypes)
        {
            if (i.Id == part.PartnerTypeId)
            {
                typeIndex = i.Id;
                typeIndex--;
                break;
            }    
        }

        PartType.SelectedIndex = typeIndex;
        index = ind;
        redact = true;
    }

    private void Button_Click(object? sender, RoutedEventArgs e)
    {

        // Every field must be non-empty and a type chosen; rating is parsed with int.Parse, so the
        // digit filter must keep it numeric or the save throws.
        if (PartType.SelectedIndex >= 0 && !string.IsNullOrEmpty(Name.Text) && !string.IsNullOrEmpty(Reiting.Text) && !string.IsNullOrEmpty(Adress.Text) && !string.IsNullOrEmpty(FIO.Text) && !string.IsNullOrEmpty(Email.Text) && !string.IsNullOrEmpty(Telephone.Text) && !string.IsNullOrEmpty(inn.Text))
        {
            if (redact)
            {
                Partner partner = Helper.DbContext.Partners.FirstOrDefault(s => s.Id == index);
                // Another partner with the same name blocks the save, but the partner's own
                // current name is allowed because its Id equals index.
                foreach (Partner s in Helper.DbContext.Partners)
                {
                    if (Name.Text == s.Name)
                    {
                        if (index != s.Id)
                        {
                            Oshibka3 oshibka = new Oshibka3();
                            oshibka.ShowDialog(this);
                            return;
                        }
                    }
                }

                partner.Name = Name.Text;
                partner.PartnerTypeId = type;
                partner.Director = FIO.Text;
                partner.Addres = Adress.Text;
                partner.Inn = inn.Text;
                partner.Phone = Telephone.Text;
                partner.Email = Email.Text;
                partner.Raiting = int.Parse(Reiting.Text);

                Helper.DbContext.Partners.Update(partner);
                Helper.DbContext.SaveChanges();
            }
            else
            {
                // In add mode any partner with this name blocks the save.
                if(Helper.DbContext.Partners.ToList().Where(t=>t.Name == Name.Text).Count() != 0)
                {
                    Oshibka3 oshibka = new Oshibka3();
                    oshibka.ShowDialog(this);
                    return;
                }
                // The new Id is the current row count plus one; for example, 5 partners give Id 6.
                index = Helper.DbContext.Partners.Count();
                index++;

                Partner partner = new Partner()
                {
                    Id = index,
                    Director = FIO.Text,
                    Name = Name.Text,
                    PartnerTypeId = type,
                    Addres = Adress.Text,
                    Inn = inn.Text,
                    Phone = Telephone.Text,
                    Email = Email.Text,
                    Raiting = int.Parse(Reiting.Text)
                };
                Helper.DbContext.Partners.Add(partner);
                Helper.DbContext.SaveChanges();

            }
            // After a successful save, a new ListPartner window opens and this form closes.
            ListPartner listPartner = new ListPartner();
            listPartner.Show();
            Close();

        }
        else if(PartType.SelectedIndex < 0 || string.IsNullOrEmpty(Name.Text) || string.IsNullOrEmpty(Reiting.Text) || string.IsNullOrEmpty(Adress.Text) || string.IsNullOrEmpty(FIO.Text) || string.IsNullOrEmpty(Email.Text) || string.IsNullOrEmpty(Telephone.Text) || string.IsNullOrEmpty(inn.Text))
        {
            // A missing field or no selected type shows Oshibka2 and leaves the form open for
            // correction.
            Oshibka2 oshibka = new Oshibka2();
            oshibka.ShowDialog(this);
        }
    }

    private void ComboBox_SelectionChanged(object? sender, SelectionChangedEventArgs e)
    {
        // Maps the zero-based list position to the stored type id; for example, position 0 gives
        // type 1.
        type = PartType.SelectedIndex;
        type++;    
    }

    private void Button_Click_1(object? sender, RoutedEventArgs e)
    {
        ListPartner listPartner = new ListPartner();
        listPartner.Show();
        Close();
    }

    private void TextBox_TextChanged(object? sender, TextChangedEventArgs e)
    {
        // Text set while zapusk is above zero, such as the values loaded in the edit constructor,
        // is taken without checking.
        if(zapusk == 0)
        {
            var textBox = (TextBox)sender;
            var inputText = textBox.Text;
            if (inputText.Any(c => !char.IsDigit(c)))
            {
                OshibkaWindow();
                // Removes every non-digit, so "12a3" becomes "123"; this assignment raises
                // TextChanged again, and that run finds only digits.
                textBox.Text = new string(inputText.Where(c => char.IsDigit(c)).ToArray());
            }
        }
        else
        {
            zapusk--;
        }

    }

    private void OshibkaWindow()
    {
        // Shown as a modal dialog over this form.
        Oshibka oshibka = new Oshibka();
       oshibka.ShowDialog(this);
    }
}
