namespace WinNavObjectSplitter
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Contains information regarding the assembly.
    /// </summary>
    public static class AssemblyInfo
    {
        /// <summary>
        /// Resolves to this executable's assembly, not to the library's class of the same name.
        /// Each attribute property requires its attribute to be declared on this assembly:
        /// otherwise GetCustomAttribute returns null and reading the member throws.
        /// </summary>
        private static Assembly Ass => Assembly.GetExecutingAssembly();

        /// <summary>
        /// Gets the codebase from the assembly.
        /// </summary>
        public static string Codebase => Ass.CodeBase;

        /// <summary>
        /// Gets the company from the assembly.
        /// </summary>
        public static string Company =>
            ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(
                Ass, typeof(AssemblyCompanyAttribute))).Company;

        /// <summary>
        /// Gets the copyright from the assembly.
        /// </summary>
        public static string Copyright =>
            ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(
                Ass, typeof(AssemblyCopyrightAttribute))).Copyright;

        /// <summary>
        /// Gets the description from the assembly.
        /// </summary>
        public static string Description =>
            ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(
                Ass, typeof(AssemblyDescriptionAttribute))).Description;

        /// <summary>
        /// Gets the full name from the assembly.
        /// </summary>
        public static string FullName => Ass.GetName().FullName;

        /// <summary>
        /// Gets the name from the assembly.
        /// </summary>
        public static string Name => Ass.GetName().Name;

        /// <summary>
        /// Gets the product from the assembly.
        /// </summary>
        public static string Product =>
            ((AssemblyProductAttribute)Attribute.GetCustomAttribute(
                Ass, typeof(AssemblyProductAttribute))).Product;

        /// <summary>
        /// Gets the title from the assembly.
        /// </summary>
        public static string Title =>
            ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(
                Ass, typeof(AssemblyTitleAttribute))).Title;

        /// <summary>
        /// Gets the version from the assembly.
        /// </summary>
        public static string Version => Ass.GetName().Version.ToString();
    }
}
