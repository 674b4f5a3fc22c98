/*
 * List of NavObject that adds no members beyond those of List.
 */
using System.Collections.Generic;

namespace NavObjectSplitter
{
    public class NavObjectList : List<NavObject>
    {
        public NavObjectList() : base()
        {
        }
    }
}
