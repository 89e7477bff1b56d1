/*
 * Defines the hardware interface the rest of the program calls: lifecycle calls, commands, status
 * text, limit getters, and a long set of Read* methods that each return a bool and hand one value
 * back through an out parameter. Every method here is virtual, and each default does nothing
 * beyond returning true, 0, an empty string or zeroed outputs, so a subclass overrides only what
 * it supports. The six protected limit fields start at built-in defaults. A subclass can overwrite
 * them, as HardwareReal does in Init, and the three Get*Limits methods hand back whatever the
 * fields hold at the time of the call.
 */
using System;

namespace DR_GUI
{
    public class HardwareBase
    {
        /// <summary>
        /// Default lower and upper bounds for the temperature target, kept until a subclass
        /// overwrites them; GetDrTempLimits returns the pair as they stand.
        /// </summary>
        protected double    MinDrTemp = 0.050;
        protected double    MaxDrTemp = 4.000;
        /// <summary>
        /// Default rate bounds; 00.001 is the same value as 0.001, since the leading zeros change
        /// nothing.
        /// </summary>
        protected double    MinRate   = 00.001;
        protected double    MaxRate   = 20.000;
        /// <summary>
        /// Bounds reported by GetHiTempLimits. HardwareReal fills these from two named
        /// configuration parameters, not from the library's limit call that supplies the other two
        /// pairs.
        /// </summary>
        protected double    MinHiTemp = 295.0;
        protected double    MaxHiTemp = 310.0;


        /// <summary>
        /// The base lifecycle calls succeed at once and touch no state, so a subclass that needs no
        /// setup or teardown can leave them as they are.
        /// </summary>
        public virtual bool Init()
        {
            return true;
        }

        public virtual bool DeInit()
        {
            return true;
        }

        /// <summary>
        /// Default status 0, the same number HardwareReal uses for its success code.
        /// </summary>
        public virtual int GetDrStatus()
        {
            return 0;
        }
        
        public virtual string GetStatusString()
        {
            return "";
        }

        /// <summary>
        /// Copies out the current field values, so a call made before a subclass's Init sees the
        /// built-in defaults and a call made after it sees any replacements.
        /// </summary>
        public virtual void GetDrTempLimits(out double minDrTemp, out double maxDrTemp)
        {
            minDrTemp = MinDrTemp;
            maxDrTemp = MaxDrTemp;
        }

        public virtual void GetRateLimits(out double minRate, out double maxRate)
        {
            minRate = MinRate;
            maxRate = MaxRate;
        }
        
        public virtual void GetHiTempLimits(out double minHiTemp, out double maxHiTemp)
        {
            minHiTemp = MinHiTemp;
            maxHiTemp = MaxHiTemp;
        }

        public virtual void StartDrService(Boolean start)
        {
        }

        public virtual bool Standby()
        {
            return true;
        }

        /// <summary>
        /// Accepts every target without comparing it to the limit fields; any range check is left
        /// to callers or overrides.
        /// </summary>
        public virtual bool SetTemperature(double temperature, double rate, int approachMode)
        {
            return true;
        }

        public virtual bool SendSignal(int signal)
        {
            return true;
        }

        /// <summary>
        /// From here on, each reader zeroes its out value and returns true, so a caller cannot tell
        /// a default reading from a real zero.
        /// </summary>
        public virtual bool ReadTemperatureStatus(out int status)
        {
            status = 0;
            return true;
        }

        public virtual bool ReadSamplePidStatus(out int status)
        {
            status = 0;
            return true;
        }

        public virtual bool ReadStillPidStatus(out int status)
        {
            status = 0;
            return true;
        }

        public virtual bool ReadBlockTemperature(out double temperature)
        {
            temperature = 0.0;
            return true;
        }

        public virtual bool ReadSampleTemperature(out double temperature)
        {
            temperature = 0.0;
            return true;
        }

        public virtual bool ReadStillTemperature(out double temperature)
        {
            temperature = 0.0;
            return true;
        }

        public virtual bool ReadSampleSetpoint(out double setpoint)
        {
            setpoint = 0.0;
            return true;
        }

        public virtual bool ReadStillSetpoint(out double setpoint)
        {
            setpoint = 0.0;
            return true;
        }

        public virtual bool ReadDrSetpoint(out double setpoint)
        {
            setpoint = 0.0;
            return true;
        }

        public virtual bool ReadSampleHeaterCurrent(out double current)
        {
            current = 0.0;
            return true;
        }

        public virtual bool ReadStillHeaterCurrent(out double current)
        {
            current = 0.0;
            return true;
        }

        public virtual bool ReadBypassValve(out int state)
        {
            state = 0;
            return true;
        }

        public virtual bool ReadSupplyValve(out int state)
        {
            state = 0;
            return true;
        }

        public virtual bool ReadTankIsolationValve(out int state)
        {
            state = 0;
            return true;
        }

        public virtual bool ReadOutletPressure(out double pressure)
        {
            pressure = 0.0;
            return true;
        }

        public virtual bool ReadForelinePressure(out double pressure)
        {
            pressure = 0.0;
            return true;
        }

        public virtual bool ReadDiaphragmPumpSpeed(out double speed)
        {
            speed = 0.0;
            return true;
        }

        public virtual bool ReadTurboPumpSpeed(out double speed)
        {
            speed = 0.0;
            return true;
        }

        public virtual bool ReadTurboPumpCurrent(out double current)
        {
            current = 0.0;
            return true;
        }
        public virtual bool ReadTurboPumpTemperature(out double temperature)
        {
            temperature = 0.0;
            return true;
        }

        public virtual bool ReadTurboPumpStatus(out int status)
        {
            status = 0;
            return true;
        }

        public virtual bool ReadSampleThermometerResistance(out double resistance)
        {
            resistance = 0.0;
            return true;
        }

        public virtual bool ReadSampleThermometerExcitation(out double current)
        {
            current = 0.0;
            return true;
        }

        public virtual bool ReadStillThermometerResistance(out double resistance)
        {
            resistance = 0.0;
            return true;
        }

        public virtual bool ReadStillThermometerExcitation(out double current)
        {
            current = 0.0;
            return true;
        }

        public virtual bool ReadParentStateId(out int state)
        {
            state = 0;
            return true;
        }

        public virtual bool ReadStateId(out int state)
        {
            state = 0;
            return true;
        }

        public virtual bool ReadEvent(out int state)
        {
            state = 0;
            return true;
        }

        public virtual bool ReadProbeSwitchState(out int state)                           
        {
            state = 0;
            return true;
        }

        public virtual bool ReadMagneticField(out double field)
        {
            field = 0.0;
            return true;
        }

        public virtual bool ReadChamberPressure(out double pressure)
        {
            pressure = 0.0;
            return true;
        }
    }
}
