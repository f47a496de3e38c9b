/*
 * Modal dialog for editing a profit figure: the owner fills and later reads its Profit text box,
 * and each button sets DialogResult before closing so ShowDialog reports the choice.
 */
using System.Windows;
using System.Windows.Controls;

namespace EliteBGS
{
    /// <summary>
    /// Interaction logic for AdjustProfitWindow.xaml
    /// </summary>
    public partial class AdjustProfitWindow : Window
    {
        public AdjustProfitWindow()
        {
            InitializeComponent();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Accept_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
