using UpdateServer;
using Xunit;

namespace PackageManager.Tests
{
    public class CommonFunctionsTests
    {
        [Fact]
        public void GetParamFromSummaryMatchesKeyIgnoringCaseAndSpaces()
        {
            string summary = "copy abc x.txt\r\n  Version = 2 \r\nWhats New = one<$lb$>two\r\nVersion = 3";
            Assert.Equal("2", CommonFunctions.getParamFromSummary(summary, "version", "--"));
            Assert.Equal("one\r\ntwo", CommonFunctions.getParamFromSummary(summary, Args.WhatsNew, "--"));
            Assert.Equal("--", CommonFunctions.getParamFromSummary(summary, "copy abc x.txt", "--"));
        }
    }
}
