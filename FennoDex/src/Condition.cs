/*
 * Decides once per process whether required products are installed, by scanning the machine-wide
 * uninstall entries in the registry for a publisher name containing either of two keywords. The
 * first read of IsOK runs the scan and caches the answer in IsOKResult; later reads return the
 * cached value. On 64-bit Windows the 64-bit registry view is scanned first and the 32-bit view
 * only if nothing matched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace FennoDex
{
    /// <summary>
    /// 実行条件が揃っているかどうか
    /// </summary>
    internal static class Condition
    {
        /// <summary>
        /// Set before the scan runs, so the scan happens at most once even when it finds nothing.
        /// </summary>
        private static bool Checked { get; set; }
        private static bool IsOKResult { get; set; }
        /// <summary>
        /// 実行条件が揃っているかどうか
        /// </summary>
        internal static bool IsOK
        {
            get
            {
                if (!Checked)
                {   // 始めて呼ばれたら調べる
                    Checked = true;
                    if (Environment.Is64BitOperatingSystem)
                    {
                        IsOKResult = IsTargetProductsInstalled(new RegistryView[] { RegistryView.Registry64, RegistryView.Registry32 });
                    }
                    else
                    {
                        IsOKResult = IsTargetProductsInstalled(new RegistryView[] { RegistryView.Default });
                    }
                }
                return IsOKResult;
            }
        }

        /// <summary>
        /// Stops at the first view that matches; a failure in one view counts as no match and the
        /// next view is still tried.
        /// </summary>
        private static bool IsTargetProductsInstalled(IEnumerable<RegistryView> views)
        {
            foreach (var view in views)
            {
                if (IsTargetProductsInstalled(view))
                {
                    return true;
                }
            }
            // 見つからない
            return false;
        }

        private static bool IsTargetProductsInstalled(RegistryView view)
        {
            const string lmTargetProductKeyword1 = "ixvidex";
            const string lmTargetProductKeyword2 = "zenrevia";
            // Any exception, including the null that OpenSubKey returns for a missing Uninstall
            // key being used, ends this view's scan with false.
            try
            {
                using (var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
                {
                    using (var uninstall = localMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
                    {
                        foreach (var subkeyName in uninstall.GetSubKeyNames())
                        {
                            using (var subkey = uninstall.OpenSubKey(subkeyName))
                            {
                                var publisher = subkey.GetValue("Publisher");
                                if (null != publisher)
                                {
                                    // Publishers stored as a non-string registry type are skipped.
                                    var publisherStr = publisher as string;
                                    if (null != publisherStr)
                                    {
                                        // Lowercasing makes the match case-insensitive; the
                                        // keywords are already lower case.
                                        var lowerCasePublisher = publisherStr.ToLower();
                                        if (lowerCasePublisher.Contains(lmTargetProductKeyword1) ||
                                            lowerCasePublisher.Contains(lmTargetProductKeyword2))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // 発見できない
                return false;
            }
            catch
            {
                // 失敗ならば発見できない
                return false;
            }
        }
    }
}
