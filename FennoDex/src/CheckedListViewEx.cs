/*
 * A list view with check boxes that undoes check changes caused by clicks outside the check-box
 * column, and adds Ctrl+A and Ctrl+C. MouseDown decides from the click point whether to snapshot
 * every item's checked state, and MouseUp puts back any state that changed in between, then clears
 * the snapshot; a double-click clears it early so its change is kept. Ctrl+C copies the selected
 * rows as tab-separated text with a header line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FennoDex
{
    internal class CheckedListViewEx : ListView
    {
        /// <summary>
        /// Checked state per item taken at MouseDown; empty means MouseUp has nothing to restore.
        /// </summary>
        private List<bool> checkedStates = new List<bool>();
        /// <summary>
        /// Only Width and Height are ever changed, so the area always starts at the control's
        /// top-left corner.
        /// </summary>
        private Rectangle checksRect = new Rectangle(0, 0, 0, 0);   // Sizeプロパティだとダメだった

        public CheckedListViewEx() : base()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Set at creation so the designer doesn't have to turn on check boxes and whole-row
            // selection.
            CheckBoxes = true;
            FullRowSelect = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // 先にクリアしてついでにシフトワザ対策
            checkedStates.Clear();

            if (Items.Count < 1)
            {
                return;
            }

            // The check-box column is taken as everything left of the last item's icon, from the
            // top down to that item's bottom edge.
            var lastRect = GetItemRect(Items.Count - 1, ItemBoundsPortion.Icon);
            checksRect.Width = lastRect.X - 1;
            checksRect.Height = lastRect.Y + lastRect.Height;

            // ListSubItem クリックで チェックボックスの更新タイミングがずれてバグるので自前で対処
            if (!checksRect.Contains(e.Location))
            {   // チェックボックスエリア以外はバックアップする
                foreach (var item in Items)
                {
                    checkedStates.Add(((ListViewItem)item).Checked);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (checkedStates.Count > 0)
            {   // 外で Checked を落としたら即復旧
                int max = Math.Min(checkedStates.Count, Items.Count);
                for (int i = 0; i < max; i++)
                {
                    if (Items[i].Checked != checkedStates[i])
                    {
                        Items[i].Checked = checkedStates[i];    // 変化したのでリストに反映させる
                    }
                }
                checkedStates.Clear();
            }
        }

        /// <summary>
        /// Between the MouseDown and MouseUp of a double-click, clearing the snapshot means MouseUp
        /// restores nothing, so a check change from the double-click is kept.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            checkedStates.Clear();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // ShowResultSettings の 各ListView でのshortcut key対応
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.A:
                        foreach (ListViewItem item in Items)
                        {
                            item.Selected = true;
                        }
                        break;
                    case Keys.C:
                        if (SelectedItems.Count > 0)
                        {
                            // The header starts with a check column label and then one column per
                            // header; each row starts with 1 or nothing for the check state, then
                            // every sub-item, whose first entry is the item's own text, so values
                            // line up under the headers.
                            var sbuilder = new System.Text.StringBuilder();
                            // ヘッダー行
                            sbuilder.Append(Properties.Resources.Checked);
                            foreach (ColumnHeader header in Columns)
                            {
                                sbuilder.Append("\t");
                                sbuilder.Append(header.Text);
                            }
                            sbuilder.Append(Environment.NewLine);
                            // データ行
                            foreach (ListViewItem item in SelectedItems)
                            {
                                sbuilder.Append(item.Checked ? "1" : "");
                                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                                {
                                    sbuilder.Append("\t");
                                    sbuilder.Append(subItem.Text);
                                }
                                sbuilder.Append(Environment.NewLine);
                            }
                            // The clipboard is only written when at least one row is selected.
                            Clipboard.SetText(sbuilder.ToString());
                        }
                        break;
                }
            }
        }
    }
}
