/*
 * Holds one process-wide int-to-int dictionary; the field is null until other code assigns it.
 */
using System.Collections.Generic;

namespace RENBEMEX.Common
{
    public class IndexTokenCommonStorage
    {
        public static Dictionary<int, int> _htIndexTokens;
    }
}
