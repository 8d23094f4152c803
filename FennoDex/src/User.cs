namespace FennoDex
{
    /// <summary>
    /// ログに記録されたユーザー (ユーザー名@PC 名)
    /// </summary>
    internal class User
    {
        internal User(string name)
        {
            Name = name;
            // Without '@' the whole name is the user name and the PC name is empty.
            int at = name.IndexOf('@');
            UserName = at < 0 ? name : name.Substring(0, at);
            ComputerName = at < 0 ? string.Empty : name.Substring(at + 1);
        }

        /// <summary>
        /// ユーザー名@PC 名
        /// </summary>
        internal string Name { get; }

        /// <summary>
        /// ユーザー名
        /// </summary>
        internal string UserName { get; }

        /// <summary>
        /// PC 名
        /// </summary>
        internal string ComputerName { get; }
    }
}
