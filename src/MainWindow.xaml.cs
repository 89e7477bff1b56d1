using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Threading;

namespace DR_GUI
{
    public partial class MainWindow : Window
    {
        // Private data declarations
        int _drState;
        /// <summary>
        /// Starts true so that the first render showing DrServiceStoppedId switches the panel to the
        /// stopped look. OnRender restyles only when the flag flips between running and stopped.
        /// </summary>
        bool _drRunning;
        bool _reallyClose;
        Brush _textboxStateNormalBrush;

        /// <summary> Constructor </summary>
        /// <param name="createHidden"> If true, create hidden </param>
        public MainWindow(bool createHidden)
        {
            _drRunning = true;
            InitializeComponent();
            if (createHidden) Visibility = Visibility.Hidden;
            // Taken after InitializeComponent, which creates TextboxState, so the running look can
            // restore the original foreground.
            _textboxStateNormalBrush = TextboxState.Foreground;
        }

        /// <summary> Update current dr state </summary>
        /// <param name="drState"> New DR state </param>
        public void UpdateState(int drState)
        {
            _drState = drState;
            // BeginInvoke queues the redraw on the UI thread, so callers on other threads never
            // touch controls. OnRender reads _drState when the redraw runs.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(InvalidateVisual));
        }

        /// <summary> Really close the window </summary>
        public void ReallyClose()
        {
            // Set before Close because MainWindow_Closing reads it synchronously inside Close.
            _reallyClose = true;
            Close();
        }

        /// <summary> Re-display the form and update state </summary>
        /// <param name="drawingContext"> DrawingContext </param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Text is refreshed on every render, while colour, weight and button label change only
            // on a flip.
            TextboxState.Text = G.ConvertStateIdToString(_drState);

            if (_drRunning)
            {
                // DrServiceStoppedId is the only state treated as stopped; any other value counts as
                // running.
                if (_drState == G.DrServiceStoppedId)
                {
                    // Show stopped state
                    TextboxState.Foreground = new SolidColorBrush(Colors.Red);
                    TextboxState.FontWeight = FontWeights.ExtraBold;
                    ButtonStopDrService.Content = "Start DR Service";
                    _drRunning = false;
                }
            }
            else
            {
                if (_drState != G.DrServiceStoppedId)
                {
                    // Show running state
                    TextboxState.Foreground = _textboxStateNormalBrush;
                    TextboxState.FontWeight = FontWeights.Normal;
                    ButtonStopDrService.Content = "Stop DR Service";
                    _drRunning = true;
                }
            }
        }

        /// <summary> Handle logging button click </summary>
        /// <param name="sender"> Sending object </param>
        /// <param name="e"> Routed Event Args </param>
        private void ButtonLogging_Click(object sender, RoutedEventArgs e)
        {
            G.GetLoggingDlg().Show();
        }
        
        /// <summary> Start or stop the DR service </summary>
        /// <param name="sender"> Sending object </param>
        /// <param name="e"> Routed Event Args </param>
        private void ButtonStopDrService_Click(object sender, RoutedEventArgs e)
        {
            // _drRunning follows the reported state through OnRender, not this click. The button
            // label changes only once the service reports DrServiceStoppedId or leaves it.
            if (_drRunning)
            {
                var result = MessageBox.Show("Are you sure you want to STOP the DR Service?", "DR Option",
                    MessageBoxButton.OKCancel, MessageBoxImage.Question);
                // Cancel returns before redirection or service are touched.
                if (result != MessageBoxResult.OK) return;
                
                // Clear redirection of 6000
                G.GetMv().RedirectTemperatureSetpoint(false);
                
                // Stop DR service
                G.GetHw().StartDrService(false);
                G.LogMessage(G.MESSAGE_INFO, "User STOPPED DR Service.");
            }
            else
            {
                // Start redirection of 6000
                G.GetMv().RedirectTemperatureSetpoint(true);
                
                // Start DR service
                G.GetHw().StartDrService(true);
                G.LogMessage(G.MESSAGE_INFO, "User STARTED DR Service.");
            }
        }

        /// <summary> Handle help button click </summary>
        /// <param name="sender"> Sending object </param>
        /// <param name="e"> Routed Event Args </param>
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
        }
        
        /// <summary> Handle window closing event </summary>
        /// <param name="sender"> Sending object </param>
        /// <param name="e"> Cancel Event Args </param>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_reallyClose)
            {
                e.Cancel = false;
            }
            else
            {
                // Minimize the main window (icon only)
                e.Cancel = true;
                // Any close other than ReallyClose is cancelled and only minimizes the window.
                WindowState = WindowState.Minimized;
            }
        }
    }
}
