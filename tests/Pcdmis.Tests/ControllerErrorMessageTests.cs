/*
 * Checks how ControllerErrorMessage.TryParse reads a controller message. A four-field
 * comma-separated text ending in "0x14000040" gives layer code "0x14" and specific code "40" with
 * the e-stop flag set, and code 41 leaves the flag clear. Any other text returns false yet still
 * fills the result.
 */
using CS_PCDMIS_Automation;
using Xunit;

namespace Pcdmis.Tests
{
    public class ControllerErrorMessageTests
    {
        [Fact]
        public void EStopMessageGivesLayerAndSpecificCodeAndSetsEStop()
        {
            ControllerErrorMessage error;
            Assert.True(ControllerErrorMessage.TryParse("ERROR CE ,S%1 ,TR_FG013,0x14000040   E-Stop", out error));
            Assert.Equal("0x14", error.ErrorLayerCode);
            Assert.Equal("40", error.SpecificErrorCode);
            Assert.True(error.EStopFlag);

            Assert.True(ControllerErrorMessage.TryParse("ERROR CE ,S%1 ,TR_FG013,0x14000041 Limit", out error));
            Assert.Equal("41", error.SpecificErrorCode);
            Assert.False(error.EStopFlag);
        }

        [Theory]
        [InlineData("Please load a probe")]                     // not four fields
        [InlineData("ERROR CE ,S%1 ,TR_FG013,0x14,extra")]      // five fields
        [InlineData("ERROR CE ,S%1 ,TR_FG013,0x14")]            // fourth field too short
        public void OtherTextFailsButStillHandsBackPlaceholders(string text)
        {
            ControllerErrorMessage error;
            Assert.False(ControllerErrorMessage.TryParse(text, out error));
            Assert.Equal(text, error.FullMessage);
            Assert.Equal("??", error.SpecificErrorCode);
            Assert.False(error.EStopFlag);
        }
    }
}
