using System;
using System.Xml.Serialization;
using System.Data;

namespace RENBEMEX.Common
{
    public struct CustomSQLParam
    {
        /// <summary>
        /// Parameter Name
        /// </summary>
        [XmlAttribute]
        public string Name;

        /// <summary>
        /// Parameter Type
        /// </summary>
        [XmlAttribute]
        public SqlDbType Type;
    }
}
