using System;

namespace FennoDex
{
    /// <summary>
    /// グラフ作成時に指定した条件
    /// </summary>
    internal class ShowResultSettings
    {
        /// <summary>
        /// 集計単位
        /// </summary>
        internal enum Unit
        {
            Hour,
            Day,
            Week,
            Month,
        }

        /// <summary>
        /// 対象の機能
        /// </summary>
        internal Feature Feature { get; set; }

        /// <summary>
        /// 開始日時
        /// </summary>
        internal DateTime Start { get; set; }

        /// <summary>
        /// 終了日時
        /// </summary>
        internal DateTime End { get; set; }

        /// <summary>
        /// 集計単位
        /// </summary>
        internal Unit AggUnit { get; set; }

        /// <summary>
        /// ユーザーのフィルター (null はすべてのユーザー)
        /// </summary>
        internal NWFilter Filter { get; set; }
    }
}
