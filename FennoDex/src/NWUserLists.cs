using System.Linq;

namespace FennoDex
{
    /// <summary>
    /// フィルターの種別ごとのユーザー名の一覧
    /// </summary>
    internal class NWUserLists
    {
        private User[] users;

        internal NWUserLists(User[] users)
        {
            this.users = users;
        }

        /// <summary>
        /// The distinct names of the given kind, sorted.
        /// </summary>
        internal string[] GetNames(NWFilter.FilterType type)
        {
            NWFilter filter = new NWFilter();
            filter.Type = type;
            return users.Select(filter.GetTargetName).Distinct().OrderBy(name => name).ToArray();
        }
    }
}
