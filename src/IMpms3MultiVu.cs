using System;
using System.Runtime.InteropServices;

namespace DR_GUI
{
    /// <summary>
    /// IDispatch-only interface, so calls are bound by DispId. GetTempLimits is 64 here, not 35 as
    /// on Dynacool, and pressure is read through GetChamberPressure at 44. A wrapper shared with
    /// IDynacoolMultiVu must not assume the same numbers for these calls.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("3401a919-4af3-4f3f-948b-cea168a83dd3")]
    public interface IMpms3MultiVu
    {
        #region IMPORTED METHODS		// enables or disables a menu item in the MultiVu main window
        /// <summary>
        /// DispIds 3 through 32 below match IDynacoolMultiVu one for one.
        /// </summary>
        [DispId(3)]
        int EnableMenuItem([In] Int32 hOption, [In] Int32 msgId, [In] Int32 enbl);

        // called by Multivu Option to add a menu item to the MultiVu main window
        [DispId(4)]
        int AddMenuItem([In] Int32 hOption, [In, MarshalAs(UnmanagedType.BStr)] string menuStr,
          [In, Out] ref Int32 msgId);

        // check/unccheck a menu item in the Mulitvu main window
        [DispId(5)]
        int CheckMenuItem([In] Int32 hOption, [In] Int32 msgId, [In] Int32 setCheck);
        /*****Called when Options are Installed for Sequence Editor *************/

        // register a measurement with a given id.
        [DispId(8)]
        int RegisterMeasurement([In] Int32 hOption, [In, MarshalAs(UnmanagedType.BStr)] string measureName,
          [In, MarshalAs(UnmanagedType.BStr)] string progID, [In] Int32 id);

        // call to delete a menu item
        [DispId(9)]
        int DeleteMenuItem([In] Int32 hOption, [In, MarshalAs(UnmanagedType.BStr)] string menuStr, [In] Int32 msgId);

        // unregisters a reregistered measurement
        [DispId(10)]
        int UnRegisterMeasurement([In] Int32 hOption, [In] Int32 measHandle);

        // registers a sequence editor command
        [DispId(11)]
        int SetSeqCmdItem([In] Int32 hOption, [In] Int32 measHandle, [In] Int32 seqHandle);

        // unregisters a sequence editor command
        [DispId(12)]
        int ClrSeqCmdItem([In] Int32 hOption, [In] Int32 measHandle, [In] Int32 seqCmdHandle);

        // Display a MultiVu data file in a graph window
        [DispId(13)]
        int DisplayGraph([In] Int32 hOption, [In, MarshalAs(UnmanagedType.BStr)] string path);

        /************Functions below must be installed only if optionMask is set**********************/

        // triggers control of the main magnet
        [DispId(14)]
        int SetChamber([In] Int32 code);

        // sets the magnet field
        [DispId(15)]
        int SetField([In] Double field, [In] Double rate, [In] Int32 approach, [In] Int32 mode);

        // sets the temperature
        [DispId(16)]
        int SetTemperature([In] Double temp, [In] Double rate, [In] Int32 mode);

        // set configurable temperature limits for the option
        [DispId(18)]
        int SetOptionTempLimits([In] Int16 optionActive, [In]  Single minTemp, [In] Single maxTemp,
          [In] Single minRate, [In] Single maxRate);

        // starts passing parameters to a sequence measure
        [DispId(20)]
        int SequenceMeasure([In, MarshalAs(UnmanagedType.BStr)] string seqstr);

        /// <summary>
        /// Returns nothing, so the caller gets no status back from this call.
        /// </summary>
        [DispId(21)]
        void SetHoldoffState([In] Int32 state);


        // Function returns the state of the currently executing macro 0x2000 if macro is not yet executed
        [DispId(22)]
        int GetMacroState();


        // function to run a macro
        [DispId(26)]
        int RunMacro([In, MarshalAs(UnmanagedType.BStr)] String macroFile);

        // gets the current temp & state
        [DispId(30)]
        int GetTemperature([In, Out] ref Double temp, [In, Out] ref Int32 state);

        // gets the current field & state
        [DispId(31)]
        int GetField([In, Out] ref Double field, [In, Out] ref Int32 state);

        // gets the current chamber state
        [DispId(32)]
        int GetChamber([In, Out] ref Int32 state);

        // gets the current pressure
        [DispId(44)]
        int GetChamberPressure([In, Out] ref Double pressure, [In, Out] ref Int32 state);

        // gets the current temp limits
        [DispId(64)]
        int GetTempLimits(ref Double minTemp, ref Double maxTemp, ref Double minRate, ref Double maxRate);
        #endregion
    }
}
