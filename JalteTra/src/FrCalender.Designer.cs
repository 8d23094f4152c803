namespace JalteTra
{
  partial class FrCalender
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.monthCalendarstartdate = new System.Windows.Forms.MonthCalendar();
      this.SuspendLayout();
      // 
      // monthCalendarstartdate
      // 
      this.monthCalendarstartdate.BackColor = System.Drawing.SystemColors.HighlightText;
      this.monthCalendarstartdate.ForeColor = System.Drawing.SystemColors.ControlText;
      this.monthCalendarstartdate.Location = new System.Drawing.Point(0, 0);
      this.monthCalendarstartdate.Margin = new System.Windows.Forms.Padding(9, 10, 9, 10);
      this.monthCalendarstartdate.Name = "monthCalendarstartdate";
      this.monthCalendarstartdate.TabIndex = 0;
      this.monthCalendarstartdate.TitleBackColor = System.Drawing.SystemColors.ButtonShadow;
      this.monthCalendarstartdate.TitleForeColor = System.Drawing.SystemColors.ActiveCaption;
      this.monthCalendarstartdate.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar1_DateSelected);
      // 
      // FrCalender
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ClientSize = new System.Drawing.Size(228, 163);
      this.Controls.Add(this.monthCalendarstartdate);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrCalender";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "カレンダー";
      this.Load += new System.EventHandler(this.FrCalender_Load);
      this.ResumeLayout(false);
    }

    public System.Windows.Forms.MonthCalendar monthCalendarstartdate;
  }
}
