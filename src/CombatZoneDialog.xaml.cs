/*
 * Modal dialog that collects a combat zone's type, grade and amount; after ShowDialog returns true
 * the owner reads the three properties, which take the selected combo box captions and the typed
 * count.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EliteBGS
{
    /// <summary>
    /// Interaction logic for CombatZoneDialog.xaml
    /// </summary>
    public partial class CombatZoneDialog : Window
    {
        public CombatZoneDialog()
        {
            InitializeComponent();
        }

        public string Type => ((type.SelectedItem as ComboBoxItem).Content.ToString());
        public string Grade => ((grade.SelectedItem as ComboBoxItem).Content.ToString());
        /// <summary>
        /// Empty, non-numeric or out-of-range text falls back to 1, so "abc" gives 1 while "3"
        /// gives 3.
        /// </summary>
        public int Amount
        {
            get
            {
                try
                {
                    return int.Parse(amount.Text);
                }
                catch (Exception)
                {
                    return 1;
                }
            }
        }

        private void Accept_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
