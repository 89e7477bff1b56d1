/*
 * Declares the COM contracts for two host applications that handle menus, measurement
 * registration, sequence commands, macros and temperature, field and chamber control, plus a
 * contract this program's objects can expose back to COM. The two host interfaces are
 * dispatch-only, so every call goes through IDispatch::Invoke keyed by its DispId rather than by
 * member order. The third interface is dual and COM-visible and carries install, configure,
 * sequence-command and abort callbacks. Nothing here holds state, and instances come from COM at
 * run time.
 */
using System;
using System.Runtime.InteropServices;

namespace DR_GUI
{
    /// <summary>
    /// The GUID is the interface ID requested when a COM object is cast to this type. Because the
    /// interface is dispatch-only, each DispId must match the server's, while member order carries
    /// no meaning.
    /// </summary>
    [Guid("C0F8CE50-DEC2-11D0-8F6E-0020C5E1E836")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPpmsMultiVu
    {
        [DispId(4)]
        int EnableMenuItem(
            [In] int hOption,
            [In] int msgId,
            [In] int enbl);

        /// <summary>
        /// msgId is passed by reference in both directions, so the server can write a value back
        /// and the caller must pass a variable.
        /// </summary>
        [DispId(5)]
        int AddMenuItem(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string menuStr,
            [In, Out]
            ref int msgId);

        [DispId(6)]
        int CheckMenuItem(
            [In] int hOption,
            [In] int msgId,
            [In] int setCheck);

        /// <summary>
        /// RegisterMeasurement identifies the measurement by a name, a ProgID string and an id.
        /// UnRegisterMeasurement, SetSeqCmdItem and ClrSeqCmdItem take an int measHandle instead.
        /// </summary>
        [DispId(9)]
        int RegisterMeasurement(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string measureName,
            [In, MarshalAs(UnmanagedType.BStr)]
            string progId,
            [In] int id);

        [DispId(10)]
        int DeleteMenuItem(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string menuStr,
            [In] int msgId);

        [DispId(11)]
        int UnRegisterMeasurement(
            [In] int hOption,
            [In] int measHandle);

        [DispId(12)]
        int SetSeqCmdItem(
            [In] int hOption,
            [In] int measHandle,
            [In] int seqHandle);

        [DispId(13)]
        int ClrSeqCmdItem(
            [In] int hOption,
            [In] int measHandle,
            [In] int seqCmdHandle);

        [DispId(14)]
        int DisplayGraph(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string path);

        /// <summary>
        /// The reply and error BSTRs are passed by reference so the server can replace both
        /// strings. device is a 64-bit integer and timeout a double, both sent by value.
        /// </summary>
        [DispId(15)]
        int SendPpmsCommand(
            [In, MarshalAs(UnmanagedType.BStr)]
            string ppmsCommand,
            [MarshalAs(UnmanagedType.BStr)]
            ref string ppmsReply,
            [MarshalAs(UnmanagedType.BStr)]
            ref string ppmsError,
            [In]
            Int64 device,
            [In]
            double timeout);

        [DispId(16)]
        int SetChamber(
            [In]
            int code);

        /// <summary>
        /// The setpoint and rate go as doubles by value, and approach and mode as integer codes
        /// passed through unchanged.
        /// </summary>
        [DispId(17)]
        int SetField(
                   [In]
            double field,
                   [In]
            double rate,
                   [In]
            int approach,
                   [In]
            int mode);
        [DispId(18)]
        int SetTemperature(
            [In]
            double temp,
            [In]
            double rate,
            [In]
            int mode);

        /// <summary>
        /// These parameters lack [In], but by-value parameters are marshaled in-only by default, so
        /// they behave like the ones marked [In] elsewhere.
        /// </summary>
        [DispId(21)]
        int SetOptionTempLimits(
            short optionActive,
            float minTemp,
            float maxTemp,
            float minRate,
            float maxRate);

        [DispId(23)]
        int SequenceMeasure(
                   [In, MarshalAs(UnmanagedType.BStr)]
            string seqstr);

        /// <summary>
        /// This is the only void member of the interface, so no status int comes back from it.
        /// </summary>
        [DispId(24)]
        void SetHoldoffState(
            [In]
            int state);

        [DispId(25)]
        int GetMacroState();

        [DispId(29)]
        int RunMacro([In, MarshalAs(UnmanagedType.BStr)] string macroFile);

        /// <summary>
        /// The readings return through [In, Out] ref parameters, so the caller's starting values
        /// are also sent. A state int comes back beside each value.
        /// </summary>
        [DispId(33)]
        int GetTemperature([In, Out] ref double temp, [In, Out] ref int state);

        [DispId(34)]
        int GetField([In, Out] ref double field, [In, Out] ref int state);

        [DispId(35)]
        int GetChamber([In, Out] ref int state);

        [DispId(39)]
        int GetChamberPressure(
            [In, Out] ref double pressure,
            [In, Out] ref int state);
    }

    /// <summary>
    /// This interface has the same operations as IPpmsMultiVu but different DispIds; for example
    /// SetField is 17 there and 15 here. A call must therefore go through the interface that
    /// matches the connected server, or Invoke would reach a different member.
    /// </summary>
    [Guid("FB5C8FD1-5036-4e24-A10F-13AB9E29FEC5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVersalabMultiVu
    {
        [DispId(3)]
        int EnableMenuItem(
            [In] int hOption,
            [In] int msgId,
            [In] int enbl);

        [DispId(4)]
        int AddMenuItem(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string menuStr,
            [In, Out]
            ref int msgId);

        [DispId(5)]
        int CheckMenuItem(
            [In] int hOption,
            [In] int msgId,
            [In] int setCheck);

        [DispId(8)]
        int RegisterMeasurement(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string measureName,
            [In, MarshalAs(UnmanagedType.BStr)]
            string progID,
            [In] int id);

        [DispId(9)]
        int DeleteMenuItem(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string menuStr,
            [In] int msgId);

        [DispId(10)]
        int UnRegisterMeasurement(
            [In] int hOption,
            [In] int measHandle);

        [DispId(11)]
        int SetSeqCmdItem(
            [In] int hOption,
            [In] int measHandle,
            [In] int seqHandle);

        [DispId(12)]
        int ClrSeqCmdItem(
            [In] int hOption,
            [In] int measHandle,
            [In] int seqCmdHandle);

        [DispId(13)]
        int DisplayGraph(
            [In] int hOption,
            [In, MarshalAs(UnmanagedType.BStr)]
            string path);

        [DispId(14)]
        int SetChamber([In] int code);

        [DispId(15)]
        int SetField(
            [In]
            double field,
            [In]
            double rate,
            [In]
            int approach,
            [In]
            int mode);

        [DispId(16)]
        int SetTemperature(
                    [In]
            double temp,
                   [In]
            double rate,
                   [In]
            int mode);

        [DispId(18)]
        int SetOptionTempLimits(
            [In]
            short optionActive,
            [In]
            float minTemp,
            [In]
            float maxTemp,
            [In]
            float minRate,
            [In]
            float maxRate);

        [DispId(20)]
        int SequenceMeasure(
                    [In, MarshalAs(UnmanagedType.BStr)]
            string seqstr);

        [DispId(21)]
        void SetHoldoffState(
            [In]
            int state);

        [DispId(22)]
        int GetMacroState();

        [DispId(26)]
        int RunMacro([In, MarshalAs(UnmanagedType.BStr)] string macroFile);

        [DispId(30)]
        int GetTemperature([In, Out] ref double temp, [In, Out] ref int state);

        [DispId(31)]
        int GetField([In, Out] ref double field, [In, Out] ref int state);

        [DispId(32)]
        int GetChamber([In, Out] ref int state);

        /// <summary>
        /// Unlike SetOptionTempLimits, which takes a short flag and floats, this getter returns
        /// four doubles through ref parameters.
        /// </summary>
        [DispId(35)]
        int GetTempLimits(
            ref double minTemp,
            ref double maxTemp,
            ref double minRate,
            ref double maxRate);

        /// <summary>
        /// The second ref parameter here is named units, where the other getters use state.
        /// </summary>
        [DispId(37)]
        int GetPressure(
            [In, Out] ref double pressure,
            [In, Out] ref int units);
    }
    /// <summary>
    /// The interface is dual and COM-visible, so clients may call through the vtable or through
    /// IDispatch. Member order and signatures are therefore part of the contract along with the
    /// DispIds.
    /// </summary>
    [GuidAttribute("DC2A4617-7CF2-4DA5-8893-72E6E32C17A0")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual),
    ComVisibleAttribute(true)]
    public interface IWpfOptionInterface
    {
        [DispId(1)]
        int SubmitDatafile(string szDatafilePath, int mode);

        // The call back notification messages and commands
        [DispId(2)]
        bool CommandMessage(long messageId, long wparam, long lParam);

        /// <summary>
        /// The option handle, the main window handle and the simulation flag all arrive as plain
        /// ints.
        /// </summary>
        [DispId(3)]
        bool Install(int optHandle,
                            int mainWndHandle,
                           int bSimulating);

        [DispId(4)]
        bool UnInstall();

        [DispId(5)]
        bool Configure();

        /// <summary>
        /// Each sequence and measurement callback takes hMeasure first, and the per-command calls
        /// also take hSeqCmd.
        /// </summary>
        [DispId(6)]
        int RunSequenceMeasurement(int hMeasure, string cmdStr);

        [DispId(7)]
        int AbortMeasurement(int hMeasure, int bQuery);

        [DispId(8)]
        int QueryAbort(int hMeasure);

        [DispId(9)]
        int DestroySeqCmd(int hMeasure, int hSeqCmd);

        [DispId(10)]
        int ParseCommandString(int hMeasure, int hSeqCmd, string cmdStr);

        /// <summary>
        /// The string getters return a .NET string to the COM caller, one for each of the editor,
        /// file and toolbar forms of a command.
        /// </summary>
        [DispId(11)]
        string GetEditorString(int hMeasure, int hSeqCmd);

        [DispId(12)]
        string GetFileString(int hMeasure, int hSeqCmd);

        [DispId(13)]
        string GetToolbarString(int hMeasure, int hSeqCmd);

        [DispId(14)]
        int EditSeqCommand(int hMeasure, int hSeqCmd);

        [DispId(15)]
        int GetClassItem(int hMeasure, int lMode, int hSeqCmd);

        [DispId(16)]
        int InitParams(int hMeasure, int hSeqCmd);

        /// <summary>
        /// InstallEx carries no DispId attribute, so its dispatch ID is not fixed in this
        /// declaration. canSimFlags is a C# long and so is 64 bits wide.
        /// </summary>
        bool InstallEx(int optHandle,
                       int mainWndHandle,
                       int bSimulating,
                       long canSimFlags);

        /// <summary>
        /// SetTemperature also has no DispId, and its arguments match the host interfaces'
        /// SetTemperature: temperature, rate and mode.
        /// </summary>
        int SetTemperature(double temp, double rate, int mode);
        /// <summary>
        /// out parameters send nothing in, and the callee must assign temp and state. Here state is
        /// a 64-bit long, unlike the int state in the host getters.
        /// </summary>
        int GetTemperature(out double temp, out long state);

    }


}
