/*
 * Binds a configuration section listing "objectProperty" entries, each holding one required
 * expression string. ConfigObjectPropertiesSection exposes them as a collection that the
 * configuration system fills entry by entry, creating a ConfigObjectPropertyElement for each and
 * keying it by that expression.
 */
using System;
using System.Configuration;

namespace NavObjectSplitter
{
	/// <summary>
	/// ConfigObjectPropertyElement
	/// </summary>
	public sealed class ConfigObjectPropertyElement : ConfigurationElement
	{
		public ConfigObjectPropertyElement()
		{
		}
		public ConfigObjectPropertyElement(String expression)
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
	/// ConfigObjectPropertiesCollection
	/// </summary>
	public sealed class ConfigObjectPropertyCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ConfigObjectPropertyElement();
		}

		/// <summary>
		/// The expression is both the only value and the key, so two entries are told apart only by
		/// their text.
		/// </summary>
		protected override Object GetElementKey(ConfigurationElement element)
		{
			return ((ConfigObjectPropertyElement)element).Expression;
		}

		public override ConfigurationElementCollectionType CollectionType
		{
			get
			{
				return ConfigurationElementCollectionType.BasicMap;
			}
		}

		protected override string ElementName
		{
			get
			{
				return "objectProperty";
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
	/// ConfigObjectPropertiesSection
	/// </summary>
	public sealed class ConfigObjectPropertiesSection : ConfigurationSection
	{
		/// <summary>
		/// Entries sit directly inside the section element because this default collection has an
		/// empty name.
		/// </summary>
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public ConfigObjectPropertyCollection ObjectProperties
		{
			get
			{
				return (ConfigObjectPropertyCollection)base[""];
			}
		}
	}
}
