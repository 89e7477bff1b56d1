/*
 * Shows the logging setup and live logged values for the dilution refrigerator, and keeps a log of
 * status messages. The constructor loads the log path, interval, size limit and always-log flag
 * from the INI file. Start saves them back, configures Logger and starts logging in the process
 * object; Stop reverses the control locking. Outside callers push data through UpdateLogValues and
 * messages through AddMessageToMessageBox. Both queue work on the dispatcher, and each render
 * copies the checkboxes into _logEnabled before DisplayAll writes the selected tab's text boxes.
 * Closing only hides the window, so one instance lives for the whole program.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Threading;
using MessageBoxResult = System.Windows.MessageBoxResult;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;

namespace DR_GUI
{
    /// <summary>
    /// Interaction logic for LoggingWindow.xaml
    /// </summary>
    public partial class LoggingWindow : Window
    {
        /// <summary>
        /// Written only by TabcontrolLog_SelectionChanged and read by GetSelectedPage and
        /// DisplayAll. It keeps the last data tab chosen, so selecting the Message Log tab leaves
        /// it unchanged.
        /// </summary>
        private int _selectedPage;
        /// <summary>
        /// Latest values, replaced as a whole by UpdateLogValues and read only by DisplayAll during
        /// a render.
        /// </summary>
        private LogData _logData = new LogData();
        /// <summary>
        /// Overwritten from the checkboxes on every render by ReadAllCheckboxes, so the checkboxes,
        /// not this field, decide what is shown once the window has rendered.
        /// </summary>
        private LogEnabled _logEnabled = new LogEnabled();
        /// <summary>
        /// Readonly because it is bound once as the message grid's ItemsSource; replacing the
        /// object would break that binding. Lines are added to it only on the dispatcher.
        /// </summary>
        private readonly MessageLogData _messageLogData = new MessageLogData();

        /// <summary>
        /// createHidden builds the window without showing it, so it can collect data and messages
        /// in the background until a warning or error shows it.
        /// </summary>
        public LoggingWindow(bool createHidden)
        {
            string value = "";
            string file = "";
            int interval = 0;
            int fileSize = 0;

            // Must run first: every named control used below is created here.
            InitializeComponent();

            if (createHidden)
            {
                this.Visibility = Visibility.Hidden;
            }

            file = G.LoadIniParameter("Paths", "LogPath");
            TextboxLogFileName.Text = file;

            value = G.LoadIniParameter("Setup", "LoggingInterval");
            // Int32.Parse throws on non-numeric text, so the INI must hold a whole number for
            // LoggingInterval; the same holds for LoggingFileSize below.
            interval = Int32.Parse(value);
            // Width 1 with no format specifier just prints the integer, for example 30 becomes
            // "30", which is the form ButtonStart_Click later parses.
            TextboxInterval.Text = string.Format("{0,1}", interval);

            value = G.LoadIniParameter("Setup", "LoggingFileSize");
            fileSize = Int32.Parse(value);
            TextboxMaximumFileSize.Text = string.Format("{0,1}", fileSize);

            value = G.LoadIniParameter("Setup", "AlwaysLog");
            // Uppercasing makes the test case-insensitive: "true" or "True" checks the Always
            // button, and any other text leaves it unchecked.
            value = value.ToUpper();
            RadiobuttonAlways.IsChecked = (value == "TRUE");

            DatagridMessageLog.ItemsSource = _messageLogData;

            // Nothing is logging yet, so only Start is usable until ButtonStart_Click succeeds.
            ButtonStop.IsEnabled = false;
        }

        /// <summary>
        /// Returns G.TEMPERATURE, G.GAS_HANDLING or G.DIAGNOSTIC for that tab, and G.NONE until one
        /// of them has been selected.
        /// </summary>
        public int GetSelectedPage()
        {
            return(this._selectedPage);
        }

        /// <summary>
        /// Returns the field as it stood after the last render or SetLogEnabled call, so checkbox
        /// changes made since the last render are not yet included.
        /// </summary>
        public void GetLogEnabled(out LogEnabled logEnabled)
        {
            logEnabled = _logEnabled;
        }

        /// <summary>
        /// The checkboxes are set before the field because the next OnRender copies the checkboxes
        /// back over _logEnabled; setting only the field would be undone at that render. It touches
        /// controls, so it belongs on the window's thread.
        /// </summary>
        public void SetLogEnabled(LogEnabled logEnabled)
        {
            
            CheckboxTemperatureStatus.IsChecked = logEnabled.TemperatureStatus;
            CheckboxBlockTemperature.IsChecked = logEnabled.BlockTemperature;
            CheckboxSampleTemperature.IsChecked = logEnabled.SampleTemperature;
            CheckboxStillTemperature.IsChecked = logEnabled.StillTemperature;
            CheckboxSampleSetpoint.IsChecked = logEnabled.SampleSetpoint;
            CheckboxStillSetpoint.IsChecked = logEnabled.StillSetpoint;
            CheckboxDrSetpoint.IsChecked = logEnabled.DrSetpoint;
            CheckboxSampleHeaterCurrent.IsChecked = logEnabled.SampleHeaterCurrent;
            CheckboxStillHeaterCurrent.IsChecked = logEnabled.StillHeaterCurrent;

            CheckboxBypassValve.IsChecked = logEnabled.BypassValve;
            CheckboxSupplyValve.IsChecked = logEnabled.SupplyValve;
            CheckboxTankIsolationValve.IsChecked = logEnabled.TankIsolationValve;
            CheckboxOutletPressure.IsChecked = logEnabled.OutletPressure;
            CheckboxForelinePressure.IsChecked = logEnabled.ForelinePressure;
            CheckboxDiaphragmPumpSpeed.IsChecked = logEnabled.DiaphragmPumpSpeed;
            CheckboxTurboPumpSpeed.IsChecked = logEnabled.TurboPumpSpeed;
            CheckboxTurboPumpCurrent.IsChecked = logEnabled.TurboPumpCurrent;
            CheckboxTurboPumpTemperature.IsChecked = logEnabled.TurboPumpTemperature;
            CheckboxTurboPumpStatus.IsChecked = logEnabled.TurboPumpStatus;

            CheckboxSampleThermometerResistance.IsChecked = logEnabled.SampleThermometerResistance;
            CheckboxSampleThermometerExcitation.IsChecked = logEnabled.SampleThermometerExcitation;
            CheckboxStillThermometerResistance.IsChecked = logEnabled.StillThermometerResistance;
            CheckboxStillThermometerExcitation.IsChecked = logEnabled.StillThermometerExcitation;
            CheckboxStateId.IsChecked = logEnabled.StateId;
            CheckboxProbeSwitchState.IsChecked = logEnabled.ProbeSwitchState;
            CheckboxMagneticField.IsChecked = logEnabled.MagneticField;
            CheckboxChamberPressure.IsChecked = logEnabled.ChamberPressure;

            _logEnabled = logEnabled;
        }

        /// <summary>
        /// Touches no control: it swaps the reference and queues InvalidateVisual, so the text
        /// boxes are refreshed on the window's thread by the OnRender that follows.
        /// </summary>
        public void UpdateLogValues(LogData logData)
        {
            _logData = logData;
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(InvalidateVisual));
        }

        public void AddMessageToMessageBox(int severity, string message)
        {
            // Each call queues its own message and severity on the dispatcher, so none is lost to
            // a later call, and a hidden window that is never rendered still records and shows it.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                // An empty message adds no line, but a warning or error severity still shows the
                // window and selects the Message Log tab.
                if (message != "")
                {
                    _messageLogData.AddLine(message);
                }
                // Warnings, errors and fatal errors show the window and switch it to the Message Log
                // tab. At any other severity the line is only recorded.
                if (severity == G.MESSAGE_ERROR || severity == G.MESSAGE_FATAL_ERROR || severity == G.MESSAGE_WARNING)
                {
                    Show();
                    TabitemMessageLog.IsSelected = true;
                }
                InvalidateVisual();
            }));
        }

        /// <summary>
        /// Runs on the dispatcher thread after UpdateLogValues invalidates the window, so the
        /// values it stores are used here rather than by its caller. Every render reads the
        /// checkbox states and refreshes the visible page.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            ReadAllCheckboxes();
            DisplayAll();
        }

        /// <summary>
        /// The null check skips selection events raised while InitializeComponent is still
        /// assigning the tab fields. The three tests are independent, so whichever data tab is
        /// selected wins, and no change is made when none of them is.
        /// </summary>
        private void TabcontrolLog_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TabitemTemperature != null)
            {
                if (TabitemTemperature.IsSelected)
                {
                    _selectedPage = G.TEMPERATURE;
                }
                if (TabitemGasHandling.IsSelected)
                {
                    _selectedPage = G.GAS_HANDLING;
                }
                if (TabitemDiagnostic.IsSelected)
                {
                    _selectedPage = G.DIAGNOSTIC;
                }
            }
        }

        /// <summary>
        /// TextboxLogFileName stays editable while logging runs, so this passes whatever name the
        /// box holds now, which may not be the file being written.
        /// </summary>
        private void ButtonView_Click(object sender, RoutedEventArgs e)
        {
            string file = "";

            file = TextboxLogFileName.Text;
            G.GetMv().DisplayGraph(G.GetOptionHandle(), file);
        }

        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            // The current file's folder is passed as the initial directory. CheckFileExists is off
            // so that a new file name can be typed.
            string file = TextboxLogFileName.Text;

            // Displays an OpenFileDialog so the user can select a log file.
            var dialog = new OpenFileDialog()
                {
                    InitialDirectory = file != "" ? System.IO.Path.GetDirectoryName(file) : "",
                    Filter = "Data Files (*.dat)|*.dat",
                    FilterIndex = 1,
                    RestoreDirectory = false,
                    CheckFileExists = false
                };

            // Show open file dialog box
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only an OK result replaces the name; Cancel leaves the box as it was.
                TextboxLogFileName.Text = dialog.FileName;
            }
        }
        /// <summary>
        /// Order matters: inputs are validated, settings are saved, Logger is configured with the
        /// file, size limit and overwrite flag, and only then does the process start logging at the
        /// interval. After that the controls are locked.
        /// </summary>
        private void ButtonStart_Click(object sender, RoutedEventArgs e)
        {
            string file = "";
            int interval = 0;
            int fileSize;
            bool overwrite;

            file = TextboxLogFileName.Text;
            // Non-numeric text is reported before anything is saved or started. A bad entry
            // therefore leaves the INI and the logging state unchanged.
            if (!Int32.TryParse(TextboxInterval.Text, out interval) || !Int32.TryParse(TextboxMaximumFileSize.Text, out fileSize))
            {
                MessageBox.Show("Interval and maximum file size must be whole numbers.", "Dilution Refrigerator", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // IsChecked is a nullable bool; comparing with true turns an indeterminate checkbox
            // into false.
            overwrite = CheckboxOverwrite.IsChecked == true;

            G.SaveIniParameter("Paths", "LogPath", file);
            // F0 on an integer gives plain digits, for example 60 becomes "60", matching what the
            // constructor parses on the next start.
            G.SaveIniParameter("Setup", "LoggingInterval", string.Format("{0,1:F0}", interval));
            G.SaveIniParameter("Setup", "LoggingFileSize", string.Format("{0,1:F0}", fileSize));

           
            // Logger gets its file settings before StartLogging is called with the interval.
            Logger.SetupDatLog(file, fileSize, overwrite);
            G.GetProcess().StartLogging(interval);

            // The settings fields are locked while logging so they keep matching what was passed
            // to Logger and StartLogging; ButtonStop_Click re-enables exactly this set.
            CheckboxOverwrite.IsEnabled = false;
            ButtonBrowse.IsEnabled = false;
            TextboxInterval.IsEnabled = false;
            TextboxMaximumFileSize.IsEnabled = false;
            ButtonStart.IsEnabled = false;
            ButtonStop.IsEnabled = true;
        }

        /// <summary>
        /// Stops logging and unlocks the same controls Start locked; the saved INI values are left
        /// as they are.
        /// </summary>
        private void ButtonStop_Click(object sender, RoutedEventArgs e)
        {
            G.GetProcess().StopLogging();

            CheckboxOverwrite.IsEnabled = true;
            ButtonBrowse.IsEnabled = true;
            TextboxInterval.IsEnabled = true;
            TextboxMaximumFileSize.IsEnabled = true;
            ButtonStart.IsEnabled = true;
            ButtonStop.IsEnabled = false;
        }

        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Close raises Closing, which cancels and hides, so this button only hides the window.
        /// </summary>
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        /// <summary>
        /// The select and unselect buttons change only checkboxes. _logEnabled and the text boxes
        /// follow at the window's next render, for example after the next UpdateLogValues call.
        /// </summary>
        private void ButtonSelectAllTemperature_Click(object sender, RoutedEventArgs e)
        {
            CheckboxTemperatureStatus.IsChecked = true;
            CheckboxBlockTemperature.IsChecked = true;
            CheckboxSampleTemperature.IsChecked = true;
            CheckboxStillTemperature.IsChecked = true;
            CheckboxSampleSetpoint.IsChecked = true;
            CheckboxStillSetpoint.IsChecked = true;
            CheckboxDrSetpoint.IsChecked = true;
            CheckboxSampleHeaterCurrent.IsChecked = true;
            CheckboxStillHeaterCurrent.IsChecked = true;
        }

        private void ButtonUnselectAllTemperature_Click(object sender, RoutedEventArgs e)
        {
            CheckboxTemperatureStatus.IsChecked = false;
            CheckboxBlockTemperature.IsChecked = false;
            CheckboxSampleTemperature.IsChecked = false;
            CheckboxStillTemperature.IsChecked = false;
            CheckboxSampleSetpoint.IsChecked = false;
            CheckboxStillSetpoint.IsChecked = false;
            CheckboxDrSetpoint.IsChecked = false;
            CheckboxSampleHeaterCurrent.IsChecked = false;
            CheckboxStillHeaterCurrent.IsChecked = false;
        }

        /// <summary>
        /// Covers the ten gas handling checkboxes, the same set read by ReadAllCheckboxes and shown
        /// by DisplayAll on that tab.
        /// </summary>
        private void ButtonSelectAllGasHandling_Click(object sender, RoutedEventArgs e)
        {
            CheckboxBypassValve.IsChecked = true;
            CheckboxSupplyValve.IsChecked = true;
            CheckboxTankIsolationValve.IsChecked = true;
            CheckboxOutletPressure.IsChecked = true;
            CheckboxForelinePressure.IsChecked = true;
            CheckboxDiaphragmPumpSpeed.IsChecked = true;
            CheckboxTurboPumpSpeed.IsChecked = true;
            CheckboxTurboPumpCurrent.IsChecked = true;
            CheckboxTurboPumpTemperature.IsChecked = true;
            CheckboxTurboPumpStatus.IsChecked = true;
        }

        private void ButtonUnselectAllGasHandling_Click(object sender, RoutedEventArgs e)
        {
            CheckboxBypassValve.IsChecked = false;
            CheckboxSupplyValve.IsChecked = false;
            CheckboxTankIsolationValve.IsChecked = false;
            CheckboxOutletPressure.IsChecked = false;
            CheckboxForelinePressure.IsChecked = false;
            CheckboxDiaphragmPumpSpeed.IsChecked = false;
            CheckboxTurboPumpSpeed.IsChecked = false;
            CheckboxTurboPumpCurrent.IsChecked = false;
            CheckboxTurboPumpTemperature.IsChecked = false;
            CheckboxTurboPumpStatus.IsChecked = false;
        }

        /// <summary>
        /// Covers the eight diagnostic checkboxes; ButtonUnselectAllDiagnostic_Click clears the
        /// same eight.
        /// </summary>
        private void ButtonSelectAllDiagnostic_Click(object sender, RoutedEventArgs e)
        {
            CheckboxSampleThermometerResistance.IsChecked = true;
            CheckboxSampleThermometerExcitation.IsChecked = true;
            CheckboxStillThermometerResistance.IsChecked = true;
            CheckboxStillThermometerExcitation.IsChecked = true;
            CheckboxStateId.IsChecked = true;
            CheckboxProbeSwitchState.IsChecked = true;
            CheckboxMagneticField.IsChecked = true;
            CheckboxChamberPressure.IsChecked = true;
        }

        private void ButtonUnselectAllDiagnostic_Click(object sender, RoutedEventArgs e)
        {
            CheckboxSampleThermometerResistance.IsChecked = false;
            CheckboxSampleThermometerExcitation.IsChecked = false;
            CheckboxStillThermometerResistance.IsChecked = false;
            CheckboxStillThermometerExcitation.IsChecked = false;
            CheckboxStateId.IsChecked = false;
            CheckboxProbeSwitchState.IsChecked = false;
            CheckboxMagneticField.IsChecked = false;
            CheckboxChamberPressure.IsChecked = false;
        }

        /// <summary>
        /// Cancelling the close and hiding keeps this instance, its message log and its settings
        /// alive, so AddMessageToMessageBox can show it again later.
        /// </summary>
        private void LoggingWindow_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }

        /// <summary>
        /// Runs on every render, which makes the checkboxes the source of truth for _logEnabled; an
        /// indeterminate checkbox counts as disabled because of the comparison with true.
        /// </summary>
        private void ReadAllCheckboxes()
        {
            this._logEnabled.TemperatureStatus = CheckboxTemperatureStatus.IsChecked == true;
            this._logEnabled.BlockTemperature = CheckboxBlockTemperature.IsChecked == true;
            this._logEnabled.SampleTemperature = CheckboxSampleTemperature.IsChecked == true;
            this._logEnabled.StillTemperature = CheckboxStillTemperature.IsChecked == true;
            this._logEnabled.SampleSetpoint = CheckboxSampleSetpoint.IsChecked == true;
            this._logEnabled.StillSetpoint = CheckboxStillSetpoint.IsChecked == true;
            this._logEnabled.DrSetpoint = CheckboxDrSetpoint.IsChecked == true;
            this._logEnabled.SampleHeaterCurrent = CheckboxSampleHeaterCurrent.IsChecked == true;
            this._logEnabled.StillHeaterCurrent = CheckboxStillHeaterCurrent.IsChecked == true;

            this._logEnabled.BypassValve = CheckboxBypassValve.IsChecked == true;
            this._logEnabled.SupplyValve = CheckboxSupplyValve.IsChecked == true;
            this._logEnabled.TankIsolationValve = CheckboxTankIsolationValve.IsChecked == true;
            this._logEnabled.OutletPressure = CheckboxOutletPressure.IsChecked == true;
            this._logEnabled.ForelinePressure = CheckboxForelinePressure.IsChecked == true;
            this._logEnabled.DiaphragmPumpSpeed = CheckboxDiaphragmPumpSpeed.IsChecked == true;
            this._logEnabled.TurboPumpSpeed = CheckboxTurboPumpSpeed.IsChecked == true;
            this._logEnabled.TurboPumpCurrent = CheckboxTurboPumpCurrent.IsChecked == true;
            this._logEnabled.TurboPumpTemperature = CheckboxTurboPumpTemperature.IsChecked == true;
            this._logEnabled.TurboPumpStatus = CheckboxTurboPumpStatus.IsChecked == true;

            this._logEnabled.SampleThermometerResistance = CheckboxSampleThermometerResistance.IsChecked == true;
            this._logEnabled.SampleThermometerExcitation = CheckboxSampleThermometerExcitation.IsChecked == true;
            this._logEnabled.StillThermometerResistance = CheckboxStillThermometerResistance.IsChecked == true;
            this._logEnabled.StillThermometerExcitation = CheckboxStillThermometerExcitation.IsChecked == true;
            this._logEnabled.StateId = CheckboxStateId.IsChecked == true;
            this._logEnabled.ProbeSwitchState = CheckboxProbeSwitchState.IsChecked == true;
            this._logEnabled.MagneticField = CheckboxMagneticField.IsChecked == true;
            this._logEnabled.ChamberPressure = CheckboxChamberPressure.IsChecked == true;
        }

        /// <summary>
        /// A disabled value is written as an empty string, so unchecking a box clears its text at
        /// the next render instead of leaving a stale number.
        /// </summary>
        private void DisplayAll()
        {
            // Only the page recorded in _selectedPage is refreshed. At G.NONE, before any data tab
            // has been chosen, nothing is written.
            if(this._selectedPage == G.TEMPERATURE)
            {
                // G.CombineTempStatusCodes joins the overall, sample and still status values into
                // the single text shown in this box.
                TextboxTemperatureStatus.Text = this._logEnabled.TemperatureStatus ? G.CombineTempStatusCodes(this._logData.TemperatureStatus, this._logData.SampleStatus, _logData.StillStatus) : "";
                TextboxBlockTemperature.Text = this._logEnabled.BlockTemperature ? String.Format("{0,5:F3}", this._logData.BlockTemperature) : "";
                TextboxSampleTemperature.Text = this._logEnabled.SampleTemperature ? String.Format("{0,6:F4}", this._logData.SampleTemperature) : "";
                TextboxStillTemperature.Text = this._logEnabled.StillTemperature ? String.Format("{0,6:F4}", this._logData.StillTemperature) : "";
                TextboxSampleSetpoint.Text = this._logEnabled.SampleSetpoint ? String.Format("{0,6:F4}", this._logData.SampleSetpoint) : "";
                TextboxStillSetpoint.Text = this._logEnabled.StillSetpoint ? String.Format("{0,6:F4}", this._logData.StillSetpoint) : "";
                TextboxDrSetpoint.Text = this._logEnabled.DrSetpoint ? String.Format("{0,6:F4}", this._logData.DrSetpoint) : "";
                TextboxSampleHeaterCurrent.Text = this._logEnabled.SampleHeaterCurrent ? String.Format("{0,5:F3}", this._logData.SampleHeaterCurrent) : "";
                TextboxStillHeaterCurrent.Text = this._logEnabled.StillHeaterCurrent ? String.Format("{0,5:F3}", this._logData.StillHeaterCurrent) : "";

                // Below 10.0 the four-decimal text is replaced with six decimals. For example,
                // 0.0123456 shows as "0.012346" instead of "0.0123", while 12.5 keeps "12.5000".
                if (this._logEnabled.SampleTemperature && this._logData.SampleTemperature < 10.0)
                {
                    TextboxSampleTemperature.Text = String.Format("{0,8:F6}", this._logData.SampleTemperature);
                }
                if (this._logEnabled.StillTemperature && this._logData.StillTemperature < 10.0)
                {
                    TextboxStillTemperature.Text = String.Format("{0,8:F6}", this._logData.StillTemperature);
                }
            }
            if(this._selectedPage == G.GAS_HANDLING)
            {
                TextboxBypassValve.Text = this._logEnabled.BypassValve ? G.ConvertValveStateToString(this._logData.BypassValve) : "";
                TextboxSupplyValve.Text = this._logEnabled.SupplyValve ? G.ConvertValveStateToString(this._logData.SupplyValve) : "";
                TextboxTankIsolationValve.Text = this._logEnabled.TankIsolationValve ? G.ConvertValveStateToString(this._logData.TankIsolationValve) : "";
                TextboxOutletPressure.Text = this._logEnabled.OutletPressure ? String.Format("{0,5:F3}", this._logData.OutletPressure) : "";
                TextboxForelinePressure.Text = this._logEnabled.ForelinePressure ? String.Format("{0,5:F3}", this._logData.ForelinePressure) : "";
                TextboxDiaphragmPumpSpeed.Text = this._logEnabled.DiaphragmPumpSpeed ? String.Format("{0,5:F3}", this._logData.DiaphragmPumpSpeed) : "";
                TextboxTurboPumpSpeed.Text = this._logEnabled.TurboPumpSpeed ? String.Format("{0,5:F3}", this._logData.TurboPumpSpeed) : "";
                TextboxTurboPumpCurrent.Text = this._logEnabled.TurboPumpCurrent ? String.Format("{0,5:F3}", this._logData.TurboPumpCurrent) : "";
                // F0 rounds to a whole number with no decimals.
                TextboxTurboPumpTemperature.Text = this._logEnabled.TurboPumpTemperature ? String.Format("{0,1:F0}", this._logData.TurboPumpTemperature) : "";
                TextboxTurboPumpStatus.Text = this._logEnabled.TurboPumpStatus ? G.ConvertPumpStatusToString(this._logData.TurboPumpStatus) : "";

            }
            if(this._selectedPage == G.DIAGNOSTIC)
            {
                // Resistances are rounded to whole numbers, and excitations show three decimals.
                TextboxSampleThermometerResistance.Text = this._logEnabled.SampleThermometerResistance ? String.Format("{0,1:F0}", this._logData.SampleThermometerResistance) : "";
                TextboxSampleThermometerExcitation.Text = this._logEnabled.SampleThermometerExcitation ? String.Format("{0,5:F3}", this._logData.SampleThermometerExcitation) : "";
                TextboxStillThermometerResistance.Text = this._logEnabled.StillThermometerResistance ? String.Format("{0,1:F0}", this._logData.StillThermometerResistance) : "";
                TextboxStillThermometerExcitation.Text = this._logEnabled.StillThermometerExcitation ? String.Format("{0,5:F3}", this._logData.StillThermometerExcitation) : "";
                TextboxStateId.Text = this._logEnabled.StateId ? G.ConvertStateIdToString(this._logData.StateId) : "";
                TextboxProbeSwitchState.Text = this._logEnabled.ProbeSwitchState ? G.ConvertProbeStateToString(this._logData.ProbeSwitchState) : "";
                TextboxMagneticField.Text = this._logEnabled.MagneticField ? String.Format("{0,4:F2}", this._logData.MagneticField) : "";
                TextboxChamberPressure.Text = this._logEnabled.ChamberPressure ? String.Format("{0,3:F1}", this._logData.ChamberPressure) : "";

                // Whenever GetDrStatus is nonzero, the hardware status string replaces the state
                // text. This happens even when the StateId checkbox is off, so the box is not
                // empty in that case.
                if (G.GetHw().GetDrStatus() != 0)
                {
                    TextboxStateId.Text = G.GetHw().GetStatusString();
                }
            }
        }
    }
}
