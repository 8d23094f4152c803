namespace JalteTra
{
  partial class Form2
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
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.label5 = new System.Windows.Forms.Label();
      this.btnEndDate = new System.Windows.Forms.Button();
      this.btnstartdate = new System.Windows.Forms.Button();
      this.button7 = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnService = new System.Windows.Forms.Button();
      this.txtEndDate = new System.Windows.Forms.TextBox();
      this.btnCsv = new System.Windows.Forms.Button();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.txtStartDate = new System.Windows.Forms.TextBox();
      this.txtCsv = new System.Windows.Forms.TextBox();
      this.txtservice = new System.Windows.Forms.TextBox();
      this.openFileDialogSave = new System.Windows.Forms.OpenFileDialog();
      this.openFileDialogSer = new System.Windows.Forms.OpenFileDialog();
      this.labelProgress = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // progressBar1
      // 
      this.progressBar1.Location = new System.Drawing.Point(30, 207);
      this.progressBar1.Name = "progressBar1";
      this.progressBar1.Size = new System.Drawing.Size(379, 21);
      this.progressBar1.TabIndex = 14;
      this.progressBar1.Visible = false;
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.ForeColor = System.Drawing.Color.DimGray;
      this.label5.Location = new System.Drawing.Point(171, 150);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(27, 29);
      this.label5.TabIndex = 10;
      this.label5.Text = "~";
      // 
      // btnEndDate
      // 
      this.btnEndDate.Location = new System.Drawing.Point(311, 145);
      this.btnEndDate.Name = "btnEndDate";
      this.btnEndDate.Size = new System.Drawing.Size(29, 25);
      this.btnEndDate.TabIndex = 12;
      this.btnEndDate.Text = "C";
      this.btnEndDate.UseVisualStyleBackColor = true;
      this.btnEndDate.Click += new System.EventHandler(this.btnEndDate_Click);
      // 
      // btnstartdate
      // 
      this.btnstartdate.Location = new System.Drawing.Point(143, 145);
      this.btnstartdate.Name = "btnstartdate";
      this.btnstartdate.Size = new System.Drawing.Size(29, 25);
      this.btnstartdate.TabIndex = 9;
      this.btnstartdate.Text = "C";
      this.btnstartdate.UseVisualStyleBackColor = true;
      this.btnstartdate.Click += new System.EventHandler(this.btnstartdate_Click);
      // 
      // button7
      // 
      this.button7.Font = new System.Drawing.Font("MS UI Gothic", 12F);
      this.button7.Location = new System.Drawing.Point(570, 200);
      this.button7.Name = "button7";
      this.button7.Size = new System.Drawing.Size(75, 28);
      this.button7.TabIndex = 16;
      this.button7.Text = "閉じる";
      this.button7.UseVisualStyleBackColor = true;
      this.button7.Click += new System.EventHandler(this.button7_Click);
      // 
      // btnOk
      // 
      this.btnOk.Enabled = false;
      this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 12F);
      this.btnOk.Location = new System.Drawing.Point(461, 200);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 28);
      this.btnOk.TabIndex = 15;
      this.btnOk.Text = "実行";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnService
      // 
      this.btnService.Font = new System.Drawing.Font("MS UI Gothic", 12F);
      this.btnService.Location = new System.Drawing.Point(614, 30);
      this.btnService.Name = "btnService";
      this.btnService.Size = new System.Drawing.Size(57, 28);
      this.btnService.TabIndex = 3;
      this.btnService.Text = "...";
      this.btnService.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnService.UseVisualStyleBackColor = true;
      this.btnService.Click += new System.EventHandler(this.btnService_Click);
      // 
      // txtEndDate
      // 
      this.txtEndDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtEndDate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.txtEndDate.ForeColor = System.Drawing.SystemColors.WindowText;
      this.txtEndDate.Location = new System.Drawing.Point(198, 146);
      this.txtEndDate.Name = "txtEndDate";
      this.txtEndDate.Size = new System.Drawing.Size(109, 23);
      this.txtEndDate.TabIndex = 11;
      this.txtEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtEndDate.TextChanged += new System.EventHandler(this.txtEndDate_TextChanged);
      // 
      // btnCsv
      // 
      this.btnCsv.Font = new System.Drawing.Font("MS UI Gothic", 12F);
      this.btnCsv.Location = new System.Drawing.Point(614, 86);
      this.btnCsv.Name = "btnCsv";
      this.btnCsv.Size = new System.Drawing.Size(57, 28);
      this.btnCsv.TabIndex = 6;
      this.btnCsv.Text = "...";
      this.btnCsv.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.btnCsv.UseVisualStyleBackColor = true;
      this.btnCsv.Click += new System.EventHandler(this.btnCsv_Click);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Font = new System.Drawing.Font("MS UI Gothic", 12F);
      this.label4.Location = new System.Drawing.Point(30, 126);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(72, 16);
      this.label4.TabIndex = 7;
      this.label4.Text = "集計期間";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F);
      this.label3.Location = new System.Drawing.Point(30, 68);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(87, 16);
      this.label3.TabIndex = 4;
      this.label3.Text = "出力フォルダ";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F);
      this.label2.Location = new System.Drawing.Point(30, 11);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(133, 16);
      this.label2.TabIndex = 1;
      this.label2.Text = "FlexNet ログファイル";
      // 
      // txtStartDate
      // 
      this.txtStartDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtStartDate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.txtStartDate.Location = new System.Drawing.Point(30, 146);
      this.txtStartDate.Name = "txtStartDate";
      this.txtStartDate.Size = new System.Drawing.Size(109, 23);
      this.txtStartDate.TabIndex = 8;
      this.txtStartDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtStartDate.TextChanged += new System.EventHandler(this.txtStartDate_TextChanged);
      // 
      // txtCsv
      // 
      this.txtCsv.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.txtCsv.Location = new System.Drawing.Point(30, 91);
      this.txtCsv.Name = "txtCsv";
      this.txtCsv.Size = new System.Drawing.Size(575, 23);
      this.txtCsv.TabIndex = 5;
      this.txtCsv.TextChanged += new System.EventHandler(this.txtCsv_TextChanged);
      // 
      // txtservice
      // 
      this.txtservice.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.txtservice.Location = new System.Drawing.Point(30, 35);
      this.txtservice.Name = "txtservice";
      this.txtservice.Size = new System.Drawing.Size(575, 23);
      this.txtservice.TabIndex = 2;
      this.txtservice.TextChanged += new System.EventHandler(this.txtservice_TextChanged);
      // 
      // openFileDialogSave
      // 
      this.openFileDialogSave.FileName = "licence";
      this.openFileDialogSave.RestoreDirectory = true;
      // 
      // openFileDialogSer
      // 
      this.openFileDialogSer.AutoUpgradeEnabled = false;
      this.openFileDialogSer.RestoreDirectory = true;
      // 
      // labelProgress
      // 
      this.labelProgress.AutoSize = true;
      this.labelProgress.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.labelProgress.Location = new System.Drawing.Point(30, 188);
      this.labelProgress.Name = "labelProgress";
      this.labelProgress.Size = new System.Drawing.Size(97, 16);
      this.labelProgress.TabIndex = 13;
      this.labelProgress.Text = "labelProgress";
      // 
      // Form2
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(693, 250);
      this.Controls.Add(this.labelProgress);
      this.Controls.Add(this.progressBar1);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.btnEndDate);
      this.Controls.Add(this.btnstartdate);
      this.Controls.Add(this.button7);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnService);
      this.Controls.Add(this.txtEndDate);
      this.Controls.Add(this.btnCsv);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.txtStartDate);
      this.Controls.Add(this.txtCsv);
      this.Controls.Add(this.txtservice);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form2";
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "FlexNet ログ解析";
      this.Load += new System.EventHandler(this.Form2_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form2_FormClosing);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Button btnEndDate;
    private System.Windows.Forms.Button btnstartdate;
    private System.Windows.Forms.Button button7;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnService;
    private System.Windows.Forms.TextBox txtEndDate;
    private System.Windows.Forms.Button btnCsv;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label2;
    public System.Windows.Forms.TextBox txtStartDate;
    private System.Windows.Forms.TextBox txtCsv;
    private System.Windows.Forms.TextBox txtservice;
    private System.Windows.Forms.OpenFileDialog openFileDialogSave;
    private System.Windows.Forms.OpenFileDialog openFileDialogSer;
    public System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.Label labelProgress;
  }
}
