#pragma warning disable 1591

namespace SimpleEdi {
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            
            #line 5 "..\..\App.xaml"
            this.StartupUri = new System.Uri("/Main.xaml", System.UriKind.Relative);
            
            #line default
            #line hidden
            
            System.Uri resourceLocater = new System.Uri("/SimpleEdi;component/app.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\App.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.STAThreadAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static void Main() {
            System.Windows.SplashScreen splashScreen = new System.Windows.SplashScreen("sm_spalashscreen_declaration.png");
            splashScreen.Show(true);
            SimpleEdi.App app = new SimpleEdi.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}

#pragma warning restore 1591
