using System.Data;
using System.Collections;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Interface containing method signatures for 
    /// providing records to viewmanager
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// Fetch records
        /// </summary>
        /// <param name="viewName">View Name</param>
        /// <param name="parameters">Parameters</param>
        DataTable FetchRecords(object viewName, DictionaryEntry[] parameters);
    }
}
