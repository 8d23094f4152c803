/*
 * Collects a log file path, an output folder and a date range, checks them, and runs the analysis
 * on a background thread. getParameters fills the shared parameters object. AnalyzeLog passes it
 * through LogFileParser and then through the LicenseLog that parsing filled, forwarding both
 * progress events to the bar. Each UI update from that thread goes through a helper that
 * re-invokes itself on the UI thread. Controls stay disabled, and closing is refused, until
 * EndAnalyze runs. The four inputs are restored from and saved to the current user's registry.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using JalteTra.Properties;
using Microsoft.Win32;

namespace JalteTra
{
  public partial class Form2 : Form
  {
    /// <summary>
    /// One instance is reused by every run; getParameters overwrites its fields before each thread
    /// start.
    /// </summary>
    private Parameters parameters = new Parameters();

    public Form2()
    {
      InitializeComponent();
    }

    private void btnCsv_Click(object sender, EventArgs e)
    {
      // Blank or single-space text starts the dialog on the Desktop.
      if (txtCsv.Text != "" && txtCsv.Text != " ")
      {
        openFileDialogSave.InitialDirectory = txtCsv.Text;
      }
      else
      {
        openFileDialogSave.InitialDirectory =
          System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
      }
      // With this filter and CheckFileExists off, the user can confirm any name in a folder; only
      // the folder part of the chosen name is kept.
      openFileDialogSave.Filter = "folders|*.neverseenthisfile";
      openFileDialogSave.CheckPathExists = true;
      openFileDialogSave.ReadOnlyChecked = true;
      openFileDialogSave.CheckFileExists = false;
      if (openFileDialogSave.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        txtCsv.Text = Path.GetDirectoryName(openFileDialogSave.FileName);
      }
    }

    private void btnService_Click(object sender, EventArgs e)
    {
      if (txtservice.Text != "" && txtservice.Text != " ")
      {
        // An existing folder is browsed directly; otherwise the text is treated as a file path and
        // its name is preselected.
        if (Directory.Exists(txtservice.Text))
        {
          openFileDialogSer.InitialDirectory = txtservice.Text;
        }
        else
        {
          openFileDialogSer.InitialDirectory = Path.GetDirectoryName(txtservice.Text);
          openFileDialogSer.FileName = Path.GetFileName(txtservice.Text);
        }
      }
      else
      {
        openFileDialogSer.FileName = "*.log";
      }
      openFileDialogSer.Filter = "log files (*.log)|*.log|All files (*.*)|*.*";
      if (openFileDialogSer.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        txtservice.Text = openFileDialogSer.FileName;
      }
    }

    private void btnstartdate_Click(object sender, EventArgs e)
    {
      using (JalteTra.FrCalender frmCal = new JalteTra.FrCalender())
      {
        frmCal.Location = new Point(0,0);
        frmCal.Location = new Point(157,192);

        // The calendar dialog closes with OK as soon as a date is picked; the date is written as
        // yyyy/MM/dd for getParameters to parse later.
        DialogResult r = frmCal.ShowDialog();
        if (System.Windows.Forms.DialogResult.OK == r)
        {
          System.DateTime dt = frmCal.monthCalendarstartdate.SelectionStart;
          string str = string.Format("{0:yyyy/MM/dd}", dt);

          txtStartDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
          txtStartDate.Text = str;
        }
      }
    }

    private void btnEndDate_Click(object sender, EventArgs e)
    {
      using (JalteTra.FrCalender frmCal = new JalteTra.FrCalender())
      {
        frmCal.Location = new Point(0, 0);
        frmCal.Location = new Point(308, 158);

        DialogResult r = frmCal.ShowDialog();
        if (System.Windows.Forms.DialogResult.OK == r)
        {
          // The end date also comes from monthCalendarstartdate, the only calendar on that dialog.
          System.DateTime dt = frmCal.monthCalendarstartdate.SelectionStart;
          string str = string.Format("{0:yyyy/MM/dd}", dt);
          txtEndDate.Text = str;
        }
      }
    }

    /// <summary>
    /// Ok is enabled only while the log file and the output folder both exist; both text handlers
    /// recompute the same test.
    /// </summary>
    private void txtservice_TextChanged(object sender, EventArgs e)
    {
      btnOk.Enabled = File.Exists(txtservice.Text) && Directory.Exists(txtCsv.Text);
    }

    private void txtCsv_TextChanged(object sender, EventArgs e)
    {
      btnOk.Enabled = File.Exists(txtservice.Text) && Directory.Exists(txtCsv.Text);
    }

    private void button7_Click(object sender, EventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Paths are copied unchecked. Each date box is parsed in turn, and the first failure focuses
    /// that box, marks it Tomato and returns false before StartDay and EndDay are set. A start
    /// later than the end marks the end box; equal dates pass.
    /// </summary>
    private bool getParameters()
    {
      txtStartDate.BackColor = SystemColors.Window;
      txtEndDate.BackColor = SystemColors.Window;

      parameters.LogPath = txtservice.Text;
      parameters.OutputFolderPath = txtCsv.Text;

      DateTime startDate;
      if (!DateTime.TryParse(txtStartDate.Text, out startDate))
      {
        txtStartDate.Focus();
        txtStartDate.BackColor = Color.Tomato;
          return false;
      }

      DateTime endDate;
      if(!DateTime.TryParse(txtEndDate.Text, out endDate))
      {
        txtEndDate.Focus();
        txtEndDate.BackColor = Color.Tomato;
        return false;
      }

      if(DateTime.Compare(startDate, endDate) > 0)
      {
        txtEndDate.Focus();
        txtEndDate.BackColor = Color.Tomato;
        return false;
      }

      parameters.StartDay = startDate;
      parameters.EndDay = endDate;

      return true;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      if (getParameters())
      {
        DisableControls();

        progressBar1.Value = 0;
        progressBar1.Visible = true;

        // The work runs off the UI thread so the form stays responsive; marking the thread as
        // background means it never keeps the process alive on exit.
        Thread thread = new Thread(new ParameterizedThreadStart(AnalyzeLog));
        thread.IsBackground = true;
        thread.Start(parameters);
      }
    }

    private void AnalyzeLog(object parameter)
    {
      // result turns true only when both parsing and output succeed. A failure shows a message
      // only if the failing step set ErrorMessage. EndAnalyze is called on success and failure
      // alike.
      bool result = false;

      LicenseLog licenseLog = new LicenseLog();
      LogFileParser parser = new LogFileParser();

      Parameters p = parameter as Parameters;

      parser.Progress += ProgressHandler;
      // ファイル解析
      SetProgressLabel(Resources.ReadingLogFile);
      if (parser.Parse(p.LogPath, ref licenseLog))
      {
        // ライセンスログ作成
        SetProgressLabel(Resources.AnalyzingLog);
        // Both phases report through the same bar, so it is reset to 0 before the output phase.
        SetProgress(0);
        licenseLog.Progress += ProgressHandler;
        if (licenseLog.OutputLog(p))
        {
          result = true;
        }
        else if (!String.IsNullOrEmpty(licenseLog.ErrorMessage))
        {
          ShowErrorMessage(String.Format(Resources.ErrorOutputLog, licenseLog.ErrorMessage));
        }
      }
      else if (!String.IsNullOrEmpty(parser.ErrorMessage))
      {
        ShowErrorMessage(String.Format(Resources.ErrorReadingLog, parser.ErrorMessage));
      }

      EndAnalyze(result);
    }

    private delegate void SetProgressCallback(int percentage);
    /// <summary>
    /// When called off the UI thread, Invoke runs this same method on the UI thread and blocks
    /// until it returns; the three helpers below follow the same pattern.
    /// </summary>
    private void SetProgress(int percentage)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new SetProgressCallback(SetProgress), new object[] { percentage });
      }
      else
      {
        progressBar1.Value = percentage;
      }
    }
    private void ProgressHandler(object sender, ProgressEventArgs e)
    {
      SetProgress(e.Percentage);
    }

    private delegate void SetProgressLabelCallback(string text);
    private void SetProgressLabel(string text)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new SetProgressLabelCallback(SetProgressLabel), new object[] { text });
      }
      else
      {
        labelProgress.Text = text;
      }
    }

    private delegate void EndAnalyzeCallback(bool result);
    private void EndAnalyze(bool result)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new EndAnalyzeCallback(EndAnalyze), new object[] { result });
      }
      else
      {
        // Controls, Ok included, are re-enabled without rechecking the paths; the success box
        // appears only when result is true.
        labelProgress.Text = "";
        progressBar1.Visible = false;
        EnableControls();

        if (result)
        {
          MessageBox.Show(this, Resources.Finish, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    private delegate void ShowErrorMessageCallback(string message);
    private void ShowErrorMessage(string message)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new ShowErrorMessageCallback(ShowErrorMessage), new object[] { message });
      }
      else
      {
        MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    private void Form2_Load(object sender, EventArgs e)
    {
      labelProgress.Text = "";
      // Centres the form on the primary screen's working area; the designer sets a manual start
      // position, so this placement stands.
      Rectangle screen = Screen.PrimaryScreen.WorkingArea;
      this.Left = (screen.Width - this.Width) / 2;
      this.Top = (screen.Height - this.Height) / 2;

      LoadLastData();
    }

    /// <summary>
    /// button7 is the close button; its Enabled state is also what FormClosing checks to tell
    /// whether a run is in progress.
    /// </summary>
    void SetControlsEnabled(bool b)
    {
        txtCsv.Enabled = b;
        txtservice.Enabled = b;
        txtEndDate.Enabled = b;
        txtStartDate.Enabled = b;

        button7.Enabled = b;// close
        btnOk.Enabled = b;
        btnstartdate.Enabled = b;
        btnEndDate.Enabled = b;
        btnService.Enabled = b;
        btnCsv.Enabled = b;
    }

    private void EnableControls()
    {
      SetControlsEnabled(true);
    }
    private void DisableControls()
    {
      SetControlsEnabled(false);
    }

    private void txtHCsd_TextChanged(object sender, EventArgs e)
    {
      txtStartDate.BackColor = Color.White;
      txtEndDate.BackColor = Color.White;
    }

    private void txtHCsc_TextChanged(object sender, EventArgs e)
    {
      txtStartDate.BackColor = Color.White;
      txtEndDate.BackColor = Color.White;
    }

    private void txtHCcd_TextChanged(object sender, EventArgs e)
    {
      txtStartDate.BackColor = Color.White;
      txtEndDate.BackColor = Color.White;
    }

    private void txtHCcc_TextChanged(object sender, EventArgs e)
    {
      txtStartDate.BackColor = Color.White;
      txtEndDate.BackColor = Color.White;
    }

    private void txtStartDate_TextChanged(object sender, EventArgs e)
    {
      txtStartDate.BackColor = Color.White;
      txtEndDate.BackColor = Color.White;
    }

    private void txtEndDate_TextChanged(object sender, EventArgs e)
    {
      txtStartDate.BackColor = Color.White;
      txtEndDate.BackColor = Color.White;
    }

    private void Form2_FormClosing(object sender, FormClosingEventArgs e)
    {
      // While a run is in progress button7 is disabled, so closing is cancelled; otherwise the
      // inputs are saved first.
      e.Cancel = !button7.Enabled;// close
      if(!e.Cancel)
      {
        SaveLastData();
      }
    }

    /// <summary>
    /// If the key is missing, OpenSubKey returns null and the first GetValue throws; the catch
    /// swallows this, leaving the boxes as designed. Setting the texts fires their TextChanged
    /// handlers, which may enable Ok.
    /// </summary>
    private void LoadLastData()
    {
      try
      {
        // モジュールに保存された情報を読み込む
        RegistryKey objRk = Registry.CurrentUser.OpenSubKey("Software\\Ixvidex\\JalteTra");

          txtservice.Text = (string)objRk.GetValue("PathServices");
          txtCsv.Text = (string)objRk.GetValue("PathCSV");

          txtStartDate.Text = (string)objRk.GetValue("StartDay");
          txtEndDate.Text = (string)objRk.GetValue("EndDay");
          objRk.Close();
      }
      catch (Exception)
      { }
    }

    /// <summary>
    /// CreateSubKey opens or creates the key; the date boxes are saved as raw text even when they
    /// do not parse, and any error is ignored.
    /// </summary>
    private void SaveLastData()
    {
      try
      {
        // モジュールに情報を保存
        RegistryKey objRk = Registry.CurrentUser.CreateSubKey("Software\\Ixvidex\\JalteTra");
        objRk.SetValue("PathServices", txtservice.Text);
        objRk.SetValue("PathCSV", txtCsv.Text);

        objRk.SetValue("StartDay", txtStartDate.Text);
        objRk.SetValue("EndDay", txtEndDate.Text);
        objRk.Close();
      }
      catch (Exception)
      { }
    }
  }
}
