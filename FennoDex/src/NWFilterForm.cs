/*
 * A dialog that edits a user filter through a working copy, Filter, and copies it into the
 * caller's object, ResultFilter, only when OK is pressed. The list shows the names of the kind
 * chosen in the combo box. The kind the list currently shows is kept in listView1.Tag, and its
 * checks are saved to Filter before another kind is shown. When the details box is checked, extra
 * columns come from a properties file loaded by PropertyManager; the last ten file names are kept
 * in a combo box. Window bounds, column widths, the details setting and the file names are saved
 * to LastData on close and restored on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FennoDex
{
    /// <summary>
    /// ユーザ フィルタ設定ウィンドウ
    /// </summary>
    partial class NWFilterForm : Form
    {
        /// <summary>
        /// ウィンドウの挙動に関する情報の保存・復元に使用するキー
        /// </summary>
        private static string LastDataName = "NWFilterForm";

        /// <summary>
        /// ウィンドウの挙動に関する情報の保存・復元に使用するキー
        /// </summary>
        private static string LastData_ColumnWidth = "ColumnWidth";
        /// <summary>
        /// ウィンドウの挙動に関する情報の保存・復元に使用するキー
        /// </summary>
        private static string LastData_ShowProperties = "ShowProperties";
        /// <summary>
        /// ウィンドウの挙動に関する情報の保存・復元に使用するキー
        /// </summary>
        private static string LastData_PropertiesFile = "PropertiesFile";
        /// <summary>
        /// ウィンドウの挙動に関する情報の保存・復元に使用するキー
        /// </summary>
        private static string LastData_PropertiesFileList = "PropertiesFileList";

        /// <summary>
        /// 設定結果を格納する場所
        /// </summary>
        NWFilter ResultFilter
        {
            // Set only in the constructor; it is written only by the OK handler, so cancelling
            // leaves the caller's filter as it was.
            get;
        }

        /// <summary>
        /// フィルタ編集に使用する作業用のオブジェクト
        /// </summary>
        NWFilter Filter
        {
            // All check changes are made here first, so they can be thrown away on cancel.
            get;
        } = new NWFilter();

        /// <summary>
        /// ユーザ情報保持オブジェクト
        /// </summary>
        NWUserLists UserLists
        {
            get;
        }

        /// <summary>
        /// ユーザ情報保持オブジェクト
        /// </summary>
        NWUserPropertyManager PropertyManager
        {
            get;
        } = new NWUserPropertyManager();

        /// <summary>
        /// 前回表示されていた時のリストの列幅を保持する配列
        /// </summary>
        List<int> ListViewColumnWidths
        {
            // Widths by column index. They are filled from LastData and refreshed before columns
            // are rebuilt, so property columns that are added again get their earlier widths back.
            get;
        } = new List<int>();

        /// <summary>
        /// True while the form is being built and loaded, so the SelectedIndexChanged that fires
        /// when the combo box gets its DataSource or SelectedValue does not rebuild the list before
        /// it is ready.
        /// </summary>
        bool ignoreSelChange = true;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filter">編集用オブジェクト</param>
        /// <param name="loggedUsers">ユーザ名の配列</param>
        internal NWFilterForm(NWFilter filter, User[] loggedUsers)
        {
            ResultFilter = filter;
            // The caller's filter is copied, so edits cannot reach it before OK.
            Filter.CopyFrom(filter);
            UserLists = new NWUserLists(loggedUsers);
            InitializeComponent();
        }

        /// <summary>
        /// Load 後の初期化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            ignoreSelChange = true;
            base.OnLoad(e);
            // The minimum size is the designer size, taken before LoadLastData restores the saved
            // bounds.
            this.MinimumSize = this.Size;
            InitCombo();
            // The order matters: the combo box and first column must exist before LoadLastData
            // applies widths, and SetControlsData fills the list before UpdateControlsStates reads
            // listView1.Tag.
            InitList();
            LoadLastData();
            SetControlsData();
            UpdateControlsStates();
            ignoreSelChange = false;
            // Loading at startup shows no error dialog; errors appear only when the user reloads
            // or browses.
            if (checkBox_displayproperties.Checked)
                reloadPropertiesFile(false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// フォーム終了時に丸められる要素を記録
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Saves on every close, whether or not OK was pressed.
            SaveLastData();
        }
        void InitCombo()
        {
            // The guard keeps a second load from adding the items again. DisplayMember and
            // ValueMember make SelectedValue return the FilterType itself.
            if (comboBox_type.Items.Count < 1)
            {
                comboBox_type.DisplayMember = "Display";
                comboBox_type.ValueMember = "Value";
                comboBox_type.DataSource = new List<NWFilterComboData>()
                {
                    new NWFilterComboData(Properties.Resources.Filter_FullName, NWFilter.FilterType.Full),
                    new NWFilterComboData(Properties.Resources.Filter_UserName, NWFilter.FilterType.User),
                    new NWFilterComboData(Properties.Resources.Filter_PCName, NWFilter.FilterType.PC),
                };
            }
        }
        void InitList()
        {
            if (listView1.Columns.Count == 0)
            {
                // The placeholder text is replaced by UpdateFirstColumnHeader. The default width
                // is doubled to leave room for user@PC names.
                listView1.Columns.Add("1");
                listView1.Columns[0].Width *= 2;
            }
        }
        void UpdateControlsStates()
        {
            UpdateListCheckStates();
            if (checkBox_displayproperties.Checked)
            {
                comboBox_propertiesfile.Enabled = true;
                button_ref_propertiesfile.Enabled = true;
                // Reload is enabled only when a file name has been typed or chosen.
                button_reloadpropertiesfile.Enabled = 0 < comboBox_propertiesfile.Text.Length;
            }
            else
            {
                comboBox_propertiesfile.Enabled = false;
                button_ref_propertiesfile.Enabled = false;
                button_reloadpropertiesfile.Enabled = false;
            }
        }

        void UpdateListCheckStates()
        {
            // リストのチェック状態の更新
            // The checks the list shows are kept in Filter first, so they are not lost.
            if (listView1.Tag != null)
                GetFilterData((NWFilter.FilterType)listView1.Tag);
            // Casting SelectedValue needs an item to be selected in the combo box.
            SetFilterToList((NWFilter.FilterType)comboBox_type.SelectedValue);
        }

        void UpdateFirstColumnHeader()
        {
            string head = Properties.Resources.Filter_UserName;
            // The header follows the kind in Tag, the kind actually shown, not the combo box. Full
            // shows the user header and the PC header joined by "@".
            switch ((NWFilter.FilterType)listView1.Tag)
            {
                case NWFilter.FilterType.Full:
                    head = Properties.Resources.Filter_UserName + "@" + Properties.Resources.Filter_PCName;
                    break;
                case NWFilter.FilterType.User:
                    head = Properties.Resources.Filter_UserName;
                    break;
                case NWFilter.FilterType.PC:
                    head = Properties.Resources.Filter_PCName;
                    break;
                default:
                    break;
            }
            listView1.Columns[0].Text = head;
        }

        void GetListViewColumnWidths()
        {
            int i = 0;
            foreach (ColumnHeader column in listView1.Columns)
            {
                // The list grows only when there are more columns than stored widths, so widths
                // kept for columns that are now removed stay in it.
                if (ListViewColumnWidths.Count > i)
                    ListViewColumnWidths[i] = column.Width;
                else
                    ListViewColumnWidths.Add(column.Width);
                i++;
            }
        }

        int ListViewSubitemCount
        {
            get
            {
                // With details hidden the list keeps only the name column.
                if (!checkBox_displayproperties.Checked)
                    return 0;
                else
                    return PropertyManager.Headers.Count;
            }
        }
        void UpdateList()
        {
            // Widths are captured before any column is removed below.
            GetListViewColumnWidths();
            listView1.BeginUpdate();
            if (listView1.Tag == null || listView1.Tag != comboBox_type.SelectedValue)
            {
                // The checks on screen belong to the kind in Tag, so they are stored under that
                // kind before the items are replaced.
                if (listView1.Tag != null && Enum.IsDefined(typeof(NWFilter.FilterType), listView1.Tag))
                    GetFilterData((NWFilter.FilterType)listView1.Tag);
                listView1.Tag = comboBox_type.SelectedValue;
                listView1.Items.Clear();

                UpdateFirstColumnHeader();

                // The names come from UserLists for the selected kind, and the checks are then
                // applied from the working filter.
                foreach (string name in UserLists.GetNames((NWFilter.FilterType)comboBox_type.SelectedValue))
                    listView1.Items.Add(name);


                SetFilterToList((NWFilter.FilterType)comboBox_type.SelectedValue);
            }

            // Drops surplus columns. For example, with details hidden only column 0 remains.
            while (listView1.Columns.Count > ListViewSubitemCount + 1)
                listView1.Columns.RemoveAt(listView1.Columns.Count - 1);

            if (checkBox_displayproperties.Checked)
            {
                for (int i = 0; i < PropertyManager.Headers.Count; ++i)
                {
                    int index = i + 1;
                    if (listView1.Columns.Count > index)
                        listView1.Columns[index].Text = PropertyManager.Headers[i];
                    else
                    {
                        listView1.Columns.Add(PropertyManager.Headers[i]);
                        // Only a newly added column gets a stored width; an existing one keeps its
                        // current width.
                        if (ListViewColumnWidths.Count > index)
                            listView1.Columns[index].Width = ListViewColumnWidths[index];
                    }
                }

                NWFilter.FilterType t = (NWFilter.FilterType)comboBox_type.SelectedValue;
                foreach (ListViewItem item in listView1.Items)
                {
                    // A null result leaves that row's cells as they are. Values are placed from
                    // column 1 on, in header order.
                    string[] values = PropertyManager.GetUserProperty(item.Text, t);
                    if (values != null)
                    {
                        for (int i = 0; i < values.Length; ++i)
                        {
                            int index = i + 1;
                            if (item.SubItems.Count > index)
                                item.SubItems[index].Text = values[i];
                            else
                                item.SubItems.Add(values[i]);
                        }
                    }
                }
            }

            UpdateFirstColumnHeader();
            listView1.EndUpdate();
        }
        /// <summary>
        /// Collects the file names as strings in list order, most recent first, for saving.
        /// </summary>
        object GetComboBoxItemList()
        {
            List<string> list = new List<string>();
            for (int index = 0; index < comboBox_propertiesfile.Items.Count; ++index)
                list.Add(comboBox_propertiesfile.Items[index].ToString());

            return list.ToArray();
        }
        void LoadLastData()
        {
            using (LastData ld = new LastData(LastDataName, false))
            {
                if (ld.IsOpen)
                {
                    System.Drawing.Rectangle rect;
                    if (ld.GetWindowRectangle(out rect))
                    {
                        this.Location = rect.Location;
                        this.Size = rect.Size;
                    }

                    //カラム幅
                    ListViewColumnWidths.Clear();
                    // Reads ColumnWidth0, ColumnWidth1 and so on, stopping at the first missing
                    // key and at most at 100. If keys 0 to 2 exist, three widths are loaded. Only
                    // column 0 gets its width now; the others are used when property columns are
                    // added.
                    for (int i = 0; i < 100; ++i)
                    {
                        uint width;
                        if (!ld.GetUInt(LastData_ColumnWidth + i.ToString(), out width))
                            break;
                        ListViewColumnWidths.Add((int)width);
                    }
                    if (ListViewColumnWidths.Count > 0 && listView1.Columns.Count > 0)
                        listView1.Columns[0].Width = ListViewColumnWidths[0];

                    //詳細の表示
                    uint showProperties;
                    if (ld.GetUInt(LastData_ShowProperties, out showProperties))
                        checkBox_displayproperties.Checked = (showProperties != 0);

                    //プロパティファイル名
                    string[] list;
                    if (ld.GetStringList(LastData_PropertiesFileList, out list))
                        comboBox_propertiesfile.Items.AddRange(list);
                    string file;
                    if (ld.GetString(LastData_PropertiesFile, out file))
                        comboBox_propertiesfile.Text = file;
                }
            }
        }
        void SaveLastData()
        {
            using (LastData ld = new LastData(LastDataName, true))
            {
                if (ld.IsOpen)
                {
                    // Bounds are saved only in the normal state, so maximized or minimized bounds
                    // do not replace the saved normal ones.
                    if (WindowState == FormWindowState.Normal)
                    {
                        ld.SetWindowRectangle(new System.Drawing.Rectangle(this.Location, this.Size));
                    }

                    for (int i = 0; i < listView1.Columns.Count; ++i)
                    {
                        // Writes every current column width, including property columns, under the
                        // numbered keys that LoadLastData reads back.
                        ld.SetDWord(LastData_ColumnWidth + i.ToString(), listView1.Columns[i].Width);
                    }

                    ld.SetDWord(LastData_ShowProperties, checkBox_displayproperties.Checked ? 1 : 0);
                    ld.SetMultiString(LastData_PropertiesFileList, GetComboBoxItemList());
                    ld.SetString(LastData_PropertiesFile, comboBox_propertiesfile.Text);
                }
            }
        }
        /// <summary>
        /// 作業用オブジェクトからコントロールにデータを設定
        /// </summary>
        void SetControlsData()
        {
            // Setting SelectedValue fires SelectedIndexChanged, which ignoreSelChange skips, so
            // UpdateList is called explicitly here.
            comboBox_type.SelectedValue = Filter.Type;
            UpdateList();
        }

        void SetFilterToList(NWFilter.FilterType type)
        {
            HashSet<string> filter = Filter.GetTargetFilter(type);
            for (int i = 0; i < listView1.Items.Count; ++i)
            {
                // Checks only the names present in the filter; names in the filter with no row are
                // not shown.
                listView1.Items[i].Checked = filter.Contains(listView1.Items[i].Text);
            }
        }

        /// <summary>
        /// コントロールから作業用オブジェクトにデータを取得
        /// </summary>
        void GetControlsData()
        {
            // Stores the kind chosen in the combo box as the filter's active kind.
            Filter.Type = (NWFilter.FilterType)comboBox_type.SelectedValue;
            GetFilterData();
        }

        void GetFilterData()
        {
            GetFilterData((NWFilter.FilterType)comboBox_type.SelectedValue);
        }

        void GetFilterData(NWFilter.FilterType type)
        {
            // The set of the given kind is replaced by the texts of the checked rows, so the list
            // must be showing that kind when this runs.
            IEnumerable<string> userList = listView1.CheckedItems.Cast<ListViewItem>().Select(item => item.Text);
            HashSet<string> filter = Filter.GetTargetFilter(type);
            filter.Clear();
            filter.UnionWith(userList);
        }

        private void comboBox_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ignoreSelChange)
                return;

            // Rebuilds the list; UpdateList saves the checks of the kind shown before it switches.
            UpdateList();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            GetControlsData();
            // The form closes after the handler returns, so the copy below still runs first.
            this.DialogResult = DialogResult.OK;
            ResultFilter.CopyFrom(Filter);
        }

        private void SetNewSelectedFile(string text)
        {
            // Adds an unknown name at the top and, once ten names are listed, first removes the
            // oldest, the last one. A name already in the list stays where it is.
            if (comboBox_propertiesfile.FindStringExact(text) < 0)
            {
                if (comboBox_propertiesfile.Items.Count == 10)
                {
                    comboBox_propertiesfile.Items.RemoveAt(9);
                }
                comboBox_propertiesfile.Items.Insert(0, text);
            }
            comboBox_propertiesfile.Text = text;
        }
        private void button_ref_propertiesfile_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = comboBox_propertiesfile.Text;
            openFileDialog1.ShowReadOnly = false;
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.Filter = Properties.Resources.SelectCSVFilter;
            DialogResult rc = openFileDialog1.ShowDialog(this);
            if (DialogResult.OK == rc)
            {
                SetNewSelectedFile(openFileDialog1.FileName);
                // Errors are shown here because the user picked the file.
                reloadPropertiesFile(true);
            }
        }

        private void reloadPropertiesFile(bool displayError)
        {
            try
            {
                // A false result means the file could not be used and shows a format message;
                // success rebuilds the list so the new property columns and values appear.
                if (!PropertyManager.Reload(comboBox_propertiesfile.Text))
                {
                    if (displayError)
                    {
                        MessageBox.Show(this,
                            Properties.Resources.InvalidPropertiesTextFormat,
                            Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    UpdateList();
                }
            }
            catch (Exception exception)
            {
                // Exceptions are always caught; with displayError false they are ignored silently.
                if (displayError)
                {
                    MessageBox.Show(this, exception.Message, Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void button_reloadpropertiesfile_Click(object sender, EventArgs e)
        {
            reloadPropertiesFile(true);
        }


        private void checkBox_displayproperties_CheckedChanged(object sender, EventArgs e)
        {
            // Refreshes the enabled state of the file controls and the checks first, then adds or
            // removes the property columns.
            UpdateControlsStates();
            UpdateList();
        }
    }
}
