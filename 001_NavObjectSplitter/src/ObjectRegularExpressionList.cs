/*
 * List of the ExRegex header patterns that Configuration.Load fills and ObjectReader matches
 * against.
 */
using System.Collections.Generic;

namespace NavObjectSplitter
{
    public class ObjectRegularExpressionList : List<ExRegex>
    {
        public ObjectRegularExpressionList() : base()
        {
        }
    }
}
