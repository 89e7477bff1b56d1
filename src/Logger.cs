using System;

using System.IO;


using System.Reflection;



namespace DR_GUI

{
	/// <summary>
	/// Two logs: a diagnostic .dat file that rolls over by size, and Messages.txt beside this
	/// assembly. All state is static and shared by every caller.
	/// </summary>
	public static class Logger

	{

	/// <summary>
	/// Logger function to create the data log file
	/// </summary>
	/// <param name="fileName">Name of file to write to</param>
	/// <param name="maxFileSize">Maximum size of the file</param>
	/// <param name="overWrite">Overwrite permisions, true if allowed otherwise false</param>
	public static void SetupDatLog(string fileName, int maxFileSize, bool overWrite)
	{

		_logFileName = fileName;

		// Stored in units of 1000 bytes. BackupDatFileIfNeeded compares against _maxFileSize *
		// 1000, so 500 allows 500,000 bytes.
		_maxFileSize = maxFileSize;

		// Check to see if we need to create a new file

		if (overWrite == true || File.Exists(_logFileName) == false)
		{
			// An existing file is kept and appended to unless overWrite is set. CreateDatFile
			// truncates and writes a fresh header.
			CreateDatFile();
		}

	} // End SetupDatLog



		/// <summary>
		/// Logger function to create and write to the Log file
		/// </summary>
		/// <param name="logData">Log Data</param>
		/// <param name="logEnabled">Log enabled permisions</param>
		public static void WriteDatLog(LogData logData, LogEnabled logEnabled)
		{
			// Disabled columns still emit their comma, so every row keeps 28 fields in the
			// header's order. A column added or moved here must also change the header in
			// CreateDatFile.
			string outString = "";
			// The time column is right-aligned in 10 characters with 2 decimals. For example,
			// 12345.678 becomes "  12345.68".
			double timeStamp = G.GetMv().GetTimeStamp();
			StreamWriter logFile = null;

			// Backup the file if it is too big
			BackupDatFileIfNeeded();

			// Write Time string
			outString = String.Format("{0,10:F2}", timeStamp);

			// String writters
			outString = outString + (logEnabled.TemperatureStatus == true ? "," + G.CombineTempStatusCodes(logData.TemperatureStatus, logData.SampleStatus, logData.StillStatus) : ",");
			// The widths are minimums only. Longer values widen the field and are never cut.
			outString = outString + (logEnabled.BlockTemperature == true ? String.Format(",{0,5:F3}", logData.BlockTemperature) : ",");
			outString = outString + (logEnabled.SampleTemperature == true ? String.Format(",{0,7:F6}", logData.SampleTemperature) : ",");
			outString = outString + (logEnabled.StillTemperature == true ? String.Format(",{0,7:F6}", logData.StillTemperature) : ",");
			outString = outString + (logEnabled.SampleSetpoint == true ? String.Format(",{0,6:F4}", logData.SampleSetpoint) : ",");
			outString = outString + (logEnabled.StillSetpoint == true ? String.Format(",{0,6:F4}", logData.StillSetpoint) : ",");
			outString = outString + (logEnabled.DrSetpoint == true ? String.Format(",{0,6:F4}", logData.DrSetpoint) : ",");
			outString = outString + (logEnabled.SampleHeaterCurrent == true ? String.Format(",{0,5:F3}", logData.SampleHeaterCurrent) : ",");
			outString = outString + (logEnabled.StillHeaterCurrent == true ? String.Format(",{0,5:F3}", logData.StillHeaterCurrent) : ",");
			outString = outString + (logEnabled.BypassValve == true ? String.Format(",{0:D1}", logData.BypassValve) : ",");
			outString = outString + (logEnabled.SupplyValve == true ? String.Format(",{0:D1}", logData.SupplyValve) : ",");
			outString = outString + (logEnabled.TankIsolationValve == true ? String.Format(",{0:D1}", logData.TankIsolationValve) : ",");
			outString = outString + (logEnabled.OutletPressure == true ? String.Format(",{0,5:F3}", logData.OutletPressure) : ",");
			outString = outString + (logEnabled.ForelinePressure == true ? String.Format(",{0,5:F3}", logData.ForelinePressure) : ",");
			outString = outString + (logEnabled.DiaphragmPumpSpeed == true ? String.Format(",{0,5:F3}", logData.DiaphragmPumpSpeed) : ",");
			outString = outString + (logEnabled.TurboPumpSpeed == true ? String.Format(",{0,5:F3}", logData.TurboPumpSpeed) : ",");
			outString = outString + (logEnabled.TurboPumpCurrent == true ? String.Format(",{0,5:F3}", logData.TurboPumpCurrent) : ",");
			// F0 rounds to a whole number, so 41.6 is written as 42.
			outString = outString + (logEnabled.TurboPumpTemperature == true ? String.Format(",{0,1:F0}", logData.TurboPumpTemperature) : ",");
			outString = outString + (logEnabled.TurboPumpStatus == true ? String.Format(",{0:D1}", logData.TurboPumpStatus) : ",");
			outString = outString + (logEnabled.SampleThermometerResistance == true ? String.Format(",{0,1:F0}", logData.SampleThermometerResistance) : ",");
			outString = outString + (logEnabled.SampleThermometerExcitation == true ? String.Format(",{0,5:F3}", logData.SampleThermometerExcitation) : ",");
			outString = outString + (logEnabled.StillThermometerResistance == true ? String.Format(",{0,1:F0}", logData.StillThermometerResistance) : ",");
			outString = outString + (logEnabled.StillThermometerExcitation == true ? String.Format(",{0,5:F3}", logData.StillThermometerExcitation) : ",");
			outString = outString + (logEnabled.ProbeSwitchState == true ? String.Format(",{0:D1}", logData.ProbeSwitchState) : ",");
			outString = outString + (logEnabled.MagneticField == true ? String.Format(",{0,4:F2}", logData.MagneticField) : ",");
			outString = outString + (logEnabled.ChamberPressure == true ? String.Format(",{0,3:F1}", logData.ChamberPressure) : ",");
			outString = outString + (logEnabled.StateId == true ? "," + G.CombineDrStates(logData.ParentStateId, logData.StateId) : ",");

			//Write to file

			try
			{
				// The file is opened and closed for each row, so it is never held open when a
				// rollover moves it. Write failures drop the row silently, and the file is closed.
				using (logFile = File.AppendText(_logFileName))
				{
					logFile.WriteLine(outString);
					logFile.Flush();
				}
			}
			catch { }

		} // End WriteDatLog



		/// <summary>
		///  Message Log writing function
		/// </summary>
		/// <param name="message">Message to be written</param>
		public static void WriteMessageLog(string message)
		{
			StreamWriter logFile = null;

			// Build the message file name if it has not been set yet
			if (_messageFileName == "")
			{
				_messageFileName = Assembly.GetExecutingAssembly().Location;
				_messageFileName = Path.GetDirectoryName(_messageFileName);
				_messageFileName = _messageFileName + "\\Messages.txt";
			}

			// Write message log

			try
			{
				// Failures are ignored, so logging never throws to the caller; the file is closed.
				using (logFile = File.AppendText(_messageFileName))
				{
					logFile.WriteLine(message);
					logFile.Flush();
				}
			}
			catch { }

		} // End WriteMessageLog



		/// <summary>
		/// Create Dat file function
		/// </summary>
		private static void CreateDatFile()
		{
			StreamWriter logFile = null;
			string Line;
			double timeStamp = G.GetMv().GetTimeStamp();
			DateTime dt = DateTime.Now;

			// CreateText truncates any existing file. It sits outside any try, so errors reach the
			// caller.
			logFile = File.CreateText(_logFileName);
			logFile.WriteLine("[Header]");
			logFile.WriteLine("; Copyright 2004, Example Instruments, Inc. All rights reserved.");
			logFile.WriteLine("TITLE, PPMS DR Option Diagnostic Log File");

			// Records the instrument timestamp with 8 decimals, plus the local date and time in
			// the current culture's short formats.
			Line = "FILEOPENTIME, " + String.Format("{0,10:F8}", timeStamp) + ", " + dt.ToShortDateString() + ", " + dt.ToShortTimeString();
			logFile.WriteLine(Line);

			logFile.WriteLine("BYAPP, Dilution Refrigerator, 1.0");

			logFile.WriteLine("DATATYPE, TIME, 1");
			logFile.WriteLine("[Data]");

			// The column titles must stay in the same order as the fields WriteDatLog writes.
			Line = "Time (sec), Temp. Status (code), Block Temp. (K), Sample Temp. (K), Still Temp. (K), Sample Setpoint (K), ";
			Line = Line + "Still Setpoint (K), DR Setpoint (K), Sample Htr. Curr. (uA), Still Htr. Curr. (uA), Bypass Valve (code), ";
			Line = Line + "Supply Valve (code), Tank Iso. Valve (code), Outlet Press. (Torr), ";
			Line = Line + "Foreline Press. (Torr), Diaphragm Pump Speed (%), Turbo Pump Speed (kRPM), Turbo Pump Curr. (mA), ";
			Line = Line + "Turbo Pump Temp. (C), Turbo Pump Status (code), Sample Therm. Resist. (Ohm), Sample Therm. Curr. Ex. (uA), ";
			Line = Line + "Still Therm. Resist. (Ohm), Still Therm. Curr. Ex. (uA), Probe Switch State (code), Magnetic Field (Oersted), ";
			Line = Line + "Chamber Pressure (Torr), State ID(code)";

			logFile.WriteLine(Line);

			logFile.Flush();
			logFile.Close();

		} // End CreateDatFile



		private static void BackupDatFileIfNeeded()
		{
			FileInfo fInfo = null;
			string Name = "";
			string FName = "";
			int FNum = 0;

			fInfo = new FileInfo(_logFileName);

			// Rolls over only when the file is strictly larger than the limit.
			if (fInfo.Length > _maxFileSize * 1000)
			{
				// Drops a 4-character extension. For example, "Run.dat" becomes "Run", and the
				// backups are "Run001.DAT", "Run002.DAT" and so on.
				Name = _logFileName.Remove(_logFileName.Length - 4);
				// Takes the first free number from 001 to 999.
				for (FNum = 1; FNum <= 999; FNum++)
				{
					FName = Name + String.Format("{0:D3}", FNum) + ".DAT";
					if (File.Exists(FName) == false)
						break;
				}
				// If all 999 names exist, the loop ends with FNum at 1000 and FName still naming
				// 999. That backup is deleted and reused.
				if (FNum == 1000)
					File.Delete(FName);
				File.Move(_logFileName, FName);
				// Starts a new file with the header, so each rolled file stands alone.
				CreateDatFile();
			}

		} // End BackupDatFileIfNeeded



		private static string _logFileName = "";

		private static string _messageFileName = "";

		private static int _maxFileSize = 0;

	} // End Class
} // End Namespace
