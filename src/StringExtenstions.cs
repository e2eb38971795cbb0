/*
 * Normalizes a language code into the set of codes the client accepts. The input is lower-cased,
 * then matched against a fixed list; most accepted codes come back unchanged, a few aliases are
 * rewritten to the form the client uses, and anything else becomes "auto".
 */
namespace com.sap.nw.nwbc.translation.api
{
    public static class StringExtenstions
    {
        public static string ToNwbcClientLanguageString(this string x)
        {
            // Lower-casing first makes the match case-insensitive, so "DE" yields "de" and
            // "zh-Hant" reaches the "zh-hant" case.
            x = x.ToLowerInvariant();
            switch (x)
            {
                case "en": return (x);
                case "ar": return (x);
                case "auto": return (x);
                case "bg": return (x);
                case "ca": return (x);
                case "cs": return (x);
                case "da": return (x);
                case "de": return (x);
                case "el": return (x);
                case "es": return (x);
                case "et": return (x);
                case "fi": return (x);
                case "fr": return (x);
                case "he": return (x);
                case "hr": return (x);
                case "hu": return (x);
                case "it": return (x);
                case "ja": return (x);
                case "ko": return (x);
                case "kk": return (x);
                case "lt": return (x);
                case "lv": return (x);
                case "ms": return (x);
                case "nl": return (x);
                case "no": return (x);
                case "pl": return (x);
                case "pt": return (x);
                case "ro": return (x);
                case "ru": return (x);
                case "sh": return (x);
                case "sk": return (x);
                case "sl": return (x);
                case "sv": return (x);
                // "sr" is folded into the existing "sh" code rather than kept as its own entry.
                case "sr": return "sh";
                case "th": return (x);
                case "tr": return (x);
                case "uk": return (x);
                case "zf": return (x);
                // Script-tagged Chinese maps to two-letter codes: "zh-hant" becomes "zf" and
                // "zh-hans" becomes "zh".
                case "zh-hant": return "zf";
                case "zh-hans": return "zh";
                case "zh": return (x);
                case "vi": return (x);
                case "hi": return (x);
                // Any unlisted code falls back to "auto", including regional forms such as "en-us"
                // and the empty string.
                default:
                    return "auto";
            }
        }
    }
}
