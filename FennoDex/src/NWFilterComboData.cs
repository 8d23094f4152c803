namespace FennoDex
{
    /// <summary>
    /// フィルター種別のコンボボックスに格納するフィルターの種別を表現するクラス
    /// </summary>
    public class NWFilterComboData
    {
        /// <summary>
        /// NWFilterComboData コンストラクタ
        /// </summary>
        /// <param name="display">フィルターの種別を表現する文字列</param>
        /// <param name="type">フィルターの種別</param>
        public NWFilterComboData(string display, NWFilter.FilterType type)
        {
            // Display is the text the type combo shows and Value is the SelectedValue, through
            // DisplayMember and ValueMember.
            Display = display;
            Value = type;
        }

        /// <summary>
        /// フィルターの種別を表現する文字列を取得・設定します
        /// </summary>
        public string Display { get; set; }

        /// <summary>
        /// フィルターの種別を取得・設定します
        /// </summary>
        public NWFilter.FilterType Value { get; set; }
    }
}
