using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace com.sap.nw.nwbc.translation.implementation
{
    /// <summary>
    /// Registry of language resources, each read from a master language file and its client
    /// language files, with lookups that fall back to the master language.
    /// </summary>
    public static class I18N
    {
        /// <summary>
        /// The master language.
        /// </summary>
        public const string LangDefault = "en";

        private static readonly Dictionary<string, ResourceManager> Managers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Returns null where no manager is registered under the name.
        /// </summary>
        public static ResourceManager GetManager(string name)
        {
            Managers.TryGetValue(name, out var manager);
            return manager;
        }

        /// <summary>
        /// The key's text in the language, else in the master language; null where neither has it
        /// or no manager is registered under the resource name.
        /// </summary>
        public static string Get(string resource, string key, string lang)
        {
            return GetManager(resource)?.GetText(key, lang);
        }

        public class ResourceManager
        {
            private readonly Dictionary<string, string> _master = new Dictionary<string, string>(StringComparer.Ordinal);
            private readonly Dictionary<string, Dictionary<string, string>> _languages = new Dictionary<string, Dictionary<string, string>>();

            /// <summary>
            /// Reads every file matching the pattern, such as .\lang\NWBCV2*.txt, where '\' is the
            /// directory separator and a relative path starts at the application's folder. The file
            /// where '*' matches nothing is the master language; in the others what '*' matches,
            /// less a leading '_', lower-cased, is the language code. Registers under the name,
            /// replacing an earlier manager.
            /// </summary>
            public ResourceManager(string name, string masterLanguageFile)
            {
                var path = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, masterLanguageFile.Replace('\\', Path.DirectorySeparatorChar)));
                var pattern = Path.GetFileName(path);
                var star = pattern.IndexOf('*');
                foreach (var file in Directory.GetFiles(Path.GetDirectoryName(path), pattern))
                {
                    var fileName = Path.GetFileName(file);
                    var lang = fileName.Substring(star, fileName.Length - pattern.Length + 1).TrimStart('_').ToLowerInvariant();
                    var texts = _master;
                    if (lang.Length > 0)
                    {
                        _languages[lang] = texts = new Dictionary<string, string>(StringComparer.Ordinal);
                    }
                    foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
                    {
                        var split = line.IndexOf('=');
                        if (split > 0)
                        {
                            texts[line.Substring(0, split)] = line.Substring(split + 1);
                        }
                    }
                }
                Managers[name] = this;
            }

            internal string GetText(string key, string lang)
            {
                string text;
                if (lang != null && _languages.TryGetValue(lang, out var texts) && texts.TryGetValue(key, out text))
                {
                    return text;
                }
                _master.TryGetValue(key, out text);
                return text;
            }
        }
    }
}
