using System.ComponentModel;

namespace FennoDex
{
    partial class NWFilterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_type;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
        private CheckedListViewEx listView1;
        private System.Windows.Forms.CheckBox checkBox_displayproperties;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_ref_propertiesfile;
        private System.Windows.Forms.Button button_reloadpropertiesfile;
        private System.Windows.Forms.ComboBox comboBox_propertiesfile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NWFilterForm));
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_type = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.checkBox_displayproperties = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button_ref_propertiesfile = new System.Windows.Forms.Button();
            this.button_reloadpropertiesfile = new System.Windows.Forms.Button();
            this.comboBox_propertiesfile = new System.Windows.Forms.ComboBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.listView1 = new CheckedListViewEx();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBox_type
            // 
            resources.ApplyResources(this.comboBox_type, "comboBox_type");
            this.comboBox_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_type.FormattingEnabled = true;
            this.comboBox_type.Name = "comboBox_type";
            this.comboBox_type.SelectedIndexChanged += new System.EventHandler(this.comboBox_type_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // button_ok
            // 
            resources.ApplyResources(this.button_ok, "button_ok");
            this.button_ok.Name = "button_ok";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // checkBox_displayproperties
            // 
            resources.ApplyResources(this.checkBox_displayproperties, "checkBox_displayproperties");
            this.checkBox_displayproperties.Name = "checkBox_displayproperties";
            this.checkBox_displayproperties.UseVisualStyleBackColor = true;
            this.checkBox_displayproperties.CheckedChanged += new System.EventHandler(this.checkBox_displayproperties_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // button_ref_propertiesfile
            // 
            resources.ApplyResources(this.button_ref_propertiesfile, "button_ref_propertiesfile");
            this.button_ref_propertiesfile.Name = "button_ref_propertiesfile";
            this.button_ref_propertiesfile.UseVisualStyleBackColor = true;
            this.button_ref_propertiesfile.Click += new System.EventHandler(this.button_ref_propertiesfile_Click);
            // 
            // button_reloadpropertiesfile
            // 
            resources.ApplyResources(this.button_reloadpropertiesfile, "button_reloadpropertiesfile");
            this.button_reloadpropertiesfile.Name = "button_reloadpropertiesfile";
            this.button_reloadpropertiesfile.UseVisualStyleBackColor = true;
            this.button_reloadpropertiesfile.Click += new System.EventHandler(this.button_reloadpropertiesfile_Click);
            // 
            // comboBox_propertiesfile
            // 
            resources.ApplyResources(this.comboBox_propertiesfile, "comboBox_propertiesfile");
            this.comboBox_propertiesfile.FormattingEnabled = true;
            this.comboBox_propertiesfile.Name = "comboBox_propertiesfile";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.CheckBoxes = true;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // NWFilterForm
            // 
            this.AcceptButton = this.button_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.Controls.Add(this.comboBox_propertiesfile);
            this.Controls.Add(this.button_reloadpropertiesfile);
            this.Controls.Add(this.button_ref_propertiesfile);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.checkBox_displayproperties);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox_type);
            this.Controls.Add(this.label1);
            this.Name = "NWFilterForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
