/*
 * An assembly-level attribute, allowed several times per assembly, that records a plugin's name,
 * its plugin type, an optional configuration type and a GUID parsed from a string. The static
 * helpers read these attributes from an assembly by reflection. GetPluginId finds the GUID
 * declared for one type by scanning only the attributes of that type's own assembly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ECMCommander.Interfaces
{
    /// <summary>
    /// Describes a client plugin
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
    public class ClientPluginAttribute : Attribute
    {
        /// <summary>
        /// Chains to the four-argument constructor with a null configuration type.
        /// </summary>
        public ClientPluginAttribute(string name, Type pluginType, string guid) : this(name, pluginType, null, guid) { }
        string m_name = string.Empty;

        Type m_pluginType;
        Type m_configType;
        Guid m_guid;

        public ClientPluginAttribute(string name, Type pluginType, Type configType, string guid)
        {
            m_name = name;
            m_pluginType = pluginType;
            m_configType = configType;
            // The string must be in a form that the Guid constructor accepts. Otherwise
            // construction throws, and with it the reflection call that builds the attribute.
            m_guid = new Guid(guid);
        }

        public Type ConfigType {
            get { return m_configType; }
            set { m_configType = value; }
        }

        public string Name {
            get { return m_name; }
            set { m_name = value; }
        }

        public Type PluginType {
            get { return m_pluginType; }
            set { m_pluginType = value; }
        }

        public Guid Guid {
            get { return m_guid; }
            set {m_guid=value;}
        }

        /// <summary>
        /// Gets the attributes in the calling assembly
        /// </summary>
        /// <returns></returns>
        public static ClientPluginAttribute[] GetAttributesForAssembly()
        {
            // GetCallingAssembly resolves to the assembly whose code called this overload, so
            // plugins can ask for their own declarations.
            return GetAttributesForAssembly(System.Reflection.Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Gets the attributes for the given assembly
        /// </summary>
        /// <param name="ass"></param>
        /// <returns></returns>
        public static ClientPluginAttribute[] GetAttributesForAssembly(System.Reflection.Assembly ass)
        {
            // Returns every ClientPluginAttribute instance applied to the assembly. Each
            // AllowMultiple declaration appears separately.
            var attrs = ass.GetCustomAttributes(typeof(ClientPluginAttribute), true);
            List<ClientPluginAttribute> result = new List<ClientPluginAttribute>();
            for (int i = 0; i < attrs.Length; i++)
            {
                // The type test filters the object[] from reflection down to typed attributes for
                // the result array.
                if (attrs[i] is ClientPluginAttribute)
                    result.Add((ClientPluginAttribute)attrs[i]);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Gets the plugin id of a plugin type
        /// </summary>
        /// <param name="pluginType"></param>
        /// <returns></returns>
        public static Guid? GetPluginId(Type pluginType)
        {
            Guid? id = null;
            // The first declaration whose PluginType matches wins. Without a match the result
            // stays null.
            foreach (var sp in ClientPluginAttribute.GetAttributesForAssembly(pluginType.Assembly))
            {
                // Equals is an exact type match, so a subclass of a declared plugin type gets no
                // id.
                if (sp.PluginType.Equals(pluginType))
                {
                    id = sp.Guid;
                    break;
                }
            }
            return id;
        }
    }
}
