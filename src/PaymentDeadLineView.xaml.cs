/*
 * Code-behind that loads the window's XAML and supplies its view model.
 */
using System.Windows;
using SimpleEdi.ViewModel;

namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for PaymentDeadLineView.xaml
    /// </summary>
    public partial class PaymentDeadLineView : Window
    {
        public PaymentDeadLineView()
        {
            InitializeComponent();
            // A new view model for every opened window.
            DataContext = new PaymentDeadLineViewModel();

        }
    }
}
