/*
 * Drives a native temperature-control library through P/Invoke and maps its calls onto the
 * HardwareBase interface. Init first probes the library with one read, then replaces the base
 * limits with values from the library and its configuration, and registers a static callback that
 * forwards the library's log events to G.LogMessage. Most Read* methods pick an index constant,
 * call one of four Diag getters, and widen the float or uint result; a few read through G.GetMv()
 * instead. ReadParentStateId is the only place that updates _status and _lastStatus, which
 * GetDrStatus, GetStatusString and ReadStateId then read, so their results depend on when it last
 * ran.
 */
using System;
using System.Runtime.InteropServices;

namespace DR_GUI
{
    public class HardwareReal : HardwareBase
    {
        /// <summary>
        /// The library calls back through this signature for log events; Cdecl has to match how the
        /// library invokes it, or the stack would be left unbalanced on return.
        /// </summary>
        [ UnmanagedFunctionPointer(CallingConvention.Cdecl) ]
        protected delegate void LogEventCallbackDelegateType(int nodeId, int severity, string errorString);

        //---Services DLL-------------------------------------------------------
        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_StartStateMachine();

        /// <summary>
        /// Each import binds by entry name to DRTempStateMachine.dll with Cdecl. The runtime loads
        /// the library on the first call, not at construction, which is why Init wraps its first
        /// read in a try.
        /// </summary>
        [DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int fnDRTempCtrl_StopStateMachine();

        [DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int fnDRTempCtrl_SendSignal(int signal);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_ShutdownStateMachine();

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_SetLogEventHandler([ MarshalAs(UnmanagedType.FunctionPtr) ] LogEventCallbackDelegateType logEventCallback);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_SetTemperatureTarget(float target, float rate, byte approachMode);

        /// <summary>
        /// Target, rate and mode come back through out parameters; the int result is the library's
        /// status code, one of the VI_ values below.
        /// </summary>
        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_GetTemperatureTarget(out float target, out float rate, out byte approachMode);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_GetTemperatureReadback(out float temp, out double timeStamp);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_GetTempControlStatus(out int status);

        /// <summary>
        /// The order is maxima first, then minima, with one byte for the maximum approach mode in
        /// between; Init passes its locals in this same order.
        /// </summary>
        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_GetTempLimits(out float maxSetPoint, out float maxRate, out byte maxAppMode, out float minSetPoint, out float minRate);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_DiagGetTemperature(int thermNo, out float temp);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_DiagGetPower(int heaterNo, out float power);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_DiagGetPressure(int pressureNo, out float pressure);

        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_DiagGetState(int stateNo, out uint state);

        /// <summary>
        /// Fills buffer with the named parameter's raw bytes and sets parType; Init treats type 1
        /// as an eight-byte double at the start of the buffer.
        /// </summary>
        [ DllImport("DRTempStateMachine.dll", CallingConvention = CallingConvention.Cdecl) ]
        private static extern int fnDRTempCtrl_GetConfigParameter(string name, out int parType, byte[] buffer, long bufferLength);

        //----------------------------------------------------------------------

        protected static LogEventCallbackDelegateType LogEventCallbackDelegate;

        /// <summary>
        /// Indexes for fnDRTempCtrl_DiagGetTemperature, which serves thermometers, setpoints and
        /// resistances, told apart only by this number. Each group below restarts at 0, so an index
        /// is meaningful only with its own Diag function.
        /// </summary>
        private const int SampleThermometer     = 0;
        private const int StillThermometer      = 1;
        private const int SampleTempSetpoint    = 2;
        private const int StillTempSetpoint     = 3;
        private const int TurboPumpTemperature  = 4;
        private const int SampleThermResistance = 5;
        private const int StillThermResistance  = 6;
        private const int SampleHeaterResistance= 7;
        private const int StillHeaterResistance = 8;

        /// <summary>
        /// Indexes for fnDRTempCtrl_DiagGetPower, which this class also uses to read heater
        /// currents, thermometer excitation and turbo pump current.
        /// </summary>
        private const int SampleSpPower         = 0;
        private const int StillSpPower          = 1;
        private const int SampleMeasPower       = 2;
        private const int StillMeasPower        = 3;
        private const int TurboPumpPower        = 4;
        private const int SampleThermExc        = 5;
        private const int StillThermExc         = 6;
        private const int SampleHeaterCurrent   = 7;
        private const int StillHeaterCurrent    = 8;
        private const int TurboPumpCurrent      = 9;

        /// <summary>
        /// Indexes for fnDRTempCtrl_DiagGetPressure; both pump speeds are read through this
        /// pressure call as well.
        /// </summary>
        private const int ForelinePressure      = 0;
        private const int OutletPressure        = 1;
        private const int DiaphragmPumpSpeed    = 2;
        private const int TurboPumpSpeed        = 3;

        /// <summary>
        /// Indexes for fnDRTempCtrl_DiagGetState, which returns a uint. The word for StateId packs
        /// the parent state in its top byte and the state in its bottom byte, as ReadParentStateId
        /// and ReadStateId decode it.
        /// </summary>
        private const int ProbeState            = 0;
        private const int SupplyValveState      = 1;
        private const int BypassValveState      = 2;
        private const int IsoValveState         = 3;
        private const int DiaphragmPumpState    = 4;
        private const int TurboPumpState        = 5;
        private const int SamplePidStatus       = 6;
        private const int StillPidStatus        = 7;
        private const int StateId               = 8;

        /// <summary>
        /// Status codes the library functions return. GetStatusString has text for 1 through 7, and
        /// any other nonzero code gets the generic message.
        /// </summary>
        private const int VI_SUCCESS                = 0;
        private const int VI_FAIL                   = 1;
        private const int VI_INVALID_PARAMETER      = 2;
        private const int VI_STATE_ENGINE_NOT_RUNNING = 3;
        private const int VI_UNHANDLED_EXCEPTION    = 4;
        private const int VI_NOT_READY              = 5;
        private const int VI_INPUT_PAR_OUT_OF_RANGE = 6;
        private const int VI_COMM_LAYER_ERROR       = 7;

        /// <summary>
        /// _status holds the code from the latest ReadParentStateId and _lastStatus the code from
        /// the call before it. Both start at VI_SUCCESS, so the first VI_NOT_READY is not taken as
        /// the second one in a row.
        /// </summary>
        private int _status;
        private int _lastStatus;
        /// <summary>
        /// Text that GetStatusString returns while the status is success; Init sets it when the
        /// library cannot be loaded.
        /// </summary>
        private string _statusString = "";
        
        public HardwareReal()
        {
            _status     = VI_SUCCESS;
            _lastStatus = VI_SUCCESS;

            // The delegate is kept in a static field so the function pointer handed to the library
            // stays valid. A delegate referenced only by a temporary could be reclaimed by the
            // garbage collector while the library still calls it. Each new instance overwrites the
            // field.
            LogEventCallbackDelegate = LogEventCallbackFunction;
        }

        ~HardwareReal()
        {

        }
        
        public override bool Init()
        {
            float dummy;

            //---Make sure the DLL exists
            try
            {
              // Any library call serves as the probe. If the DLL cannot be found or loaded, the
              // runtime throws on this first call, and Init returns false with the text
              // GetStatusString will show.
              dummy = 0.0f;
              fnDRTempCtrl_DiagGetTemperature (SampleThermometer, out dummy);
            }
            catch (Exception)
            {
                _statusString = "DRTempStateMachine.dll not found.";
                return false;
            }
            
            float   maxTemp;
            float   maxRate;
            byte    maxMode;
            float   minTemp;
            float   minRate;
            int     status;

            // If this call fails, the base defaults stay in place; the maximum approach mode it
            // returns is not stored anywhere.
            status = fnDRTempCtrl_GetTempLimits(out maxTemp, out maxRate, out maxMode, out minTemp, out minRate);
            if (status == VI_SUCCESS)
            {
                this.MinDrTemp = minTemp;
                this.MaxDrTemp = maxTemp;
                this.MinRate = minRate;
                this.MaxRate = maxRate;
            }

            int     parType;
            // One buffer serves both lookups. After each successful lookup only its first eight
            // bytes are decoded, as a double in the machine's byte order.
            byte[]  buffer = new byte[1000];
            long    bufferLength;

            bufferLength = 100;
            status = fnDRTempCtrl_GetConfigParameter("RoomTemperature:MinTemp", out parType, buffer, bufferLength);
            // The code requires both a success code and parameter type 1. Any other result leaves
            // the current value, 295.0 by default, in place.
            if (status == VI_SUCCESS && parType == 1)
            {
                MinHiTemp = BitConverter.ToDouble(buffer, 0);
            }
            
            parType = 1;
            status = fnDRTempCtrl_GetConfigParameter("RoomTemperature:MaxTemp", out parType, buffer, bufferLength);
            if (status == VI_SUCCESS && parType == 1)
            {
                MaxHiTemp = BitConverter.ToDouble(buffer, 0);
            }
            
            // Rounds to three decimals: 0.0504 becomes round(50.4) / 1000 = 0.05. Math.Round uses
            // banker's rounding at exact halves. The rate limits are left unrounded.
            MinDrTemp = Math.Round(MinDrTemp * 1000.0) / 1000.0;
            MaxDrTemp = Math.Round(MaxDrTemp * 1000.0) / 1000.0;
            MinHiTemp = Math.Round(MinHiTemp * 1000.0) / 1000.0;
            MaxHiTemp = Math.Round(MaxHiTemp * 1000.0) / 1000.0;

            // The handler is registered last, after all the limit reads; Init returns true from
            // here whatever the registration returns.
            status = fnDRTempCtrl_SetLogEventHandler(LogEventCallbackDelegate);
            
            return true;
        }

        public override bool DeInit()
        {
            // Hands the library a null handler in place of the registered one; DeInit returns true
            // whatever the library returns.
            fnDRTempCtrl_SetLogEventHandler(null);
            return true;
        }

        public override void StartDrService(bool start)
        {
            // Runs the Windows service controller with a hidden window to start or stop the
            // service named DRTempCtrl. The method does not wait for SC.exe to finish or check its
            // exit code, and Dispose frees only the Process object, not the process itself.
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.FileName = "SC.exe";
            if (start)
            {
                startInfo.Arguments = "start DRTempCtrl";
            }
            else
            {
                startInfo.Arguments = "stop DRTempCtrl";
            }
            process.StartInfo = startInfo;
            process.Start();
            process.Dispose();
        }

        public override int GetDrStatus()
        {
            // Returns the code saved by the latest ReadParentStateId, or VI_SUCCESS if that method
            // has not run yet.
            return _status;
        }

        public override string GetStatusString()
        {
            // Codes with no case below keep this generic text with the number; for example, 9
            // gives "DR Service error 9". While the status is success, the text Init set is kept.
            if (_status != VI_SUCCESS) _statusString = "DR Service error " + _status.ToString();
            if (_status == VI_FAIL) {
              _statusString = "DR Service Failure";
            }
            if (_status == VI_INVALID_PARAMETER) {
              _statusString = "DR Service: Invalid parameter";
            }
            if (_status == VI_STATE_ENGINE_NOT_RUNNING) {
              _statusString = "DR Service State Engine not Running";
            }
            if (_status == VI_UNHANDLED_EXCEPTION) {
              _statusString = "DR Service: Unhandled exception";
            }
            if (_status == VI_NOT_READY) {
              _statusString = "DR Service Not Ready";
            }
            if (_status == VI_INPUT_PAR_OUT_OF_RANGE) {
              _statusString = "DR Service: Parameter out of range";
            }
            if (_status == VI_COMM_LAYER_ERROR) {
              _statusString = "DR Service Communication Error";
            }

            return _statusString;
        }

        public override bool Standby()
        {
            int     state = 0;

            // The message is skipped when the parent state is already standby, and SetTemperature
            // logs activation when leaving it.
            G.GetHw().ReadParentStateId(out state);

            if (state != G.StandbyId)
            {
                G.LogMessage(G.MESSAGE_INFO, "DR Service State-engine placed on Standby.");
            }
            
            // The library's return code is discarded, so Standby reports true in every case.
            fnDRTempCtrl_ShutdownStateMachine();

            return true;
        }

        public override bool SetTemperature(double temperature, double rate, int approachMode)
        {
            int     state = 0;

            // The parent state is read before the target is sent, so the activation message
            // reflects the state the engine was in when the call was made.
            G.GetHw().ReadParentStateId(out state);

            if (state == G.StandbyId)
            {
                G.LogMessage(G.MESSAGE_INFO, "DR Service State-engine activated.");
            }

            // Narrows the arguments for the library. The double-to-float cast drops precision
            // beyond about seven digits, and the byte cast keeps only the low eight bits of
            // approachMode, so 257 would arrive as 1. Nothing here compares the values with the
            // limit fields.
            fnDRTempCtrl_SetTemperatureTarget((float) temperature, (float) rate, (byte) approachMode);
            
            return true;
        }

        public override bool SendSignal(int signal)
        {
            // Forwards the signal number unchanged and returns true whatever the library answers.
            fnDRTempCtrl_SendSignal(signal);
            return true;
        }

        public override bool ReadTemperatureStatus(out int status)
        {
            double blockTemperature = -1.0;
            status = -1;
            
            // The status comes from G.GetMv().GetTemperature, not from the library, and the
            // temperature that call also fills is dropped. The -1 values are presets set before
            // the call.
            G.GetMv().GetTemperature(ref blockTemperature, ref status);
            return true;
        }

        public override bool ReadSamplePidStatus(out int status)
        {
            // Sample PID status comes from the temperature-control status call, while the still
            // PID status below uses a DiagGetState index.
            fnDRTempCtrl_GetTempControlStatus(out status);
            return true;
        }

        public override bool ReadStillPidStatus(out int status)
        {
            uint state = 255;
            fnDRTempCtrl_DiagGetState(StillPidStatus, out state);
            status = (int)state;

            return true;
        }

        public override bool ReadBlockTemperature(out double temperature)
        {
            int status = -1;

            temperature = -1.0;

            // Block temperature comes from G.GetMv().BaseSys_GetTemperature rather than from the
            // library, and the status it fills is discarded.
            G.GetMv().BaseSys_GetTemperature(ref temperature, ref status);

            return true;
        }

        public override bool ReadSampleTemperature(out double temperature)
        {
            float sampleTemperature = -1.0f;
            // This is the only reader in this class whose return value follows the library's
            // status; the other readers return true even when their call fails.
            int status = fnDRTempCtrl_DiagGetTemperature(SampleThermometer, out sampleTemperature);
            temperature = sampleTemperature;

            return (status == VI_SUCCESS);
        }

        public override bool ReadStillTemperature(out double temperature)
        {
            float stillTemperature  = -1.0f;
            fnDRTempCtrl_DiagGetTemperature(StillThermometer, out stillTemperature);
            temperature = stillTemperature;
                                                    
            return true;
        }

        public override bool ReadSampleSetpoint(out double setpoint)
        {
            float sampleSetpoint    = -1.0f;
            // Setpoints are read through the temperature getter, using indexes 2 and 3 of the same
            // table that holds the thermometers.
            fnDRTempCtrl_DiagGetTemperature(SampleTempSetpoint, out sampleSetpoint);
            setpoint = sampleSetpoint;
                                                    
            return true;
        }

        public override bool ReadStillSetpoint(out double setpoint)
        {
            float stillSetpoint     = -1.0f;
            fnDRTempCtrl_DiagGetTemperature(StillTempSetpoint, out stillSetpoint);
            setpoint = stillSetpoint;
                                                    
            return true;
        }

        public override bool ReadDrSetpoint(out double setpoint)
        {
            float target        = -1.0f;
            float rate          = -1.0f;
            byte  mode          = 255;
            // Only the target is kept; the rate and approach mode the library reports with it are
            // dropped.
            fnDRTempCtrl_GetTemperatureTarget(out target, out rate, out mode);
            setpoint = target;
                                                    
            return true;
        }

        public override bool ReadSampleHeaterCurrent(out double current)
        {
            float sampleHeaterCurrent= -1.0f;
            // Heater currents come from the power getter at indexes 7 and 8, not from the
            // setpoint-power slots 0 and 1.
            fnDRTempCtrl_DiagGetPower(SampleHeaterCurrent, out sampleHeaterCurrent);
            current = sampleHeaterCurrent;
                                                    
            return true;
        }

        public override bool ReadStillHeaterCurrent(out double current)
        {
            float stillHeaterCurrent = -1.0f;
            fnDRTempCtrl_DiagGetPower(StillHeaterCurrent, out stillHeaterCurrent);
            current = stillHeaterCurrent;
                                                    
            return true;
        }

        public override bool ReadBypassValve(out int state)
        {
            uint bypassValveState   = 255;
            // Valve states are uint codes from DiagGetState, passed on as int with no
            // interpretation.
            fnDRTempCtrl_DiagGetState(BypassValveState, out bypassValveState);
            state = (int) bypassValveState;
                                                    
            return true;
        }

        public override bool ReadSupplyValve(out int state)
        {
            uint supplyValveState   = 255;
            fnDRTempCtrl_DiagGetState(SupplyValveState, out supplyValveState);
            state = (int) supplyValveState;
                                                    
            return true;
        }

        public override bool ReadTankIsolationValve(out int state)
        {
            uint tankIsolationState = 255;
            fnDRTempCtrl_DiagGetState(IsoValveState, out tankIsolationState);
            state = (int) tankIsolationState;
                                                    
            return true;
        }

        public override bool ReadOutletPressure(out double pressure)
        {
            float outletPressure   = -1.0f;
            fnDRTempCtrl_DiagGetPressure(OutletPressure, out outletPressure);
            pressure = outletPressure;
                                                    
            return true;
        }

        public override bool ReadForelinePressure(out double pressure)
        {
            float forelinePressure  = -1.0f;
            fnDRTempCtrl_DiagGetPressure(ForelinePressure, out forelinePressure);
            pressure = forelinePressure;
                                                    
            return true;
        }

        public override bool ReadDiaphragmPumpSpeed(out double speed)
        {
            float diaphragmPumpSpeed = -1.0f;
            // Pump speed shares the pressure getter, at index 2 of that table.
            fnDRTempCtrl_DiagGetPressure(DiaphragmPumpSpeed, out diaphragmPumpSpeed);
            speed = diaphragmPumpSpeed;
                                                    
            return true;
        }

        public override bool ReadTurboPumpSpeed(out double speed)
        {
            float turboPumpSpeed     = -1.0f;
            fnDRTempCtrl_DiagGetPressure(TurboPumpSpeed, out turboPumpSpeed);
            speed = turboPumpSpeed;
                                                    
            return true;
        }

        public override bool ReadTurboPumpCurrent(out double current)
        {
            float turboPumpCurrent   = -1.0f;
            fnDRTempCtrl_DiagGetPower(TurboPumpCurrent, out turboPumpCurrent);
            current = turboPumpCurrent;
                                                    
            return true;
        }

        public override bool ReadTurboPumpTemperature(out double temperature)
        {
            float turboPumpTemperature = -1.0f;
            fnDRTempCtrl_DiagGetTemperature(TurboPumpTemperature, out turboPumpTemperature);
            temperature = turboPumpTemperature;
                                                    
            return true;
        }

        public override bool ReadTurboPumpStatus(out int status)
        {
            uint turboPumpState;
            fnDRTempCtrl_DiagGetState(TurboPumpState, out turboPumpState);
            status = (int)turboPumpState;
                                                    
            return true;
        }

        public override bool ReadSampleThermometerResistance(out double resistance)
        {
            float sampleThermResistance = -1.0f;
            // Thermometer resistances use the temperature getter at indexes 5 and 6; excitations
            // use the power getter at indexes 5 and 6 of its own table.
            fnDRTempCtrl_DiagGetTemperature(SampleThermResistance, out sampleThermResistance);
            resistance = sampleThermResistance;
                                                    
            return true;
        }

        public override bool ReadSampleThermometerExcitation(out double current)
        {
            float sampleThermExcitation = -1.0f;
            fnDRTempCtrl_DiagGetPower(SampleThermExc, out sampleThermExcitation);
            current = sampleThermExcitation;
                                                    
            return true;
        }

        public override bool ReadStillThermometerResistance(out double resistance)
        {
            float stillThermResistance = -1.0f;
            fnDRTempCtrl_DiagGetTemperature(StillThermResistance, out stillThermResistance);
            resistance = stillThermResistance;
                                                    
            return true;
        }

        public override bool ReadStillThermometerExcitation(out double current)
        {
            float stillThermExcitation = -1.0f;
            fnDRTempCtrl_DiagGetPower(StillThermExc, out stillThermExcitation);
            current = stillThermExcitation;
                                                    
            return true;
        }

        public override bool ReadParentStateId(out int state)
        {
            uint stateword;

            _status = fnDRTempCtrl_DiagGetState(StateId, out stateword);
            // Integer division by 0x1000000 keeps the top byte of the 32-bit word, so 0x05000003
            // gives 5. ReadStateId masks the low byte of the same word and gets 3.
            state = (int) (stateword / 0x1000000);
            // One VI_NOT_READY is tolerated. A second in a row reports DrServiceStoppedId instead
            // of the decoded state.
            if (_status == VI_NOT_READY && _lastStatus == VI_NOT_READY)
            {
                state = G.DrServiceStoppedId; // Service not responsive. Force exception.
            }

            // The code is saved only after the check, so the test above compares this call's code
            // with the previous call's.
            _lastStatus = _status;
            
            return true;
        }

        public override bool ReadStateId(out int state)
        {
            uint stateword;

            fnDRTempCtrl_DiagGetState(StateId, out stateword);
            // Masks the low byte. This call's own return code is discarded, and _status is left
            // unchanged.
            state = (int) stateword & 0x000000ff;
            // The test reads the codes left by the latest ReadParentStateId. That method ends by
            // copying _status into _lastStatus, so both equal VI_NOT_READY here whenever its read
            // got VI_NOT_READY.
            if (_status == VI_NOT_READY && _lastStatus == VI_NOT_READY)
            {
                state = G.DrServiceStoppedId; // Service not responsive. Force exception.
            }
            
            return true;
        }

        public override bool ReadEvent(out int state)
        {
            // No library call is made, so the event is always 255.
            byte ev = 255;
            state = ev;
                                                    
            return true;
        }

        public override bool ReadProbeSwitchState(out int state)
        {
            uint probeSwitchState   = 255;
            fnDRTempCtrl_DiagGetState(ProbeState, out probeSwitchState);
            state = (int) probeSwitchState;
                                                    
            return true;
        }

        public override bool ReadMagneticField(out double field)
        {
            int status      = 0;
            field           = 0.0;
            
            // Field and chamber pressure come from G.GetMv(), like block temperature, and the
            // status each call fills is dropped.
            G.GetMv().GetField(ref field, ref status);
            return true;
        }

        public override bool ReadChamberPressure(out double pressure)
        {
            int status        = 0;
            pressure          = 0.0;
            
            G.GetMv().GetPressure(ref pressure, ref status);
            return true;
        }

        private static void LogEventCallbackFunction(int nodeId, int severity, string message)
        {
            // nodeId is dropped, and severity goes straight in as G.LogMessage's level with no
            // mapping.
            G.LogMessage(severity, message);
        }
    }
}
