/*
 * Exception for a logon authentication failure; the optional text is appended right after the
 * fixed message with no separator.
 */
using System;

namespace RENBEMEX.Common
{
    public class OMSLogonExeception : Exception
    {
        public OMSLogonExeception()
            : base("Logon Authentication Failure with OMS...")
        {
        }

        public OMSLogonExeception(string errorstring)
            : base("Logon Authentication Failure with OMS..." + errorstring)
        {
        }
    }
}
