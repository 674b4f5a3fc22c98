using System;
using System.Reflection;

namespace NavObjectSplitter
{
	public static class AssemblyInfo
	{
		static Assembly Ass
		{
			get
			{
				return Assembly.GetExecutingAssembly();
			}
		}

		public static string Codebase
		{
			get
			{
				return Ass.CodeBase;
			}
		}

		public static string Company
		{
			get
			{
				AssemblyCompanyAttribute aca = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Ass, typeof(AssemblyCompanyAttribute));
				return aca.Company;
			}
		}

		public static string Copyright
		{
			get
			{
				AssemblyCopyrightAttribute aca = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Ass, typeof(AssemblyCopyrightAttribute));
				return aca.Copyright;
			}
		}

		public static string Description
		{
			get
			{
				AssemblyDescriptionAttribute ada = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Ass, typeof(AssemblyDescriptionAttribute));
				return ada.Description;
			}
		}

		public static string FullName
		{
			get
			{
				AssemblyName an = Ass.GetName();
				return an.FullName;
			}
		}

		public static string Name
		{
			get
			{
				AssemblyName an = Ass.GetName();
				return an.Name;
			}
		}

		public static string Product
		{
			get
			{
				AssemblyProductAttribute apa = (AssemblyProductAttribute)Attribute.GetCustomAttribute(Ass, typeof(AssemblyProductAttribute));
				return apa.Product;
			}
		}

		public static string Title
		{
			get
			{
				AssemblyTitleAttribute ata = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Ass, typeof(AssemblyTitleAttribute));
				return ata.Title;
			}
		}

		public static string Version
		{
			get
			{
				AssemblyName an = Ass.GetName();
				return an.Version.ToString();
			}
		}
	}
}
