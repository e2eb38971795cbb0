/*
 * Serves translated UI texts from one shared dictionary that maps text ids to strings. Get fills
 * the dictionary on first use through Refill_F(""), looks up the id and replaces numbered
 * placeholders. Refill_F normalizes the login language, skips the work when that language is
 * already loaded, then rebuilds the dictionary from the I18N resource for every known text id.
 * After each rebuild it notifies subscribers of Refilled2 and then Refilled.
 */
using System.Collections.Generic;
using com.sap.nw.nwbc.util;
using com.sap.nw.nwbc.util.trace;
using com.sap.nw.nwbc.translation.implementation;
using I18N = com.sap.nw.nwbc.translation.implementation.I18N;
using System;
using System.Runtime.CompilerServices;

namespace com.sap.nw.nwbc.translation.api
{
    public class Translation
    {
        private const string TRANSLATION_RESOURCE = "NWBCV2";
        private const string MASTER_LANGUAGE_FILE = @".\lang\NWBCV2*.txt";
        public delegate void SimpleDelegate();
        /// <summary>
        /// Triggers if the Translation object was refilled
        /// </summary>
        public static event SimpleDelegate Refilled;
        public static event EventHandler Refilled2;

        public static string LangDefault { 
            get { return I18N.LangDefault; }
        }

        public static string CurrentLanguage { get; private set; }

		private static readonly Translation INSTANCE = new Translation();

		private readonly Dictionary<NwbcTextID, string> _idToText = new Dictionary<NwbcTextID, string>();

		// avoid creation of object
		private Translation() { }

		/// <summary>
		/// Replaces "%0", "%1" and so on by position, so "Open %0 in %1" with ("A", "B") gives
		/// "Open A in B". A null replacement becomes "?", and a missing placeholder is logged while
		/// the loop goes on with the next one.
		/// </summary>
		private static string ReplaceText(NwbcTextID id, object[] replacements, string text)
		{
			for (int i = 0; i < replacements.Length; i++)
			{
				var rep = replacements[i];
				if (rep == null)
				{
					Log.Error(new object[] { "Error: empty replacement #", i, ": ", id, " -> ", text });
					rep = "?";
				}
				string r = rep.ToString();
				var p = "%" + i.ToString();
				if (text.Contains(p))
				{
					text = text.Replace(p, r);
				}
				else
				{
					Log.Error(new object[] { "Error: translation without placeholder #", i, ": ", id, " -> ", text });
				}
			}
			return text;
		}

		/// <summary>
		/// Retrieves a text from an id and replaces the format texts in the text with the replacements
		/// </summary>
		/// <param name="id">The text id</param>
		/// <param name="replacements">Additional parameters are the replacements of the format text</param>
		/// <returns>The translated and formatted text</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static String Get(NwbcTextID id, params object[] replacements)
		{
			string result;

            // The dummy id is only logged together with the caller's scope; the lookup below still
            // runs.
            if(id == NwbcTextID.SH_TODO_DUMMY_ID) {
                var stack = Scope.Current(1);
                Log.Error(new object[] { "Translation missing in ", stack });
            }

			// An empty dictionary triggers a load with "", which normalizes to "auto".
			if (INSTANCE._idToText.Count == 0)
			{
				Refill_F("");
			}

			if (id != null)
			{
				INSTANCE._idToText.TryGetValue(id, out result);
				// Ids with no stored text return a visible marker instead of an empty string.
				if (!result.IsSet())
				{
					return "$$UndefinedText_" + id + "$$";
				}
				else if (replacements != null)
				{
					result = ReplaceText(id, replacements, result);
				}
			}
			else
			{
				result = "Text was not found";
			}

			return result;
		}

		public static void Refill_F(string loginLang)
		{
			using (new Footprint())
			{
				loginLang = loginLang?.ToNwbcClientLanguageString();

				// A repeated login in the same language, for example "DE" after "de", returns
				// early and keeps the loaded texts.
				if (loginLang.IsSet() && loginLang.Equals(CurrentLanguage)) return;

				CurrentLanguage = loginLang;

				INSTANCE._idToText.Clear();

				// language depended
				var sapbc = I18N.GetManager(TRANSLATION_RESOURCE);
                if (sapbc == null)
                {
                    // The manager is created only when none is registered under the resource name.
                    // It is not stored here; the I18N.Get calls below refer to the resource by
                    // that same name.
                    new I18N.ResourceManager(TRANSLATION_RESOURCE, MASTER_LANGUAGE_FILE);
                }
				foreach (var textKV in NwbcTextID.AllInstances)
				{
					var textId = textKV.Value;
					var text = I18N.Get(TRANSLATION_RESOURCE, textId._translationId, loginLang);
					if (text.IsSet())
					{
						// Only texts that pass IsSet are stored, so the other ids later produce
						// the undefined marker in Get.
						INSTANCE._idToText[textId] = text;
					}
				}

				Fire_Refilled();
			}
		}

		private static void Fire_Refilled()
		{
			using (new Footprint())
			{
                if(Refilled2 != null)
                {
                    // Each handler is called on its own, so one that throws is logged and does not
                    // stop the rest. DynamicInvoke reports handler failures wrapped in
                    // TargetInvocationException.
                    foreach(var handler in Refilled2.GetInvocationList()) {
                        try {
                            handler.DynamicInvoke(null, EventArgs.Empty);
                        } catch (Exception ex) {
                            Log.Error(new object[] { "Exception in Translation.Refilled2 handler: ", ex });
                        }
                    }
                }

                if (Refilled != null)
                {
                    foreach (var handler in Refilled.GetInvocationList())
                    {
                        try {
                            handler.DynamicInvoke();
                        } catch (Exception ex) {
                            Log.Error(new object[] { "Exception in Translation.Refilled handler: ", ex });
                        }
                    }
                }
			}
		}
    }
}
