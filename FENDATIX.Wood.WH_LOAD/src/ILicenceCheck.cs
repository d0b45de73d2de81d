/*
 * The contract that Activate fulfils: a licence check taking a key pair, a write-only owner, and
 * read-only status, expiry message and days left.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace FENDATIX.Wood.WH_LOAD
{
    [Obfuscation(Exclude = true)]
    public interface ILicenceCheck
    {

        Int32 CheckLicence(string AppKoef, string AppKey);
        string SetOwner { set; }



        String ExpireMsg { get; }
        String StatusMsg { get; }
        Int32 ExpireDays { get; }
    }
}
