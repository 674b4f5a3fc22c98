/*
 * Keeps naming templates in a bindable list and looks them up by value or by active flag; both
 * lookups return the first match in list order, or null.
 */
using System;
using System.ComponentModel;

namespace NavObjectSplitter
{
	public class NamingTemplateList : BindingList<NamingTemplate>
	{
		public static bool IsActiveNamingTemplate(NamingTemplate template)
		{
			return template.Active;
		}
		
		/// <summary>
		/// Adding an active template first clears Active on every entry already present. This
		/// method hides the base Add, so calls through a base-typed reference skip that step.
		/// </summary>
		public void Add(NamingTemplate item)
		{
			if (item.Active)
			{
				foreach (NamingTemplate template in this)
				{
					if (template.Active)
					{
						template.Active = false;
					}
				}
			}
			base.Add(item);
		}

		protected override bool SupportsSearchingCore
		{
			get
			{
				return true;
			}
		}

		public NamingTemplate FindByValue(String value)
		{
			foreach (NamingTemplate nt in this)
			{
				if (nt.Value == value)
				{
					return nt;
				}
			}
			return null;
		}

		public NamingTemplate FindActive()
		{
			foreach (NamingTemplate nt in this)
			{
				if (nt.Active)
				{
					return nt;
				}
			}
			return null;
		}
	}

	public class NamingTemplate
	{
		public NamingTemplate(String value, bool active)
		{
			this.Value = value;
			this.Active = active;
		}
		public String Value { get; set; }
		public bool Active { get; set; }
	}
}
