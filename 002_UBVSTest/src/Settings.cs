/*
 * Persists user settings as XML in a file resolved against the current working directory. Callers
 * get an instance from LoadOrDefault, change its properties and call Save. The recent API log list
 * is stored as one newline-joined string, so the serializer writes a plain string element.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace UBVSTest
{
    public class Settings
    {
        private const string FILENAME = "UBVSTestSettings.xml";

        /// <summary>
        /// Outside code can't construct it, so instances come from LoadOrDefault.
        /// </summary>
        private Settings() { }

        [DefaultValue(false)]
        public bool DumpSimulation { get; set; }

        [DefaultValue(false)]
        public bool UseDefaultAppDomain { get; set; }

        [DefaultValue("")]
        public string RecentAPILogsString { get; set; }

        [XmlIgnore]
        public IEnumerable<string> RecentAPILogs
        {
            // For example, "a\nb" yields ["a", "b"]. An empty string yields one empty entry, and
            // null yields none.
            get => RecentAPILogsString?.Split('\n') ?? new string[0];
            // An empty sequence stores null rather than an empty string, so reading it back gives
            // no entries.
            set => RecentAPILogsString = value.Any() ? value.Aggregate((a, b) => (a + "\n" + b)) : null;
        }

        public void Save()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(Settings));

                // FileMode.Create replaces any existing file. An IOException, for example while
                // another process holds the file, is swallowed, and the settings simply aren't
                // written.
                using (var stream = File.Open(FILENAME, FileMode.Create, FileAccess.Write, FileShare.None))
                    serializer.Serialize(stream, this);
            }
            catch (System.IO.IOException)
            {
            }
        }

        /// <summary>
        /// Missing file, an IO error while reading, or a file that holds no settings XML falls back
        /// to a fresh instance with default values.
        /// </summary>
        public static Settings LoadOrDefault()
        {
            Settings ret = null;
            if (File.Exists(FILENAME))
            {
                try
                {
                    var serializer = new XmlSerializer(typeof(Settings));
                    using (var reader = File.OpenText(FILENAME))
                        ret = (Settings)serializer.Deserialize(reader);
                }
                catch (System.IO.IOException)
                {
                }
                catch (System.InvalidOperationException)
                {
                }
            }

            if (ret == null)
                ret = new Settings();

            return ret;
        }
    }
}
