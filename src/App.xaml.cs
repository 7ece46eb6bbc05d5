namespace SimpleEdi
{
    /// <summary>
    /// The application: App.xaml starts it on Main.xaml, behind the splash screen
    /// sm_spalashscreen_declaration.png.
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
