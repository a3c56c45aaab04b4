/*
 * Rebuilds a static tag set from an encrypted, comma-separated string, mapping each distinct tag
 * to itself.
 */
using System.Collections.Generic;

namespace RENBEMEX.Common
{
    public class WFHAPITagStorage
    {
        public static Dictionary<string, string> _htWFHAPIStore;
        public static void UpdateAPITagStore(string Tags)
        {
            // The old store is replaced before decrypting, so if Decrypt throws the store is left
            // empty.
            _htWFHAPIStore = new Dictionary<string, string>();

            string Decryp = CryptorEngine.Decrypt(Tags);
            // "a,b,a" yields keys a and b; the duplicate is skipped by the check below.
            string[] SplitTags = Decryp.Split(',');
            foreach (string TagValue in SplitTags)
            {
                if (!_htWFHAPIStore.ContainsKey(TagValue))
                {
                    _htWFHAPIStore.Add(TagValue, TagValue);
                }
            }
        }

    }
}
