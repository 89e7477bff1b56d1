/*
 * Gathers the option's shared codes (hardware types, views, window messages, temperature, pump and
 * vacuum status values, and state-machine ids) and its static helpers in one class. Most accessors
 * forward to InterfaceImplementation, so callers reach the windows, hardware, MultiVu and ini
 * settings through G without holding references. LogMessage sends each message two ways: a
 * cleaned, timestamped line to the logging window when one exists, and a labelled line to
 * Logger.WriteMessageLog. The Convert and Combine methods turn the codes defined here into display
 * text, or into the compact strings Logger.WriteDatLog writes. Each converter falls back to a
 * visible placeholder for values it does not list.
 */
using System;


using System.Runtime.InteropServices;



namespace DR_GUI

{
	/// <summary>
	/// Static class, so it has no instances; DummyWindow is its only field that is not a constant.
	/// </summary>
	public static class G

   {

	#region Constants

		// Option types

		public const int PPMS = 1;

		public const int DYNACOOL = 2;

		public const int MPMS3 = 3;

		public const int VERSALAB = 4;



		// Application views

		public const int NONE = 0;

		public const int TEMPERATURE = 1;

		public const int GAS_HANDLING = 2;

		public const int DIAGNOSTIC = 3;



		// Messages

		public const int WM_NEW_TEMPERATURE_SETPOINT = (0x0400 + 1);  // BackgroundProcess says Main hwnd

		/// <summary>
		/// Both message ids are offsets from 0x0400, the Win32 WM_USER base, which keeps them in
		/// the range reserved for application-defined messages.
		/// </summary>
		public const int WM_SETPOINT_WARNING = (0x0400 + 2);



	// === System Temp Status ===
		public const int SYS_TEMP_UNKNOWN = 0;
		/// <summary>
		/// These codes skip 3, 4, 8, 9, 11 and 12, so treat them as separate labels rather than a
		/// range; ConvertMvTempStatusToString reports any unlisted value as invalid.
		/// </summary>
		public const int SYS_TEMP_STABLE = 1;
		public const int SYS_TEMP_TRACKING = 2;
		public const int SYS_TEMP_NEAR = 5;
		public const int SYS_TEMP_CHASING = 6;
		public const int SYS_TEMP_FILLING = 7;
		public const int SYS_TEMP_STANDBY = 10;
		public const int SYS_TEMP_DISABLED = 13;
		public const int SYS_TEMP_IMPEDANCE_FAILURE = 14;
		public const int SYS_TEMP_FAILURE = 15;



		// === DR PID Status ===
		public const int DR_TEMP_UNKNOWN = 0;
		/// <summary>
		/// The DR codes run without gaps from 0 to 8, and ConvertDrPidStatusToMvTempStatus maps
		/// each of them onto the SYS_TEMP set above.
		/// </summary>
		public const int DR_TEMP_UNPLUGGED = 1;
		public const int DR_TEMP_STANDBY = 2;
		public const int DR_TEMP_CHASING = 3;
		public const int DR_TEMP_TRACKING = 4;
		public const int DR_TEMP_NEAR = 5;
		public const int DR_TEMP_STABLE = 6;
		public const int DR_TEMP_DIAGNOSTIC = 7;
		public const int DR_TEMP_FAILURE = 8;

		// === Turbo Pump Status ===

		public const int PUMP_STOP = 0;
		/// <summary>
		/// Pump codes run from 0 to 6; ConvertPumpStatusToString prints anything else as "???"
		/// followed by the number.
		/// </summary>
		public const int PUMP_WAITING = 1;
		public const int PUMP_STARTING = 2;
		public const int PUMP_AUTO_TUNING = 3;
		public const int PUMP_BRAKING = 4;
		public const int PUMP_NORMAL = 5;
		public const int PUMP_FAIL = 6;

		// === HighVacuumRoutine States ===

		public const int GGC_STAT_UNKNOWN = 0;
		/// <summary>
		/// Values 12 and 13 are skipped in this set, so a value's order here does not match a
		/// contiguous index.
		/// </summary>
		public const int GGC_STAT_PURGED = 1;
		public const int GGC_STAT_VENTED = 2;
		public const int GGC_STAT_SEALED = 3;
		public const int GGC_STAT_PURGING = 4;
		public const int GGC_STAT_VENTING_SEALING = 5;
		public const int GGC_STAT_PREHIVAC = 6;
		public const int GGC_STAT_HIVAC = 7;
		public const int GGC_STAT_PUMPING_CONTINUOUS = 8;
		public const int GGC_STAT_VENTING_CONTINUOUS = 9;
		public const int GGC_STAT_CIRCULATING = 10;
		public const int GGC_STAT_CRYO_REGENED = 11;
		public const int GGC_STAT_HIVAC_ERROR = 14;
		public const int GGC_STAT_GENERAL_FAILURE = 15;



		// ===DrStateMachine Id's===
		public const int DrServiceStoppedId = -1;
		/// <summary>
		/// All ids from -1 to 53 are unique. Both ConvertStateIdToString and
		/// ConvertStateIdToShortString compare a state against every one of them, so a new id needs
		/// a branch in each method or it prints as "Invalid State (n)".
		/// </summary>
		public const int RootId = 0;
		public const int InitCommId = 1;
		public const int InitTcmCommId = 2;
		public const int InitGhmCommId = 3;
		public const int WaitForModuleId = 4;
		public const int StandbyId = 5;
		public const int ProbeOutId = 6;
		public const int ProbeInId = 7;
		public const int DrStandbyId = 8;
		public const int GhmStandbyId = 9;
		public const int CollectMixtureId = 10;
		public const int CommErrorId = 11;
		public const int OperationalId = 12;
		public const int IdleId = 13;
		public const int ControllingId = 14;
		public const int InitId = 15;
		public const int SleepEngineId = 16;



		// Composite States
		public const int WaitOnRootId = 17;
		public const int BootstrapingDCoolId = 18;
		public const int CondenseForDilutionId = 19;
		public const int CondenseForEvapId = 20;
		public const int CondenseMixtureId = 21;
		public const int DCoolPumpStableId = 22;
		public const int DCoolReversibleWarmId = 23;
		public const int DCoolSetTpSpeedId = 24;
		public const int DCoolWaitForCondId = 25;
		public const int DCoolWaitForTPid = 26;
		public const int DilutionCoolingId = 27;
		public const int DistillMixtureId = 28;
		public const int DrNotReadyId = 29;
		public const int ECoolPumpStableId = 30;
		public const int ECoolReversibleWarmId = 31;
		public const int ECoolSetTpSpeedId = 32;
		public const int ECoolWaitForTPid = 33;
		public const int EvaporativeCoolingId = 34;
		public const int GoTo20KId = 35;
		public const int GoToHighVacId = 36;
		public const int HighTempControlId = 37;
		public const int HighTempId = 38;
		public const int HighToLowTempId = 39;
		public const int LowTempId = 40;
		public const int ProbeWarmId = 41;
		public const int TcCirculateHe4StateId = 42;
		public const int WaitForHardwareId = 43;
		public const int WaitForHighVacId = 44;
		public const int WaitForLowTempId = 45;
		public const int WaitForRoomTempId = 46;
		public const int WaitForVentTempId = 47;
		public const int WaitingForDCoolId = 48;
		public const int WarmingUpProbeId = 49;
		public const int CirculateHe4Id = 50;
		public const int SetTemperatureTargetId = 51;
		public const int TestTcmBridgeId = 52;
		public const int DisconnectedCableId = 53;



		// Severity Levels for the AddMessageToMessageBox method

		// of the LoggingWindow class.

		public const int MESSAGE_INFO = 0;

		/// <summary>
		/// LogMessage uses these values to pick the file label. Any other number is passed to the
		/// logging window unchanged and gets the INFO label in the file.
		/// </summary>
		public const int MESSAGE_WARNING = 1;

		public const int MESSAGE_ERROR = 2;

		public const int MESSAGE_FATAL_ERROR = 3;

		public const int MESSAGE_INSTRUCTIONAL = 4;

		public const int MESSAGE_DEBUG = 5;
	#endregion



	#region Globals
		/// <summary>
		/// Public and writable, but only the static constructor assigns it; GetDummyWindow returns
		/// this same object.
		/// </summary>
		public static DummyWindowClass DummyWindow;
	#endregion



		/// <summary>
		/// Runs once, before the first use of any non-constant member of G. Reading a const does
		/// not trigger it, because constant values are built into the caller.
		/// </summary>
		static G()
		{
			// The window is created and hidden at once, so it exists for every later caller
			// without ever being shown.
			DummyWindow = new DummyWindowClass();
			DummyWindow.Hide();
		}



	#region API Functions

		/// <summary>
		/// Win32 SendMessage delivers the message to the window procedure and waits until it is
		/// processed, returning that procedure's result; the handle and parameters are declared as
		/// uint here.
		/// </summary>
		[DllImport("user32.dll")]



		public static extern int SendMessage(uint hWnd,  // handle of destination window

			uint msg,    // message to send

			uint wParam, // first message parameter

			uint lParam  // second message parameter

			);



		/// <summary>
		/// Win32 PostMessage only queues the message on the target window's thread and returns at
		/// once, so the caller gets no result from the handler.
		/// </summary>
		[DllImport("user32.dll")]

		public static extern int PostMessage(uint hWnd, uint msg, uint wParam, uint lParam);

	#endregion



	#region Utility Functions



		/// <summary>
		/// Each of these accessors forwards the call on every use without caching, so callers
		/// always get whatever InterfaceImplementation currently returns, including null if it has
		/// nothing.
		/// </summary>
		public static MultiVu GetMv()
		{
			return InterfaceImplementation.GetMultiVu();
		}
		public static MainWindow GetMainDlg()
		{
			return InterfaceImplementation.GetMainWindow();
		}
		public static LoggingWindow GetLoggingDlg()
		{
			return InterfaceImplementation.GetLoggingWindow();
		}
		public static BackgroundProcess GetProcess()
		{
			return InterfaceImplementation.GetBackgroundProcess();
		}
		public static HardwareBase GetHw()
		{
			return InterfaceImplementation.GetHardware();
		}
		public static IntPtr GetMvWindow()
		{
			return InterfaceImplementation.GetMultiVuWindow();
		}
		public static int GetOptionHandle()
		{
			return InterfaceImplementation.GetOptionHandle();
		}
		/// <summary>
		/// Ini reads and writes are pure pass-throughs; section and key names go through unchanged.
		/// </summary>
		public static string LoadIniParameter(string section, string keyname)
		{
			return InterfaceImplementation.LoadIniParameter(section, keyname);
		}
		public static void SaveIniParameter(string section, string keyname, string parameter)
		{
			InterfaceImplementation.SaveIniParameter(section, keyname, parameter);
		}
		public static DummyWindowClass GetDummyWindow()
		{
			return DummyWindow;
		}



		/// <summary>
		/// Builds two strings from one message. The window copy has its first {...} span removed
		/// and a time prefix added. The file copy keeps the raw text behind a time prefix and a
		/// fixed-width severity label.
		/// </summary>
		public static void LogMessage(int severity, string message)
		{
			string typeString = "INFO:    ";
			string messageLocal = "";
			string fileMessage = "";
			// A null message becomes empty for the window line. The file line concatenates the
			// original, and a null in a string concatenation adds nothing.
			if (message != null)
				messageLocal = message;
			// Removes the first '{' through the first '}' after it, inclusive, for the window text
			// only. For example, "Set {id=4} done" becomes "Set  done".
			int openBracket = messageLocal.IndexOf('{');
			// Searching from openBracket + 1 finds only a '}' after the '{'. With no '{' the
			// search starts at 0, but the check below rejects the span. A '{' in the last position
			// gives a start equal to the length, which returns -1.
			int closeBracket = messageLocal.IndexOf('}', openBracket + 1);
			if (openBracket > -1 && closeBracket > -1 && messageLocal.Length > 0)
				messageLocal = messageLocal.Remove(openBracket, closeBracket - openBracket + 1);
			DateTime dt = System.DateTime.Now;
			// The "G" format is the short date plus long time in the current culture, so its text
			// depends on the machine's regional settings.
			messageLocal = dt.ToString("G") + "  " + messageLocal;

			// The logging window may not exist yet, for example during startup; in that case only
			// the file gets the message. The window is looked up twice, once for the check and
			// once for the call.
			if (GetLoggingDlg() != null)
			{
				GetLoggingDlg().AddMessageToMessageBox(severity, messageLocal);
			}

			// Each test overwrites typeString, and none matches an unknown severity, so that case
			// keeps the "INFO:" default set above.
			if (severity == MESSAGE_INFO)
				typeString = "INFO:    ";
			if (severity == MESSAGE_WARNING)
				typeString = "WARNING: ";
			if (severity == MESSAGE_ERROR)
				typeString = "ERROR:   ";
			if (severity == MESSAGE_FATAL_ERROR)
				typeString = "FATAL:   ";
			if (severity == MESSAGE_INSTRUCTIONAL)
				typeString = "INSTR:   ";
			if (severity == MESSAGE_DEBUG)
				typeString = "DEBUG:   ";
			// The clock is read again, so near a second boundary the file time can differ from the
			// window time by one second. The raw message is used, so braces are kept in the file.
			fileMessage = System.DateTime.Now.ToString("G") + "  " + typeString + message;
			Logger.WriteMessageLog(fileMessage);
		} 



		/// <summary>
		/// Returns the folder of the running assembly. Logger.WriteMessageLog builds its
		/// Messages.txt path from the same location.
		/// </summary>
		public static string GetOptionPath()
		{
			string returnString = "";
			returnString = System.Reflection.Assembly.GetExecutingAssembly().Location;
			returnString = System.IO.Path.GetDirectoryName(returnString);
			return returnString;
		}



		/// <summary>
		/// Translates a DR PID code into the SYS_TEMP scale: DR_TEMP_DIAGNOSTIC (7) becomes
		/// SYS_TEMP_DISABLED (13), and DR_TEMP_UNPLUGGED (1) becomes SYS_TEMP_IMPEDANCE_FAILURE
		/// (14). DR_TEMP_UNKNOWN and any unlisted value both fall to SYS_TEMP_UNKNOWN.
		/// </summary>
		public static int ConvertDrPidStatusToMvTempStatus(int drStatus)
		{
			if (drStatus == DR_TEMP_UNPLUGGED)
			{
				return SYS_TEMP_IMPEDANCE_FAILURE;
			}
			else if (drStatus == DR_TEMP_STANDBY)
			{
				return SYS_TEMP_STANDBY;
			}
			else if (drStatus == DR_TEMP_CHASING)
			{
				return SYS_TEMP_CHASING;
			}
			else if (drStatus == DR_TEMP_TRACKING)
			{
				return SYS_TEMP_TRACKING;
			}
			else if (drStatus == DR_TEMP_NEAR)
			{
				return SYS_TEMP_NEAR;
			}
			else if (drStatus == DR_TEMP_STABLE)
			{
				return SYS_TEMP_STABLE;
			}
			else if (drStatus == DR_TEMP_DIAGNOSTIC)
			{
				return SYS_TEMP_DISABLED;
			}
			else if (drStatus == DR_TEMP_FAILURE)
			{
				return SYS_TEMP_FAILURE;
			}
			else
			{
				return SYS_TEMP_UNKNOWN;
			}
		}



 		/// <summary>
 		/// "D1" sets a minimum of one digit and never truncates, so (1, 6, 13) gives "1.6.13" and a
 		/// negative code keeps its sign. Logger.WriteDatLog writes this string as the temperature
 		/// status column.
 		/// </summary>
 		public static string CombineTempStatusCodes(int systemStatus, int sampleStatus, int stillStatus)
		{
			string newString;

			newString = String.Format("{0:D1}", systemStatus) + "." + String.Format("{0:D1}", sampleStatus) + "." + String.Format("{0:D1}", stillStatus);
			return newString;
		}



		/// <summary>
		/// "D2" pads each id to at least two digits: (12, 5) gives "12.05", and DrServiceStoppedId
		/// (-1) gives "-01". Logger.WriteDatLog writes this as the state id column.
		/// </summary>
		public static string CombineDrStates(int parentState, int state)
		{
			string newString = String.Format("{0:D2}", parentState) + "." + String.Format("{0:D2}", state);
			return newString;
		}



		/// <summary>
		/// Only 0 and 1 have names; any other value, including a negative one, shows as "???".
		/// </summary>
		public static string ConvertValveStateToString(int state)
		{
			string retStr = "???";

			if (state == 0)
				retStr = "Closed";
			if (state == 1)
				retStr = "Open";

			return retStr;
		}



		/// <summary>
		/// Uses the same 0/1 scheme as the valve text, with "???" for every other value.
		/// </summary>
		public static string ConvertProbeStateToString(int state)
		{
			string retStr = "???";

			if (state == 0)
				retStr = "Probe Out";
			if (state == 1)
				retStr = "Probe In";

			return retStr;
		}



		/// <summary>
		/// Unlisted codes, such as 3, return "Invalid Status (3)", so a bad value stays visible in
		/// the text instead of being shown as Unknown.
		/// </summary>
		public static string ConvertMvTempStatusToString(int status)
		{
			if (status == G.SYS_TEMP_UNKNOWN)
				return "Unknown";
			else if (status == G.SYS_TEMP_STABLE)
				return "Stable";
			else if (status == G.SYS_TEMP_TRACKING)
				return "Tracking";
			else if (status == G.SYS_TEMP_NEAR)
				return "Near";
			else if (status == G.SYS_TEMP_CHASING)
				return "Chasing";
			else if (status == G.SYS_TEMP_FILLING)
				return "Filling/emptying reservoir";
			else if (status == G.SYS_TEMP_STANDBY)
				return "Standby";
			else if (status == G.SYS_TEMP_DISABLED)
				return "Temperature control disabled";
			else if (status == G.SYS_TEMP_IMPEDANCE_FAILURE)
				return "Can't complete request, impedance failure";
			else if (status == G.SYS_TEMP_FAILURE)
				return "General failure";
			else
				return "Invalid Status (" + String.Format("{0:D1}", status) + ")";
		}



		/// <summary>
		/// Covers every DR code from 0 to 8; a value outside that range prints as "Invalid Status
		/// (n)".
		/// </summary>
		public static string ConvertDrPidStatusToString(int status)
		{
			if (status == G.DR_TEMP_UNKNOWN)
				return "Unknown";
			else if (status == G.DR_TEMP_UNPLUGGED)
				return "Unplugged";
			else if (status == G.DR_TEMP_STANDBY)
				return "Standby";
			else if (status == G.DR_TEMP_CHASING)
				return "Chasing";
			else if (status == G.DR_TEMP_TRACKING)
				return "Tracking";
			else if (status == G.DR_TEMP_NEAR)
				return "Near";
			else if (status == G.DR_TEMP_STABLE)
				return "Stable";
			else if (status == G.DR_TEMP_DIAGNOSTIC)
				return "Diagnostic";
			else if (status == G.DR_TEMP_FAILURE)
				return "Failure";
			else
				return "Invalid Status (" + String.Format("{0:D1}", status) + ")";
		}



		/// <summary>
		/// Unlike the status converters, the fallback here starts with "???" rather than "Invalid
		/// Status".
		/// </summary>
		public static string ConvertPumpStatusToString(int status)
		{
			if (status == G.PUMP_STOP)
				return "Stop";
			else if (status == G.PUMP_WAITING)
				return "Waiting";
			else if (status == G.PUMP_STARTING)
				return "Starting";
			else if (status == G.PUMP_AUTO_TUNING)
				return "Auto-tuning";
			else if (status == G.PUMP_BRAKING)
				return "Braking";
			else if (status == G.PUMP_NORMAL)
				return "Normal";
			else if (status == G.PUMP_FAIL)
				return "Fail";
			else
				return "??? (" + String.Format("{0:D1}", status) + ")";
		}



		/// <summary>
		/// Returns the full description for every id from DrServiceStoppedId to
		/// DisconnectedCableId; an id not listed returns "Invalid State (n)".
		/// </summary>
		public static string ConvertStateIdToString(int state)
		{
			if (state == G.DrServiceStoppedId)
				return "DR Service STOPPED";
			else if (state == G.RootId)
				return "Root";
			else if (state == G.InitCommId)
				return "Initializing Comunication";
			else if (state == G.InitTcmCommId)
				return "Initializing TCM";
			else if (state == G.InitGhmCommId)
				return "Initializing GHM";
			else if (state == G.WaitForModuleId)
				return "Waiting for Module";
			else if (state == G.StandbyId)
				return "Standby";
			else if (state == G.ProbeOutId)
				return "Probe Out";
			else if (state == G.ProbeInId)
				return "Probe In";
			else if (state == G.DrStandbyId)
				return "DR Standby";
			else if (state == G.GhmStandbyId)
				return "GHM Standby";
			else if (state == G.CollectMixtureId)
				return "Collecting Mixture";
			else if (state == G.CommErrorId)
				return "Communication Error";
			else if (state == G.OperationalId)
				return "Operational";
			else if (state == G.IdleId)
				return "Idle";
			else if (state == G.ControllingId)
				return "Controlling";
			else if (state == G.InitId)
				return "Initializing";
			else if (state == G.SleepEngineId)
				return "State Engine Sleeping";

			else if (state == G.WaitOnRootId)
				return "Waiting on Root";
			else if (state == G.BootstrapingDCoolId)
				return "Bootstrapping Dilution Cooling";
			else if (state == G.CondenseForDilutionId)
				return "Condensing for Dilution Cooling";
			else if (state == G.CondenseForEvapId)
				return "Condensing for Evaporative Cooling";
			else if (state == G.CondenseMixtureId)
				return "Condensing Mixture";
			else if (state == G.DCoolPumpStableId)
				return "Dilution Cooling Pump Stable";
			else if (state == G.DCoolReversibleWarmId)
				return "Dilution Cooling Reverible Warm";
			else if (state == G.DCoolSetTpSpeedId)
				return "Dilution Cooling Set Pump Speed";
			else if (state == G.DCoolWaitForCondId)
				return "Dilution Cooling Waiting for Condensing";
			else if (state == G.DCoolWaitForTPid)
				return "Dilution Cooling Waiting for Pump";
			else if (state == G.DilutionCoolingId)
				return "Dilution Cooling";
			else if (state == G.DistillMixtureId)
				return "Distilling Mixture";
			else if (state == G.DrNotReadyId)
				return "DR Not Ready";
			else if (state == G.ECoolPumpStableId)
				return "Evaporative Cooling Pump Stable";
			else if (state == G.ECoolReversibleWarmId)
				return "Evaporative Cooling Reverible Warm";
			else if (state == G.ECoolSetTpSpeedId)
				return "Evaporative Cooling Set Pump Speed";
			else if (state == G.ECoolWaitForTPid)
				return "Evaporative Cooling Waiting for Pump";
			else if (state == G.EvaporativeCoolingId)
				return "Evaporative Cooling";
			else if (state == G.GoTo20KId)
				return "Going to 20K";
			else if (state == G.GoToHighVacId)
				return "Going to Hi-vac";
			else if (state == G.HighTempControlId)
				return "High Temp Control";
			else if (state == G.HighTempId)
				return "High Temp";
			else if (state == G.HighToLowTempId)
				return "High to Low Temp";
			else if (state == G.LowTempId)
				return "Low Temp";
			else if (state == G.ProbeWarmId)
				return "Probe Warm";
			else if (state == G.TcCirculateHe4StateId)
				return "TC Circulating He4";
			else if (state == G.WaitForHardwareId)
				return "Waiting for Hardware";
			else if (state == G.WaitForHighVacId)
				return "Waiting for Hi-vac";
			else if (state == G.WaitForLowTempId)
				return "Waiting for Low Temp";
			else if (state == G.WaitForRoomTempId)
				return "Waiting for Room Temp";
			else if (state == G.WaitForVentTempId)
				return "Waiting for Vent Temp";
			else if (state == G.WaitingForDCoolId)
				return "Waiting for Dilution Cooling";
			else if (state == G.WarmingUpProbeId)
				return "Warming up Probe";
			else if (state == G.CirculateHe4Id)
				return "Circulating He4";
			else if (state == G.SetTemperatureTargetId)
				return "Set Temperature Target";
			else if (state == G.TestTcmBridgeId)
				return "Test TCM Bridge";
			else if (state == G.DisconnectedCableId)
				return "Disconnected Cable";
			else
				return "Invalid State (" + String.Format("{0:D1}", state) + ")";
		}



		/// <summary>
		/// Gives the same text as ConvertStateIdToString, except that groups of sub-states share
		/// one label. The three communication-init ids all read "Initializing Hardware". The
		/// dilution sub-states read "Dilution Cooling" and the evaporative ones read "Evaporative
		/// Cooling". CondenseMixtureId and WaitingForDCoolId keep their own text.
		/// </summary>
		public static string ConvertStateIdToShortString(int state)
		{
			if (state == G.DrServiceStoppedId)
				return "DR Service STOPPED";
			else if (state == G.RootId)
				return "Root";
			else if (state == G.InitCommId)
				return "Initializing Hardware";
			else if (state == G.InitTcmCommId)
				return "Initializing Hardware";
			else if (state == G.InitGhmCommId)
				return "Initializing Hardware";
			else if (state == G.WaitForModuleId)
				return "Waiting for Module";
			else if (state == G.StandbyId)
				return "Standby";
			else if (state == G.ProbeOutId)
				return "Probe Out";
			else if (state == G.ProbeInId)
				return "Probe In";
			else if (state == G.DrStandbyId)
				return "DR Standby";
			else if (state == G.GhmStandbyId)
				return "GHM Standby";
			else if (state == G.CollectMixtureId)
				return "Collecting Mixture";
			else if (state == G.CommErrorId)
				return "Communication Error";
			else if (state == G.OperationalId)
				return "Operational";
			else if (state == G.IdleId)
				return "Idle";
			else if (state == G.ControllingId)
				return "Controlling";
			else if (state == G.InitId)
				return "Initializing";
			else if (state == G.SleepEngineId)
				return "State Engine Sleeping";

			else if (state == G.WaitOnRootId)
				return "Waiting on Root";
			else if (state == G.BootstrapingDCoolId)
				return "Dilution Cooling";
			else if (state == G.CondenseForDilutionId)
				return "Dilution Cooling";
			else if (state == G.CondenseForEvapId)
				return "Evaporative Cooling";
			else if (state == G.CondenseMixtureId)
				return "Condensing Mixture";
			else if (state == G.DCoolPumpStableId)
				return "Dilution Cooling";
			else if (state == G.DCoolReversibleWarmId)
				return "Dilution Cooling";
			else if (state == G.DCoolSetTpSpeedId)
				return "Dilution Cooling";
			else if (state == G.DCoolWaitForCondId)
				return "Dilution Cooling";
			else if (state == G.DCoolWaitForTPid)
				return "Dilution Cooling";
			else if (state == G.DilutionCoolingId)
				return "Dilution Cooling";
			else if (state == G.DistillMixtureId)
				return "Distilling Mixture";
			else if (state == G.DrNotReadyId)
				return "DR Not Ready";
			else if (state == G.ECoolPumpStableId)
				return "Evaporative Cooling";
			else if (state == G.ECoolReversibleWarmId)
				return "Evaporative Cooling";
			else if (state == G.ECoolSetTpSpeedId)
				return "Evaporative Cooling";
			else if (state == G.ECoolWaitForTPid)
				return "Evaporative Cooling";
			else if (state == G.EvaporativeCoolingId)
				return "Evaporative Cooling";
			else if (state == G.GoTo20KId)
				return "Going to 20K";
			else if (state == G.GoToHighVacId)
				return "Going to Hi-vac";
			else if (state == G.HighTempControlId)
				return "High Temp Control";
			else if (state == G.HighTempId)
				return "High Temp";
			else if (state == G.HighToLowTempId)
				return "High to Low Temp";
			else if (state == G.LowTempId)
				return "Low Temp";
			else if (state == G.ProbeWarmId)
				return "Probe Warm";
			else if (state == G.TcCirculateHe4StateId)
				return "TC Circulating He4";
			else if (state == G.WaitForHardwareId)
				return "Waiting for Hardware";
			else if (state == G.WaitForHighVacId)
				return "Waiting for Hi-vac";
			else if (state == G.WaitForLowTempId)
				return "Waiting for Low Temp";
			else if (state == G.WaitForRoomTempId)
				return "Waiting for Room Temp";
			else if (state == G.WaitForVentTempId)
				return "Waiting for Vent Temp";
			else if (state == G.WaitingForDCoolId)
				return "Waiting for Dilution Cooling";
			else if (state == G.WarmingUpProbeId)
				return "Warming up Probe";
			else if (state == G.CirculateHe4Id)
				return "Circulating He4";
			else if (state == G.SetTemperatureTargetId)
				return "Set Temperature Target";
			else if (state == G.TestTcmBridgeId)
				return "Test TCM Bridge";
			else if (state == G.DisconnectedCableId)
				return "Disconnected Cable";
			else
				return "Invalid State (" + String.Format("{0:D1}", state) + ")";
		}

	#endregion
   }
}
