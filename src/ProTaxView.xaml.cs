/*
 * Loads the window's XAML, then makes ProTaxViewModel the binding source.
 */
using System.Windows;
using SimpleEdi.ViewModel;

namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for ProTaxView.xaml
    /// </summary>
    public partial class ProTaxView : Window
    {
        public ProTaxView()
        {
            InitializeComponent();
            // Every ProTaxView instance gets its own view model.
            DataContext = new ProTaxViewModel();

        }
    }
}
