/*
 * Checks that the OEM constants return the application name, default server port 4403, the help
 * option and the logo, and that generateDLLIdentifier builds a string with a fixed prefix and the
 * name, the help file name and eight True values at the end.
 */
using CS.OEM;
using Xunit;

namespace TPConnect.Tests
{
    public class OEMTests
    {
        [Fact]
        public void constantsAnswerFromTheResourcesAndBuildTheIdentifier()
        {
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                Assert.Equal("TracerPlus Connect", pOEM.Application_Name);
                Assert.Equal(4403, pOEM.DefaultServerPort);
                Assert.True(pOEM.HelpMenu_ShowCHMHelpOption);
                Assert.NotNull(pOEM.AboutLogo);

                string sId = pOEM.generateDLLIdentifier();
                Assert.StartsWith("MIROLIXRenleTixTracerPlus Connect", sId);
                Assert.Contains("TPConnect_UserGuide.chm", sId);
                Assert.EndsWith("TrueTrueTrueTrueTrueTrueTrueTrue", sId);
            }
        }
    }
}
