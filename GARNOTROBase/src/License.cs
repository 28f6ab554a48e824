/*
 * Gates a license check on the state of a licensing library that sits next to the running
 * assembly. CheckLicense first calls CheckLicensingSystemState, which strong-name verifies that
 * library through the runtime host and uses CheckToken to compare its public key token with an
 * expected one. Only when both pass does it ask LicenseLib for a license. It then stores the
 * result details in the shared static info field.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using VidLibNet;

namespace GARNOTRO.Base
{
    public class License
    {
        /// <summary>
        /// VM, NP and NP16 each take a separate bit, and LS_ALL sets all 31 low bits, so it
        /// includes every one of them.
        /// </summary>
        public enum LicensingSystems
        {
            LS_VM = 0x00000001,
            LS_NP = 0x00000002,
            LS_NP16 = 0x00000004,
            LS_ALL = 0x7fffffff
        }

        /// <summary>
        /// Static, so it is shared by all License instances; it starts as null and is overwritten
        /// by each CheckLicense call that gets past the integrity check.
        /// </summary>
        public static LicenseInfo info;
        /// <summary>
        /// Passed as the first argument to LicenseLib.CheckLicense.
        /// </summary>
        private static string company = "Cyvovo Systems Finland Oy";

        /// <summary>
        /// pfWasVerified reports whether the signature was actually checked rather than accepted
        /// without verification.
        /// </summary>
        [DllImportAttribute("mscoree.dll", CharSet = CharSet.Unicode)]
        private static extern bool StrongNameSignatureVerificationEx(string wszFilePath, bool fForceVerification, ref bool pfWasVerified);

        /// <summary>
        /// Loads the assembly at the given path and compares its public key token with
        /// expectedToken byte by byte; a missing file or a non-.NET image gives false instead of an
        /// exception.
        /// </summary>
        public static bool CheckToken(string assembly, byte[] expectedToken)
        {
            try
            {
                Assembly ass = Assembly.LoadFrom(assembly);
                byte[] publicKeyToken = ass.GetName().GetPublicKeyToken();
                // Comparing lengths first keeps the loop below from indexing past the end of
                // expectedToken.
                if (publicKeyToken.Length != expectedToken.Length)
                {
                    return false;
                }
                for (int i = 0; i < publicKeyToken.Length; i++)
                {
                    if (publicKeyToken[i] != expectedToken[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (System.IO.FileNotFoundException)
            {
                return false;
            }
            catch (System.BadImageFormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks the licensing system state regarding signing, etc.
        /// </summary>
        /// <returns>true if the integrity of the licensing system is ok</returns>
        private bool CheckLicensingSystemState()
        {
            bool wasVerified = false;
            Assembly a = Assembly.GetExecutingAssembly();
            string licenseLibpath = Path.Combine(Path.GetDirectoryName(a.Location), "LicenseLib.dll");
            // With fForceVerification false, the runtime may accept the signature without checking
            // it, which wasVerified then reflects.
            bool verified = StrongNameSignatureVerificationEx(licenseLibpath, false, ref wasVerified);
            byte[] expectedToken = { 0x5F, 0x71, 0x7A, 0x81, 0x0E, 0xD1, 0x8E, 0x7D };
            bool tokenOk = CheckToken(licenseLibpath, expectedToken);

            // Success needs both a matching token and a successful signature call; wasVerified
            // does not change the outcome.
            if (tokenOk)
            {
                if (verified)
                {
                    if (wasVerified)
                    {
                        return true;
                    }
                    else
                    {
                        // not verified yet (as we aren't forcing the verification)
                        // assume it's ok (the assembly is signed)
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks for an equipment license
        /// </summary>
        /// <param name="app">Application</param>
        /// <param name="ver">Version</param>
        /// <returns>true if the license check returned a non-zero result, otherwise false.</returns>
        public bool CheckLicense(string app, string ver)
        {
            if (!CheckLicensingSystemState())
            {
                return false;
            }

            // Only app and ver vary between calls; the remaining arguments are fixed.
            int ret = LicenseLib.CheckLicense(company, app, ver, false, false, null, "1.0", "", 1u);

            // The info is fetched even when ret is zero, so callers can inspect the details of a
            // failed check too.
            info = LicenseLib.GetLicenseInfo();

            if (ret != 0) return true;
            return false;
        }
    }
}
