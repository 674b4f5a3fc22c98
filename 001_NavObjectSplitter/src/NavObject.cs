using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace NavObjectSplitter
{
	/// <summary>
	/// This class represents a NAV Object
	/// </summary>
	public class NavObject : IComparable<NavObject>
	{
		public NavObject() : this(null, null)
		{
		}
		public NavObject(String objectText) : this(objectText, null)
		{
		}
		public NavObject(String objectText, Configuration config)
			: this(objectText, config, false)
		{
		}

		public NavObject(String objectText, Configuration config, bool metadataOnly)
		{
			//Store the objectText if metadataOnly is false
			if (!metadataOnly)
			{
				this.ObjectText = objectText;
			}

			//Parse the objectText to find tags if the objectText is not null
			//and the Configuration object is not null
			if (config != null && objectText != null)
			{
				ParseObjectTag(config, objectText);
			}
		}

		/// <summary>
		/// ParseObjectTag
		/// </summary>
		/// <param name="config"></param>
		/// <param name="objectText"></param>
		private void ParseObjectTag(Configuration config, String objectText)
		{
			Match match;

			//ParseForProperty for each regular expression in the configuration; the expressions
			//are multiline, so the header is the first matching line and lines ahead of it are skipped
			match = GetRegexMatch(objectText, config.ObjectRegularExpressions);
			// Without a match, the id, type and name keep their defaults and no timestamp or
			// version is set.
			if (match == null)
				return;

			//get the groups of the match
			GroupCollection groups = match.Groups;
			//set the ObjectID
			int objId;
			// A non-numeric id leaves ObjectId at 0.
			int.TryParse(groups["objectId"].Value, out objId);
			this.ObjectId = objId;
			//set the ObjectType
			String objTypeStr = groups["objectType"].Value;
			this.ObjectType = config.ObjectTypes.Parse(objTypeStr);
			//set the ObjectName
			String objNameStr = groups["objectName"].Value;
			this.ObjectName = objNameStr.Trim(new char[] { '\r', '\n' });

			//search for the timestamp tag
			DateTime objectTimestamp;
			match = null;
			// The first property expression that matches anywhere in the whole text wins, so the
			// order of the configured list matters.
			foreach (ExRegex re in config.ObjectPropertiesRegularExpressions)
			{
				match = re.Match(objectText);
				if (match.Success)
					break;
			}
			if (match == null || !match.Success)
			{
				// Fallback timestamp and version used when no property expression matches; the
				// error flag lets callers tell this apart from parsed values.
				this.ObjectTimestamp = new DateTime(1754, 1, 1);
				this.ObjectVersion = String.Format(Resource.UnkownVersion);
				this.ExtendedPropertiesParsingError = true;
				return;
			}
			groups = match.Groups;
			//set the ObjectTimestamp
			DateTime.TryParse(String.Format("{0} {1}", groups["date"].Value, groups["time"].Value), CultureInfo.CurrentCulture, DateTimeStyles.None, out objectTimestamp);
			this.ObjectTimestamp = objectTimestamp;

			//set the ObjectVersion
			this.ObjectVersion = groups["version"].Value;
		}

		public static bool IsRegexMatch(String line, List<ExRegex> regexList)
		{
			Match match = GetRegexMatch(line, regexList);
			return match != null;
		}

		public static Match GetRegexMatch(String line, List<ExRegex> regexList)
		{
			foreach (ExRegex re in regexList)
			{
				Match match = re.Match(line);
				if (match.Success)
				{
					return match;
				}
			}
			return null;
		}

		/// <summary>
		/// CompareTo
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(NavObject other)
		{
			String type1 = this.ObjectType;
			String type2 = other.ObjectType;
			// The id is padded to 12 digits so keys compare numerically within a type, e.g.
			// "Table-000000000018" sorts before "Table-000000000100". Types compare as plain
			// strings.
			String key1 = String.Format("{0}-{1:000000000000}", type1, this.ObjectId);
			String key2 = String.Format("{0}-{1:000000000000}", type2, other.ObjectId);
			return key1.CompareTo(key2);
		}

		public String ObjectText { get; private set; }
		public int ObjectId { get; private set; }
		public String ObjectType { get; private set; }
		public String ObjectName { get; private set; }
		public DateTime ObjectTimestamp { get; private set; }
		public String ObjectVersion { get; private set; }
		public String Filename { get; set; }
		public bool ExtendedPropertiesParsingError { get; private set; }
	}
}
