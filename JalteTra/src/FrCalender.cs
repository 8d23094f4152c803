/*
 * Calendar dialog that returns OK as soon as a date is picked, leaving callers to read
 * monthCalendarstartdate; on load it sizes itself to the calendar plus a margin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalteTra
{
  public partial class FrCalender : Form
  {
    public FrCalender()
    {
      InitializeComponent();
    }

    private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e)
    {
      DialogResult = System.Windows.Forms.DialogResult.OK;
    }
    private void FrCalender_Load(object sender, EventArgs e)
    {
      this.Size = new System.Drawing.Size(monthCalendarstartdate.Size.Width + 5, monthCalendarstartdate.Size.Height + 30);
    }
  }
}
