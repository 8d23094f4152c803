/*
 * Forwards each call to one of two native wrappers, chosen by pointer size so a 32-bit process
 * uses alfaLMWrapper32 and a 64-bit one alfaLMWrapper64, and turns returned UTF-16 pointers into
 * strings. The find methods form an enumeration: LmFindFirstLicense returns a handle and the first
 * name, LmFindNextLicense is called with that handle until it returns false, and
 * LmFindCloseLicense is then called with the same handle.
 */
using System;
using System.Runtime.InteropServices;

namespace FennoDex
{
    static class alfaLMWrapper
    {
        internal static string LmGetLicenseCaption(string appName)
        {
            string lpszCaption = null;
            IntPtr ptr;
            if (IntPtr.Size == 4)
            {
                ptr = alfaLMWrapper32.LmGetLicenseCaptionW(appName);
            }
            else
            {
                ptr = alfaLMWrapper64.LmGetLicenseCaptionW(appName);
            }

            // A zero pointer leaves the result null rather than an empty string.
            if (ptr != IntPtr.Zero)
            {
                lpszCaption = Marshal.PtrToStringUni(ptr);
            }

            return lpszCaption;
        }

        internal static IntPtr LmFindFirstLicense(out string appName)
        {
            IntPtr ret;
            IntPtr caption;
            if (IntPtr.Size == 4)
            {
                ret = alfaLMWrapper32.LmFindFirstLicenseW(out caption);
            }
            else
            {
                ret = alfaLMWrapper64.LmFindFirstLicenseW(out caption);
            }

            // Converted without a check; Marshal.PtrToStringUni gives null for a zero pointer.
            appName = Marshal.PtrToStringUni(caption);
            return ret;
        }

        internal static bool LmFindNextLicense(IntPtr handle, out string appName)
        {
            bool ret;
            IntPtr caption;
            if (IntPtr.Size == 4)
            {
                ret = alfaLMWrapper32.LmFindNextLicenseW(handle, out caption);
            }
            else
            {
                ret = alfaLMWrapper64.LmFindNextLicenseW(handle, out caption);
            }

            // On failure the caption pointer isn't read and the name is an empty string, unlike
            // the null the other methods return.
            if (ret)
            {
                appName = Marshal.PtrToStringUni(caption);
            }
            else
            {
                appName = string.Empty;
            }

            return ret;
        }

        internal static bool LmFindCloseLicense(IntPtr handle)
        {
            bool ret;
            if (IntPtr.Size == 4)
            {
                ret = alfaLMWrapper32.LmFindCloseLicense(handle);
            }
            else
            {
                ret = alfaLMWrapper64.LmFindCloseLicense(handle);
            }

            return ret;
        }


        /// <summary>
        /// Returns null when the native call gives a zero pointer.
        /// </summary>
        internal static string LmGetAppNameFromFeatureName(string featureName)
        {
            IntPtr ptr;
            string appName = null;
            if (IntPtr.Size == 4)
            {
                ptr = alfaLMWrapper32.LmGetAppNameFromFeatureNameW(featureName);
            }
            else
            {
                ptr = alfaLMWrapper64.LmGetAppNameFromFeatureNameW(featureName);
            }

            if (ptr != IntPtr.Zero)
            {
                appName = Marshal.PtrToStringUni(ptr);
            }

            return appName;
        }
    }
}
