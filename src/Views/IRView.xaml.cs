/*
 * Code-behind for a WPF window whose constructor only loads the layout defined in its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SimpleEdi.Views
{
    /// <summary>
    /// Logique d'interaction pour IRView.xaml
    /// </summary>
    public partial class IRView  : Window
    {
        public IRView()
        {
            InitializeComponent();
        }

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
