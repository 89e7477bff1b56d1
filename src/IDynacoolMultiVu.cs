using System;
using System.Runtime.InteropServices;

namespace DR_GUI
{
    /// <summary>
    /// IDispatch-only interface, so each call is bound by its DispId. Each number must match the
    /// host's function, and the order of declaration does not matter. IDs 3–32 match IMpms3MultiVu.
    /// Here GetTempLimits is 35 and GetPressure is 37, whereas MPMS3 uses 64 for GetTempLimits and
    /// 44 for GetChamberPressure. Strings are marshalled as BSTR. Option and component IDs are
    /// 64-bit. Skipped numbers such as 17 and 23–25 are simply not declared here.
    /// </summary>
    [Guid("AB3E26B7-EF6D-48fc-B1C9-B1761736A544")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDynacoolMultiVu
    {
        #region IMPORTED METHODS

        // enables or disables a menu item in the MultiVu main window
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

        // unregisters a registereed measurement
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

        // set the source of field and temperature
        [DispId(19)]
        int SetOptionTempSource([In] Int16 useOptionTempSource, [In] Int64 optionId);

        // starts passing parameters to a sequence measure
        [DispId(20)]
        int SequenceMeasure([In, MarshalAs(UnmanagedType.BStr)] string seqstr);


        /// <summary>
        /// Unlike the other calls, this one returns no result code, so a failure cannot be detected
        /// from its result.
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

        // gets the current temp limits
        [DispId(35)]
        int GetTempLimits(ref Double minTemp, ref Double maxTemp, ref Double minRate, ref Double maxRate);

        // gets the current pressure
        [DispId(37)]
        int GetPressure([In, Out] ref Double pressure, [In, Out] ref Int32 units);

        // allow the DLO Option to get the drivers timestamp
        [DispId(38)]
        Double GetTimeStamp();

        // This function removes the temperate redirect from mv to an option register
        [DispId(50)]
        int UnregisterRedirect(UInt64 optionId, UInt64 component);

        // Allow the temperature draiver to set the temperature of MultiVu
        [DispId(51)]
        int BaseSys_SetTemperature([In] Double temperature, [In] Double rate, [In]  Int64 approach);

        // This function redirects the temperature and field controls of MultiVu
        [DispId(60)]
        int RegisterRedirectEx([In] UInt64 optionId, [In] UInt64 component, [In] UInt64 cobIdControl,
          [In] UInt64 cobIdDisplay, [In] UInt64 tempMode);

        // This function redirects the temperature setpoint readings of MultiVu to the Option.
        [DispId(74)]
        int RegisterTempSetpointRedir([In] UInt64 optionId);

        // allow the temperature draiver to temperature limits
        [DispId(75)]
        int BaseSys_GetTempLimits([In, Out] ref Double minTemp, [In, Out] ref Double maxTemp,
          [In, Out] ref Double minRate, [In, Out] ref Double maxRate);

        // this function is used to read back the temp & state of MultiVu
        // NOTE This will put a deadlock if called from the drivers
        [DispId(76)]
        int BaseSys_GetTemperature([In, Out] ref Double temp, [In, Out] ref Int32 state);
        #endregion
    }
}
