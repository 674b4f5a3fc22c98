/*
 * A plain list of ExRegex items that adds no members of its own.
 */
using System.Collections.Generic;

namespace NavObjectSplitter
{
	public class ObjectPropertyRegularExpressionList : List<ExRegex>
	{
	}
}
