/*
 * Checks HtbTransform.Verify with no key attached: after the same two convert calls the program
 * makes, every status reads as absent, an update file is refused and the export gives an empty
 * string.
 */
using Xunit;

namespace ZalsaZa.Tests
{
    public class HtbTransformTests
    {
        [Fact]
        public void WithNoKeyPluggedInTheDongleIsNotPluggedAndHasNoNumber()
        {
            // As Base.BaseSetting.Verify's static constructor and its timers call it.
            HtbTransform.Verify.RunConvert(null);
            HtbTransform.Verify.CheckConvert(null);

            Assert.False(HtbTransform.Verify.IsPlugIn);
            Assert.Equal("", HtbTransform.Verify.GetCurrentNo);
            Assert.False(HtbTransform.Verify.IsAvailable);
            Assert.False(HtbTransform.Verify.IsOverTime);
            // Only the 256 bit of each status word is checked, and with no key it stays clear.
            Assert.Equal(0, HtbTransform.Verify.GetStatus() & 256);
            Assert.Equal(0, HtbTransform.Verify.GetTaxStatus() & 256);
        }

        [Fact]
        public void WithNoKeyAnUpdateFileIsRefusedWithAnErrorCode()
        {
            // The upgrade dialog reports success only for 0.
            Assert.NotEqual(0, HtbTransform.Verify.SetV2C("<v2c/>"));
            Assert.Equal("", HtbTransform.Verify.GetC2V());
        }
    }
}
