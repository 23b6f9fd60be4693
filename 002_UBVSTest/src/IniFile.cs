/*
 * Edits an INI file held in memory as a list of its non-blank lines. A read finds the section
 * header, then scans the lines up to the next header for the key. A write replaces the matching
 * line or inserts a new one at the end of the section. Nothing reaches the disk until Save
 * rewrites the whole file, so comments, other sections and untouched entries are kept. Typed
 * getters and writers convert through strings, and bool is stored as 1 or 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UBVSTest
{
    public class IniFile
    {
        public IniFile(string filename)
        {
            this.filename = filename;
            if (File.Exists(filename))
            {
                // Blank lines are dropped here, so a saved file contains none. A missing file
                // starts empty and is created by Save.
                this.lines = File.ReadAllLines(filename).Where(x => x.Trim() != "").ToList();
            }
            else
            {
                this.lines = new List<string>();
            }
        }

        public void Save()
        {
            File.WriteAllLines(this.filename, this.lines);
        }

        private bool IsSectionHeader(string line, string sectionName)
        {
            // The match ignores case and the spaces around both the line and the name, so "
            // [debugengine] " matches "DebugEngine".
            return line.Trim().ToLower() == "[" + sectionName.Trim().ToLower() + "]";
        }

        private bool IsSectionHeader(string line)
        {
            return line.StartsWith("[") && line.EndsWith("]");
        }

        private bool IsComment(string line)
        {
            return line.StartsWith(";") || line.StartsWith("#");
        }

        private bool IsEntry(string line, string key)
        {
            // Key match is case-insensitive and ignores spaces around the key, so "key = 1" matches.
            return line.Contains("=") && this.GetKey(line).ToLower() == key.Trim().ToLower();
        }

        private int IndexOfSection(string sectionName)
        {
            for (int i = 0; i < this.lines.Count; i++)
            {
                if (this.IsSectionHeader(this.lines[i], sectionName))
                {
                    return i;
                }
            }
            return -1;
        }

        private int IndexOfEntry(string sectionName, string key)
        {
            int sectionIndex = this.IndexOfSection(sectionName);
            if (sectionIndex != -1)
            {
                // The first matching entry wins. The scan stops at the next header, so a key in a
                // later section is never returned.
                for (int i = sectionIndex + 1; i < this.lines.Count; i++)
                {
                    if (this.IsEntry(this.lines[i], key))
                    {
                        return i;
                    }
                    if (this.IsSectionHeader(this.lines[i]))
                    {
                        return -1;
                    }
                }
            }
            return -1;
        }

        private string GetValue(string line)
        {
            // The line splits at its first '=', so "path = a=b" gives the key "path" and the value
            // "a=b".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        private string GetKey(string line)
        {
            return line.Substring(0, line.IndexOf('=')).Trim();
        }

        public string GetString(string section, string key)
        {
            int index = this.IndexOfEntry(section, key);
            if (index != -1)
            {
                return this.GetValue(this.lines[index]);
            }
            return null;
        }

        /// <summary>
        /// Picks a typed getter by T. Any type other than bool, int, string or float throws.
        /// </summary>
        public T GetValue<T>(string section, string key)
        {
            if (typeof(T) == typeof(bool))
            {
                return (T)(object)this.GetBool(section, key);
            }
            if (typeof(T) == typeof(int))
            {
                return (T)(object)this.GetInt(section, key);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)this.GetString(section, key);
            }
            if (typeof(T) == typeof(float))
            {
                return (T)(object)this.GetFloat(section, key);
            }
            throw new NotImplementedException("Reading of the following format is not implemented: " + typeof(T).Name);
        }

        public int GetInt(string section, string key)
        {
            return Convert.ToInt32(this.GetString(section, key));
        }

        public float GetFloat(string section, string key)
        {
            // Parsing follows the thread culture, which App sets to invariant, so "1.5" reads as
            // 1.5. A missing key reads as 0.
            return Convert.ToSingle(this.GetString(section, key));
        }

        public bool GetBool(string section, string key)
        {
            // A missing key reads as false, as GetInt reads it as 0.
            string value = (this.GetString(section, key) ?? "").ToLower();
            return value == "1" || value == "true" || value == "yes";
        }

        public void Write(string section, string key, string value)
        {
            int index = this.IndexOfEntry(section, key);
            // An existing entry is overwritten in place. Otherwise a blank line is added, and the
            // last statement overwrites it.
            if (index == -1)
            {
                index = this.IndexOfSection(section);
                if (index == -1)
                {
                    // For a missing section, the header and a blank line are appended at the end
                    // of the file, and the blank line becomes the entry.
                    this.lines.Add("[" + section + "]");
                    this.lines.Add("");
                    index = this.lines.Count - 1;
                }
                else
                {
                    // Walks to the next header or the end. For example, writing y=2 into A in
                    // ["[A]","x=1","[B]"] stops at index 2, inserts there and gives
                    // ["[A]","x=1","y=2","[B]"].
                    do
                    {
                        index++;
                    }
                    while (index < this.lines.Count && !this.IsSectionHeader(this.lines[index]));
                    this.lines.Insert(index, "");
                }
            }
            // Key and value are trimmed and the whole line is replaced, so any spacing in the old
            // line is lost.
            this.lines[index] = key.Trim() + "=" + value.Trim();
        }

        public void Write(string section, string key, int value)
        {
            this.Write(section, key, value.ToString());
        }

        public void Write(string section, string key, bool value)
        {
            // Booleans are stored as 1 or 0, which GetBool reads back as true or false.
            this.Write(section, key, value ? "1" : "0");
        }

        public void Write(string section, string key, float value)
        {
            this.Write(section, key, value.ToString());
        }

        /// <summary>
        /// The value arrives boxed and is cast according to T, so a value whose runtime type
        /// differs from T throws on the cast.
        /// </summary>
        public void Write<T>(string section, string key, object value)
        {
            if (typeof(T) == typeof(bool))
            {
                this.Write(section, key, (bool)value);
                return;
            }
            if (typeof(T) == typeof(int))
            {
                this.Write(section, key, (int)value);
                return;
            }
            if (typeof(T) == typeof(string))
            {
                this.Write(section, key, (string)value);
                return;
            }
            if (typeof(T) == typeof(float))
            {
                this.Write(section, key, (float)value);
                return;
            }
            throw new NotImplementedException("Reading of the following format is not implemented: " + typeof(T).Name);
        }

        public List<KeyValuePair<string, string>> GetAllEntries(string section)
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            int i = this.IndexOfSection(section);
            if (i != -1)
            {
                // Lines starting with ';' or '#' are skipped. Every other line up to the next
                // header becomes a key/value pair, and duplicate keys are kept.
                for (i++; i < this.lines.Count && !this.IsSectionHeader(this.lines[i]); i++)
                {
                    if (!this.IsComment(this.lines[i]))
                    {
                        list.Add(new KeyValuePair<string, string>(this.GetKey(this.lines[i]), this.GetValue(this.lines[i])));
                    }
                }
            }
            return list;
        }

        public List<string> GetAllKeys(string section)
        {
            return this.GetAllEntries(section).Select(x => x.Key).ToList();
        }

        private readonly List<string> lines;
        private readonly string filename;
    }
}
