/*
 * Stands in for the hardware with fixed readings, overriding HardwareBase's readers so they hand
 * back constants instead of zeros. The doubles are distinct whole numbers from 2.0 to 23.0, and
 * the int codes are small fixed values. The only state is _state, which StartDrService switches
 * and ReadStateId reports. Block temperature, temperature status, field and chamber pressure still
 * come from G.GetMv(), as in HardwareReal. Standby, SetTemperature, SendSignal and the limit
 * getters are inherited unchanged, so the limits stay at the base defaults.
 */
namespace DR_GUI
{
    public class HardwareSim : HardwareBase
    {
        /// <summary>
        /// HighTempControlId while started and DrServiceStoppedId after a stop, which is also what
        /// HardwareReal reports for an unresponsive service.
        /// </summary>
        private int _state;

        /// <summary>
        /// Starts in HighTempControlId, so ReadStateId reports that state before any StartDrService
        /// call.
        /// </summary>
        public HardwareSim()
        {
            _state = G.HighTempControlId;
        }

        /// <summary>
        /// Behaves like the base version: no setup, and nothing here replaces the built-in limit
        /// defaults.
        /// </summary>
        public override bool Init()
        {
            return true;
        }

        /// <summary>
        /// Unlike HardwareReal, this launches no process, and the change shows at once through
        /// ReadStateId.
        /// </summary>
        public override void StartDrService(bool start)
        {
            if (start)
            {
                _state = G.HighTempControlId;
            }
            else
            {
                _state = G.DrServiceStoppedId;
            }
        }

        public override bool ReadTemperatureStatus(out int status)
        {
            double temperature = 0.0;
            status = 0;
            
            // Temperature status comes from the same G.GetMv() call that HardwareReal uses, and
            // the temperature it fills is dropped.
            G.GetMv().GetTemperature(ref temperature, ref status);
            return true;
        }

        public override bool ReadSamplePidStatus(out int status)
        {
            // Both PID statuses are fixed at 2.
            status = 2;
            return true;
        }

        public override bool ReadStillPidStatus(out int status)
        {
            status = 2;
            return true;
        }

        public override bool ReadBlockTemperature(out double temperature)
        {
            int status = 0;

            temperature = 0.0;

            G.GetMv().BaseSys_GetTemperature(ref temperature, ref status);
            return true;
        }

        public override bool ReadSampleTemperature(out double temperature)
        {
            // The fixed readings rise in the order of the readers below, from 2.0 here to 23.0 for
            // still excitation, skipping 9 through 12.
            temperature = 2.0;
            return true;
        }

        public override bool ReadStillTemperature(out double temperature)
        {
            temperature = 3.0;
            return true;
        }

        public override bool ReadSampleSetpoint(out double setpoint)
        {
            setpoint = 4.0;
            return true;
        }

        public override bool ReadStillSetpoint(out double setpoint)
        {
            setpoint = 5.0;
            return true;
        }

        public override bool ReadDrSetpoint(out double setpoint)
        {
            setpoint = 6.0;
            return true;
        }

        public override bool ReadSampleHeaterCurrent(out double current)
        {
            current = 7.0;
            return true;
        }

        public override bool ReadStillHeaterCurrent(out double current)
        {
            current = 8.0;
            return true;
        }

        /// <summary>
        /// Valve states are fixed: bypass is 0, while supply and tank isolation are 1.
        /// </summary>
        public override bool ReadBypassValve(out int state)
        {
            state = 0;
            return true;
        }

        public override bool ReadSupplyValve(out int state)
        {
            state = 1;
            return true;
        }

        public override bool ReadTankIsolationValve(out int state)
        {
            state = 1;
            return true;
        }

        public override bool ReadOutletPressure(out double pressure)
        {
            pressure = 13.0;
            return true;
        }

        public override bool ReadForelinePressure(out double pressure)
        {
            pressure = 14.0;
            return true;
        }

        public override bool ReadDiaphragmPumpSpeed(out double speed)
        {
            speed = 15.0;
            return true;
        }

        public override bool ReadTurboPumpSpeed(out double speed)
        {
            speed = 16.0;
            return true;
        }

        public override bool ReadTurboPumpCurrent(out double current)
        {
            current = 17.0;
            return true;
        }

        public override bool ReadTurboPumpTemperature(out double temperature)
        {
            temperature = 18.0;
            return true;
        }

        public override bool ReadTurboPumpStatus(out int status)
        {
            status = 19;
            return true;
        }

        public override bool ReadSampleThermometerResistance(out double resistance)
        {
            resistance = 20.0;
            return true;
        }

        public override bool ReadSampleThermometerExcitation(out double current)
        {
            current = 21.0;
            return true;
        }

        public override bool ReadStillThermometerResistance(out double resistance)
        {
            resistance = 22.0;
            return true;
        }

        public override bool ReadStillThermometerExcitation(out double current)
        {
            current = 23.0;
            return true;
        }

        /// <summary>
        /// Fixed at HighTempId, never StandbyId, so the standby and activation messages in
        /// HardwareReal have no counterpart here. Standby and SetTemperature fall back to the base
        /// class and return true.
        /// </summary>
        public override bool ReadParentStateId(out int state)
        {
            state = G.HighTempId;
            return true;
        }

        /// <summary>
        /// Returns the value set by the constructor or StartDrService, so a stop shows up here as
        /// DrServiceStoppedId.
        /// </summary>
        public override bool ReadStateId(out int state)
        {
            state = _state;
            return true;
        }

        public override bool ReadEvent(out int state)
        {
            // Fixed at 25, where HardwareReal always reports 255.
            state = 25;
            return true;
        }

        public override bool ReadProbeSwitchState(out int state)
        {
            state = 0;
            return true;
        }

        public override bool ReadMagneticField(out double field)
        {
            int status      = 0;
            field           = 0.0;
            
            // Uses the same G.GetMv() calls as HardwareReal, and the status each call fills is
            // dropped.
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
    }
}
