/*
 * Holds three independent sets of names, one for each filter kind: user@PC, user name and PC name.
 * Type chooses which set is active. IsTargetUser takes the user's name of that kind and looks it
 * up in the active set. The sets and Type can be copied from another filter and are saved to and
 * restored from LastData under fixed keys.
 */
using System.Collections.Generic;
using System.Linq;

namespace FennoDex
{
    /// <summary>
    /// ユーザのフィルタ
    /// </summary>
    public class NWFilter
    {
        /// <summary>
        /// フィルターの種別
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            /// ユーザ名 @ PC 名
            /// </summary>
            Full,
            /// <summary>
            /// ユーザ名
            /// </summary>
            User,
            /// <summary>
            /// PC 名
            /// </summary>
            PC,
        }

        /// <summary>
        /// フィルターの種別
        /// </summary>
        internal FilterType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Type に対応したフィルター文字列
        /// </summary>
        internal HashSet<string> TargetFilter
        {
            // Returns the live set, not a copy, so adding to or clearing the result changes this
            // filter.
            get { return GetTargetFilter(Type); }
        }

        /// <summary>
        /// A type that is not defined gets a new empty set each time, so changes made to it are
        /// lost and no user matches.
        /// </summary>
        internal HashSet<string> GetTargetFilter(FilterType type)
        {
            switch (type)
            {
                case FilterType.Full:
                    return FullFilter;
                case FilterType.PC:
                    return PCFilter;
                case FilterType.User:
                    return UserFilter;
                default:
                    return new HashSet<string>();
            }
        }

        /// <summary>
        /// ユーザ名フィルター
        /// </summary>
        HashSet<string> UserFilter
        {
            // Each set is created once and never replaced, which is why GetTargetFilter can hand
            // out references to it.
            get;
        } = new HashSet<string>();

        /// <summary>
        /// PC 名フィルター
        /// </summary>
        HashSet<string> PCFilter
        {
            get;
        } = new HashSet<string>();

        /// <summary>
        /// ユーザ名 @ PC 名フィルター
        /// </summary>
        HashSet<string> FullFilter
        {
            get;
        } = new HashSet<string>();

        /// <summary>
        /// フィルターをクリアします
        /// </summary>
        internal void Clear()
        {
            // Only the name sets are emptied; Type keeps its value.
            UserFilter.Clear();
            PCFilter.Clear();
            FullFilter.Clear();
        }

        /// <summary>
        /// Picks the field of the user that is compared with the active set. An undefined Type
        /// falls back to the full name, like Full.
        /// </summary>
        internal string GetTargetName(User user)
        {
            switch (Type)
            {
                case FilterType.Full:
                    return user.Name;
                case FilterType.PC:
                    return user.ComputerName;
                case FilterType.User:
                    return user.UserName;
                default:
                    return user.Name;
            }
        }

        /// <summary>
        /// 指定したユーザー情報が抽出対象か判定します
        /// </summary>
        /// <param name="user">ユーザー情報</param>
        /// <returns>指定したユーザー情報が抽出対象なら true</returns>
        internal bool IsTargetUser(User user)
        {
            // Matching is exact, with HashSet's default case-sensitive string comparison, so
            // "Alice" does not match "alice".
            return TargetFilter.Contains(GetTargetName(user));
        }

        #region LastUser

        private static string LastDataName { get; } = "NWFilter";
        private static string LastDataFullFilter { get; } = "FullFilter";
        private static string LastDataUserFilter { get; } = "UserFilter";
        private static string LastDataPCFilter { get; } = "PCFilter";
        private static string LastDataTarget { get; } = "TargetType";

        /// <summary>
        /// 前回保存したフィルター情報を復元します
        /// </summary>
        internal void LoadLastData()
        {
            // Clearing first makes the restored state replace the current names instead of merging
            // with them.
            Clear();

            using (LastData ld = new LastData(LastDataName, false))
            {
                string[] data;

                // A key that cannot be read leaves that set empty. Duplicate stored names collapse
                // because the sets are hash sets.
                if (ld.GetStringList(LastDataFullFilter, out data))
                    FullFilter.UnionWith(data);
                if (ld.GetStringList(LastDataUserFilter, out data))
                    UserFilter.UnionWith(data);
                if (ld.GetStringList(LastDataPCFilter, out data))
                    PCFilter.UnionWith(data);

                uint targetType;
                // Type changes only when the stored number is a defined FilterType. Otherwise it
                // keeps its current value, which is Full on a new instance.
                if (ld.GetUInt(LastDataTarget, out targetType) && System.Enum.IsDefined(typeof(FilterType), (int)targetType))
                    Type = (FilterType)targetType;
            }
        }
        /// <summary>
        /// フィルター情報を保存します
        /// </summary>
        internal void SaveLastData()
        {
            using (LastData ld = new LastData(LastDataName, true))
            {
                // Sets are stored as arrays, so the order of the names in storage is whatever the
                // hash set enumerates.
                ld.SetMultiString(LastDataFullFilter, FullFilter.ToArray());
                ld.SetMultiString(LastDataUserFilter, UserFilter.ToArray());
                ld.SetMultiString(LastDataPCFilter, PCFilter.ToArray());
                ld.SetDWord(LastDataTarget, Type);
            }
        }
        #endregion

        #region CopyFrom
        /// <summary>
        /// フィルター情報をコピーします
        /// </summary>
        /// <param name="filter">コピー元のフィルター</param>
        internal void CopyFrom(NWFilter filter)
        {
            // Type and all three sets are copied, not only the active one. The sets are filled
            // with the same strings but stay separate objects from the source's.
            Clear();
            Type = filter.Type;
            FullFilter.UnionWith(filter.FullFilter);
            UserFilter.UnionWith(filter.UserFilter);
            PCFilter.UnionWith(filter.PCFilter);
        }
        #endregion
    }
}
