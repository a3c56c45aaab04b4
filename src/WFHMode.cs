/*
 * Byte codes for the WFH mode: none, compression or plain text.
 */
namespace RENBEMEX.Common
{
    public enum WFHMode : byte
    {
        NONE = 0x00,
        COMPRESSION = 0x05,
        PLAINTEXT = 0x02
    }
}
