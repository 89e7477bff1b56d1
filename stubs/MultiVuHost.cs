// STAND-IN for the host program's COM objects (PpmsMultiVuCoclass, DynacoolMultiVuCoclass,
// Mpms3MultiVuCoclass, VersalabMultiVuCoclass). It is not the host: it only keeps the host's state
// that the option's adapters set and read back, so the option can run without the host program.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DR_GUI
{
    /// <summary>
    /// One host object under the four coclass names. The most recently created one is Current, so a
    /// program playing the host can see what the option did to it.
    /// </summary>
    public class MultiVuHost : IPpmsMultiVu, IVersalabMultiVu, IDynacoolMultiVu, IMpms3MultiVu
    {
        public static MultiVuHost Current;

        // Menu items by id, with their enabled and checked flags
        public readonly Dictionary<int, string> MenuItems = new Dictionary<int, string>();
        public readonly Dictionary<int, int> MenuEnabled = new Dictionary<int, int>();
        public readonly Dictionary<int, int> MenuChecked = new Dictionary<int, int>();
        private int _nextMenuId = 1;

        public double Temperature = 300.0, TempSetpoint = 300.0, TempRate = 10.0;
        public int TempMode, TempState = 1;
        public double Field, FieldRate;
        public int FieldApproach, FieldMode, FieldState = 1;
        public int ChamberCode;
        public double Pressure;
        public double MinTemp = 1.8, MaxTemp = 400.0, MinRate = 0.01, MaxRate = 20.0;
        public short OptionTempLimitsActive;

        // Redirections, macros, graphs and commands, in the order the option sent them
        public ulong TempSetpointRedirOption;
        public long TempSourceOption;
        public short UseOptionTempSource;
        public readonly List<string> Redirects = new List<string>();
        public readonly List<string> Macros = new List<string>();
        public readonly List<string> Graphs = new List<string>();
        public readonly List<string> Commands = new List<string>();

        private readonly DateTime _started = DateTime.Now;

        public MultiVuHost()
        {
            Current = this;
        }

        public int EnableMenuItem(int hOption, int msgId, int enbl)
        {
            MenuEnabled[msgId] = enbl;
            return 0;
        }

        public int AddMenuItem(int hOption, string menuStr, ref int msgId)
        {
            msgId = _nextMenuId++;
            MenuItems[msgId] = menuStr;
            return 0;
        }

        public int CheckMenuItem(int hOption, int msgId, int setCheck)
        {
            MenuChecked[msgId] = setCheck;
            return 0;
        }

        public int DeleteMenuItem(int hOption, string menuStr, int msgId)
        {
            MenuItems.Remove(msgId);
            return 0;
        }

        public int RegisterMeasurement(int hOption, string measureName, string progId, int id) { return 0; }
        public int UnRegisterMeasurement(int hOption, int measHandle) { return 0; }
        public int SetSeqCmdItem(int hOption, int measHandle, int seqHandle) { return 0; }
        public int ClrSeqCmdItem(int hOption, int measHandle, int seqCmdHandle) { return 0; }
        public int SequenceMeasure(string seqstr) { return 0; }
        public void SetHoldoffState(int state) { }
        public int GetMacroState() { return 0; }

        public int DisplayGraph(int hOption, string path)
        {
            Graphs.Add(path);
            return 0;
        }

        public int RunMacro(string macroFile)
        {
            Macros.Add(macroFile);
            return 0;
        }

        public int SetTemperature(double temp, double rate, int mode)
        {
            return BaseSys_SetTemperature(temp, rate, mode);
        }

        public int BaseSys_SetTemperature(double temperature, double rate, long approach)
        {
            TempSetpoint = temperature;
            TempRate = rate;
            TempMode = (int)approach;
            // The host reaches its setpoint at once
            Temperature = temperature;
            return 0;
        }

        public int GetTemperature(ref double temp, ref int state)
        {
            temp = Temperature;
            state = TempState;
            return 0;
        }

        public int BaseSys_GetTemperature(ref double temp, ref int state)
        {
            return GetTemperature(ref temp, ref state);
        }

        public int SetField(double field, double rate, int approach, int mode)
        {
            Field = field;
            FieldRate = rate;
            FieldApproach = approach;
            FieldMode = mode;
            return 0;
        }

        public int GetField(ref double field, ref int state)
        {
            field = Field;
            state = FieldState;
            return 0;
        }

        public int SetChamber(int code)
        {
            ChamberCode = code;
            return 0;
        }

        public int GetChamber(ref int state)
        {
            state = ChamberCode;
            return 0;
        }

        public int GetPressure(ref double pressure, ref int units)
        {
            pressure = Pressure;
            units = 0;
            return 0;
        }

        public int GetChamberPressure(ref double pressure, ref int state)
        {
            return GetPressure(ref pressure, ref state);
        }

        public int SetOptionTempLimits(short optionActive, float minTemp, float maxTemp, float minRate, float maxRate)
        {
            OptionTempLimitsActive = optionActive;
            MinTemp = minTemp;
            MaxTemp = maxTemp;
            MinRate = minRate;
            MaxRate = maxRate;
            return 0;
        }

        public int GetTempLimits(ref double minTemp, ref double maxTemp, ref double minRate, ref double maxRate)
        {
            minTemp = MinTemp;
            maxTemp = MaxTemp;
            minRate = MinRate;
            maxRate = MaxRate;
            return 0;
        }

        public int BaseSys_GetTempLimits(ref double minTemp, ref double maxTemp, ref double minRate, ref double maxRate)
        {
            return GetTempLimits(ref minTemp, ref maxTemp, ref minRate, ref maxRate);
        }

        public int SetOptionTempSource(short useOptionTempSource, long optionId)
        {
            UseOptionTempSource = useOptionTempSource;
            TempSourceOption = optionId;
            return 0;
        }

        public int RegisterRedirectEx(ulong optionId, ulong component, ulong cobIdControl, ulong cobIdDisplay, ulong tempMode)
        {
            Redirects.Add(optionId + "," + component + "," + cobIdControl + "," + cobIdDisplay + "," + tempMode);
            return 0;
        }

        public int UnregisterRedirect(ulong optionId, ulong component)
        {
            Redirects.RemoveAll(r => r.StartsWith(optionId + "," + component + ","));
            return 0;
        }

        public int RegisterTempSetpointRedir(ulong optionId)
        {
            TempSetpointRedirOption = optionId;
            return 0;
        }

        public double GetTimeStamp()
        {
            return (DateTime.Now - _started).TotalSeconds;
        }

        public int SendPpmsCommand(string ppmsCommand, ref string ppmsReply, ref string ppmsError, long device, double timeout)
        {
            var inv = CultureInfo.InvariantCulture;
            Commands.Add(ppmsCommand);
            ppmsError = "";
            ppmsReply = "";
            if (ppmsCommand.StartsWith("TEMP?"))
                ppmsReply = string.Format(inv, "{0},{1},{2}", TempSetpoint, TempRate, TempMode);
            else if (ppmsCommand.StartsWith("TIME_SMP?"))
                ppmsReply = GetTimeStamp().ToString(inv);
            else if (ppmsCommand.StartsWith("GETDAT?"))
                // Data mask asked for, time of the reading, then the reading itself
                ppmsReply = string.Format(inv, "{0},{1},{2}", ppmsCommand.Substring(7).Split(',')[0].Trim(), GetTimeStamp(), Temperature);
            return 0;
        }
    }

    public class PpmsMultiVuCoclass : MultiVuHost { }
    public class DynacoolMultiVuCoclass : MultiVuHost { }
    public class Mpms3MultiVuCoclass : MultiVuHost { }
    public class VersalabMultiVuCoclass : MultiVuHost { }
}
