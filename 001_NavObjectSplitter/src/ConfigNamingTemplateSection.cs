/*
 * Binds a configuration section listing "namingTemplate" entries, each a required expression and
 * an optional active flag. ConfigNamingTemplatesSection exposes the collection, which the
 * configuration system fills by creating a ConfigNamingTemplateElement per entry and keying it by
 * its expression.
 */
using System;
using System.Configuration;

namespace NavObjectSplitter
{
	/// <summary>
	/// ConfigNamingTemplateElement
	/// </summary>
	public sealed class ConfigNamingTemplateElement : ConfigurationElement
	{
		public ConfigNamingTemplateElement()
		{
		}
		/// <summary>
		/// Builds an entry in code, as opposed to the parameterless form the collection uses while
		/// reading.
		/// </summary>
		public ConfigNamingTemplateElement(String expression, bool active)
		{
			Expression = expression;
			Active = active;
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
		[ConfigurationProperty("active", IsKey = false, IsRequired = false)]
		public bool Active
		{
			get
			{
				return (bool)this["active"];
			}
			set
			{
				this["active"] = value;
			}
		}
	}

	/// <summary>
	/// ConfigNamingTemplateCollection
	/// </summary>
	public sealed class ConfigNamingTemplateCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ConfigNamingTemplateElement();
		}

		/// <summary>
		/// Keyed by Expression alone, so the active flag plays no part in identifying an entry.
		/// </summary>
		protected override Object GetElementKey(ConfigurationElement element)
		{
			return ((ConfigNamingTemplateElement)element).Expression;
		}

		public override ConfigurationElementCollectionType CollectionType
		{
			get
			{
				return ConfigurationElementCollectionType.BasicMap;
			}
		}

		/// <summary>
		/// Tag expected for each entry inside the section; BasicMap takes no add, remove or clear
		/// tags.
		/// </summary>
		protected override string ElementName
		{
			get
			{
				return "namingTemplate";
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
	/// ConfigNamingTemplatesSection
	/// </summary>
	public sealed class ConfigNamingTemplatesSection : ConfigurationSection
	{
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public ConfigNamingTemplateCollection NamingTemplates
		{
			get
			{
				return (ConfigNamingTemplateCollection)base[""];
			}
		}
	}
}
