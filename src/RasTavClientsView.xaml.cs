/*
 * Window code-behind that builds the XAML-defined UI and attaches RasTavClientsViewModel as its
 * data context.
 */
using System.Windows;
using SimpleEdi.ViewModel;

namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for RasTavClientsView.xaml
    /// </summary>
    public partial class RasTavClientsView : Window
    {
        public RasTavClientsView()
        {
            InitializeComponent();
            // Created per window, not shared.
            DataContext = new RasTavClientsViewModel();

        }
    }
}
