/*
 * Pairs the RasTavView window with a newly built RasTavViewModel.
 */
using System.Windows;
using SimpleEdi.ViewModel;

namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for RasTavView.xaml
    /// </summary>
    public partial class RasTavView : Window
    {
        public RasTavView()
        {
            // Builds the controls and bindings declared in XAML.
            InitializeComponent();
            DataContext = new RasTavViewModel();

        }
    }
}
