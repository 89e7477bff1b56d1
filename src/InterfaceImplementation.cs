using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows;

namespace DR_GUI
{
    /// <summary>
    /// COM-visible option object. With ClassInterfaceType.None, COM clients see only
    /// IWpfOptionInterface. The Guid is its class id, so changing it changes the identity clients
    /// use to create it.
    /// </summary>
    [ComVisible(true)]
    [Guid("FC2744EF-A2B7-4A73-BB23-1CC7EFC47727")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InterfaceImplementation : IWpfOptionInterface
    {
        /// <summary>
        /// Capacity of _wizardId and _wizardName. Wizard files beyond this count get no menu item.
        /// </summary>
        public const int MAX_WIZARDS = 100;

        #region Class Constructor and Destructor
        //constructor
        //*****public to make WIN32 option implementation happy***/
        public InterfaceImplementation()
        {
            // The host platform is detected by running process name: 0 none, 1 PPMS, 2 Dynacool, 3
            // MPMS3, 4 VersaLab. The first match in this chain wins if several are running.
            _mvType = 0; // unknown

            if (System.Diagnostics.Process.GetProcessesByName("PpmsMVu").Length > 0) { _mvType = G.PPMS; }
            else if (System.Diagnostics.Process.GetProcessesByName("Dynacool").Length > 0) { _mvType = G.DYNACOOL; }
            else if (System.Diagnostics.Process.GetProcessesByName("SquidVsm").Length > 0) { _mvType = G.MPMS3; }
            else if (System.Diagnostics.Process.GetProcessesByName("VersaLab").Length > 0) { _mvType = G.VERSALAB; }

            /*****************Init the DLO class pointers******************/
            // uses the PPMS MultiVu object for backward compatibility with existing option sequence files
            if (_mvType == G.PPMS)
            {
                // Mv is static, so the most recently constructed instance decides the MultiVu
                // object for the whole process.
                Mv = new PpmsMultiVu();
            }
            /*****************Init the DLO class pointers******************/
            // uses the Dynacool MultiVu object for backward compatibility with existing option sequence files
            if (_mvType == G.DYNACOOL)
            {
                Mv = new DynacoolMultiVu();
            }

            // Only PPMS and Dynacool get an Mv object. Any other type gets only this warning.
            if (_mvType == 0 ||
                   _mvType == G.MPMS3 ||
                   _mvType == G.VERSALAB)
            {
                MessageBox.Show("MultiVu platform not supported by this option.", "Dilution Refrigerator", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Background is created on every platform and is static, so all getters share one
            // instance.
            Background = new BackgroundProcess();
        }

        /// <summary>
        /// The static getters below give other classes the shared objects. Each returns null until
        /// the constructor or InstallEx has assigned it.
        /// </summary>
        public static MultiVu GetMultiVu()
        {
            return Mv;
        }

        public static MainWindow GetMainWindow()
        {
            return MainDlg;
        }

        public static LoggingWindow GetLoggingWindow()
        {
            return LoggingDlg;
        }

        public static BackgroundProcess GetBackgroundProcess()
        {
            return Background;
        }

        public static HardwareBase GetHardware()
        {
            return Hw;
        }

        public static IntPtr GetMultiVuWindow()
        {
            return _mvWindowHandle;
        }

        public static int GetOptionHandle()
        {
            return _hOption;
        }

        ~InterfaceImplementation()
        {
            // Nothing to do (we don't release any handles)
        }
        #endregion

        #region Storing Parameters in an INI file

        // retrieves a string from the specified section in an initialization file
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private extern static int GetPrivateProfileString(
            string lpAppName,  // pointer to section name
            string lpKeyName,  // pointer to key name
            string lpDefault,  // pointer to default string
            System.Text.StringBuilder lpReturnedString, // pointer to destination buffer
            int nSize,  // size of destination buffer
            string lpFileName);  // pointer to initialization filename


        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern
           long WritePrivateProfileString(string section,
            string key, string val,
            string filePath);

        /// <summary>
        /// Reads DR.ini from this assembly's folder, not from the host's working directory. A
        /// missing section or key returns the empty default.
        /// </summary>
        public static string LoadIniParameter(string section, string keyname)
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(1000);
            string thisExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            thisExePath = System.IO.Path.GetDirectoryName(thisExePath);
            thisExePath = thisExePath + @"\DR.ini";
            // The result is cut to nSize - 1 characters, so values over 999 characters are
            // truncated. nSize must stay equal to the StringBuilder capacity.
            GetPrivateProfileString(section, keyname, "", buffer, 1000, thisExePath);
            return buffer.ToString();
        }

        /// <summary>
        /// Writes to the same DR.ini path that LoadIniParameter reads.
        /// </summary>
        public static void SaveIniParameter(string section, string keyname, string parameter)
        {
            string thisExePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            thisExePath = System.IO.Path.GetDirectoryName(thisExePath);
            thisExePath = thisExePath + @"\DR.ini";
            WritePrivateProfileString(section, keyname, parameter, thisExePath);
        }

        #endregion

        #region IWPFOptionInterface Implementation

        // saves datafile
        public int SubmitDatafile(string szDatafilePath, int mode)
        {
            return 0;
        }

        // this is a message received from the multivu main window
        public bool CommandMessage(
             // message handler for menu item
             long messageId,
             // specifies the message ID of the menu item
             long wparam,
             long lParam)
        // parameter supplied by MultiVu at run-time
        {
            int w = 0;
            string script = "";
            // message for dialog to pop up

            if (messageId == _mainDialogId && MainDlg != null)
            {
                // Show is called first, then WindowState is forced to Normal, so a minimized
                // dialog comes back into view.
                MainDlg.Show();
                MainDlg.WindowState = System.Windows.WindowState.Normal; // was SW_RESTORE, but this restores to Normal state
            }

            // message to display logging dialog
            if (messageId == _logDrDataId && LoggingDlg != null)
            {
                LoggingDlg.Show();
            }

            // message for dialog to pop up
            if (messageId == _statusCalculatorId && StatusCalculatorDlg != null)
            {
                StatusCalculatorDlg.Show();
            }

            // AddWizardsToMultiVu fills the IDs and names at the same index, so _wizardId[w]
            // belongs to _wizardName[w]. Unused slots hold 0.
            for (w = 0; w < _wizardId.Length; w++)
            {
                // message for dialog to pop up
                if (messageId == _wizardId[w])
                {
                    // Runs the macro file that gave this menu item its name, from the same Wizards
                    // folder that was scanned at install. For example, "Cooldown" becomes "<option
                    // path>\Wizards\Cooldown.bas".
                    script = G.GetOptionPath() + "\\Wizards\\" + _wizardName[w] + ".bas";
                    G.GetMv().RunMacro(script);
                }
            }

            if (messageId == _helpAboutId)
            {
                // creates a window object and binds it to the MV_wind window
                AboutWindow dlg = new AboutWindow();
                // Making the host window the owner keeps the About dialog tied to it while
                // ShowDialog blocks.
                System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(dlg);
                wih.Owner = _mvWindowHandle;
                dlg.ShowDialog();
            }
            // Reports true whether or not any menu ID matched.
            return true;
        }

        // Function to install option. Must perfrom the following.
        // 1. Register the option interface
        // 2. Register menu items.
        // 3. Create the dialog of the option
        public bool Install(
            int optHandle, // volume or MultiVu window handle
            int mainWndHandle, // main MultiVu window handle
            int bSimulating) // flag true if option hardware is simulating
        {
            // Install is InstallEx with canSimFlags set to 0.
            return InstallEx(optHandle, mainWndHandle, bSimulating, 0);
        }

        // function to uninstall option must perform the following.
        // 1. UnRegister any menu items.
        // 2. Destroy the xfer window
        // 3. Destroy the dialog
        public bool UnInstall()
        {
            Int32 w = 0;

            // Order matters: background work stops first, then the temperature redirects are
            // dropped, then dialogs close, then menu items are removed. The COM release comes last
            // because every earlier step calls through Mv.
            Background.Kill();

            // clear/losse MultiVu object
            Mv.RedirectTemperature(false);
            Mv.RedirectTemperatureSetpoint(false);

            // Destroy the option dialog
            StatusCalculatorDlg.Close();
            LoggingDlg.Close();
            MainDlg.ReallyClose();

            // unregister menu items
            for (w = 0; w < _wizardId.Length; w++)
            {
                // An ID of 0 marks a slot that AddWizardsToMultiVu never filled.
                if (_wizardId[w] != 0)
                {
                    Mv.DeleteMenuItem(_hOption, "&Utilities,DR,Wizards," + _wizardName[w], _wizardId[w]);
                }
            }
            Mv.DeleteMenuItem(_hOption, "&Utilities,DR,Wizards", _wizardMenuId);
            Mv.DeleteMenuItem(_hOption, "&Utilities,DR,Status Calculator...", _statusCalculatorId);
            Mv.DeleteMenuItem(_hOption, "&Utilities,DR,Log DR Data...", _logDrDataId);
            Mv.DeleteMenuItem(_hOption, "&Utilities,DR", _drMenuId);
            Mv.DeleteMenuItem(_hOption, "&Help,About Dilution Refrigerator...", _helpAboutId);
            Mv.DeleteMenuItem(_hOption, "&Instrument,Dilution Refrigerator... ", _mainDialogId);

            // This must stay last, because after ReleaseCom the Mv wrapper can no longer reach the
            // host.
            Mv.ReleaseCom();

            return true;
        }

        // Hidden Option Configure Dialog
        public bool Configure()
        {
            return true;
        }

        // This function must initiate execution of a sequence measurement.
        // This function must not block!. MultiVu will immediately call "QueryAbort"
        // to check whether the measurement is completed.
        public int RunSequenceMeasurement( // custom measurment to be run
             int hMeasure, // measure handle to custom measurement used to AbortMeasure, QueryAbort & DataProvider
             string cmdStr) // sequence command string to be executed by the option
        {
            return 0;
        }

        // function called to abort a sequence measurement.
        // This function may block until measurement is finished if bQuery is true.
        // MultiVu will use a 30 second timeout for this function in this case.
        public int AbortMeasurement(
             // custom measurement to be aborted
             int hMeasure, // measure handle to custom measurement
             int bQuery)// Query or Blocking flag
        {
            return 1;
        }

        // function to check if custom measurement is finished (blocking or non-blocking)
        public int QueryAbort(
             // the custom measurment to be checked
             int hMeasure)// measure handle to custom measurement
        {
            return 1;
        }

        // function used to destroy any lingering sequence editor command  
        public int DestroySeqCmd(
             int hMeasure, // measure handle to custom measurement
             int hSeqCmd) // unique sequence measure handle
        {
            return 1;
        }

        // function to parse sequence command. This must be implemented if the option
        // allows its command to be loaded into sequence editor
        public int ParseCommandString(
             // parses command string
             int hMeasure, // measure handle to custom measurement
             int hSeqCmd, // unique sequence measure handle
             string cmdStr) // command string
        {
            return 0;
        }

        // returns execution string
        public string GetEditorString(
             // retrieves the sequence editor string
             int hMeasure, // measure handle to custom measurement
             int hSeqCmd) // unique sequence measure handle
        {
            return "";
        }

        public string GetFileString(
             // retrieves the file string
             int hMeasure, // measure handle to custom measurement
             int hSeqCmd) // unique sequence measure handle
        {
            return "";
        }

        // returns toolbar string
        public string GetToolbarString(
            // retrieves the toolbar string
             int hMeasure, // measures handle to custom measurement
             int hSeqCmd) // unique sequence measure handle
        {
            return "";
        }

        // edits a sequence command
        public int EditSeqCommand(
             int hMeasure, // measure handle to custom measurement
             int hSeqCmd) // unique sequence measure handle
        {
            return 0;
        }

        // called by the sequence measure dialog to request information on sequence
        // command prior to sequence execution.
        public int GetClassItem(
             int hMeasure, // measure handle to custom measurement
             int lMode, // mode ie (SMEQ_CMD_ABORT,SMEQ_CHK_PARAM,SMEQ_CMD_XFER_FINISHED etc)
             int hSeqCmd) // unique sequence measure handle
        {
            return 0;
        }

        // function to initialise any parameters with a sequence command to
        // default values.
        public int InitParams(
             int hMeasure, // measure handle to custom measurement
             int hSeqCmd) // unique sequence measure handle
        {
            return 1;
        }
        #endregion

        #region Implementation-specific methods

        /// <summary>
        /// Setup order: store the handles, create the hidden logging window, pick real or simulated
        /// hardware, initialise it, then redirect setpoints, add menus and create the remaining
        /// dialogs. _hOption must be set before any menu call.
        /// </summary>
        public bool InstallEx(
             // main install (dynamic library option module install function)
             int optHandle, // volume or MultiVu window handle
             int mainWndHandle, // main MultiVu window handle
             int bSimulating, // flag true if option hardware is simulating
             long canSimFlags) // flags indicating sim status of various components if bSimulating==2 (bit1==Dr,bit2==Intf,bit3==Sam,bit4==Pid)
        {
            // store the option handle
            _hOption = optHandle;

            // convert our persistent storage of the int MultiVu main window handle into a true Windows handle
            _mvWindowHandle = (IntPtr)mainWndHandle;

            // find the MultiVu window object
            System.Windows.Interop.WindowInteropHelper wih = null;

            // creates a window object and binds it to the MV_wind window
            LoggingDlg = new LoggingWindow(true);  // true to start hidden. won't show until menu item checerked
            // Each dialog is owned by the MultiVu main window so it stays with that window.
            wih = new System.Windows.Interop.WindowInteropHelper(LoggingDlg);
            wih.Owner = _mvWindowHandle;

            /*****************Init the DLO class pointers******************/
            if (bSimulating == 0) { Hw = new HardwareReal(); }
            else { Hw = new HardwareSim(); }

            /*****************init hardware**************************/
            if (!Hw.Init())
            {
                // If hardware init fails, the status is shown, the background process and log
                // window are shut down and COM is released. No menus or further dialogs are
                // created.
                string status = Hw.GetStatusString();
                MessageBox.Show(status, "Dilution Refrigerator", MessageBoxButton.OK, MessageBoxImage.Hand);
                // kill the background procses
                Background.Kill();
                // close the log file
                LoggingDlg.Close();
                Mv.ReleaseCom();
                return true;
            }

            // Temperature setpoints are redirected to this option only after the hardware has
            // initialised.
            Mv.RedirectTemperatureSetpoint(true);

            // Each call stores the host-assigned ID in its field. CommandMessage matches on these
            // IDs and UnInstall deletes by them. A parent menu such as "&Utilities,DR" is added
            // before its children.
            Mv.AddMenuItem(_hOption, "&Instrument,Dilution Refrigerator...", ref _mainDialogId);
            Mv.AddMenuItem(_hOption, "&Help,About Dilution Refrigerator...", ref _helpAboutId);

            //Utilities>DR>...
            Mv.AddMenuItem(_hOption, "&Utilities,DR", ref _drMenuId);
            Mv.AddMenuItem(_hOption, "&Utilities,DR,Log DR Data...", ref _logDrDataId);
            Mv.AddMenuItem(_hOption, "&Utilities,DR,Status Calculator...", ref _statusCalculatorId);
            AddWizardsToMultiVu();

            // create the controller dialog but hide it until "Instrument->DR" is clicked
            if (_mvType == G.MPMS3)
            {
                // On MPMS3 the main dialog is created hidden. On all other types it is
                // shown.
                MainDlg = new MainWindow(true);  // startHidden = true
            }
            else
            {
                MainDlg = new MainWindow(false);
            }
            wih = new System.Windows.Interop.WindowInteropHelper(MainDlg);
            wih.Owner = _mvWindowHandle;

            StatusCalculatorDlg = new StatusCalculatorWindow(true);
            wih = new System.Windows.Interop.WindowInteropHelper(StatusCalculatorDlg);
            wih.Owner = _mvWindowHandle;

            // A completed install reports success.
            return _mvType != 0;
        }
        #endregion

        #region Configure (temp & field) methods

        /// <summary>
        /// A setpoint is accepted in either of two bands from the hardware, [lowestTemp,
        /// lowestMaxTemp] or [higherTemperatureRangeLow, higherTemperatureRangeHigh]. For example,
        /// with bands 0.01–1.0 and 1.5–300, the values 0.5 and 2.0 pass while 1.2 and 400 are
        /// rejected.
        /// </summary>
        public int SetTemperature(double temp, double rate, int mode)
        {
            double lowestTemp, lowestMaxTemp;
            Hw.GetDrTempLimits(out lowestTemp, out lowestMaxTemp);
            double higherTemperatureRangeLow, higherTemperatureRangeHigh;
            Hw.GetHiTempLimits(out higherTemperatureRangeLow, out higherTemperatureRangeHigh);

            if ((temp < lowestTemp) || ((temp > lowestMaxTemp) && (temp < higherTemperatureRangeLow)) || (temp > higherTemperatureRangeHigh))
            {
                // A rejected setpoint posts WM_SETPOINT_WARNING to the dummy window and returns 0
                // without touching the hardware.
                G.PostMessage((uint)(int)G.GetDummyWindow().Handle, G.WM_SETPOINT_WARNING, 0, 0);
                return 0;
            }
            // For example, a rate of 25 is sent as 10. Rates of 10 or less pass unchanged.
            if (rate > 10)
            {
                rate = 10;
            }  // restrict the rate to something that the PID loop can support
            Hw.SetTemperature(temp, rate, mode);
            // Only accepted setpoints are saved, so a rejected value never replaces the stored
            // one.
            G.GetProcess().SaveNewTemperatureSetpoint(temp);
            return 0;  // not really an error indication
        }

        public int GetTemperature(out double temp, out long state)
        {
            int heatSwitch = 0;

            // The reported state comes from the sample PID heat-switch status, converted to a
            // MultiVu temperature state.
            Hw.ReadSamplePidStatus(out heatSwitch);
            state = G.ConvertDrPidStatusToMvTempStatus(heatSwitch);

            Hw.ReadSampleTemperature(out temp);
            return 0;
        }

        #endregion

        #region Wizard-related methods
        /// <summary>
        /// Adds one menu item per *.bas file in the option's Wizards folder, named after the file,
        /// up to MAX_WIZARDS. GetFiles throws if the folder does not exist, and its ordering is not
        /// guaranteed.
        /// </summary>
        private void AddWizardsToMultiVu()
        {
            string path = "";
            System.IO.DirectoryInfo dir = null;
            System.IO.FileInfo[] wizardFiles = null;  // Getting Wizard files
            int file = 0, filesCount = 0;

            path = G.GetOptionPath() + "\\Wizards";
            dir = new System.IO.DirectoryInfo(path);
            wizardFiles = dir.GetFiles("*.bas");

            // limit number of wizards
            filesCount = wizardFiles.Length;
            if (filesCount > MAX_WIZARDS)
                filesCount = MAX_WIZARDS;

            Mv.AddMenuItem(_hOption, "&Utilities,DR,Wizards,", ref _wizardMenuId);

            for (file = 0; file < filesCount; file++)
            {
                // Strips the four-character ".bas" extension, so "Cooldown.bas" becomes
                // "Cooldown".
                _wizardName[file] = wizardFiles[file].Name.Remove(wizardFiles[file].Name.Length - 4);
                Mv.AddMenuItem(_hOption, "&Utilities,DR,Wizards," + _wizardName[file], ref _wizardId[file]);
            }

        }
        #endregion

        /// <summary>
        /// These fields are static and shared by every instance. The constructor and InstallEx
        /// assign them.
        /// </summary>
        protected static MultiVu Mv = null;
        protected static BackgroundProcess Background = null;
        protected static HardwareBase Hw = null;

        protected static MainWindow MainDlg;                         // pointer to the controller dialog
        protected static LoggingWindow LoggingDlg;                   // pointer to the logging dialog
        protected static StatusCalculatorWindow StatusCalculatorDlg; // pointer to the Status Calculator dialog

        // multivu type, default to unknown
        private readonly int _mvType;

        // holds the DR option handle for menu handling
        private static int _hOption;

        /// <summary>
        /// Host main window handle, used as the owner of every dialog this option creates.
        /// </summary>
        private static IntPtr _mvWindowHandle;

        //private variables for holding menu item IDs
        private int _mainDialogId;
        private int _logDrDataId;
        private int _statusCalculatorId;
        private int _helpAboutId;
        private int _drMenuId;

        /// <summary>
        /// Indexed in parallel with _wizardName. A slot left at 0 has no menu item.
        /// </summary>
        private int[] _wizardId = new int[MAX_WIZARDS];
        private int _wizardMenuId;
        private string[] _wizardName = new string[MAX_WIZARDS];
    }
}
