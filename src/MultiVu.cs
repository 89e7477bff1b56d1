/*
 * Puts the instrument's COM automation server behind one base class, MultiVu, whose virtual
 * members do nothing and return 0, so callers can hold any subclass and call any member.
 * PpmsMultiVu, DynacoolMultiVu and Mpms3MultiVu each create their own COM object in the
 * constructor and forward most calls to it; any member a subclass does not override keeps the base
 * no-op. PpmsMultiVu handles setpoint redirection with text commands sent through SendPpmsCommand
 * plus a native DLL that posts a window message, while DynacoolMultiVu does it with typed COM
 * calls. Calling RedirectTemperatureSetpoint(true) and later RedirectTemperatureSetpoint(false) is
 * what pairs each registration with its removal and, on Dynacool, saved limits with their restore.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DR_GUI
{
    /// <summary> Multivu base class </summary>
    public class MultiVu
    {
        /// <summary> Destructor </summary>
        ~MultiVu()
        {
            // Runs when the garbage collector finalizes the object, so the COM reference is
            // released then on the finalizer thread unless ReleaseCom was already called; a second
            // call is harmless in the subclasses shown because they check IsComObject first.
            ReleaseCom();
        }

    /// <summary>
    /// Redirect setpoint from 6000 to DRGUI
    /// </summary>
    /// <param name="redirectOn"> On/Off flag </param>
    public virtual void RedirectTemperatureSetpoint(bool redirectOn)
    {
    }

    /// <summary> Redirect temperature from 6000 to PID (DRGUI continues to monitor) </summary>
    /// <remarks> This is used to halt the MultiVu's PID and allow the PID on the DRGUI
    /// PC to control the temperature </remarks>
    /// <param name="redirectOn"> On/Off flag </param>
    public virtual void RedirectTemperature(bool redirectOn)
    {
    }

    /// <summary> Send temperature to 6000 </summary>
    /// <param name="temp"> Temperature from Thermometer </param>
    /// <param name="status"> Pid status flag </param>
    public virtual void SendTemperatureTo6000(double temp, int status)
    {
    }
        
        /// <summary> Unmarshal temperature setpoint received via window message </summary>
        /// <param name="message"> Message to unmarshal </param>
        public virtual void TemperatureSetpointReceived(ref Message message)
        {
        }

    /// <summary> Shows an out of range warning message </summary>
    public virtual void SetpointWarning()
    {
    }

    /// <summary> Release com interface with MultiVu </summary>
    public virtual void ReleaseCom()
        {
        }

        /// <summary>
        /// From here on the base members are stubs that return 0 and leave every ref argument as
        /// the caller passed it, so a subclass that does not override one silently reports 0
        /// instead of failing.
        /// </summary>
        public virtual int EnableMenuItem(int optHandle, int msgId, int enbl)
        {
            return 0;
        }

        public virtual int AddMenuItem(int optHandle, string menuStr, ref int msgId)
        {
            return 0;
        }

        public virtual int CheckMenuItem(int optHandle, int msgId, int setCheck)
        {
            return 0;
        }

        public virtual int RegisterMeasurement(int optHandle, string measureName, string progId, int id)
        {
            return 0;
        }

        public virtual int DeleteMenuItem(int optHandle, string menuStr, int msgId)
        {
            return 0;
        }

        public virtual int UnRegisterMeasurement(int optHandle, int measHandle)
        {
            return 0;
        }

        public virtual int SetSeqCmdItem(int optHandle, int measHandle, int seqHandle)
        {
            return 0;
        }

        public virtual int ClrSeqCmdItem(int optHandle, int measHandle, int seqCmdHandle)
        {
            return 0;
        }

        public virtual int DisplayGraph(int optionHandle, string datafilePath)
        {
            return 0;
        }

        public virtual int SetChamber(int code)
        {
            return 0;
        }

        public virtual int SetField(double field, double rate, int approach, int mode)
        {
            return 0;
        }

        public virtual int SetTemperature(double temperature, double rate, int approach)
        {
            return 0;
        }

        public virtual int SetOptionTempLimits(short optionActive, double minTemp, double maxTemp, double minRate, double maxRate)
        {
            return 0;
        }

        public virtual int SetOptionTempSource(int useOptionTempSource, int optionId)
        {
            return 0;
        }

        public virtual int SequenceMeasure(string sequenceString)
        {
            return 0;
        }

        public virtual void SetHoldoffState(int lHoldoffState)
        {
        }

        public virtual int GetMacroState()
        {
            return 0;
        }

        public virtual int RunMacro(string macroFile)
        {
            return 0;
        }

        public virtual int GetTemperature(ref double temperature, ref int state)
        {
            return 0;
        }

        public virtual int GetField(ref double field, ref int state)
        {
            return 0;
        }

        public virtual int GetChamber(ref int code)
        {
            return 0;
        }

        /// <summary>
        /// Not overridden by PpmsMultiVu, so on that subclass the four ref limits come back exactly
        /// as the caller passed them in.
        /// </summary>
        public virtual int GetTempLimits(ref double minTemp, ref double maxTemp, ref double minRate, ref double maxRate)
    {
            return 0;
        }

        /// <summary>
        /// Base default; PpmsMultiVu and DynacoolMultiVu override it and Mpms3MultiVu does not, so
        /// on Mpms3MultiVu the time stamp is always 0.
        /// </summary>
        public virtual double GetTimeStamp()
        {
             return 0;
        }

        public virtual int UnregisterRedirect(int optionId, int component)
        {
            return 0;
        }

        public virtual int GetPressure(ref double pressure, ref int state)
        {
            return 0;
        }

        public virtual int BaseSys_SetTemperature(double temperature, double rate, long approach)
        {
            return 0;
        }

        public virtual int RegisterRedirectEx(int optionId, int component, ulong cobIdControl, ulong cobIdDisplay, int tempMode)
        {
            return 0;
        }

        public virtual int RegisterTempSetpointRedir(int optionId)
        {
            return 0;
        }

        public virtual int BaseSys_GetTempLimits(ref double minTemp, ref double maxTemp, ref double minRate, ref double maxRate)
        {
            return 0;
        }

        public virtual int BaseSys_GetTemperature(ref double temperature, ref int state)
        {
            return 0;
        }
    }

    /// <summary> Ppms-specific Multivu class </summary>
    public class PpmsMultiVu : MultiVu
    {
        // Command type and timeout used with SendPpmsCommand
        private const long CmdVerify = 15;
        /// <summary>
        /// Every SendPpmsCommand call in this class passes this same verify type and timeout pair.
        /// </summary>
        private const double CmdTimeoutMedium = 10;

        // Private data declarations
        protected IPpmsMultiVu Ppms;
        /// <summary>
        /// Set by RedirectTemperatureSetpoint(true) and checked against IntPtr.Zero before
        /// unregistering, so calling the off path without a prior on path skips the native
        /// unregister call.
        /// </summary>
        private IntPtr _redirectHandle = IntPtr.Zero;

        /// <summary>
        /// Both native entry points use the Cdecl calling convention; a mismatched convention here
        /// would corrupt the stack when the call returns.
        /// </summary>
        [DllImport("ppmscomm.dll", EntryPoint = "RegisterForRedirects", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr RegisterForRedirects(IntPtr windowsHandle, int message, int lParam);

        [DllImport("ppmscomm.dll", EntryPoint = "UnregisterFromRedirects", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr UnregisterFromRedirects(IntPtr windowsHandle);

        /// <summary> Constructor </summary>
        public PpmsMultiVu()
        {
            try
            {
                // The `as` cast yields null, with no exception, when the created object does not
                // expose IPpmsMultiVu, so Ppms can end up null either way the creation goes wrong.
                Ppms = new PpmsMultiVuCoclass() as IPpmsMultiVu;
            }
            catch (Exception)
            {
                // Creation failure is only reported to the user; the object is still constructed
                // with Ppms left null, and ReleaseCom tolerates that through its null check.
                System.Windows.MessageBox.Show("Unexpected COM exception", "Dilution Refrigerator",
                    System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
        
        /// <summary> Redirect setpoint from 6000 to DRGUI </summary>
        /// <param name="redirectOn"> On/Off flag </param>
        public override void RedirectTemperatureSetpoint(bool redirectOn)
        {
            // Every command in this method shares the same response and error buffers, so each
            // call overwrites what the previous one returned and none of it is inspected here.
            string response = "";
            string error = "";
            string cmd;

            // Send a redirect request for receiving temperature setpoint messages from the 6000
            if (redirectOn)
            {
                // Register DRGUI as a temperature redirect client
                Ppms.SendPpmsCommand("$REDIR TEMP DR_GUI 2 0 0;", ref response, ref error, CmdVerify, CmdTimeoutMedium);

                // Send temp limits to 6000
                double drMinTemp, drMaxTemp, hiMinTemp, hiMaxTemp, minRate, maxRate;
                // The three limit pairs are read before any command is built so that the limit
                // commands and the log line below report the same values.
                G.GetHw().GetDrTempLimits(out drMinTemp, out drMaxTemp);
                G.GetHw().GetHiTempLimits(out hiMinTemp, out hiMaxTemp);
                G.GetHw().GetRateLimits(out minRate, out maxRate);
                // The temperature limit spans from the low end of the DR range to the high end of
                // the Hi range, covering both ranges as well as the gap between them. Example:
                // drMinTemp 0.05 and hiMaxTemp 300 give "$LIMITS TEMP 1 0.050 300.000;".
                cmd = "$LIMITS TEMP 1 " + String.Format("{0:F3}", drMinTemp) + " " + String.Format("{0:F3}", hiMaxTemp) + ";";
                Ppms.SendPpmsCommand(cmd, ref response, ref error, CmdVerify, CmdTimeoutMedium);
                // Rate limits use the same three-decimal format, for example minRate 0.1 and
                // maxRate 10 give "$LIMITS TEMP 2 0.100 10.000;".
                cmd = "$LIMITS TEMP 2 " + String.Format("{0:F3}", minRate) + " " + String.Format("{0:F3}", maxRate) + ";";
                Ppms.SendPpmsCommand(cmd, ref response, ref error, CmdVerify, CmdTimeoutMedium);

                // Register for redirect client callbacks
                _redirectHandle = RegisterForRedirects(G.GetDummyWindow().Handle, G.WM_NEW_TEMPERATURE_SETPOINT, 0);

                // Setup the graph
                Ppms.SendPpmsCommand("TABLE 24,0,0 #0 0,0,200,200,400,400;", ref response, ref error, CmdVerify, CmdTimeoutMedium);
                // Runs after the window is registered for setpoint messages and configures the
                // same graph channel 24 that MAPDAT later writes the sample temperature to; the
                // initial MAPDAT value 99.99 is the one RedirectTemperature(false) also restores.
                Ppms.SendPpmsCommand("TBLMODE 24 1;", ref response, ref error, CmdVerify, CmdTimeoutMedium);
                Ppms.SendPpmsCommand("MAP_ID 24 \"DR Sample\";", ref response, ref error, CmdVerify, CmdTimeoutMedium);
                Ppms.SendPpmsCommand("MAPDAT 24,-1,99.99,-1;", ref response, ref error, CmdVerify, CmdTimeoutMedium);
                
                // Log the temp range
                var logStr = "DR: " + String.Format("{0,5:F3}", drMinTemp) + "-" + String.Format("{0,5:F3}", drMaxTemp);
                // Format {0,5:F3} pads to at least five characters but never truncates: 0.05
                // becomes "0.050" and 300 becomes "300.000", so the logged columns only line up
                // for values below 10.
                logStr += ", Hi: " + String.Format("{0,5:F3}", hiMinTemp) + "-" + String.Format("{0,5:F3}", hiMaxTemp);
                logStr += ", Rate: " + String.Format("{0,5:F3}", minRate) + "-" + String.Format("{0,5:F3}", maxRate);
                G.LogMessage(G.MESSAGE_INFO, logStr);
            }
                // Remove redirect client callback and exit redirect mode
            else
            {
                // Unregister DRGUI as a temperature redirect client
                Ppms.SendPpmsCommand("$REDIR TEMP DR_GUI 0 0 0;", ref response, ref error, CmdVerify, CmdTimeoutMedium);
                
                // Unregister from redirect client callbacks
                if (_redirectHandle != IntPtr.Zero) UnregisterFromRedirects(_redirectHandle);

                // Remove the DR Sample from the graph
                Ppms.SendPpmsCommand("MAP_ID 24 \"\";", ref response, ref error, CmdVerify, CmdTimeoutMedium);
                // Together with the empty MAP_ID above, zeroing channel 24 undoes the graph
                // entries the on path created.
                Ppms.SendPpmsCommand("MAPDAT 24,-1,0,-1;", ref response, ref error, CmdVerify, CmdTimeoutMedium);                
            }
        }

        /// <summary> Redirect temperature from 6000 to PID (DRGUI continues to monitor) </summary>
        /// <remarks> This is used to halt the MultiVu's PID and allow the PID on the DRGUI
        /// PC to control the temperature. PpmsCom verb $ALT_TEMP enables this capability
        /// </remarks>
        /// <param name="redirectOn"> On/Off flag </param>
        public override void RedirectTemperature(bool redirectOn)
        {
            // Both branches send one $ALT_TEMP command and the off branch also resets channel 24;
            // response and error are discarded, so a rejected command goes unnoticed here.
            string response = "";
            string error = "";

            if (redirectOn)
            {
                // Disable PID by starting temp alternate mode
                Ppms.SendPpmsCommand(@"$ALT_TEMP 24 380 390;", ref response, ref error, CmdVerify, CmdTimeoutMedium);
            }
            else
            {
                // Re-enable PID and reset the displayed DR sample value
                Ppms.SendPpmsCommand(@"$ALT_TEMP 0", ref response, ref error, CmdVerify, CmdTimeoutMedium);
                // Puts 99.99 back on channel 24, the same value the setpoint redirect writes when
                // it sets up the graph.
                Ppms.SendPpmsCommand("MAPDAT 24,-1,99.99,-1;", ref response, ref error, CmdVerify, CmdTimeoutMedium);                
            }
        }

        /// <summary>
        /// Release com interface with MultiVu
        /// </summary>
        public override void ReleaseCom()
        {
            // FinalReleaseComObject drops every runtime reference to the COM object at once, so
            // any later call through Ppms on this instance will fail; the IsComObject check also
            // makes a second call a no-op.
            if (Ppms != null && Marshal.IsComObject(Ppms)) Marshal.FinalReleaseComObject(Ppms);
        }

        /// <summary> Send temperature to 6000 </summary>
        /// <param name="temp"> Temperature from Thermometer </param>
        /// <param name="status"> Pid status flag </param>
        public override void SendTemperatureTo6000(double temp, int status)
    {
            // Sends two commands in a fixed order: the temperature value first, then the status,
            // both after the status is converted and possibly overridden below.
            string cmd = "";
            string response = "";
            string error = "";

            // Conversion runs first. Any reading below 0.001, zero and negatives included, is then
            // replaced by 77.77, and SYS_TEMP_FAILURE overrides the converted value.
            status = G.ConvertDrPidStatusToMvTempStatus(status);
            
            // If temperature is zero, reset temp reading to 77.77 on MultiVu GUI
            if (temp < 0.001) 
            {
                // Set temp displayed to 77.77
                temp = 77.77;
                // Set 6000 PID status to off to show square brackets
                status = G.SYS_TEMP_FAILURE;
            }

            // Dispatch current temperature to 6000.
            cmd = "MAPDAT 24,-1," + String.Format("{0:F6}", temp) + ",-1;";
            // F6 keeps six decimals, so 0.0123456789 is sent as "MAPDAT 24,-1,0.012346,-1;" and
            // the 77.77 substitute as "MAPDAT 24,-1,77.770000,-1;".
            Ppms.SendPpmsCommand(cmd, ref response, ref error, CmdVerify, CmdTimeoutMedium);
            // D1 sets a minimum of one digit without limiting the width, so status 6 gives
            // "$RESTAT 1 6" and a two-digit status is sent in full.
            cmd = "$RESTAT 1 " + String.Format("{0:D1}", status);
            Ppms.SendPpmsCommand(cmd, ref response, ref error, CmdVerify, CmdTimeoutMedium);
        }

        /// <summary> Unmarshal temperature setpoint received via window message </summary>
        /// <param name="message"> Message to unmarshal </param>
        public override void TemperatureSetpointReceived(ref Message message)
        {
            // Handles the window message registered in RedirectTemperatureSetpoint: it reads the
            // panel values back with TEMP?, rounds them, rejects setpoints outside both allowed
            // ranges, then re-arms the PID status, caps the rate at 10 (15 becomes 10, 2.5 stays
            // 2.5), starts the hardware approach and saves the setpoint, in that order.
            string response = "";
            string error = "";
            string[] respSplit;
            double temperature = 0;
            double rate = 0;
            int approach = 0;

            // Exit method if the message does not carry a temperature setpoint
            if (((int)message.WParam & 1) != 1)
            {
                // Only messages whose WParam has bit 0 set go on; for example WParam 3 is handled
                // and WParam 2 is ignored.
                return;
            }

            // Get values MultiVu's Go to Temperature panel control
            Ppms.SendPpmsCommand("TEMP?", ref response, ref error, CmdVerify, CmdTimeoutMedium);
            // If the reply is empty or has fewer than three comma-separated fields, temperature,
            // rate and approach all stay 0 and that zero setpoint goes on to the range check
            // below.
            if (response != "")
            {
                respSplit = response.Split(',');
                if (respSplit.Length >= 3)
                {
                    // A field that fails to parse sets its variable to 0 while the other fields
                    // keep their parsed values, so "1.5,abc,0" yields temperature 1.5 and rate 0.
                    double.TryParse(respSplit[0], out temperature);
                    double.TryParse(respSplit[1], out rate);
                    int.TryParse(respSplit[2], out approach);
                }
            }
            
            // MultiVu can set to weird values
            temperature = Math.Round(temperature * 1e6) / 1e6;
            // Rounds the temperature to six decimals and the rate to three: 1.23456789 becomes
            // 1.234568 and a rate of 0.49999999 becomes 0.5.
            rate = Math.Round(rate * 1000.0) / 1000.0;
            
            // The setpoint is valid only inside [drMinTemp, drMaxTemp] or [hiMinTemp, hiMaxTemp],
            // with the endpoints included. With DR 0.05 to 4 and Hi 10 to 300, a setpoint of 5
            // falls in the gap and 350 lies above the top, so both are rejected, while 4 and 10
            // are accepted.
            double drMinTemp, drMaxTemp, hiMinTemp, hiMaxTemp;
            G.GetHw().GetDrTempLimits(out drMinTemp, out drMaxTemp);
            G.GetHw().GetHiTempLimits(out hiMinTemp, out hiMaxTemp);
            
            // Post a warning message if the temperature is out of range
            if ((temperature < drMinTemp) || ((temperature > drMaxTemp) && (temperature < hiMinTemp)) || (temperature > hiMaxTemp))
            {
                // PostMessage queues the warning for the dummy window and returns at once, so the
                // warning is shown later from that window's message handling rather than from
                // inside this handler.
                G.PostMessage((uint)(int)G.GetDummyWindow().Handle, G.WM_SETPOINT_WARNING, 0, 0);
                // Leaving here means a rejected setpoint neither re-arms the status nor changes
                // the hardware setpoint or the saved setpoint, which keep their previous values.
                return;
            }

            // Re-arm the 6000 PID (set status back to 6)
            Ppms.SendPpmsCommand("$RESTAT 1 6", ref response, ref error, CmdVerify, CmdTimeoutMedium);

            // Limit PC-side DR rate to 10
            rate = Math.Min(rate, 10.0);
            
            // Starts a new approach to the new setpoint temperature
            G.GetHw().SetTemperature(temperature, rate, approach);
            
            // Save the new temperature setpoint
            G.GetProcess().SaveNewTemperatureSetpoint(temperature);
        }

         /// <summary>
         /// From here the overrides pass their arguments straight to the COM interface and return
         /// its result unchanged; any exception from the COM call reaches the caller.
         /// </summary>
         public override int EnableMenuItem(int optHandle, int msgId, int enbl)
        {
            return Ppms.EnableMenuItem(optHandle, msgId, enbl);
        }

        public override int AddMenuItem(int optHandle, string menuStr, ref int msgId)
        {
            return Ppms.AddMenuItem(optHandle, menuStr, ref msgId);
        }

        public override int CheckMenuItem(int optHandle, int msgId, int setCheck)
        {
            return Ppms.CheckMenuItem(optHandle, msgId, setCheck);
        }

        public override int RegisterMeasurement(int optHandle, string measureName, string progId, int id)
        {
            return Ppms.RegisterMeasurement(optHandle, measureName, progId, id);
        }

        public override int DeleteMenuItem(int optHandle, string menuStr, int msgId)
        {
            return Ppms.DeleteMenuItem(optHandle, menuStr, msgId);
        }

        public override int UnRegisterMeasurement(int optHandle, int measHandle)
        {
            return Ppms.UnRegisterMeasurement(optHandle, measHandle);
        }

        public override int SetSeqCmdItem(int optHandle, int measHandle, int seqHandle)
        {
            return Ppms.SetSeqCmdItem(optHandle, measHandle, seqHandle);
        }

        public override int ClrSeqCmdItem(int optHandle, int measHandle, int seqCmdHandle)
        {
            return Ppms.ClrSeqCmdItem(optHandle, measHandle, seqCmdHandle);
        }

        public override int DisplayGraph(int optionHandle, string datafilePath)
        {
            return Ppms.DisplayGraph(optionHandle, datafilePath);
        }

        public override int SetChamber(int code)
        {
            return Ppms.SetChamber(code);
        }

        public override int SetField(double field, double rate, int approach, int mode)
        {
            return Ppms.SetField(field, rate, approach, mode);
        }

        public override int SetTemperature(double temperature, double rate, int approach)
        {
            return Ppms.SetTemperature(temperature, rate, approach);
        }

        public override int SetOptionTempLimits (short optionActive, double minTemp, double maxTemp, double minRate, double maxRate)
        {
            // Narrowing to float drops precision beyond about seven significant digits, for
            // example 0.123456789 reaches the COM call as roughly 0.1234568.
            return Ppms.SetOptionTempLimits(optionActive, (float)minTemp, (float)maxTemp, (float)minRate, (float)maxRate);
        }

        public override int SequenceMeasure(string sequenceString)
        {
            return Ppms.SequenceMeasure(sequenceString);
        }

        public override void SetHoldoffState(int lHoldoffState)
        {
            Ppms.SetHoldoffState(lHoldoffState);
        }

        public override int GetMacroState()
        {
            return Ppms.GetMacroState();
        }

        public override int RunMacro(string macroFile)
        {
            return Ppms.RunMacro(macroFile);
        }

        public override int GetTemperature(ref double temperature, ref int state)
        {
            return Ppms.GetTemperature(ref temperature, ref state);
        }

        public override int GetField(ref double field, ref int state)
        {
            return Ppms.GetField(ref field, ref state);
        }

        public override int GetChamber(ref int code)
        {
            return Ppms.GetChamber(ref code);
        }
        
        /// <summary>
        /// Asks for the time stamp as a text command; an empty or non-numeric reply makes TryParse
        /// set timeSmp to 0, which is what gets returned.
        /// </summary>
        public override double GetTimeStamp()
        {
            string response = "";
            string error = "";            
            Ppms.SendPpmsCommand("TIME_SMP?", ref response, ref error, CmdVerify, CmdTimeoutMedium);
            double timeSmp;
            double.TryParse(response, out timeSmp);
            return timeSmp;
        }

        /// <summary>
        /// The generic GetPressure call is mapped to GetChamberPressure on this interface.
        /// </summary>
        public override int GetPressure(ref double pressure, ref int state)
        {
            return Ppms.GetChamberPressure(ref pressure, ref state);
        }
        
        /// <summary>
        /// Reads a single value by bit index through GETDAT?, and only changes temperature and
        /// state when the reply has at least three fields; otherwise both ref values keep what the
        /// caller passed in.
        /// </summary>
        public override int BaseSys_GetTemperature(ref double temperature, ref int state)
        {
            string cmd;
            string response = "";
            string error = "";

            // Get temperature (bit 65)
            const int index = 65;    
            // Index 65 gives dword offset 65 / 32 = 2 and bit 65 % 32 = 1, so flag is 2^1 = 2.
            const int dwordOffset = index / 32;
            int flag = (int)Math.Pow(2, index % 32);
            
            // With the values above the command is "GETDAT? 2,1,2;".
            cmd = "GETDAT? " + String.Format("{0:D}", flag) + ",1," + String.Format("{0:D}", dwordOffset) + ";";

            var accepted = Ppms.SendPpmsCommand(cmd, ref response, ref error, CmdVerify, CmdTimeoutMedium);
            if (response != "")
            {
                var respSplit = response.Split(',');
                if (respSplit.Length >= 3)
                {
                    // The temperature is read from the third field; if that field does not parse,
                    // temperature becomes 0 while state is still set to 0.
                    double.TryParse(respSplit[2], out temperature);
                    state = 0;
                }
            }
            // Returns what SendPpmsCommand returned, which is independent of whether the reply
            // could be parsed.
            return accepted;
        }
    }

    /// <summary> Dynacool Multivu class </summary>
    public class DynacoolMultiVu : MultiVu
    {
        // Private data declarations
        protected IDynacoolMultiVu Dc;
        /// <summary>
        /// Hold the instrument limits captured by the last RedirectTemperatureSetpoint(true); they
        /// are zero until that first runs and are written back by the off path.
        /// </summary>
        double _mvMinTemp, _mvMaxTemp, _mvMinRate, _mvMaxRate;

        /// <summary> Constructor </summary>
        public DynacoolMultiVu()
        {
            try
            {
                // As in PpmsMultiVu, a failed creation or a failed `as` cast leaves Dc null and
                // only shows a message.
                Dc = new DynacoolMultiVuCoclass() as IDynacoolMultiVu;
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Unexpected COM exception", "");
            }
        }
        
        /// <summary> Redirect setpoint from 6000 to DRGUI </summary>
        /// <param name="redirectOn"> On/Off flag </param>
        public override void RedirectTemperatureSetpoint(bool redirectOn)
        {
            // Reads and saves the current limits before overwriting them; this order matters,
            // since reading after SetOptionTempLimits would save the DR values instead of the
            // originals.
            if (redirectOn)
            {
                // Get and store current Multivu temp limits in case we exit DRGUI normally
                GetTempLimits(ref _mvMinTemp, ref _mvMaxTemp, ref _mvMinRate, ref _mvMaxRate);
                
                // Send new temp limits to Multivu
                double drMinTemp, drMaxTemp, hiMinTemp, hiMaxTemp, minRate, maxRate;
                G.GetHw().GetDrTempLimits(out drMinTemp, out drMaxTemp);
                G.GetHw().GetHiTempLimits(out hiMinTemp, out hiMaxTemp);
                G.GetHw().GetRateLimits(out minRate, out maxRate);
                // Option-active flag 2 with the range from drMinTemp to hiMaxTemp, the same span
                // PpmsMultiVu sends with $LIMITS TEMP 1.
                SetOptionTempLimits(2, drMinTemp, hiMaxTemp, minRate, maxRate);
                // Registers for setpoint redirection using the option handle; the off path passes
                // 0 to the same call.
                RegisterTempSetpointRedir(G.GetOptionHandle());
                
                // Log the temp range
                var logStr = "DR: " + String.Format("{0,5:F3}", drMinTemp) + "-" + String.Format("{0,5:F3}", drMaxTemp);
                logStr += ", Hi: " + String.Format("{0,5:F3}", hiMinTemp) + "-" + String.Format("{0,5:F3}", hiMaxTemp);
                logStr += ", Rate: " + String.Format("{0,5:F3}", minRate) + "-" + String.Format("{0,5:F3}", maxRate);
                G.LogMessage(G.MESSAGE_INFO, logStr);
            }
                // Remove redirect client callback and exit redirect mode
            else
            {
                // Passing 0 as the option id is what this code uses to cancel the registration
                // made in the on branch.
                RegisterTempSetpointRedir(0);
                
                // Restore original MultiVu temp and rate limits
                SetOptionTempLimits(0, _mvMinTemp, _mvMaxTemp, _mvMinRate, _mvMaxRate);
            }
        }
        
        /// <summary> Redirect temperature from 6000 to PID (DRGUI continues to monitor) </summary>
        /// <remarks> This is used to halt the MultiVu's PID and allow the PID on the DRGUI
        /// PC to control the temperature </remarks>
        /// <param name="redirectOn"> On/Off flag </param>
        public override void RedirectTemperature(bool redirectOn)
        {
            // The on branch goes through G.GetMv() rather than through this instance, while the
            // off branch calls UnregisterRedirect on this instance; both use the same option
            // handle and component 0.
            if (redirectOn)
                G.GetMv().RegisterRedirectEx(G.GetOptionHandle(), 0, 0, 402, 0);
            else
                UnregisterRedirect(G.GetOptionHandle(), 0);
        }
        
        /// <summary> Release com interface with MultiVu </summary>
        public override void ReleaseCom()
        {
            // Same release pattern as PpmsMultiVu; it also handles Dc being null after a failed
            // constructor.
            if (Dc != null && Marshal.IsComObject(Dc)) Marshal.FinalReleaseComObject(Dc);
        }

        public override int EnableMenuItem(int optHandle, int msgId, int enbl)
        {
            return Dc.EnableMenuItem(optHandle, msgId, enbl);
        }

        public override int AddMenuItem(int optHandle, string menuStr, ref int msgId)
        {
            return Dc.AddMenuItem(optHandle, menuStr, ref msgId);
        }

        public override int CheckMenuItem(int optHandle, int msgId, int setCheck)
        {
            return Dc.CheckMenuItem(optHandle, msgId, setCheck);
        }

        public override int RegisterMeasurement(int optHandle, string measureName, string progId, int id)
        {
            return Dc.RegisterMeasurement(optHandle, measureName, progId, id);
        }

        public override int DeleteMenuItem(int optHandle, string menuStr, int msgId)
        {
            return Dc.DeleteMenuItem(optHandle, menuStr, msgId);
        }

        public override int UnRegisterMeasurement(int optHandle, int measHandle)
        {
            return Dc.UnRegisterMeasurement(optHandle, measHandle);
        }

        public override int SetSeqCmdItem(int optHandle, int measHandle, int seqHandle)
        {
            return Dc.SetSeqCmdItem(optHandle, measHandle, seqHandle);
        }

        public override int ClrSeqCmdItem(int optHandle, int measHandle, int seqCmdHandle)
        {
            return Dc.ClrSeqCmdItem(optHandle, measHandle, seqCmdHandle);
        }

        public override int DisplayGraph(int optionHandle, string datafilePath)
        {
            return Dc.DisplayGraph(optionHandle, datafilePath);
        }

        public override int SetChamber(int code)
        {
            return Dc.SetChamber(code);
        }

        public override int SetField(double field, double rate, int approach, int mode)
        {
            return Dc.SetField(field, rate, approach, mode);
        }

        public override int SetTemperature(double temperature, double rate, int approach)
        {
            return Dc.SetTemperature(temperature, rate, approach);
        }

        public override int SetOptionTempLimits(short optionActive, double minTemp, double maxTemp, double minRate, double maxRate)
        {
            // Same narrowing to float as in PpmsMultiVu; these values are also what the off path
            // of RedirectTemperatureSetpoint restores.
            return Dc.SetOptionTempLimits(optionActive, (float)minTemp, (float)maxTemp, (float)minRate, (float)maxRate);
        }

        /// <summary>
        /// DynacoolMultiVu is the only subclass that overrides this; on the others the base returns
        /// 0 without any COM call. The flag is narrowed to short here.
        /// </summary>
        public override int SetOptionTempSource(int useOptionTempSource, int optionId)
        {
            return Dc.SetOptionTempSource((short) useOptionTempSource, optionId);
        }

        public override int SequenceMeasure(string sequenceString)
        {
            return Dc.SequenceMeasure(sequenceString);
        }

        public override void SetHoldoffState(int lHoldoffState)
        {
            Dc.SetHoldoffState(lHoldoffState);
        }

        public override int GetMacroState()
        {
            return Dc.GetMacroState();
        }

        public override int RunMacro(string macroFile)
        {
            return Dc.RunMacro(macroFile);
        }

        public override int GetTemperature(ref double temperature, ref int state)
        {
            return Dc.GetTemperature(ref temperature, ref state);
        }

        public override int GetField(ref double field, ref int state)
        {
            return Dc.GetField(ref field, ref state);
        }

        public override int GetChamber(ref int code)
        {
            return Dc.GetChamber(ref code);
        }

        public override int GetTempLimits(ref double minTemp, ref double maxTemp, ref double minRate, ref double maxRate)
    {
            return Dc.GetTempLimits(ref minTemp, ref maxTemp, ref minRate, ref maxRate);
        }

        public override int GetPressure(ref double pressure, ref int state)
        {
            return Dc.GetPressure(ref pressure, ref state);
        }

        public override double GetTimeStamp()
        {
             return Dc.GetTimeStamp();
        }

        public override int UnregisterRedirect(int optionId, int component)
        {
            // The int arguments are cast to ulong, so a negative value such as -1 arrives as
            // 18446744073709551615.
            return Dc.UnregisterRedirect((ulong)optionId, (ulong)component);
        }

        public override int BaseSys_SetTemperature(double temperature, double rate, long approach)
        {
            return Dc.BaseSys_SetTemperature(temperature, rate, approach);
        }

        public override int RegisterRedirectEx(int optionId, int component, ulong cobIdControl, ulong cobIdDisplay, int tempMode)
        {
            // optionId, component and tempMode are cast from int to ulong in the same way, while
            // the two COB ids are already passed as ulong.
            return Dc.RegisterRedirectEx((ulong)optionId, (ulong)component, cobIdControl, cobIdDisplay, (ulong)tempMode);
        }

        public override int RegisterTempSetpointRedir(int optionId)
        {
            return Dc.RegisterTempSetpointRedir((ulong)optionId);
        }

        public override int BaseSys_GetTempLimits(ref double minTemp, ref double maxTemp, ref double minRate, ref double maxRate)
        {
            return Dc.BaseSys_GetTempLimits(ref minTemp, ref maxTemp, ref minRate, ref maxRate);
        }

        public override int BaseSys_GetTemperature(ref double temperature, ref int state)
        {
            return Dc.BaseSys_GetTemperature(ref temperature, ref state);
        }

    }

    /// <summary> MPMS3 instance specific Multivu class </summary>
    public class Mpms3MultiVu : MultiVu
    {
        // Private data declarations
        protected IMpms3MultiVu Mpms3;

        /// <summary> Constructor </summary>
        public Mpms3MultiVu()
        {
            // Mpms3MultiVu overrides no redirect or temperature-sending members, so
            // RedirectTemperatureSetpoint, RedirectTemperature, SendTemperatureTo6000 and
            // TemperatureSetpointReceived remain the base no-ops for this instrument.
            try
            {
                Mpms3 = new Mpms3MultiVuCoclass() as IMpms3MultiVu;
            }
            catch (Exception)
            {
                // On failure Mpms3 stays null and only the message is shown, as in the other
                // subclasses.
                System.Windows.MessageBox.Show("Unexpected COM exception", "");
            }
        }
        
        /// <summary> Release com interface with MultiVu </summary>
        public override void ReleaseCom()
        {
            // Guarded by the same null and IsComObject checks as the other subclasses, so it is
            // safe to reach from the finalizer after a failed constructor.
            if (Mpms3 != null && Marshal.IsComObject(Mpms3)) Marshal.FinalReleaseComObject(Mpms3);
        }

         /// <summary>
         /// Forwarding overrides as in the other subclasses; members missing here, such as
         /// GetTimeStamp and the BaseSys calls, fall back to the base and return 0.
         /// </summary>
         public override int EnableMenuItem(int optHandle, int msgId, int enbl)
        {
            return Mpms3.EnableMenuItem(optHandle, msgId, enbl);
        }

        public override int AddMenuItem(int optHandle, string menuStr, ref int msgId)
        {
            return Mpms3.AddMenuItem(optHandle, menuStr, ref msgId);
        }

        public override int CheckMenuItem(int optHandle, int msgId, int setCheck)
        {
            return Mpms3.CheckMenuItem(optHandle, msgId, setCheck);
        }

        public override int RegisterMeasurement(int optHandle, string measureName, string progId, int id)
        {
            return Mpms3.RegisterMeasurement(optHandle, measureName, progId, id);
        }

        public override int DeleteMenuItem(int optHandle, string menuStr, int msgId)
        {
            return Mpms3.DeleteMenuItem(optHandle, menuStr, msgId);
        }

        public override int UnRegisterMeasurement(int optHandle, int measHandle)
        {
            return Mpms3.UnRegisterMeasurement(optHandle, measHandle);
        }

        public override int SetSeqCmdItem(int optHandle, int measHandle, int seqHandle)
        {
            return Mpms3.SetSeqCmdItem(optHandle, measHandle, seqHandle);
        }

        public override int ClrSeqCmdItem(int optHandle, int measHandle, int seqCmdHandle)
        {
            return Mpms3.ClrSeqCmdItem(optHandle, measHandle, seqCmdHandle);
        }

        public override int DisplayGraph(int optionHandle, string datafilePath)
        {
            return Mpms3.DisplayGraph(optionHandle, datafilePath);
        }
        

        public override int SetChamber(int code)
        {
            return Mpms3.SetChamber(code);
        }

        public override int SetField(double field, double rate, int approach, int mode)
        {
            return Mpms3.SetField(field, rate, approach, mode);
        }

        public override int SetTemperature(double temperature, double rate, int approach)
        {
            return Mpms3.SetTemperature(temperature, rate, approach);
        }

        public override int SetOptionTempLimits(short optionActive, double minTemp, double maxTemp, double minRate, double maxRate)
        {
            return Mpms3.SetOptionTempLimits(optionActive, (float)minTemp, (float)maxTemp, (float)minRate, (float)maxRate);
        }

        public override int SequenceMeasure(string sequenceString)
        {
            return Mpms3.SequenceMeasure(sequenceString);
        }

        public override void SetHoldoffState(int lHoldoffState)
        {
            Mpms3.SetHoldoffState(lHoldoffState);
        }

        public override int GetMacroState()
        {
            return Mpms3.GetMacroState();
        }

        public override int RunMacro(string macroFile)
        {
            return Mpms3.RunMacro(macroFile);
        }

        public override int GetTemperature(ref double temperature, ref int state)
        {
            return Mpms3.GetTemperature(ref temperature, ref state);
        }

        public override int GetField(ref double field, ref int state)
        {
            return Mpms3.GetField(ref field, ref state);
        }

        public override int GetChamber(ref int code)
        {
            return Mpms3.GetChamber(ref code);
        }
        
        /// <summary>
        /// As in PpmsMultiVu, pressure is read through GetChamberPressure on this interface.
        /// </summary>
        public override int GetPressure(ref double pressure, ref int state)
        {
            return Mpms3.GetChamberPressure(ref pressure, ref state);
        }
        
        /// <summary>
        /// Unlike PpmsMultiVu, this subclass reads the limits from the COM object instead of
        /// returning the caller's values unchanged.
        /// </summary>
        public override int GetTempLimits(ref double minTemp, ref double maxTemp, ref double minRate, ref double maxRate)
        {
            return Mpms3.GetTempLimits(ref minTemp, ref maxTemp, ref minRate, ref maxRate);
        }        
    }
}
