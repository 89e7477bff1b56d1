/*
 * Runs a polling loop on its own thread, about once a second. Each pass reads instrument values
 * through G.GetHw(), writes a log record when one is due, and pushes the values to the main and
 * logging dialogs. It also manages two behaviours: sending the sample temperature to G.GetMv()
 * while the block is cold, and commanding 300 K when the chamber fails to pump down during a cold
 * setpoint. The constructor reads the pressure limit and then starts the thread. StartLogging,
 * StopLogging, SaveNewTemperatureSetpoint and Kill only set fields that the loop reads on its next
 * pass.
 */
using System;
using System.Threading;



namespace DR_GUI
{
    public class BackgroundProcess
    {
        private const int SETCHAMBEROPEN = 1;
        private const int CHAMBERFAILURE = 15;

        /// <summary>
        /// Static, so constructing a second instance overwrites this reference with the newer
        /// thread.
        /// </summary>
        protected static Thread BackgroundThread;
        private bool _kill = false;
        private bool _loggingActive = false;
        private bool _timeToLog = false;
        private bool _sampleThermometerOk = false;
        private int _loggingInterval = 0;
        /// <summary>
        /// Counts failing chamber checks since monitoring was armed; reaching five triggers the 300
        /// K setpoint.
        /// </summary>
        private int _chamberErrorCount = 0;

        /// <summary>
        /// Time the next log record is due; WaitASecond compares against it after each sleep.
        /// </summary>
        private DateTime _nextTime = DateTime.Now;
        /// <summary>
        /// Remembers whether redirection is on, so CheckRedirect calls RedirectTemperature only
        /// when the state changes.
        /// </summary>
        private bool _temperatureRedirected = false;

        private LogData _logData = new LogData();
        private LogEnabled _logEnabled = new LogEnabled();
        private LogStrings _logStrings = new LogStrings();
        private double _userTemperatureSetpoint = 0.0;
        /// <summary>
        /// DateTime.MinValue means chamber monitoring is not armed.
        /// </summary>
        private DateTime _chamberCheckTime = DateTime.MinValue;
        private double _pressureLimit = 15.0;

        //===========================================
        //==============BackgroundProcess============
        //===========================================
        public BackgroundProcess()
        {

            string value = "";
            value = G.LoadIniParameter("Setup", "PressureLimit");
            // TryParse leaves 0 on failure, so a missing, unreadable or zero limit falls back to
            // 15.0, which is then written back. The INI keeps a point as the decimal separator
            // whatever the locale.
            double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out _pressureLimit);
            if (_pressureLimit == 0.0)
            {
                _pressureLimit = 15.0;
                G.SaveIniParameter("Setup", "PressureLimit", "15.0");
            }


            // The limit is read before the thread starts, because the loop can run CheckChamber
            // before the constructor returns.
            BackgroundThread = new Thread(Execute);
            BackgroundThread.Start();
        }

//===========================================
//===================StartLogging============
//===========================================
public void StartLogging(int loggingInterval)
{
_loggingInterval = loggingInterval;
// A due time of now makes the next WaitASecond set _timeToLog, so the first record is written
// within a second.
_nextTime = DateTime.Now; // cause an immediate save
_loggingActive = true;
}

//===========================================
//===================StopLogging=============
//===========================================
public void StopLogging()
{
_loggingActive = false;
}

//===========================================
//==================Kill=====================
//===========================================
public void Kill()
{
// Takes effect after the current sleep, so the loop ends within about a second.
_kill = true;
}

//===========================================
//==================SaveNewTemperatureSetpoint
//===========================================
public void SaveNewTemperatureSetpoint(double setpoint)
{
// Read by CheckChamber: 295 or more disables chamber monitoring, and a nonzero value below 20 arms
// it.
_userTemperatureSetpoint = setpoint;
}

//===========================================
//==================Execute==================
//===========================================
protected void Execute()
{
while(true)
{
if(WaitASecond())
return;

// Until the logging dialog exists, the loop only sleeps and reads nothing.
if(G.GetLoggingDlg() != null)
{
// see if logging was cancelled
G.GetLoggingDlg().GetLogEnabled(out _logEnabled);

// _logEnabled is refreshed just before this, so a change in the dialog applies to this pass's
// reads and log record.
AcquireData();

if(_loggingActive && _timeToLog)
{
Logger.WriteDatLog(_logData, _logEnabled);
}

// DR temperature redirection -----------------

if (_temperatureRedirected) 
{

// While redirected, the sample temperature and status are forwarded on every pass, not only on
// logging passes.
G.GetMv().SendTemperatureTo6000(_logData.SampleTemperature, _logData.SampleStatus);
}

G.GetMainDlg().UpdateState(_logData.StateId);
G.GetLoggingDlg().UpdateLogValues(_logData);

// check to see if temperature redirection is to be turned on or off
CheckRedirect();

// check to see if failure to pull vacuum is causing the chamber to stay open
CheckChamber();
}
}
}

//===========================================
//==================AcquireData==============
//===========================================
private void AcquireData()
{
// These four values are read on every pass, whatever page is shown; the thermometer result feeds
// CheckRedirect.
_sampleThermometerOk = G.GetHw().ReadSampleTemperature(out _logData.SampleTemperature);
G.GetHw().ReadSamplePidStatus(out _logData.SampleStatus);
G.GetHw().ReadBlockTemperature(out _logData.BlockTemperature);
G.GetHw().ReadStateId(out _logData.StateId);

// Each group is read only when its page is visible or a record is due, and then only the enabled
// items. Values not read keep their earlier contents in _logData.
if(G.GetLoggingDlg().GetSelectedPage()==G.TEMPERATURE || _timeToLog)
{
if(_logEnabled.TemperatureStatus)
{
G.GetHw().ReadTemperatureStatus(out _logData.TemperatureStatus);
G.GetHw().ReadStillPidStatus(out _logData.StillStatus);
}
if(_logEnabled.StillTemperature)
G.GetHw().ReadStillTemperature(out _logData.StillTemperature);

if(_logEnabled.SampleSetpoint)
G.GetHw().ReadSampleSetpoint(out _logData.SampleSetpoint);

if(_logEnabled.StillSetpoint)
G.GetHw().ReadStillSetpoint(out _logData.StillSetpoint);

if(_logEnabled.DrSetpoint)
G.GetHw().ReadDrSetpoint(out _logData.DrSetpoint);

if(_logEnabled.SampleHeaterCurrent)
G.GetHw().ReadSampleHeaterCurrent(out _logData.SampleHeaterCurrent);

if(_logEnabled.StillHeaterCurrent)
G.GetHw().ReadStillHeaterCurrent(out _logData.StillHeaterCurrent);
}
if (G.GetLoggingDlg().GetSelectedPage() == G.GAS_HANDLING || _timeToLog)
{
if(_logEnabled.BypassValve)
G.GetHw().ReadBypassValve(out _logData.BypassValve);

if (_logEnabled.SupplyValve)
G.GetHw().ReadSupplyValve(out _logData.SupplyValve);

if(_logEnabled.TankIsolationValve)
G.GetHw().ReadTankIsolationValve(out _logData.TankIsolationValve);

if (_logEnabled.OutletPressure)
G.GetHw().ReadOutletPressure(out _logData.OutletPressure);

if(_logEnabled.ForelinePressure)
G.GetHw().ReadForelinePressure(out _logData.ForelinePressure);

if (_logEnabled.DiaphragmPumpSpeed)
G.GetHw().ReadDiaphragmPumpSpeed(out _logData.DiaphragmPumpSpeed);

if(_logEnabled.TurboPumpSpeed)
G.GetHw().ReadTurboPumpSpeed(out _logData.TurboPumpSpeed);

if(_logEnabled.TurboPumpCurrent)
G.GetHw().ReadTurboPumpCurrent(out _logData.TurboPumpCurrent);

if(_logEnabled.TurboPumpTemperature)
G.GetHw().ReadTurboPumpTemperature(out _logData.TurboPumpTemperature);

if(_logEnabled.TurboPumpStatus)
G.GetHw().ReadTurboPumpStatus(out _logData.TurboPumpStatus);
}
if (G.GetLoggingDlg().GetSelectedPage() == G.DIAGNOSTIC || _timeToLog)
{
if(_logEnabled.SampleThermometerResistance)
G.GetHw().ReadSampleThermometerResistance(out _logData.SampleThermometerResistance);

if(_logEnabled.SampleThermometerExcitation)
G.GetHw().ReadSampleThermometerExcitation(out _logData.SampleThermometerExcitation);

if(_logEnabled.StillThermometerResistance)
G.GetHw().ReadStillThermometerResistance(out _logData.StillThermometerResistance);

if(_logEnabled.StillThermometerExcitation)
G.GetHw().ReadStillThermometerExcitation(out _logData.StillThermometerExcitation);

// The StateId flag controls the parent state read; the current StateId is already read every pass.
if(_logEnabled.StateId)
G.GetHw().ReadParentStateId(out _logData.ParentStateId);

if(_logEnabled.ProbeSwitchState)
G.GetHw().ReadProbeSwitchState(out _logData.ProbeSwitchState);

if(_logEnabled.MagneticField)
G.GetHw().ReadMagneticField(out _logData.MagneticField);

if(_logEnabled.ChamberPressure)
G.GetHw().ReadChamberPressure(out _logData.ChamberPressure);
}
}

//===========================================
//===================CheckRedirect===========
//===========================================
private void CheckRedirect()
{
double low;
double high;

G.GetHw().GetDrTempLimits(out low, out high);

if (_temperatureRedirected == false)
{
// Hysteresis: redirection turns on below a 20 K block and high, and turns off above a 21 K block
// or high + 0.1. For example, with high = 10, a sample at 10.05 stays redirected.
if(_logData.BlockTemperature < 20.0 && _sampleThermometerOk && _logData.SampleTemperature < high)
{
G.GetMv().RedirectTemperature(true);
_temperatureRedirected = true;
}
}
else
{
if(_logData.BlockTemperature > 21 || _sampleThermometerOk == false || _logData.SampleTemperature > high + 0.1)
{
G.GetMv().RedirectTemperature(false);
_temperatureRedirected = false;
}
}
}

//===========================================
//==================CheckChamber=============
//===========================================
private void CheckChamber()
{
int chamberAction = 0;
int commanded = 0;
double actual = 0;

if(_logData.StateId==6 || _userTemperatureSetpoint >= 295) // If instrument is in Automatic Regen or User Setpoint set at or above 295K, 
{                                                          // do not check chamber.
_chamberCheckTime = DateTime.MinValue;
_chamberErrorCount = 0;
return;
}
// Only actual is used below; commanded is filled but ignored.
G.GetMv().GetTemperature(ref actual, ref commanded);

// && binds tighter than ||, so this arms when a nonzero setpoint or a nonzero actual temperature
// is below 20. It only sets the start time when not yet armed.
if(_userTemperatureSetpoint!=0.0 && _userTemperatureSetpoint < 20.0 || actual != 0.0 && actual < 20.0)
{
if(_chamberCheckTime==DateTime.MinValue)
{
_chamberCheckTime = DateTime.Now;
_chamberErrorCount = 0;
return;
}
}

if (_chamberCheckTime == DateTime.MinValue)
return;

// Checks begin a minute after arming and then run on every pass. For example, after arming at t,
// failures at t+61 s through t+65 s reach the count of five.
if(DateTime.Now > _chamberCheckTime.AddMinutes(1.0))
{
G.GetHw().ReadChamberPressure(out _logData.ChamberPressure);
G.GetMv().GetChamber(ref chamberAction);
if((chamberAction==SETCHAMBEROPEN && _logData.ChamberPressure>_pressureLimit) || chamberAction == CHAMBERFAILURE)
{
_chamberErrorCount++;
// The count is not reset by a pass that neither fails nor shows an open chamber within the limit,
// so the five failures need not be consecutive.
if(_chamberErrorCount >= 5)
{
G.GetMv().SetTemperature(300, 10, 0);

if(_logData.ChamberPressure>_pressureLimit)
G.LogMessage(G.MESSAGE_WARNING, "CHAMBER PRESSURE TOO HIGH FOR COOL-DOWN.");

if(chamberAction==CHAMBERFAILURE)
G.LogMessage(G.MESSAGE_WARNING, "CHAMBER FAILURE - UNSAFE FOR COOL-DOWN.");

_chamberCheckTime = DateTime.MinValue;
_chamberErrorCount = 0;
}
}
// An open chamber within the limit disarms monitoring. If the setpoint or temperature is still
// below 20, the next pass re-arms and waits another minute.
if(chamberAction==SETCHAMBEROPEN && _logData.ChamberPressure<=_pressureLimit)
{
_chamberCheckTime = DateTime.MinValue;
_chamberErrorCount = 0;
}
}
}

//===========================================
//==================WaitASecond==============
//===========================================
private bool WaitASecond()
{
_timeToLog = false;
// Sleeps to just before the next clock second. At 250 ms past, it sleeps 749 ms, which keeps
// passes near one per second.
Thread.Sleep(999-DateTime.Now.Millisecond);

if(DateTime.Now >= _nextTime)
{
_timeToLog = true;
// The due time is measured from after the sleep. An interval of 10 logs every 10 s, and an
// interval of 0 logs on every pass.
_nextTime = DateTime.Now.AddSeconds(_loggingInterval);
}
return _kill;
}
}
} // namespace
