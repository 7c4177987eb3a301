/*
 * Fixes the vendor code used for login; because SuperEntry's constructor reads the virtual
 * VendorCode, this override's value is the one it logs in with.
 */
using System.Security.Cryptography;

namespace HtbTransform
{
    public class SuperDogEntry : SuperEntry
    {
        private const string VendorCodeString = "VENDOR_CODE_PLACEHOLDER";

        public override string VendorCode
        {
            get
            {
                return VendorCodeString;
            }
        }

        public SuperDogEntry()
        {

        }
    }
}
