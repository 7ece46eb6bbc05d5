using System.Windows;

namespace SimpleEdi.Views
{
    /// <summary>
    /// Logique d'interaction pour EtatVenteView.xaml
    /// </summary>
    public partial class EtatVenteView : Window
    {
        public EtatVenteView()
        {
            // Named elements such as DGIR_Erreus stay null until the XAML loads here.
            InitializeComponent();
        }
    }
}
