/*
 * P/Invoke declarations of the same five license-manager functions. The 32-bit class and the
 * 64-bit class differ only in the DLL they load. The Find functions hand a handle from First to
 * Next and Close.
 */
using System;
using System.Runtime.InteropServices;

namespace FennoDex
{
    /// <summary>
    /// ライセンス マネージャー (32 ビット版) の関数
    /// </summary>
    static class alfaLMWrapper32
    {
        private const string DllName = "alfaLM32.dll";

        /// <summary>
        /// CharSet.Unicode sends appName as UTF-16, matching the W entry point.
        /// </summary>
        [DllImport(DllName, CharSet = CharSet.Unicode)]
        internal static extern IntPtr LmGetLicenseCaptionW(string appName);

        /// <summary>
        /// No string argument, so no CharSet is needed; the name comes back as a raw pointer
        /// through out.
        /// </summary>
        [DllImport(DllName)]
        internal static extern IntPtr LmFindFirstLicenseW(out IntPtr appName);

        [DllImport(DllName)]
        internal static extern bool LmFindNextLicenseW(IntPtr handle, out IntPtr appName);

        /// <summary>
        /// Without MarshalAs, bool is marshalled as a four-byte Win32 BOOL.
        /// </summary>
        [DllImport(DllName)]
        internal static extern bool LmFindCloseLicense(IntPtr handle);

        [DllImport(DllName, CharSet = CharSet.Unicode)]
        internal static extern IntPtr LmGetAppNameFromFeatureNameW(string featureName);
    }

    /// <summary>
    /// ライセンス マネージャー (64 ビット版) の関数
    /// </summary>
    static class alfaLMWrapper64
    {
        private const string DllName = "alfaLM64.dll";

        [DllImport(DllName, CharSet = CharSet.Unicode)]
        internal static extern IntPtr LmGetLicenseCaptionW(string appName);

        [DllImport(DllName)]
        internal static extern IntPtr LmFindFirstLicenseW(out IntPtr appName);

        [DllImport(DllName)]
        internal static extern bool LmFindNextLicenseW(IntPtr handle, out IntPtr appName);

        [DllImport(DllName)]
        internal static extern bool LmFindCloseLicense(IntPtr handle);

        [DllImport(DllName, CharSet = CharSet.Unicode)]
        internal static extern IntPtr LmGetAppNameFromFeatureNameW(string featureName);
    }
}
