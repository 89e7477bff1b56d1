using System.Reflection;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace DR_GUI
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {

        //===========================================
        //===================AboutWindow=============
        //===========================================
        public AboutWindow()    
        {
            InitializeComponent();
            //Display the product version of the executing assembly in the About Box.
            Assembly assy = Assembly.GetExecutingAssembly();
            // With no file location the revision label stays blank.
            if (assy.Location != null)
            {
                // ProductVersion comes from the file's version resource, so it can differ from the
                // assembly version.
                FileVersionInfo fileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(assy.Location);
                LabelRevision.Content = fileVersionInfo.ProductVersion;
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
