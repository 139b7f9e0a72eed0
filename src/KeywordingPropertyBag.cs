/*
 * XML-serializable bag of named, typed values tagged with a plugin id and a short name.
 * KeywordingProperty holds one value in one of several nullable typed fields. Assigning Value
 * clears them all and fills the field that matches the runtime type, and reading Value returns the
 * first non-null field in a fixed order. Each typed property maps to its own XML element.
 * KeywordingPropertyCollection finds properties by case-insensitive name and updates or appends
 * them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Represents a single property for the property bag
    /// </summary>
    public class KeywordingProperty
    {

        /// <summary>
        /// Every typed setter routes through Value, so at most one of these fields is non-null at a
        /// time.
        /// </summary>
        int? m_intValue;
        long? m_longValue;
        string m_stringValue;
        DateTime? m_dateValue;
        float? m_floatValue;
        double? m_doubleValue;
        decimal? m_decimalValue;
        Guid? m_guidValue;
        string m_name;

        [XmlElement("name")]
        public string Name
        {
            get { return this.m_name; }
            set { this.m_name = value; }
        }

        [XmlElement("datevalue")]
        public DateTime? DateValue
        {
            get { return m_dateValue; }
            set
            {
                // A null clears only this field. A non-null value goes through Value and clears
                // the other fields, so setting IntValue = 5 and then StringValue = "a" leaves
                // IntValue null.
                if (value == null)
                    this.m_dateValue = null;
                else
                    this.Value = value;
            }
        }

        /// <summary>
        /// The typed setters also run during XML deserialization, so when one element holds several
        /// value elements, the one read last wins.
        /// </summary>
        [XmlElement("doublevalue")]
        public double? DoubleValue
        {
            get { return m_doubleValue; }
            set {
                if (value == null)
                    this.m_doubleValue = null;
                else
                    this.Value = value;
            }
        }

        [XmlElement("floatvalue")]
        public float? FloatValue
        {
            get { return m_floatValue; }
            set {
                if (value == null)
                    this.m_floatValue = null;
                else
                    this.Value = value;
            }
        }

        [XmlElement("guidvalue")]
        public Guid? GuidValue
        {
            get { return this.m_guidValue; }
            set {
                if (value == null)
                    this.m_guidValue = null;
                else
                    this.Value = value;
            }
        }

        [XmlElement("stringvalue")]
        public string StringValue
        {
            get { return m_stringValue; }
            set {
                if (value == null)
                    this.m_stringValue = null;
                else
                    this.Value = value;
            }
        }

        /// <summary>
        /// Element order is irrelevant for reading: whichever typed element the serializer sets
        /// last decides the value.
        /// </summary>
        [XmlElement("intvalue")]
        public int? IntValue
        {
            get { return this.m_intValue; }
            set {
                if (value == null)
                    this.m_intValue = null;
                else
                    this.Value = value;
            }
        }

        [XmlElement("longvalue")]
        public long? LongValue
        {
            get { return this.m_longValue; }
            set {
                if (value == null)
                    this.m_longValue = null;
                else
                    this.Value = value;
            }
        }

        [XmlIgnore]
        public object Value
        {
            get
            {
                // Read order is int, long, date, double, decimal, float, string, Guid. With all
                // fields null the result is null.
                object tmp = null;
                if (this.m_intValue != null)
                    tmp = this.m_intValue;
                else if (this.m_longValue != null)
                    tmp = this.m_longValue;
                else if (this.m_dateValue != null)
                    tmp = this.m_dateValue;
                else if (this.m_doubleValue != null)
                    tmp = this.m_doubleValue;
                else if (this.m_decimalValue != null)
                    tmp = this.m_decimalValue;
                else if (this.m_floatValue != null)
                    tmp = this.m_floatValue;
                else if (this.m_stringValue != null)
                    tmp = this.m_stringValue;
                else if (this.m_guidValue != null)
                    tmp = m_guidValue;
                return tmp;
            }
            set
            {
                // Clearing first makes sure a type change leaves no old value behind for the
                // getter to find.
                this.m_intValue = null;
                this.m_longValue = null;
                this.m_dateValue = null;
                this.m_doubleValue = null;
                this.m_decimalValue = null;
                this.m_floatValue = null;
                this.m_stringValue = null;
                this.m_guidValue = null;

                // Types not listed here, such as short, bool or null, leave every field null, so
                // assigning (short)3 reads back as null.
                if (value is int)
                    this.m_intValue = (int)value;
                else if (value is long)
                    this.m_longValue = (long)value;
                else if (value is DateTime)
                    this.m_dateValue = (DateTime)value;
                else if (value is double)
                    this.m_doubleValue = (double)value;
                else if (value is decimal)
                    this.m_decimalValue = (decimal)value;
                else if (value is float)
                    this.m_floatValue = (float)value;
                else if (value is string)
                    this.m_stringValue = (string)value;
                else if (value is Guid)
                    this.m_guidValue = (Guid)value;
            }
        }
    }

    /// <summary>
    /// Represents a property bag for the ECM commander
    /// </summary>
    [XmlRoot("propertybag")]
    public class KeywordingPropertyBag
    {
        /// <summary>
        /// Remains Guid.Empty until set or read from a "pluginid" element.
        /// </summary>
        private Guid m_pluginId = Guid.Empty;
        private string m_shortName;
        /// <summary>
        /// Created up front so Properties is non-null on a new bag.
        /// </summary>
        private KeywordingPropertyCollection m_properties = new KeywordingPropertyCollection();

        [XmlElement("pluginid")]
        public Guid PluginId
        {
            get { return this.m_pluginId; }
            set { this.m_pluginId = value; }
        }

        /// <summary>
        /// XmlElement on a list writes each item as a sibling "property" element directly under
        /// "propertybag", with no wrapper element.
        /// </summary>
        [XmlElement("property")]
        public KeywordingPropertyCollection Properties
        {
            get { return m_properties; }
            set { m_properties = value; }
        }

        [XmlElement("shortname")]
        public string ShortName
        {
            get { return m_shortName; }
            set { m_shortName = value; }
        }

        /// <summary>
        /// Read the XML serialized bag from a file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static KeywordingPropertyBag FromFile(string fileName)
        {
            // The file stream is closed once deserialization returns or throws.
            using (FileStream fs = File.OpenRead(fileName))
                return FromStream(fs);
        }

        /// <summary>
        /// Read the XML serialized bag from a stream
        /// </summary>
        /// <param name="stm"></param>
        /// <returns></returns>
        public static KeywordingPropertyBag FromStream(Stream stm)
        {
            XmlSerializer ser = new XmlSerializer(typeof(KeywordingPropertyBag));
            // Input that does not match the "propertybag" layout makes Deserialize throw
            // InvalidOperationException.
            return (KeywordingPropertyBag)ser.Deserialize(stm);
        }

        /// <summary>
        /// Save the property to a specified file name
        /// </summary>
        /// <param name="fileName"></param>
        public void Save(string fileName)
        {
            // FileMode.Create truncates an existing file, so the bag replaces its whole content.
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                this.Save(fs);
        }

        /// <summary>
        /// Save the property bag to a specified stream
        /// </summary>
        /// <param name="stm"></param>
        public void Save(Stream stm)
        {
            XmlSerializer ser = new XmlSerializer(typeof(KeywordingPropertyBag));
            ser.Serialize(stm, this);
        }
    }

    public class KeywordingPropertyCollection : List<KeywordingProperty>
    {
        public KeywordingProperty GetProperty(string propName)
        {
            // The search is linear and case-insensitive under the current culture. The first match
            // wins, so later duplicates of a name are never found.
            KeywordingProperty prop = null;
            foreach (KeywordingProperty p in this)
                if (String.Compare(p.Name, propName, true) == 0)
                {
                    prop = p;
                    break;
                }

            return prop;
        }

        /// <summary>
        /// Given the name, get a matching property value
        /// </summary>
        /// <param name="propName"></param>
        /// <returns></returns>
        public object GetPropertyValue(string propName)
        {
            // Passing null as the default means a missing property and a property whose Value is
            // null both return null.
            return GetPropertyValue(propName, null);
        }

        /// <summary>
        /// Given the name, get a matching property value with default.
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="def">Default to return if the property wasn't found</param>
        /// <returns></returns>
        public object GetPropertyValue(string propName, object def)
        {
            var prop = GetProperty(propName);
            // A found property whose Value is null returns null, not the default.
            if (prop != null)
                return prop.Value;
            else
                return def;
        }

        /// <summary>
        /// Sets/adds a property to the collection
        /// </summary>
        /// <param name="propName"></param>
        /// <param name="val"></param>
        public void SetPropertyValue(string propName, object val)
        {
            // An existing property keeps its original name casing and gets the new value. A new
            // one is appended under the given name. An unsupported value type ends up stored as
            // null.
            var prop = GetProperty(propName);
            if (prop != null)
                prop.Value = val;
            else
            {
                prop = new KeywordingProperty()
                {
                    Name = propName,
                    Value = val
                };
                this.Add(prop);
            }
        }
    }
}
