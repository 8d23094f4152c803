/*
 * Shows the fonts held by a ChartFonts object in a grid, one row per chart element whose font is
 * not null, together with the auto-fit settings for the horizontal and vertical axis labels, and
 * writes changes back to that object. OnLoad fills the grid and the boxes from the object, then
 * restores the saved window size and column widths; OnFormClosed saves them again. A font chosen
 * through a row's button is written to the object as soon as the font dialog returns OK. The
 * auto-fit settings are written only by the OK button, and only after each size parses. The row
 * index fields link grid rows to settings, and only InitDataGridView assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;

namespace FennoDex
{
	#region ChartFontsForm (フォーム)

	/// <summary>
	/// グラフのフォントを表示/編集するためのフォームです。
	/// </summary>
	internal class ChartFontsForm : Form
	{
		#region ChartFontsForm -- インスタンス変数

		/// <summary>
		/// 最後に表示したときの情報の保存名。
		/// </summary>
		static private string LastDataName = "ChartFontsForm";

		/// <summary>
		/// 列幅のキー名称。
		/// </summary>
		static private string LastData_ColumnWidth = "ColumnWidth";

		#endregion

		#region ChartFontsForm -- プロパティ

		/// <summary>
		/// フォント群を表示/設定するためのオブジェクトを取得します。
		/// </summary>
		private ChartFonts Fonts
		{
			// Set only in the constructor. The form writes font and auto-fit changes straight into
			// this object, so nothing is copied back at close.
			get;
		}

		/// <summary>
		/// データグリッドビューの位置の列名を取得します。
		/// </summary>
		private static string ColumnLocation = "column_location";
	
		/// <summary>
		/// データグリッドビューのフォント名の列名を取得します。
		/// </summary>
		private static string ColumnFontName = "column_fontName";

		/// <summary>
		/// データグリッドビューのサイズの列名を取得します。
		/// </summary>
		private static string ColumnSize = "column_size";

		/// <summary>
		/// データグリッドビューの変更ボタンの列名を取得します。
		/// </summary>
		private static string ColumnChange = "column_change";

		/// <summary>
		/// タイトルのフォントの行を取得/設定します。
		/// </summary>
		private int RowTitle
		{
			// This and the five row properties below hold the grid row index that InitDataGridView
			// assigned to each setting, or -1 when that font was null and no row was added. A -1
			// never equals a clicked row index, so that setting cannot be edited.
			get;
			set;
		} = -1;

		/// <summary>
		/// 水平軸タイトルのフォントの行を取得/設定します。
		/// </summary>
		private int RowHorizontalAxisTitle
		{
			get;
			set;
		} = -1;

		/// <summary>
		/// 水平軸ラベルのフォントの行を取得/設定します。
		/// </summary>
		private int RowHorizontalAxisLabel
		{
			get;
			set;
		} = -1;

		/// <summary>
		/// 垂直軸タイトルのフォントの行を取得/設定します。
		/// </summary>
		private int RowVerticalAxisTitle
		{
			get;
			set;
		} = -1;

		/// <summary>
		/// 垂直軸ラベルのフォントの行を取得/設定します。
		/// </summary>
		private int RowVerticalAxisLabel
		{
			get;
			set;
		} = -1;

		/// <summary>
		/// 凡例のフォントの行を取得/設定します。
		/// </summary>
		private int RowLegend
		{
			get;
			set;
		} = -1;

		#endregion

		#region ChartFontsForm -- コンストラクタ

		/// <summary>
		/// グラフのフォントを表示/編集するためのフォームのオブジェクトを初期化します。
		/// </summary>
		/// <param name="fonts">フォントの設定を表示/設定するためのオブジェクト。</param>
		internal ChartFontsForm(ChartFonts fonts)
		{
			Fonts = fonts;

			// Only creates the controls; they are filled from Fonts later, in OnLoad.
			InitializeComponent();
		}

		#endregion

		#region ChartFontsForm -- ロード/セーブ

		/// <summary>
		/// ロードします。
		/// </summary>
		private void LoadLastData()
		{
			using(LastData lastData = new LastData(LastDataName, false))
			{
				// When the store does not open, the designer size and the auto-sized column widths
				// stay as they are.
				if(lastData.IsOpen)
				{
					Rectangle windowRectangle;

					if(lastData.GetWindowRectangle(out windowRectangle))
					{
						// OnLoad has already fixed MinimumSize to the starting size and both
						// height limits to the starting height, so only a saved width at or above
						// the starting width takes effect.
						Location = windowRectangle.Location;
						Size = windowRectangle.Size;
					}

					for(int i = 0; i < dataGridView1.ColumnCount; i++)
					{
						uint columnWidth;
						
						// Keys are the prefix plus the column index, e.g. "ColumnWidth2" for the
						// size column; a missing key leaves that column at its auto-sized width.
						if(lastData.GetUInt(LastData_ColumnWidth + i.ToString(), out columnWidth))
						{
							dataGridView1.Columns[i].Width = (int)columnWidth;
						}
					}
				}
			}
		}

		/// <summary>
		/// セーブします。
		/// </summary>
		private void SaveLastData()
		{
			using(LastData lastData = new LastData(LastDataName, true))
			{
				if(lastData.IsOpen)
				{
					// A minimized or maximized window's bounds are not stored.
					if(WindowState == FormWindowState.Normal)
					{
						lastData.SetWindowRectangle(new Rectangle(Location, Size));
					}

					for(int i = 0; i < dataGridView1.ColumnCount; i++)
					{
						// Written as an int and read back in LoadLastData as a uint, then cast to
						// int.
						lastData.SetDWord(LastData_ColumnWidth + i.ToString(), dataGridView1.Columns[i].Width);
					}
				}
			}
		}

		#endregion

		#region ChartFontsForm -- 内部

		/// <summary>
		/// 表示を更新します。
		/// </summary>
		private void UpdateControlStates()
		{
			// 自動調整ボックス関係。
			bool autoFit = checkBox_horizontalLabelAutoFit.Checked;

			// The minimum and maximum boxes are usable only while their check box is checked.
			// Disabled boxes keep their text and are still checked by button_ok_Click.
			fontSizeComboBox_horzAxis_maximum.Enabled = autoFit;
			fontSizeComboBox_horzAxis_minimum.Enabled = autoFit;

			autoFit = checkBox_verticalLabelAutoFit.Checked;

			fontSizeComboBox_vertAxis_maximum.Enabled = autoFit;
			fontSizeComboBox_vertAxis_minimum.Enabled = autoFit;
		}

		#endregion

		#region ChartFontsForm -- オーバーライド

		/// <summary>
		/// ロード時の呼び出しです。
		/// </summary>
		/// <param name="e">イベント。</param>
		protected override void OnLoad(EventArgs e)
		{
			// ベースを呼び出します。
			base.OnLoad(e);

			// 最小サイズを記録します。
			this.MinimumSize = Size;

			// 最大サイズを設定します。
			this.MaximumSize = new Size(SystemInformation.MaxWindowTrackSize.Width, Size.Height);

			// データグリッドビューを初期化します。
			InitDataGridView();

			// 自動フィット関係を初期化します。
			InitAutoFit();

			// ロードします。
			LoadLastData();
			
			// Called explicitly because InitAutoFit raises CheckedChanged only when a check state
			// actually changes.
			UpdateControlStates();
		}

		/// <summary>
		/// 閉じたときの呼び出しです。
		/// </summary>
		/// <param name="e">イベント。</param>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// ベースを呼び出します。
			base.OnFormClosed(e);

			// セーブします。
			SaveLastData();
		}

		#endregion

		#region ChartFontsForm -- イベント

		/// <summary>
		/// データグリッドビューを初期化します。
		/// </summary>
		private void InitDataGridView()
		{
			// Columns are built only on the first call; when button_default_Click calls this
			// again, only the rows are rebuilt.
			if(dataGridView1.ColumnCount < 1)
			{
				// 位置。
				dataGridView1.Columns.Add(ColumnLocation, Properties.Resources.Location);

				// フォントの名称。
				dataGridView1.Columns.Add(ColumnFontName, Properties.Resources.FontName);
				// Integer arithmetic on the default width, e.g. 100 becomes 120.
				dataGridView1.Columns[ColumnFontName].Width = (dataGridView1.Columns[ColumnFontName].Width * 12) / 10;

				// フォントのサイズ。
				dataGridView1.Columns.Add(ColumnSize, Properties.Resources.Size);

				//　ボタン。
				DataGridViewButtonColumn c = new DataGridViewButtonColumn();
				// The button column is found by this name in dataGridView1_CellContentClick.
				c.Name = ColumnChange;
				c.Text = "...";
				c.HeaderText = Properties.Resources.Edit;
				dataGridView1.Columns.Add(c);

				foreach(DataGridViewColumn d in dataGridView1.Columns)
				{
					// Sorting would move rows away from the indexes stored in the row properties.
					d.SortMode = DataGridViewColumnSortMode.NotSortable;
				}
			}

			// Rows are cleared and added again in a fixed order, and every row index field is
			// reassigned from the new rows. The fonts UpdateRow made for the old rows go with them.
			foreach(DataGridViewRow r in dataGridView1.Rows)
			{
				r.Cells[ColumnFontName].Style.Font?.Dispose();
			}
			dataGridView1.Rows.Clear();
			// Rows are numbered in the order they are added, so a null font shifts the rows after
			// it up, e.g. a null title font puts the horizontal axis title in row 0.
			RowTitle				= AddRow(Fonts.TitleFont             , Properties.Resources.Title);
			RowHorizontalAxisTitle	= AddRow(Fonts.HorizontalAxisTitleFont, Properties.Resources.HorzAxisTitle);
			RowHorizontalAxisLabel	= AddRow(Fonts.HorizontalAxisLabelFont, Properties.Resources.HorzAxisLabel);
			RowVerticalAxisTitle	= AddRow(Fonts.VerticalAxisTitleFont  , Properties.Resources.VertAxisTitle);
			RowVerticalAxisLabel	= AddRow(Fonts.VerticalAxisLabelFont  , Properties.Resources.VertAxisLabel);
			RowLegend				= AddRow(Fonts.LegendFont            , Properties.Resources.Legend);

			foreach(DataGridViewRow r in dataGridView1.Rows)
			{
				// The column's Text is not used as the button caption, so each button cell gets
				// its own value.
				r.Cells[ColumnChange].Value = "...";
			}

			// Sizes every column to fit its header and contents; in OnLoad the saved widths are
			// applied after this and so take precedence.
			dataGridView1.AutoResizeColumns();
		}

		/// <summary>
		/// 自動調整関係を初期化します。
		/// </summary>
		private void InitAutoFit()
		{
			// Setting Checked can raise CheckedChanged and so call UpdateControlStates before the
			// size boxes are filled.
			checkBox_verticalLabelAutoFit.Checked   = Fonts.VerticalAxisLabelAutoFit.IsAutoFit;
			fontSizeComboBox_vertAxis_minimum.Text  = Fonts.VerticalAxisLabelAutoFit.Minimum.ToString();
			fontSizeComboBox_vertAxis_maximum.Text  = Fonts.VerticalAxisLabelAutoFit.Maximum.ToString();

			checkBox_horizontalLabelAutoFit.Checked  = Fonts.HorizontalAxisLabelAutoFit.IsAutoFit;
			fontSizeComboBox_horzAxis_minimum.Text = Fonts.HorizontalAxisLabelAutoFit.Minimum.ToString();
			fontSizeComboBox_horzAxis_maximum.Text = Fonts.HorizontalAxisLabelAutoFit.Maximum.ToString();
		}

		/// <summary>
		/// データグリッドビューの行を追加します。
		/// </summary>
		/// <param name="font">フォント。</param>
		/// <param name="location">場所。</param>
		/// <returns>追加した行のインデックスを返します。-1 のときは、失敗を意味します。</returns>
		private int AddRow(Font font, string location)
		{
			// A null font adds no row and returns -1 for the row property.
			if(font != null)
			{
				// Rows.Add() returns the new row's index.
				int row = dataGridView1.Rows.Add();
				dataGridView1.Rows[row].Cells[ColumnLocation].Value = location;
				UpdateRow(row, font);

				return row;
			}

			return -1;
		}

		/// <summary>
		/// 行を更新します。
		/// </summary>
		/// <param name="rowIndex">対象となる行のインデックス。</param>
		/// <param name="font">フォント。</param>
		private void UpdateRow(int rowIndex, Font font)
		{
			DataGridViewRow r = dataGridView1.Rows[rowIndex];
			r.Cells[ColumnFontName].Value    = font.Name;
			// The cell shows the chosen family and style but at the form's own font size, so every
			// row keeps the same height; the real size is shown in the size column instead. The
			// font it replaces was made here too, and is released.
			Font replaced = r.Cells[ColumnFontName].Style.Font;
			r.Cells[ColumnFontName].Style.Font     = new Font(font.FontFamily.Name, this.Font.Size, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
			replaced?.Dispose();
			// The real point size, e.g. 9.75, since the font name cell is drawn at the form's
			// size.
			r.Cells[ColumnSize].Value        = font.Size;
		}

		/// <summary>
		/// データグリッドビューのセルのコンテンツを押したときです。
		/// </summary>
		/// <param name="sender">イベントの発生源。</param>
		/// <param name="e">イベント。</param>
		private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// A header click reports row -1 and must not reach the Rows indexer.
			if(e.RowIndex < 0 || e.RowIndex >= dataGridView1.Rows.Count)
			{
				return;
			}

			if(e.ColumnIndex < 0 || e.ColumnIndex >= dataGridView1.ColumnCount)
			{
				return;
			}

			// Clicks on other columns do nothing.
			if(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.Name == ColumnChange)
			{
				// 現在の設定を記録します。
				if(e.RowIndex == RowTitle)
				{
					// Preloads the shared dialog so it opens on the row's current font.
					fontDialog1.Font = Fonts.TitleFont;
				}
				else if(e.RowIndex == RowHorizontalAxisTitle)
				{
					fontDialog1.Font = Fonts.HorizontalAxisTitleFont;
				}
				else if(e.RowIndex == RowHorizontalAxisLabel)
				{
					fontDialog1.Font = Fonts.HorizontalAxisLabelFont;
				}
				else if(e.RowIndex == RowVerticalAxisTitle)
				{
					fontDialog1.Font = Fonts.VerticalAxisTitleFont;
				}
				else if(e.RowIndex == RowVerticalAxisLabel)
				{
					fontDialog1.Font = Fonts.VerticalAxisLabelFont;
				}
				else if(e.RowIndex == RowLegend)
				{
					fontDialog1.Font = Fonts.LegendFont;
				}
				else
				{
					// A row that matches no setting opens no dialog.
					return;
				}

				// ダイアログを表示します。
				if(fontDialog1.ShowDialog(this) == DialogResult.OK)
				{
					// 変更後のデータを参照します。
					if(e.RowIndex == RowTitle)
					{
						// Written at once, so Cancel on this form does not undo a font already
						// chosen.
						Fonts.TitleFont = fontDialog1.Font;
					}
					else if(e.RowIndex == RowHorizontalAxisTitle)
					{
						Fonts.HorizontalAxisTitleFont = fontDialog1.Font;
					}
					else if(e.RowIndex == RowHorizontalAxisLabel)
					{
						Fonts.HorizontalAxisLabelFont = fontDialog1.Font;
					}
					else if(e.RowIndex == RowVerticalAxisTitle)
					{
						Fonts.VerticalAxisTitleFont = fontDialog1.Font;
					}
					else if(e.RowIndex == RowVerticalAxisLabel)
					{
						Fonts.VerticalAxisLabelFont = fontDialog1.Font;
					}
					else if(e.RowIndex == RowLegend)
					{
						Fonts.LegendFont = fontDialog1.Font;
					}

					// 行を更新します。
					UpdateRow(e.RowIndex, fontDialog1.Font);
				}
			}
		}

		/// <summary>
		/// 水平軸ラベルのフォントの自動調整ボックスのチェック状態が変更されたときです。
		/// </summary>
		/// <param name="sender">イベントの発生源。</param>
		/// <param name="e">イベント。</param>
		private void checkBox_horizontalLabelAutoFit_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}

		/// <summary>
		/// 垂直軸ラベルのフォントの自動調整ボックスのチェック状態が変更されたときです。
		/// </summary>
		/// <param name="sender">イベントの発生源。</param>
		/// <param name="e">イベント。</param>
		private void checkBox_verticalLabelAutoFit_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlStates();
		}

		/// <summary>
		/// OKボタンを押したときです。
		/// </summary>
		/// <param name="sender">イベントの発生源。</param>
		/// <param name="e">イベント。</param>
		private void button_ok_Click(object sender, EventArgs e)
		{
			// The dialog closes as accepted only once both directions are stored.
			DialogResult = DialogResult.None;

			// Built from the horizontal controls, then stored, then filled again from the vertical
			// controls.
			ChartAutoFitLabel autoFit = new ChartAutoFitLabel();

			//--水平方向。
			autoFit.IsAutoFit = checkBox_horizontalLabelAutoFit.Checked;

			// サイズを検査します。
			int size;

			// A size must parse as a whole number of at least 1; otherwise the handler returns
			// without storing that direction, and the dialog stays open.
			if(int.TryParse(fontSizeComboBox_horzAxis_minimum.Text, out size) == false || size < 1)
			{
				return;
			}

			// For example, "12" passes, while "0", "10.5" and empty text fail.
			autoFit.Minimum = size;

			if(int.TryParse(fontSizeComboBox_horzAxis_maximum.Text, out size) == false || size < 1)
			{
				return;
			}

			autoFit.Maximum = size;

			// 反映します。
			Fonts.HorizontalAxisLabelAutoFit = autoFit;

			//--垂直方向。
			autoFit.IsAutoFit = checkBox_verticalLabelAutoFit.Checked;

			// サイズを検査します。
			if(int.TryParse(fontSizeComboBox_vertAxis_minimum.Text, out size) == false || size < 1)
			{
				return;
			}

			autoFit.Minimum = size;

			if(int.TryParse(fontSizeComboBox_vertAxis_maximum.Text, out size) == false || size < 1)
			{
				return;
			}

			autoFit.Maximum = size;

			// 反映します。
			Fonts.VerticalAxisLabelAutoFit = autoFit;

			// Reached only when all four sizes parse as whole numbers of at least 1.
			DialogResult = DialogResult.OK;
		}

		private void button_default_Click(object sender, EventArgs e)
		{
			// Any answer other than Yes leaves every setting unchanged.
			if(MessageBox.Show(this, Properties.Resources.SetDefaultFontSize, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				// The temporary chart gets one title, one chart area and one legend, is passed to
				// ComplementFromChart, and is disposed when this block ends.
				using(Chart c = new Chart())
				{
					c.Titles.Add("tmp");
					c.ChartAreas.Add("tmp");
					c.Legends.Add("tmp");

					// SetDefault runs first and ComplementFromChart second, on the same Fonts
					// object the form edits.
					Fonts.SetDefault();
					Fonts.ComplementFromChart(c);

					// Rebuilds the rows, row indexes and auto-sized widths; the saved column
					// widths are not reloaded here.
					InitDataGridView();
					InitAutoFit();
					// Needed because InitAutoFit raises CheckedChanged only when a check state
					// changes.
					UpdateControlStates();
				}
			}
		}

		#endregion

		#region ChartFontForm -- Visual_Studio_Component_Designer_で作成したリソース。

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Users cannot add or delete rows and its cells are read-only, so Rows holds only the rows
		/// that AddRow created.
		/// </summary>
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.CheckBox checkBox_horizontalLabelAutoFit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// One dialog shared by all rows; its Font is set from the clicked setting before each
		/// showing and read back after OK.
		/// </summary>
		private System.Windows.Forms.FontDialog fontDialog1;
		private FontSizeComboBox fontSizeComboBox_horzAxis_minimum;
		private FontSizeComboBox fontSizeComboBox_horzAxis_maximum;
		private System.Windows.Forms.CheckBox checkBox_verticalLabelAutoFit;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private FontSizeComboBox fontSizeComboBox_vertAxis_minimum;
		private FontSizeComboBox fontSizeComboBox_vertAxis_maximum;
		private System.Windows.Forms.Button button_default;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container's components, then the base form.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows_Form_Designer_generated_code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartFontsForm));
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.button_cancel = new System.Windows.Forms.Button();
			this.button_ok = new System.Windows.Forms.Button();
			this.checkBox_horizontalLabelAutoFit = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.checkBox_verticalLabelAutoFit = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.fontSizeComboBox_vertAxis_maximum = new FennoDex.FontSizeComboBox();
			this.fontSizeComboBox_horzAxis_minimum = new FennoDex.FontSizeComboBox();
			this.fontSizeComboBox_horzAxis_maximum = new FennoDex.FontSizeComboBox();
			this.fontSizeComboBox_vertAxis_minimum = new FennoDex.FontSizeComboBox();
			this.button_default = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			resources.ApplyResources(this.dataGridView1, "dataGridView1");
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowTemplate.Height = 21;
			this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			// 
			// button_cancel
			// 
			resources.ApplyResources(this.button_cancel, "button_cancel");
			this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.UseVisualStyleBackColor = true;
			// 
			// button_ok
			// 
			resources.ApplyResources(this.button_ok, "button_ok");
			this.button_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_ok.Name = "button_ok";
			this.button_ok.UseVisualStyleBackColor = true;
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// checkBox_horizontalLabelAutoFit
			// 
			resources.ApplyResources(this.checkBox_horizontalLabelAutoFit, "checkBox_horizontalLabelAutoFit");
			this.checkBox_horizontalLabelAutoFit.Name = "checkBox_horizontalLabelAutoFit";
			this.checkBox_horizontalLabelAutoFit.UseVisualStyleBackColor = true;
			this.checkBox_horizontalLabelAutoFit.CheckedChanged += new System.EventHandler(this.checkBox_horizontalLabelAutoFit_CheckedChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// checkBox_verticalLabelAutoFit
			// 
			resources.ApplyResources(this.checkBox_verticalLabelAutoFit, "checkBox_verticalLabelAutoFit");
			this.checkBox_verticalLabelAutoFit.Name = "checkBox_verticalLabelAutoFit";
			this.checkBox_verticalLabelAutoFit.UseVisualStyleBackColor = true;
			this.checkBox_verticalLabelAutoFit.CheckedChanged += new System.EventHandler(this.checkBox_verticalLabelAutoFit_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// fontSizeComboBox_vertAxis_maximum
			// 
			resources.ApplyResources(this.fontSizeComboBox_vertAxis_maximum, "fontSizeComboBox_vertAxis_maximum");
			this.fontSizeComboBox_vertAxis_maximum.FormattingEnabled = true;
			this.fontSizeComboBox_vertAxis_maximum.Items.AddRange(new object[] {
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items1"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items2"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items3"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items4"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items5"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items6"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items7"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items8"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items9"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items10"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items11"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items12"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items13"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items14"),
            resources.GetString("fontSizeComboBox_vertAxis_maximum.Items15")});
			this.fontSizeComboBox_vertAxis_maximum.Name = "fontSizeComboBox_vertAxis_maximum";
			// 
			// fontSizeComboBox_horzAxis_minimum
			// 
			resources.ApplyResources(this.fontSizeComboBox_horzAxis_minimum, "fontSizeComboBox_horzAxis_minimum");
			this.fontSizeComboBox_horzAxis_minimum.FormattingEnabled = true;
			this.fontSizeComboBox_horzAxis_minimum.Items.AddRange(new object[] {
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items1"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items2"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items3"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items4"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items5"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items6"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items7"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items8"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items9"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items10"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items11"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items12"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items13"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items14"),
            resources.GetString("fontSizeComboBox_horzAxis_minimum.Items15")});
			this.fontSizeComboBox_horzAxis_minimum.Name = "fontSizeComboBox_horzAxis_minimum";
			// 
			// fontSizeComboBox_horzAxis_maximum
			// 
			resources.ApplyResources(this.fontSizeComboBox_horzAxis_maximum, "fontSizeComboBox_horzAxis_maximum");
			this.fontSizeComboBox_horzAxis_maximum.FormattingEnabled = true;
			this.fontSizeComboBox_horzAxis_maximum.Items.AddRange(new object[] {
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items1"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items2"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items3"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items4"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items5"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items6"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items7"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items8"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items9"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items10"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items11"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items12"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items13"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items14"),
            resources.GetString("fontSizeComboBox_horzAxis_maximum.Items15")});
			this.fontSizeComboBox_horzAxis_maximum.Name = "fontSizeComboBox_horzAxis_maximum";
			// 
			// fontSizeComboBox_vertAxis_minimum
			// 
			resources.ApplyResources(this.fontSizeComboBox_vertAxis_minimum, "fontSizeComboBox_vertAxis_minimum");
			this.fontSizeComboBox_vertAxis_minimum.FormattingEnabled = true;
			this.fontSizeComboBox_vertAxis_minimum.Items.AddRange(new object[] {
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items1"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items2"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items3"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items4"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items5"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items6"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items7"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items8"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items9"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items10"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items11"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items12"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items13"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items14"),
            resources.GetString("fontSizeComboBox_vertAxis_minimum.Items15")});
			this.fontSizeComboBox_vertAxis_minimum.Name = "fontSizeComboBox_vertAxis_minimum";
			// 
			// button_default
			// 
			resources.ApplyResources(this.button_default, "button_default");
			this.button_default.Name = "button_default";
			this.button_default.UseVisualStyleBackColor = true;
			this.button_default.Click += new System.EventHandler(this.button_default_Click);
			// 
			// ChartFontsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.button_default);
			this.Controls.Add(this.fontSizeComboBox_vertAxis_maximum);
			this.Controls.Add(this.fontSizeComboBox_horzAxis_maximum);
			this.Controls.Add(this.fontSizeComboBox_vertAxis_minimum);
			this.Controls.Add(this.fontSizeComboBox_horzAxis_minimum);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBox_verticalLabelAutoFit);
			this.Controls.Add(this.checkBox_horizontalLabelAutoFit);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.dataGridView1);
			this.Name = "ChartFontsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion
	       
		#endregion
	}

	#endregion
}
