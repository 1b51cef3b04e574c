/*
 * Assembly-internal contract with a getter-only property that returns a generic list of objects.
 */
using System.Collections.Generic;

namespace java.util
{
    internal interface IVector
    {
        List<object> List
        {
            get;
        }
    }
}
