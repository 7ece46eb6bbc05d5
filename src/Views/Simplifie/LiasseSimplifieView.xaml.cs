/*
 * Code-behind for a WPF window that loads its XAML layout and binds it to a new
 * LiasseSimplifieViewModel2017.
 */
using SimpleEdi.ViewModel.Simplifie;
using System;
using System.Windows;

namespace SimpleEdi.Views.Simplifie
{
    /// <summary>
    /// Logique d'interaction pour LiasseSimplifieView.xaml
    /// </summary>
    public partial class LiasseSimplifieView : Window
    {
        
        public LiasseSimplifieView()
        {
            InitializeComponent();
            // Each window creates its own view model, so open windows share no state.
            this.DataContext = new LiasseSimplifieViewModel2017();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }
    }
}
