#pragma warning disable 1591

using System;
using System.Windows;

namespace SimpleEdi {
    
    
    /// <summary>
    /// SimplISView
    /// </summary>
    public partial class SimplISView : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        private void btnXmlEdi_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (APPGlobal.DataSerial != null && !APPGlobal.DataSerial.HasISPlus)
            {
                MessageBox.Show(this, "Attentions la version actuelle que vous utilisé ne support que les 19 premiers tableux de la lisasse, vous devez demander à l'équipe Nordelis l'activation de la nouvelle version pour supporter les autres 6 tableaux", "Alerte", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            try
            {
                Microsoft.Win32.SaveFileDialog save_report_dialog = new Microsoft.Win32.SaveFileDialog();
                save_report_dialog.Filter = "XML files (*.xml)|*.xml";
                save_report_dialog.ShowDialog();
                LoadingControl.Visibility = Visibility.Visible;
                if (!String.IsNullOrEmpty(save_report_dialog.FileName))
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(SimpleEdi.Model.Normal.Liasse));
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(save_report_dialog.FileName))
                    {
                        serializer.Serialize(writer, this.Liasse);
                        writer.Close();
                        AppHelper.CompressFile(save_report_dialog.FileName);
                        MessageBox.Show(this, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        System.Diagnostics.Process.Start(save_report_dialog.FileName);
                    }
                }
                LoadingControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Erruer", MessageBoxButton.OK, MessageBoxImage.Error);
                LoadingControl.Visibility = Visibility.Collapsed;
            }
        }
        
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (APPGlobal.DataSerial !=null && !APPGlobal.DataSerial.HasISPlus)
            {
                ShowMessage();
            }
        }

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
            System.Uri resourceLocater = new System.Uri("/SimpleEdi;component/simplisview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\SimplISView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.ContentRendered += new System.EventHandler(this.Window_ContentRendered);
            return;
            case 2:
            this.btnCanvas = ((System.Windows.Controls.Button)(target));
            
            #line 6 "..\..\SimplISView.xaml"
            this.btnCanvas.Click += new System.Windows.RoutedEventHandler(this.btnCanvas_Click);
            
            #line default
            #line hidden
            return;
            case 3:
            this.btnImport = ((System.Windows.Controls.Button)(target));
            
            #line 7 "..\..\SimplISView.xaml"
            this.btnImport.Click += new System.Windows.RoutedEventHandler(this.btnImport_Click);
            
            #line default
            #line hidden
            return;
            case 4:
            this.btnXmlEdi = ((System.Windows.Controls.Button)(target));
            
            #line 8 "..\..\SimplISView.xaml"
            this.btnXmlEdi.Click += new System.Windows.RoutedEventHandler(this.btnXmlEdi_Click);
            
            #line default
            #line hidden
            return;
            case 5:
            this.DGIR_Erreus = ((System.Windows.Controls.DataGrid)(target));
            return;
            case 6:
            this.lbCompany = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.LoadingControl = ((System.Windows.Controls.Border)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
