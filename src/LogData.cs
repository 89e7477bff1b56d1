/*
 * Holds plain data for logging. Under the same field names, LogData keeps one reading per source,
 * LogEnabled one flag and LogStrings one string, and MessageLogData collects message lines. The
 * reading fields match the Read* methods of HardwareBase by name and out type: int for status,
 * valve and state codes, and double for measurements. None of these types validates or converts
 * anything, and every field starts at its type's default of 0, false or null.
 */
namespace DR_GUI
{
    public class LogData
    {
        public int TemperatureStatus;
        /// <summary>
        /// These fields match the types of ReadSamplePidStatus and ReadStillPidStatus. LogEnabled
        /// and LogStrings have no members with these names, so code that walks all three classes
        /// field by field has to treat these two apart.
        /// </summary>
        public int SampleStatus;
        public int StillStatus;
        public double BlockTemperature;
        public double SampleTemperature;
        public double StillTemperature;
        public double SampleSetpoint;
        public double StillSetpoint;
        public double DrSetpoint;
        public double SampleHeaterCurrent;
        public double StillHeaterCurrent;

        public int    BypassValve;
        public int    SupplyValve;
        public int    TankIsolationValve;
        public double OutletPressure;
        public double ForelinePressure;
        public double DiaphragmPumpSpeed;
        public double TurboPumpSpeed;
        public double TurboPumpCurrent;
        public double TurboPumpTemperature; 
        public int TurboPumpStatus;

        public double SampleThermometerResistance;
        public double SampleThermometerExcitation;
        public double StillThermometerResistance;
        public double StillThermometerExcitation;

        public int ParentStateId;
        public int StateId;
        public int Event;
        public int ProbeSwitchState;

        public double MagneticField;
        public double ChamberPressure;
    }

    /// <summary>
    /// Every flag starts false, so each field stays off until code sets it.
    /// </summary>
    public class LogEnabled
    {
        public bool TemperatureStatus;
        public bool BlockTemperature;
        public bool SampleTemperature;
        public bool StillTemperature;
        public bool SampleSetpoint;
        public bool StillSetpoint;
        public bool DrSetpoint;
        public bool SampleHeaterCurrent;
        public bool StillHeaterCurrent;

        public bool BypassValve;
        public bool SupplyValve;
        public bool TankIsolationValve;
        public bool OutletPressure;
        public bool ForelinePressure;
        public bool DiaphragmPumpSpeed;
        public bool TurboPumpSpeed;
        public bool TurboPumpCurrent;
        public bool TurboPumpTemperature; 
        public bool TurboPumpStatus;

        public bool SampleThermometerResistance;
        public bool SampleThermometerExcitation;
        public bool StillThermometerResistance;
        public bool StillThermometerExcitation;

        public bool ParentStateId;
        public bool StateId;
        public bool Event;
        public bool ProbeSwitchState;

        public bool MagneticField;
        public bool ChamberPressure;
    }

    /// <summary>
    /// Every string starts as null, not empty, until it is assigned.
    /// </summary>
    public class LogStrings
    {
        public string TemperatureStatus;
        public string BlockTemperature;
        public string SampleTemperature;
        public string StillTemperature;
        public string SampleSetpoint;
        public string StillSetpoint;
        public string DrSetpoint;
        public string SampleHeaterCurrent;
        public string StillHeaterCurrent;

        public string BypassValve;
        public string SupplyValve;
        public string TankIsolationValve;
        public string OutletPressure;
        public string ForelinePressure;
        public string DiaphragmPumpSpeed;
        public string TurboPumpSpeed;
        public string TurboPumpCurrent;
        public string TurboPumpTemperature; 
        public string TurboPumpStatus;

        public string SampleThermometerResistance;
        public string SampleThermometerExcitation;
        public string StillThermometerResistance;
        public string StillThermometerExcitation;

        public string ParentStateId;
        public string StateId;
        public string Event;
        public string ProbeSwitchState;

        public string MagneticField;
        public string ChamberPressure;
    }

    /// <summary>
    /// Because this is an ObservableCollection, each AddLine raises CollectionChanged, so a list
    /// bound to it is told about every new line.
    /// </summary>
    public class MessageLogData : System.Collections.ObjectModel.ObservableCollection<MessageLogLine>
    {
        public void AddLine(string message)
        {
            Add(new MessageLogLine(message));
        }
    }

    public class MessageLogLine
    {
        /// <summary>
        /// Stores the message as given, null included; the property's setter lets the message be
        /// changed later.
        /// </summary>
        public MessageLogLine(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

}
