/*
 * WPF window whose bindings resolve against its own view model.
 */
using System.Windows;
using SimpleEdi.ViewModel;

namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for NonResidentsTavView.xaml
    /// </summary>
    public partial class NonResidentsTavView : Window
    {
        public NonResidentsTavView()
        {
            InitializeComponent();
            // Each window instance creates a fresh view model.
            DataContext = new NonResidentsTavViewModel();

        }
    }
}
