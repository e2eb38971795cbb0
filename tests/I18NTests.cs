/*
 * Checks how I18N.ResourceManager parses the TEST*.txt files and looks up keys: keys compare
 * ordinally, each line splits at its first '=', missing texts fall back to the master language,
 * and a later manager replaces an earlier one under the same name. Each test builds its own
 * manager first because the registry is static and shared by every test.
 */
using com.sap.nw.nwbc.translation.implementation;
using Xunit;

namespace com.sap.nw.nwbc.translation.tests
{
    public class I18NTests
    {
        private const string RESOURCE = "TEST";

        [Fact]
        public void ReadsKeysExactlyAndSplitsAtFirstEquals()
        {
            new I18N.ResourceManager(RESOURCE, @".\data\TEST*.txt");
            Assert.Equal("upper", I18N.Get(RESOURCE, "SH226a", ""));
            Assert.Equal("lower", I18N.Get(RESOURCE, "Sh226a", ""));
            // The ordinal comparer makes keys case-sensitive. An empty language is never
            // registered, so "" always reaches the master texts.
            Assert.Null(I18N.Get(RESOURCE, "sh226a", ""));
            Assert.Equal("hyphen", I18N.Get(RESOURCE, "Sh182-2a", ""));
            Assert.Equal("a=b", I18N.Get(RESOURCE, "Eq", ""));
            // A line starting with '=' gives split 0, which the parser skips, so no empty key is
            // ever stored.
            Assert.Null(I18N.Get(RESOURCE, "", ""));
        }

        [Fact]
        public void FallsBackToMasterLanguage()
        {
            new I18N.ResourceManager(RESOURCE, @".\data\TEST*.txt");
            Assert.Equal("x=y", I18N.Get(RESOURCE, "Eq", "de"));
            Assert.Equal("Schließen", I18N.Get(RESOURCE, "Umlaut", "de"));
            Assert.Equal("master", I18N.Get(RESOURCE, "Only", "de"));
            Assert.Equal("a=b", I18N.Get(RESOURCE, "Eq", null));
            // No language is registered as "auto", so it falls back to the master texts, just as
            // null and "fr" do.
            Assert.Equal("a=b", I18N.Get(RESOURCE, "Eq", "auto"));
            Assert.Equal("a=b", I18N.Get(RESOURCE, "Eq", "fr"));
            Assert.Null(I18N.Get(RESOURCE, "Missing", "de"));
        }

        [Fact]
        public void LaterManagerReplacesEarlierAndUnknownResourceGivesNull()
        {
            new I18N.ResourceManager(RESOURCE, @".\data\TEST*.txt");
            // With "TEST_*.txt", only a file named exactly TEST_.txt would fill the master texts,
            // so the Eq found earlier is absent here.
            var later = new I18N.ResourceManager(RESOURCE, @".\data\TEST_*.txt");
            Assert.Same(later, I18N.GetManager(RESOURCE));
            Assert.Null(I18N.Get(RESOURCE, "Eq", ""));
            Assert.Null(I18N.GetManager("NO_SUCH_RESOURCE"));
            Assert.Null(I18N.Get("NO_SUCH_RESOURCE", "Eq", ""));
        }
    }
}
