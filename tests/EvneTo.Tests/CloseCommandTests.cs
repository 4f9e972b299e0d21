using Newtonsoft.Json.Linq;
using Xunit;

namespace EvneTo.Tests
{
    public class CloseCommandTests
    {
        /// <summary>
        /// The host's close command (100) closes the devices and is answered (in a program of its own,
        /// since the command goes on to close the main window).
        /// </summary>
        [Fact]
        public void CloseCommandAnswersAndEndsTheProgram()
        {
            using (var lApp = new EvneToApp(1))
            {
                using (var lLink = new HostLink())
                {
                    JObject lReply = lLink.Ask(new JObject { ["Cmd"] = 100, ["Id"] = 5 });
                    Assert.Equal(100, (int)lReply["Cmd"]);
                    Assert.True((bool)lReply["Result"]);
                }
            }
        }
    }
}
