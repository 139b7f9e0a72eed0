/*
 * Checks that GlobalSettings.FromString parses a JSON object into an indexer whose keys match
 * regardless of case, while the ChapterName property stays null even though the JSON holds that
 * key.
 */
using ECMCommander.Interfaces;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class GlobalSettingsTests
    {
        [Fact]
        public void FromStringMatchesKeysCaseInsensitivelyAndLeavesIgnoredPropertiesAlone()
        {
            GlobalSettings settings = GlobalSettings.FromString("{\"ServerUrl\":\"http://localhost\",\"ChapterName\":\"Sales\"}");

            Assert.Equal("http://localhost", settings["SERVERURL"]);
            Assert.Equal("Sales", settings["chaptername"]);
            Assert.Null(settings.ChapterName);
        }
    }
}
