/*
 * Stores user-scoped application settings in a small XML file, user.config, in the application's
 * file folder. The root element is named after the product name from the executing assembly's
 * version info, and each setting becomes a child element named after it that holds its serialized
 * value. Saving rewrites the file with every user-scoped setting whose serialized value is not
 * null. Loading first creates an unchanged value for every requested property and then overlays
 * whatever matching elements the file holds. Read errors are swallowed, so settings read before a
 * failure keep the file's values and the rest keep their defaults.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace ZakazMidador
{

    internal class MidadorSettingsProvider : SettingsProvider
    {
        public MidadorSettingsProvider()
        {
        }

        public override string ApplicationName
        {
            get
            {
                FileVersionInfo file = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return file.ProductName;
            }
            // Assignments are ignored; the name always comes from the assembly's product name.
            set
            {
            }
        }

        private string GetSavingPath
        {
            get
            {
                return Utils.AppFiles.GetFile("user.config").FullName;
            }
        }

        #region implemented methods

        public override void Initialize(string name, NameValueCollection col)
        {
            // The provider is registered under the product name rather than under the name passed
            // in.
            base.Initialize(this.ApplicationName, col);
        }

        public override void SetPropertyValues(SettingsContext context,
                                               SettingsPropertyValueCollection propvals)
        {
            //Iterate through the settings to be stored
            //see whether the setting has UserScopedSettingAttribute
            //Only UserScopedSettingAttribute types would be stored

            //Does this directory exist
            String dirName = Path.GetDirectoryName(GetSavingPath);

            // A directory creation failure is swallowed; the write below then fails and throws
            // to the caller of Save.
            if (!Directory.Exists(dirName))
            {
                try
                {
                    Directory.CreateDirectory(dirName);
                }
                catch (Exception)
                {
                    //Failed creating the directory
                }
            }
            using (XmlTextWriter w = new XmlTextWriter(GetSavingPath, Encoding.Unicode))
            {
                w.WriteStartDocument();
                // GetPropertyValues reads this same root name back, so a saved file only matches
                // while ApplicationName stays the same.
                w.WriteStartElement(ApplicationName);
                foreach (SettingsPropertyValue propval in propvals)
                {
                    // Application-scoped settings and values with no serialized form are left out
                    // of the file.
                    if (IsUserScoped(propval.Property)
                        && propval.SerializedValue != null
                        )
                    {
                        w.WriteStartElement(propval.Name);
                        w.WriteValue(propval.SerializedValue);
                        w.WriteEndElement();
                    }
                }
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(
            SettingsContext context, SettingsPropertyCollection props)
        {
            //create new collection of setting values
            SettingsPropertyValueCollection propvals = new SettingsPropertyValueCollection();

            //fill collection
            foreach (SettingsProperty prop in props)
            {
                SettingsPropertyValue setting = new SettingsPropertyValue(prop);
                // Not dirty, so values taken from defaults or from the file are not reported as
                // changed.
                setting.IsDirty = false;
                propvals.Add(setting);
            }
            //Check whether file exists
            if (!File.Exists(GetSavingPath)) return propvals;

            try
            {
                //Read the file and update the setting values with retreived information
                using (XmlTextReader reader = new XmlTextReader(GetSavingPath))
                {
                    // With no resolver, external entities or DTDs referenced by the file are not
                    // fetched.
                    reader.XmlResolver = null;
                    try
                    {
                        reader.ReadStartElement(ApplicationName);
                        // Each element is matched to its setting by name, whatever the order; an
                        // element of no user-scoped setting is skipped.
                        while (reader.MoveToContent() == XmlNodeType.Element)
                        {
                            // Null when no requested setting has this element name.
                            SettingsPropertyValue propval = propvals[reader.Name];
                            if (propval == null || !IsUserScoped(propval.Property))
                            {
                                reader.Skip();
                            }
                            else
                            {
                                try
                                {
                                    reader.ReadStartElement();
                                    // The content is read untyped, so it comes back as a string;
                                    // clearing Deserialized makes the property value be rebuilt
                                    // from it on next access.
                                    propval.SerializedValue = reader.ReadContentAsObject();
                                    propval.Deserialized = false;
                                    reader.ReadEndElement();
                                }
                                catch (XmlException)
                                {
                                }
                            }
                        }
                        // Closes the root element after the last child element.
                        reader.ReadEndElement();
                    }
                    catch (XmlException)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
            return propvals;
        }

        #endregion

        #region private methods

        private bool IsUserScoped(SettingsProperty prop)
        {
            //iterate through to find whether the setting has UserScopedSettingAttribute
            foreach (DictionaryEntry d in prop.Attributes)
            {
                // An exact type comparison, so only that attribute type itself counts, not a type
                // derived from it.
                if (d.Value.GetType() == typeof(UserScopedSettingAttribute))
                    return true;
            }
            return false;
        }
        #endregion
    }
}
