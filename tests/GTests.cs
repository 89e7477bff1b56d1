/*
 * Pins down, with xUnit facts, the strings and codes that the static calls on G are expected to
 * return. The cases cover state ids, host and DR temperature status, pump status, valve and probe
 * states, and the dotted code strings. Each fact also checks the fallback text for a value that
 * has no name.
 */
using Xunit;

namespace DR_GUI.Tests
{
    /// <summary>
    /// The decoding rules behind the status calculator, the logging window and the data log.
    /// </summary>
    public class GTests
    {
        [Fact]
        public void StateIdsDecodeToFullAndGroupedNames()
        {
            Assert.Equal("DR Service STOPPED", G.ConvertStateIdToString(G.DrServiceStoppedId));
            Assert.Equal("Dilution Cooling Set Pump Speed", G.ConvertStateIdToString(G.DCoolSetTpSpeedId));
            Assert.Equal("Disconnected Cable", G.ConvertStateIdToString(G.DisconnectedCableId));
            // The test treats 54 as an unnamed id and expects the raw number echoed in
            // parentheses.
            Assert.Equal("Invalid State (54)", G.ConvertStateIdToString(54));

            // The short form is expected to group a sub-state under its phase. The pump-speed step
            // reads just Dilution Cooling here, while the full form above names the step.
            Assert.Equal("Dilution Cooling", G.ConvertStateIdToShortString(G.DCoolSetTpSpeedId));
            Assert.Equal("Evaporative Cooling", G.ConvertStateIdToShortString(G.CondenseForEvapId));
            Assert.Equal("Initializing Hardware", G.ConvertStateIdToShortString(G.InitGhmCommId));
            Assert.Equal("Condensing Mixture", G.ConvertStateIdToShortString(G.CondenseMixtureId));
            // A negative id takes the same Invalid State (n) fallback in the short form as in the
            // full form.
            Assert.Equal("Invalid State (-2)", G.ConvertStateIdToShortString(-2));
        }

        [Fact]
        public void DrPidStatusMapsToTheHostsTemperatureStatus()
        {
            // Two DR codes are expected to change meaning on the host side: unplugged becomes an
            // impedance failure and diagnostic becomes disabled. The test treats 9 as unmapped,
            // giving SYS_TEMP_UNKNOWN.
            Assert.Equal(G.SYS_TEMP_IMPEDANCE_FAILURE, G.ConvertDrPidStatusToMvTempStatus(G.DR_TEMP_UNPLUGGED));
            Assert.Equal(G.SYS_TEMP_STANDBY, G.ConvertDrPidStatusToMvTempStatus(G.DR_TEMP_STANDBY));
            Assert.Equal(G.SYS_TEMP_STABLE, G.ConvertDrPidStatusToMvTempStatus(G.DR_TEMP_STABLE));
            Assert.Equal(G.SYS_TEMP_DISABLED, G.ConvertDrPidStatusToMvTempStatus(G.DR_TEMP_DIAGNOSTIC));
            Assert.Equal(G.SYS_TEMP_FAILURE, G.ConvertDrPidStatusToMvTempStatus(G.DR_TEMP_FAILURE));
            Assert.Equal(G.SYS_TEMP_UNKNOWN, G.ConvertDrPidStatusToMvTempStatus(9));
        }

        [Fact]
        public void UnlistedStatusCodesShowTheirNumber()
        {
            Assert.Equal("Filling/emptying reservoir", G.ConvertMvTempStatusToString(G.SYS_TEMP_FILLING));
            // The fallbacks differ by converter: both status converters show Invalid Status (n),
            // while pump status shows ??? (n).
            Assert.Equal("Invalid Status (3)", G.ConvertMvTempStatusToString(3));
            Assert.Equal("Failure", G.ConvertDrPidStatusToString(G.DR_TEMP_FAILURE));
            Assert.Equal("Invalid Status (9)", G.ConvertDrPidStatusToString(9));
            Assert.Equal("Fail", G.ConvertPumpStatusToString(G.PUMP_FAIL));
            Assert.Equal("??? (7)", G.ConvertPumpStatusToString(7));
        }

        [Fact]
        public void CodesCombineAsTheDataLogWritesThem()
        {
            // Temperature codes are joined with dots as given, without padding. DR states are
            // padded to two digits each, so 5 and 27 give 05.27, and -1 gives -01 with the sign
            // ahead of the digits.
            Assert.Equal("1.6.14", G.CombineTempStatusCodes(1, 6, 14));
            Assert.Equal("05.27", G.CombineDrStates(5, 27));
            Assert.Equal("-01.00", G.CombineDrStates(-1, 0));
        }

        [Fact]
        public void ValveAndProbeStatesOutsideZeroAndOneAreUnknown()
        {
            Assert.Equal("Closed", G.ConvertValveStateToString(0));
            Assert.Equal("Open", G.ConvertValveStateToString(1));
            // Only 0 and 1 are named, so 255 and 2 both expect ???.
            Assert.Equal("???", G.ConvertValveStateToString(255));
            Assert.Equal("Probe Out", G.ConvertProbeStateToString(0));
            Assert.Equal("Probe In", G.ConvertProbeStateToString(1));
            Assert.Equal("???", G.ConvertProbeStateToString(2));
        }
    }
}
