/*
 * Binds a configuration section whose entries are "general" elements, each with a required name
 * and value. ConfigGeneralsSection hands out the collection, which the configuration system fills
 * by calling CreateNewElement for each entry it reads and filing it under the key from
 * GetElementKey.
 */
using System;
using System.Configuration;

namespace NavObjectSplitter
{
	/// <summary>
	/// ConfigGeneralElement
	/// </summary>
	public sealed class ConfigGeneralElement : ConfigurationElement
	{
		public ConfigGeneralElement()
		{
		}
		public ConfigGeneralElement(String name, String value)
		{
			Name = name;
			Value = value;
		}

		[ConfigurationProperty("name", IsKey = false, IsRequired = true)]
		public String Name
		{
			get
			{
				return (String)this["name"];
			}
			set
			{
				this["name"] = value;
			}
		}
		[ConfigurationProperty("value", IsKey = false, IsRequired = true)]
		public String Value
		{
			get
			{
				return (String)this["value"];
			}
			set
			{
				this["value"] = value;
			}
		}
	}

	/// <summary>
	/// ConfigGeneralCollection
	/// </summary>
	public sealed class ConfigGeneralCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ConfigGeneralElement();
		}

		/// <summary>
		/// Entries are keyed by Name alone, so Value takes no part in identifying one.
		/// </summary>
		protected override Object GetElementKey(ConfigurationElement element)
		{
			return ((ConfigGeneralElement)element).Name;
		}

		public override ConfigurationElementCollectionType CollectionType
		{
			get
			{
				return ConfigurationElementCollectionType.BasicMap;
			}
		}

		/// <summary>
		/// Tag expected for each entry; a BasicMap collection takes no add, remove or clear tags.
		/// </summary>
		protected override string ElementName
		{
			get
			{
				return "general";
			}
		}

		public void Add(ConfigurationElement element)
		{
			BaseAdd(element);
		}

		public void Clear()
		{
			BaseClear();
		}
	}

	/// <summary>
	/// ConfigGeneralSection
	/// </summary>
	public sealed class ConfigGeneralsSection : ConfigurationSection
	{
		/// <summary>
		/// The empty name with IsDefaultCollection places the entries straight inside the section
		/// element, with no wrapping collection element.
		/// </summary>
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public ConfigGeneralCollection General
		{
			get
			{
				return (ConfigGeneralCollection)base[""];
			}
		}
	}
}
