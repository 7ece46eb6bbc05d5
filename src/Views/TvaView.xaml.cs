using System.Windows;

namespace SimpleEdi.Views
{
    /// <summary>
    /// Logique d'interaction pour TvaView.xaml
    /// </summary>
    public partial class TvaView : Window
    {
        public TvaView()
        {
            // DGIR_Erreus and the other named elements are null until this runs.
            InitializeComponent();
        }
    }
}
