/*
 * Exercises the public translation API: finding text ids by code key, loading and switching the
 * language, filling placeholders and logging faults, change notification and client language
 * codes. TraceLines captures Trace output so that tests can assert on logged errors. Translation
 * and I18N keep static state that every test shares, so the assembly attribute turns off parallel
 * runs. Each test that reads texts first sets its language with Refill_F.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using com.sap.nw.nwbc.translation.api;
using com.sap.nw.nwbc.translation.implementation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace com.sap.nw.nwbc.translation.tests
{
    /// <summary>
    /// Collects what is written to System.Diagnostics.Trace while it is registered.
    /// </summary>
    public sealed class TraceLines : TraceListener
    {
        /// <summary>
        /// Only WriteLine fills Lines; Write does nothing, so text written without a line end is
        /// dropped.
        /// </summary>
        public readonly List<string> Lines = new List<string>();

        public TraceLines() { Trace.Listeners.Add(this); }

        public override void Write(string message) { }

        public override void WriteLine(string message) { Lines.Add(message); }

        /// <summary>
        /// Leaving Trace.Listeners on dispose stops a finished test's listener from collecting the
        /// lines of later tests.
        /// </summary>
        protected override void Dispose(bool disposing) { Trace.Listeners.Remove(this); base.Dispose(disposing); }

        public bool Has(string part) { return Lines.Any(l => l.Contains(part)); }
    }

    public class TranslationTests
    {
        [Fact]
        public void FindsTextIdByCodeKey()
        {
            Assert.Same(NwbcTextID.SH_OK_BUTTON, NwbcTextID.Get("SH_OK_BUTTON"));
            // ToString gives the code key, an arrow and Sh9. The logged errors checked below name
            // the id in the same form.
            Assert.Equal("SH_OK_BUTTON -> Sh9", NwbcTextID.SH_OK_BUTTON.ToString());
            Assert.Null(NwbcTextID.Get("NO_SUCH_ID"));
        }

        [Fact]
        public void GetLoadsTextsOnFirstUseWithoutLogin()
        {
            // A resource without files leaves the store empty, as before the first use.
            new I18N.ResourceManager("NWBCV2", @".\data\NONE*.txt");
            // This refill runs while NWBCV2 has no texts, and the real files are registered only
            // afterwards. The English OK asserted next must therefore come from a load that Get
            // starts itself.
            Translation.Refill_F("fr");
            new I18N.ResourceManager("NWBCV2", @".\lang\NWBCV2*.txt");
            Assert.Equal("OK", Translation.Get(NwbcTextID.SH_OK_BUTTON));
            Assert.Equal("auto", Translation.CurrentLanguage);
        }

        [Fact]
        public void GetFillsPlaceholdersAndLogsFaults()
        {
            Translation.Refill_F("en");
            using (var trace = new TraceLines())
            {
                // The 5 fills the single placeholder, and this clean call must log nothing that
                // contains "Error".
                Assert.Equal("5 results", Translation.Get(NwbcTextID.SH_SEARCH_COUNT, 5));
                Assert.Empty(trace.Lines.Where(l => l.Contains("Error")));

                // A null replacement is shown as "?" and logged with its index and the id.
                Assert.Equal("Version ?", Translation.Get(NwbcTextID.SH_APP_VERSION, new object[] { null }));
                Assert.True(trace.Has("Error: empty replacement #0: SH_APP_VERSION -> Sh47"));

                // The surplus argument 2 is left out of the text and logged as having no
                // placeholder at index 1.
                Assert.Equal("Version 1", Translation.Get(NwbcTextID.SH_APP_VERSION, 1, 2));
                Assert.True(trace.Has("Error: translation without placeholder #1: SH_APP_VERSION -> Sh47"));

                // A null id yields a fixed fallback text instead of throwing.
                Assert.Equal("Text was not found", Translation.Get(null));

                // The missing-translation trace names the calling test as Type.Method, the form
                // Scope.Current produces.
                Translation.Get(NwbcTextID.SH_TODO_DUMMY_ID);
                Assert.True(trace.Has("Translation missing in TranslationTests.GetFillsPlaceholdersAndLogsFaults"));
            }
        }

        [Fact]
        public void RefillSwitchesLanguageAndNotifies()
        {
            Translation.Refill_F("en");
            int refilled = 0, refilled2 = 0;
            // The throwing handler is added before the counting one, so the counts below show that
            // a failing handler is logged and does not stop the next one.
            EventHandler throwing = (s, e) => throw new InvalidOperationException("handler fault");
            EventHandler counting = (s, e) => refilled2++;
            Translation.SimpleDelegate simple = () => refilled++;
            Translation.Refilled2 += throwing;
            Translation.Refilled2 += counting;
            Translation.Refilled += simple;
            try
            {
                using (var trace = new TraceLines())
                {
                    // Upper-case "DE" becomes the current language "de", as checked after the
                    // block.
                    Translation.Refill_F("DE");
                    Assert.True(trace.Has("Exception in Translation.Refilled2 handler: "));
                }
                Assert.Equal("de", Translation.CurrentLanguage);
                Assert.Equal("Abbrechen", Translation.Get(NwbcTextID.SH_CANCEL_BUTTON));
                Assert.Equal("3 results", Translation.Get(NwbcTextID.SH_SEARCH_COUNT, 3));
                Assert.Equal((1, 1), (refilled, refilled2));

                // Refilling with the language already current raises neither event, so both counts
                // stay at one.
                Translation.Refill_F("de");
                Assert.Equal((1, 1), (refilled, refilled2));
            }
            finally
            {
                // The events are static, so these handlers must be removed or they would fire
                // during later tests.
                Translation.Refilled2 -= throwing;
                Translation.Refilled2 -= counting;
                Translation.Refilled -= simple;
            }
        }

        [Fact]
        public void EveryTextIdHasAnEnglishText()
        {
            Translation.Refill_F("en");
            // Every public static field of NwbcTextID is read by reflection as an id. A text
            // starting with "$$UndefinedText_" marks an id with no English text.
            var ids = typeof(NwbcTextID).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (NwbcTextID)f.GetValue(null)).ToList();
            Assert.Empty(ids.Where(id => Translation.Get(id).StartsWith("$$UndefinedText_")));
        }

        [Fact]
        public void MapsLanguageCodes()
        {
            // Codes are lower-cased: "sr" maps to "sh", "zh-Hant" to "zf", and "en-US" yields
            // "auto".
            Assert.Equal("de", "DE".ToNwbcClientLanguageString());
            Assert.Equal("sh", "sr".ToNwbcClientLanguageString());
            Assert.Equal("kk", "KK".ToNwbcClientLanguageString());
            Assert.Equal("zf", "zh-Hant".ToNwbcClientLanguageString());
            Assert.Equal("auto", "en-US".ToNwbcClientLanguageString());
        }

        [Fact]
        public void DefaultLanguageIsEnglish()
        {
            Assert.Equal("en", Translation.LangDefault);
        }
    }
}
