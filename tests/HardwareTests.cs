/*
 * Checks HardwareReal after Init against fixed readings, and checks HardwareSim's state id as its
 * service is stopped and started. Each HardwareReal test starts from its own instance.
 */
using Xunit;

namespace DR_GUI.Tests
{
    /// <summary>
    /// HardwareReal as InstallEx uses it, on the DR temperature service stand-in
    /// (stubs/DRTempStateMachine.c), and the project's own simulator.
    /// </summary>
    public class HardwareTests
    {
        /// <summary>
        /// Fails the calling test at Init, so later reads never run on hardware that did not
        /// initialise.
        /// </summary>
        private static HardwareReal InitializedHardware()
        {
            var hw = new HardwareReal();
            Assert.True(hw.Init());
            return hw;
        }

        [Fact]
        public void InitTakesTheServicesLimitsRoundedToThreeDecimals()
        {
            double min, max;
            var hw = InitializedHardware();

            hw.GetDrTempLimits(out min, out max);
            // The 330.001 maximum shows that the rounding keeps the third decimal place instead of
            // snapping to a whole value.
            Assert.Equal(0.010, min);
            Assert.Equal(5.000, max);
            hw.GetHiTempLimits(out min, out max);
            Assert.Equal(280.000, min);
            Assert.Equal(330.001, max);
            // Rates are taken as the service gives them, unrounded
            hw.GetRateLimits(out min, out max);
            // The test compares against (double)0.005f, the widened float, which is not exactly
            // 0.005. Rounding the rate to three decimals would give 0.005 and fail this check.
            Assert.Equal((double)0.005f, min);
            Assert.Equal(10.0, max);
        }

        [Fact]
        public void StateWordSplitsIntoParentStateAndState()
        {
            int parent, state;
            var hw = InitializedHardware();

            Assert.True(hw.ReadParentStateId(out parent));
            Assert.True(hw.ReadStateId(out state));
            Assert.Equal(G.StandbyId, parent);
            Assert.Equal(G.IdleId, state);
        }

        [Fact]
        public void EachDiagReadComesFromItsOwnChannel()
        {
            double value;
            int code;
            var hw = InitializedHardware();

            Assert.True(hw.ReadStillTemperature(out value));
            Assert.Equal(301.5, value);
            Assert.True(hw.ReadStillHeaterCurrent(out value));
            // Heater current and outlet pressure expect float-widened values, while still
            // temperature expects a plain double, so the expected precision differs by channel.
            Assert.Equal((double)25.5f, value);
            Assert.True(hw.ReadOutletPressure(out value));
            Assert.Equal((double)0.0450f, value);
            Assert.True(hw.ReadTurboPumpStatus(out code));
            Assert.Equal(G.PUMP_NORMAL, code);
        }

        [Fact]
        public void SimulatorReportsAStoppedServiceAsStateMinusOne()
        {
            int state;
            var hw = new HardwareSim();

            // Passing false and then true to StartDrService expects the reported state to move
            // from DrServiceStoppedId to HighTempControlId. The test name gives the stopped id as
            // -1.
            hw.StartDrService(false);
            hw.ReadStateId(out state);
            Assert.Equal(G.DrServiceStoppedId, state);
            hw.StartDrService(true);
            hw.ReadStateId(out state);
            Assert.Equal(G.HighTempControlId, state);
        }
    }
}
