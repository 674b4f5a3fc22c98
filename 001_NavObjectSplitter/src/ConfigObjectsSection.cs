/*
 * Binds a configuration section listing "object" entries, each one required expression string that
 * serves as both the entry's content and its key. ConfigObjectsSection exposes the collection that
 * the configuration system fills while reading, via CreateNewElement.
 */
using System;
using System.Configuration;

namespace NavObjectSplitter
{
	/// <summary>
	/// ConfigObjectElement
	/// </summary>
	public sealed class ConfigObjectElement : ConfigurationElement
	{
		public ConfigObjectElement()
		{
		}
		public ConfigObjectElement(String expression)
		{
			Expression = expression;
		}

		[ConfigurationProperty("expression", IsKey = false, IsRequired = true)]
		public String Expression
		{
			get
			{
				return (String)this["expression"];
			}
			set
			{
				this["expression"] = value;
			}
		}
	}

	/// <summary>
	/// ConfigObjectsCollection
	/// </summary>
	public sealed class ConfigObjectCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ConfigObjectElement();
		}

		protected override Object GetElementKey(ConfigurationElement element)
		{
			return ((ConfigObjectElement)element).Expression;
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
				return "object";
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
	/// ConfigObjectsSection
	/// </summary>
	public sealed class ConfigObjectsSection : ConfigurationSection
	{
		/// <summary>
		/// An empty property name marks this as the default collection, so entries appear directly
		/// under the section element.
		/// </summary>
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public ConfigObjectCollection Objects
		{
			get
			{
				return (ConfigObjectCollection)base[""];
			}
		}
	}
}
