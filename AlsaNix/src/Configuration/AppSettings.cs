using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace AlsaNix.Configuration
{
    /// <summary>
    /// Flat name/value string settings kept in memory; every save rewrites the whole XML store,
    /// either the file or the stream.
    /// </summary>
    public class AppSettings
    {
        private FileInfo settings_file;
        private Stream settings_stream;
        private IDictionary<string, string> settings;

        /// <summary>
        /// Constructor for the AppSettings object
        /// </summary>
        /// <param name="settings_file">Name of the file to load/save settings from</param>
        public AppSettings(FileInfo settings_file)
        {
            this.settings_file = settings_file;
            this.settings_stream = null;
            LoadSettings();
        }

        /// <summary>
        /// Constructor for the AppSettings object
        /// </summary>
        /// <param name="settings_stream">stream to load/save settings from</param>
        public AppSettings(Stream settings_stream)
        {
            this.settings_file = null;
            this.settings_stream = settings_stream;
            LoadSettings();
        }

        /// <summary>
        /// Tests if a setting has been previously saved or loaded
        /// </summary>
        /// <param name="name">Name of the setting to test for</param>
        /// <returns>true if the setting exists</returns>
        public bool HasSetting(string name)
        {
            // Names are case-sensitive keys, since the dictionary uses the default comparer.
            return settings.ContainsKey(name);
        }

        /// <summary>
        /// Gets a setting
        /// </summary>
        /// <param name="name">Name of the setting to get</param>
        /// <param name="_default">Default value of the setting if it has not yet been saved</param>
        public string GetSetting(string name, string _default)
        {
            try
            {
                if (HasSetting(name))
                {
                    return settings[name];
                }
                else
                {
                    return _default;
                }
            }
            catch(Exception e)
            {
                // Any failure while converting a stored value returns the default; bad values are
                // never reported.
                return HandleException(e, _default);
            }
        }

        /// <summary>
        /// Gets a setting
        /// </summary>
        /// <param name="name">Name of the setting to get</param>
        /// <param name="_default">Default value of the setting if it has not yet been saved</param>
        public int GetSetting(string name, int _default)
        {
            try
            {
                if (HasSetting(name))
                {
                    return int.Parse(settings[name]);
                }
                else
                {
                    return _default;
                }
            }
            catch (Exception e)
            {
                return HandleException(e, _default);
            }
        }

        /// <summary>
        /// Gets a setting
        /// </summary>
        /// <param name="name">Name of the setting to get</param>
        /// <param name="_default">Default value of the setting if it has not yet been saved</param>
        public double GetSetting(string name, double _default)
        {
            try
            {
                if (HasSetting(name))
                {
                    return double.Parse(settings[name]);
                }
                else
                {
                    return _default;
                }
            }
            catch (Exception e)
            {
                return HandleException(e, _default);
            }
        }

        /// <summary>
        /// Gets a setting
        /// </summary>
        /// <param name="name">Name of the setting to get</param>
        /// <param name="_default">Default value of the setting if it has not yet been saved</param>
        public bool GetSetting(string name, bool _default)
        {
            try
            {
                if (HasSetting(name))
                {
                    // bool.Parse accepts only "True"/"False" in any case, which matches what the
                    // bool SaveSetting overload writes.
                    return bool.Parse(settings[name]);
                }
                else
                {
                    return _default;
                }
            }
            catch (Exception e)
            {
                return HandleException(e, _default);
            }
        }

        /// <summary>
        /// Gets a setting
        /// </summary>
        /// <param name="name">Name of the setting to get</param>
        /// <param name="_default">Default value of the setting if it has not yet been saved</param>
        public T GetSetting<T>(string name, T _default) where T : struct
        {
            // Only enum types pass this check; any other struct throws here, outside the try, so
            // callers see the exception.
            if (!typeof(T).IsSubclassOf(typeof(Enum)))
                throw new InvalidCastException("Cannot convert to type " + typeof(T));

            try
            {
                if (HasSetting(name))
                {
                    var enum_temp = _default;
                    // An exact-case match is tried first, then a case-insensitive one, so "red"
                    // still resolves to Red.
                    if (Enum.TryParse(settings[name], out enum_temp))
                        return enum_temp;
                    if (Enum.TryParse(settings[name], true, out enum_temp))
                        return enum_temp;

                    throw new ArgumentException("Enum " + typeof(T).Name + " does not contain value \"" + settings[name] + "\"");
                }
                else
                {
                    return _default;
                }
            }
            catch (Exception e)
            {
                return HandleException(e, _default);
            }
        }

        public void ClearSetting(string name)
        {
            SaveSetting(name, null);
        }

        /// <summary>
        /// Saves a setting and writes all settings out immediately
        /// </summary>
        /// <param name="name">Name of the setting to save</param>
        /// <param name="value">Value of the setting to save</param>
        public void SaveSetting(string name, object value)
        {
            // A null value removes the setting, and saving null for an absent name leaves the
            // dictionary unchanged; either way the store is rewritten.
            if (value == null && settings.ContainsKey(name))
            {
                settings.Remove(name);
            }
            else if (settings.ContainsKey(name))
            {
                settings[name] = value.ToString();
            }
            else if (value != null)
            {
                settings.Add(name, value.ToString());
            }

            XmlWriterSettings writer_settings = new XmlWriterSettings();
            writer_settings.Indent = true;
            // The settings are written as UTF-16, which the XmlDocument load below detects from
            // the encoding declaration.
            writer_settings.Encoding = System.Text.Encoding.Unicode;
            // A stream is emptied first, so it holds only the settings written here; XmlWriter.Close
            // leaves it open.
            if (settings_stream != null)
                settings_stream.SetLength(0);
            XmlWriter writer = settings_file != null ? XmlWriter.Create(settings_file.FullName, writer_settings) : XmlWriter.Create(settings_stream, writer_settings);
            writer.WriteStartDocument();
            writer.WriteComment("This file was automatically generated by LORLENO");
            writer.WriteStartElement("settings", "http://tempuri.org/appsettings");
            foreach (string setting in settings.Keys)
            {
                writer.WriteStartElement("setting");
                writer.WriteAttributeString("name", setting);
                writer.WriteElementString("value", settings[setting]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
        }

        public void SaveSetting(string name, int value)
        {
            SaveSetting(name, value.ToString());
        }

        public void SaveSetting(string name, bool value)
        {
            SaveSetting(name, value.ToString());
        }

        private void LoadSettings()
        {
            // A missing file leaves the settings empty; the first save then creates the file.
            settings = new Dictionary<string, string>();

            XmlDocument xml = new XmlDocument();
            if (settings_file != null && settings_file.Exists)
            {
                xml.Load(settings_file.FullName);
            }
            else if (settings_stream != null)
            {
                xml.Load(settings_stream);
            }
            else
            {
                return;
            }

            var settings_node = xml["settings"];
            // A root element other than "settings" makes settings_node null and fails here.
            // Because the writer adds a namespace, this indexer lookup could miss it.
            foreach (var node in settings_node.ChildNodes)
            {
                if (node is XmlElement element)
                {
                    // Duplicate names in the file make Add throw, which aborts construction.
                    settings.Add(element.Attributes["name"].Value, element["value"].InnerText);
                }
            }
        }

        private T HandleException<T>(Exception e, T _default)
        {
            return _default;
        }
    }
}
