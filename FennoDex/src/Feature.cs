/*
 * Feature carries a licensed feature's log name, vendor name and display text, and ProductSortKey
 * orders such features first by vendor name and then by feature name.
 */
using System;

namespace FennoDex
{
    /// <summary>
    /// ベンダーのライセンス対象の機能
    /// </summary>
    internal class Feature
    {
        internal Feature(string name, string vendorName, string display)
        {
            Name = name;
            VendorName = vendorName;
            Display = display;
        }

        /// <summary>
        /// ログ上の機能名
        /// </summary>
        internal string Name { get; }

        /// <summary>
        /// ベンダー名
        /// </summary>
        internal string VendorName { get; }

        /// <summary>
        /// 表示用の名前 (表示名が無いときは機能名)
        /// </summary>
        internal string Display { get; }

        /// <summary>
        /// Text conversions of a Feature show Display, not the log name Name that is used for
        /// matching.
        /// </summary>
        public override string ToString()
        {
            return Display;
        }
    }

    /// <summary>
    /// Orders features by vendor name, then by feature name.
    /// </summary>
    internal struct ProductSortKey : IComparable<ProductSortKey>
    {
        private string vendorName;
        private string name;

        internal ProductSortKey(string vendorName, string name)
        {
            this.vendorName = vendorName;
            this.name = name;
        }

        public int CompareTo(ProductSortKey other)
        {
            // string.Compare here is culture-sensitive and ranks null before any string; the
            // feature name breaks ties only when the vendor names compare equal.
            int result = string.Compare(vendorName, other.vendorName);
            return result != 0 ? result : string.Compare(name, other.name);
        }
    }
}
