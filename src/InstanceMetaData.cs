using Amazon.Util;

namespace AWSMetaData
{
    /// <summary>
    /// Reads this instance's details from the EC2 instance metadata service
    /// </summary>
    public class InstanceMetaData
    {
        /// <summary>
        /// Public DNS name of this instance, or null where the service has none
        /// </summary>
        public static string GetPublicDNSName()
        {
            return EC2InstanceMetadata.GetData("/public-hostname");
        }
    }
}
