using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;

namespace DR_GUI
{
    /// <summary>
    /// Adapter that forwards each MultiVu call to the VersaLab host through the COM object in Vl.
    /// Every method passes its arguments straight through and returns the host's result code
    /// unchanged.
    /// </summary>
    public class VersalabMultiVu : MultiVu
    {
        #region Protected Fields

        /// <summary>
        /// The constructor sets this once, and every method below dereferences it, so all of them
        /// depend on the cast in the constructor succeeding.
        /// </summary>
        protected IVersalabMultiVu Vl;
        #endregion

        #region Public Methods and Operators

        //constructor
        public VersalabMultiVu()
        {
            // An exception raised while creating the coclass is handled here. An 'as' cast yields
            // null instead of throwing when the object does not implement IVersalabMultiVu, and Vl
            // is then left null.
            try
            {
                //cast as a versalab multivu
                Vl = new VersalabMultiVuCoclass() as IVersalabMultiVu;
            }
            catch (Exception)
            {
                MessageBox.Show("Unexpected COM exception", "");
            }
        }

        /// <summary>
        /// FinalReleaseComObject drops the wrapper's reference count to zero whatever it was. Any
        /// later call through Vl throws, so this must be the last call made on this object.
        /// </summary>
        public override void ReleaseCom()
        {
            // allows this DLO option to exit 
            if (Vl != null && Marshal.IsComObject(Vl)) Marshal.FinalReleaseComObject(Vl);
        }

        public override int EnableMenuItem( // call back function to enables or disables a menu item in the MultiVu main window
            int optHandle, // handle to the registerd option
            int msgId, // message ID of the menu item  
            int enbl) // 1 enables, 0 disables
        {
            return Vl.EnableMenuItem(optHandle, msgId, enbl);
        }

        /// <summary>
        /// The host writes the new item's ID into msgId. The caller has to keep that value, because
        /// enabling, checking or deleting the same item later is done by that ID.
        /// </summary>
        public override int AddMenuItem( // call back function to add a menu item to the MultiVu main window
            int optHandle, // handle to the registered option
            string menuStr, // string identifying menu mane/items
            ref int msgId)
        {
            // returns unique message ID. ID's 200-300 are reseved for DLO sofrware
            // Add a new menu item, main option menu relative e.g. "Utilities,Temperature Cycler..."            
            return Vl.AddMenuItem(optHandle, menuStr, ref msgId);
        }

        public override int CheckMenuItem( // call back function to check/unccheck a menu item in the Mulitvu main window
            int optHandle, // handle to the registered option
            int msgId, // message/dialog ID of the menu item
            int setCheck) // 1 set check mark, 0 clear check mark
        {
            return Vl.CheckMenuItem(optHandle, msgId, setCheck);
        }

        ///************************ Sequence Measurement Routines **************************/
        ///* All the following methods are required for implementation of sequence measure */

        public override int RegisterMeasurement( // registers a measurement with a given id
            int optHandle, // handle to the registered option
            string measureName, // short name of the command web object displayed at len 20
            string progId, // programm ID
            int id) // command web object id. id must be the same as defined in the linux configuration file

        {
            return Vl.RegisterMeasurement(optHandle, measureName, progId, id);
        }

        public override int DeleteMenuItem(
            int optHandle,
            string menuStr,
            int msgId)
        {
            return Vl.DeleteMenuItem(optHandle, menuStr, msgId);
        }

        public override int UnRegisterMeasurement( // unregisters a registererd measurement. 
            // this has to be done during uninistall routine of the option
            int optHandle, // handle to the registered option
            int measHandle) // mesaurement handle as returned from "RegisterMmeasurement"
        {
            return Vl.UnRegisterMeasurement(optHandle, measHandle);
        }

        public override int SetSeqCmdItem( // registers a sequence editor command 
            // this has to be donw during install routine of the option
            int optHandle, // handle to the registered option
            int measHandle, // measurement handle as returned from RegisterMeasure
            int seqHandle) // command handle for sequence editor. handle will be used in callback functions
        // SeqCmdParseString, SeqCmdGetEditorStr, SeqCmdGetFileStr, SeqCmdGetToolbarStr, SeqCmdEdit,
        // SeqCmdInitParams and SeqCmdGetClassItem
        {
            return Vl.SetSeqCmdItem(optHandle, measHandle, seqHandle);
        }

        public override int ClrSeqCmdItem(
            int optHandle,
            int measHandle,
            int seqCmdHandle)
        {
            return Vl.ClrSeqCmdItem(optHandle, measHandle, seqCmdHandle);
        }

        /// <summary>
        /// displays a stored multivu data file in a new graph tool window
        /// </summary>
        /// <param name="optionHandle">handle to the registered option</param>
        /// <param name="datafilePath">A string containing the valid path of a stored multivu data file.
        /// If the path is an empty string, the graph tool will be presented.</param>
        /// <returns>0</returns>
        public override int DisplayGraph(
            int optionHandle,
            string datafilePath)
        {
            return Vl.DisplayGraph(optionHandle, datafilePath);
        }
        ///************************************************************************************
        ///********** Functions below must be installed only if optionMask is set *************

        public override int SetChamber(int code)
        {
            return Vl.SetChamber(code);
        }

        public override int SetField(
            // activates the main magnet and sets a target field. This field must be 
            // within the limits of +- 15T on PPMS and +- 9T on DYNACOOL
            // function dows not wait for the field to be reached.
            double field, // field in oersted
            double rate, // sweep rate
            int approach, // approach mode (refer to sdk2.chm)
            int mode) // driven, persistent $ set low
        {
            // The field is in oersted while the limits above are in tesla. 1 T = 10,000 Oe, so ±9
            // T is ±90,000 Oe.
            return Vl.SetField(field, rate, approach, mode);
        }

        public override int SetTemperature(
            double temperature, // target temmperature in kelvins
            double rate, // temperature sweep rate
            int approach) // approach mode (refer to sdk.chm)
        {
            return Vl.SetTemperature(temperature, rate, approach);
        }

        public override int SetOptionTempLimits(
            short optionActive,
            double minTemp,
            double maxTemp,
            double minRate,
            double maxRate)
        {
            // The host interface takes Single, so each limit is narrowed to float and keeps only
            // about seven significant digits. For example, 0.1 arrives as 0.100000001.
            return Vl.SetOptionTempLimits(
                optionActive,
                (float)minTemp,
                (float)maxTemp,
                (float)minRate,
                (float)maxRate);
        }

        public override int SequenceMeasure(string sequenceString)
        {
            return Vl.SequenceMeasure(sequenceString);
        }

        public override void SetHoldoffState(int lHoldoffState)
        {
            Vl.SetHoldoffState(lHoldoffState);
        }

        public override int GetMacroState()
        {
            return Vl.GetMacroState();
        }

        public override int RunMacro(string macroFile)
        {
            return Vl.RunMacro(macroFile);
        }

        public override int GetTemperature(
            // gets the current temmperature
            ref double temperature, // temperature in Kelvins
            ref int state)
        {
            // Both arguments are in/out, so the caller's values go to the host and the host's
            // values come back.
            return Vl.GetTemperature(ref temperature, ref state);
        }

        public override int GetField(
            // gets the current field
            ref double field, // field in Oersted
            ref int state)
        {
            return Vl.GetField(ref field, ref state);
        }

        public override int GetChamber(
            // gets the chamber status
            ref int code) // status code (refer to sdk2.chm)
        {
            return Vl.GetChamber(ref code);
        }

        public override int GetTempLimits(
            ref double minTemp,
            ref double maxTemp,
            ref double minRate,
            ref double maxRate)
        {
            // The host writes all four limits back through the ref parameters.
            return Vl.GetTempLimits(ref minTemp, ref maxTemp, ref minRate, ref maxRate);
        }

        public override int GetPressure(
            ref double pressure,
            ref int state)
        {
            return Vl.GetPressure(ref pressure, ref state);
        }

        #endregion
    }
}
