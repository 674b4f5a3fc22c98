/*
 * Loads the splitter's settings from the .config file of the assembly that defines Process. It
 * turns the stored patterns into compiled regexes, and also builds the naming templates and an
 * ordered table of object types. Save writes them back. Load must run first, because it opens the
 * configuration object that Save edits. Save empties each section and refills it from the
 * in-memory lists, so changes made to those lists are what gets persisted.
 */
using System;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Reflection;

namespace NavObjectSplitter
{
    public class Configuration
    {
        /// <summary>
        /// Set by Load and reused by Save; it stays null until Load has run.
        /// </summary>
        System.Configuration.Configuration config;
        public ObjectRegularExpressionList ObjectRegularExpressions { get; private set; }
        public ObjectPropertyRegularExpressionList ObjectPropertiesRegularExpressions { get; private set; }
        public NamingTemplateList NamingTemplates { get; private set; }
        public ObjectTypes ObjectTypes { get; private set; }
        public bool SortJoined { get; set; }

        public bool Load()
        {
            // CodeBase is a file URI, so it is turned into a local path before
            // OpenExeConfiguration, which reads the matching .config file next to that path.
            string codeBase = Assembly.GetAssembly(typeof(Process)).CodeBase;
            var uri = new Uri(codeBase);
            codeBase = uri.LocalPath;
            config = ConfigurationManager.OpenExeConfiguration(codeBase);
            // The lists are rebuilt on every call, so a second Load replaces them rather than
            // appending. A false return further down leaves the lists filled only up to the
            // missing section.
            ObjectRegularExpressions = new ObjectRegularExpressionList();
            ObjectPropertiesRegularExpressions = new ObjectPropertyRegularExpressionList();
            NamingTemplates = new NamingTemplateList();

            ConfigObjectsSection objectsSection = config.GetSection("NavObjectSplitter/objects") as ConfigObjectsSection;
            if (objectsSection == null)
            {
                return false;
            }
            ExRegex regex;
            foreach (ConfigObjectElement item in objectsSection.Objects)
            {
                // Multiline lets ^ and $ match at each line start and end inside a multi-line
                // text, not only at the ends of the whole string.
                regex = new ExRegex(item.Expression, RegexOptions.Multiline | RegexOptions.Compiled);
                ObjectRegularExpressions.Add(regex);
            }

            ConfigObjectPropertiesSection objectPropertiesSection = config.GetSection("NavObjectSplitter/objectProperties") as ConfigObjectPropertiesSection;
            if (objectPropertiesSection == null)
            {
                return false;
            }
            ExRegex regExp;
            foreach (ConfigObjectPropertyElement item in objectPropertiesSection.ObjectProperties)
            {
                regExp = new ExRegex(item.Expression, RegexOptions.Multiline | RegexOptions.Compiled);
                ObjectPropertiesRegularExpressions.Add(regExp);
            }

            ConfigNamingTemplatesSection namingTemplatesSection = config.GetSection("NavObjectSplitter/namingTemplates") as ConfigNamingTemplatesSection;
            if (namingTemplatesSection == null)
            {
                return false;
            }
            foreach (ConfigNamingTemplateElement item in namingTemplatesSection.NamingTemplates)
            {
                NamingTemplates.Add(new NamingTemplate(item.Expression, item.Active));
            }

            bool boolTemp;

            ConfigGeneralsSection generalsSection = config.GetSection("NavObjectSplitter/generals") as ConfigGeneralsSection;
            // Used when the generals section has no ObjectTypes entry; Split accepts either commas
            // or semicolons as separators.
            string objectTypes = "Unknown,Table,Form,Report,Dataport,Codeunit,XMLport,MenuSuite,Page,Query"; // default
            string[] list = objectTypes.Split(",;".ToCharArray());
            foreach (ConfigGeneralElement item in generalsSection.General)
            {
                // Names match case-insensitively, and when a name appears twice the later entry
                // wins. Unrecognised names are ignored.
                switch (item.Name.ToLowerInvariant())
                {
                    case "sortjoined":
                        boolTemp = false;
                        // A value that bool.TryParse rejects leaves SortJoined false.
                        bool.TryParse(item.Value, out boolTemp);
                        SortJoined = boolTemp;
                        break;
                    case "objecttypes":
                        list = item.Value.Split(",;".ToCharArray());
                        break;
                    default:
                        // Unknown
                        break;
                }
            }
            int ordinal = 0;
            ObjectTypes = new ObjectTypes();
            // Ordinals follow list order: the default list gives Unknown 0, Table 1, Form 2, and
            // so on through Query 9. Each name is trimmed, and a repeated name makes
            // Dictionary.Add throw.
            foreach (string item in list)
            {
                ObjectTypes.Add(item.Trim(), ordinal++);
            }
            return true;
        }

        /// <summary>
        /// Returns false when the objects section is absent, before anything has been cleared.
        /// </summary>
        public bool Save()
        {
            ConfigObjectsSection objectsSection = config.GetSection("NavObjectSplitter/objects") as ConfigObjectsSection;
            if (objectsSection == null)
            {
                return false;
            }
            objectsSection.Objects.Clear(); 
            // ForceSave makes the section be written even when the framework sees no change in it.
            objectsSection.SectionInformation.ForceSave = true;

            ConfigObjectPropertiesSection objectPropertiesSection = config.GetSection("NavObjectSplitter/objectProperties") as ConfigObjectPropertiesSection;
            objectPropertiesSection.ObjectProperties.Clear();
            objectPropertiesSection.SectionInformation.ForceSave = true;

            ConfigNamingTemplatesSection namingTemplatesSection = config.GetSection("NavObjectSplitter/namingTemplates") as ConfigNamingTemplatesSection;
            namingTemplatesSection.NamingTemplates.Clear();
            namingTemplatesSection.SectionInformation.ForceSave = true;

            ConfigGeneralsSection generalsSection = config.GetSection("NavObjectSplitter/generals") as ConfigGeneralsSection;
            generalsSection.General.Clear();
            generalsSection.SectionInformation.ForceSave = true;

            // Each regex is stored by its Expression text, because the compiled object itself
            // cannot be persisted.
            foreach (ExRegex expression in ObjectRegularExpressions)
            {
                objectsSection.Objects.Add(new ConfigObjectElement(expression.Expression));
            }

            foreach (ExRegex expression in ObjectPropertiesRegularExpressions)
            {
                objectPropertiesSection.ObjectProperties.Add(new ConfigObjectPropertyElement(expression.Expression));
            }

            foreach (NamingTemplate expression in NamingTemplates)
            {
                namingTemplatesSection.NamingTemplates.Add(new ConfigNamingTemplateElement(expression.Value, expression.Active));
            }

            generalsSection.General.Add(new ConfigGeneralElement("SortJoined", SortJoined.ToString()));
            // ObjectTypes is written as its comma-joined names. When Load reads them back, it
            // rebuilds the ordinals from their order.
            generalsSection.General.Add(new ConfigGeneralElement("ObjectTypes", ObjectTypes.ToString()));

            // Writes the refilled sections to the .config file that Load opened.
            config.Save(ConfigurationSaveMode.Minimal);
            return true;
        }
    }
}
