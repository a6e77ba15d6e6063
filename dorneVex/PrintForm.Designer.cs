namespace dorneVex
{
    partial class PrintForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintForm));
            this.IDC_BUTTON_DEFAULT = new System.Windows.Forms.Button();
            this.IDC_COMBOBOX_LIST = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.IDC_BUTTON_REFRESH = new System.Windows.Forms.Button();
            this.IDC_TEXT_COMMENT = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.IDC_CHECK_PRINTFILE = new System.Windows.Forms.CheckBox();
            this.IDC_TEXT_LOCATION = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.IDC_TEXT_TYPE = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.IDC_TEXT_STATUS = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.IDC_BUTTON_OK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.IDC_TEXT_TAIL = new System.Windows.Forms.TextBox();
            this.IDC_TEXT_FRONT = new System.Windows.Forms.TextBox();
            this.IDC_RADIO_SELAREA = new System.Windows.Forms.RadioButton();
            this.IDC_RADIO_SETPAGE = new System.Windows.Forms.RadioButton();
            this.IDC_RADIO_ALL = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.IDC_CHECK_PRINTSTEP = new System.Windows.Forms.CheckBox();
            this.IDC_SPIN_PRINTCOUNT = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.IDC_BUTTON_CANCEL = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_SPIN_PRINTCOUNT)).BeginInit();
            this.SuspendLayout();
            // 
            // IDC_BUTTON_DEFAULT
            // 
            resources.ApplyResources(this.IDC_BUTTON_DEFAULT, "IDC_BUTTON_DEFAULT");
            this.IDC_BUTTON_DEFAULT.Name = "IDC_BUTTON_DEFAULT";
            this.IDC_BUTTON_DEFAULT.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_DEFAULT.Click += new System.EventHandler(this.IDC_BUTTON_DEFAULT_Click);
            // 
            // IDC_COMBOBOX_LIST
            // 
            this.IDC_COMBOBOX_LIST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.IDC_COMBOBOX_LIST.FormattingEnabled = true;
            resources.ApplyResources(this.IDC_COMBOBOX_LIST, "IDC_COMBOBOX_LIST");
            this.IDC_COMBOBOX_LIST.Name = "IDC_COMBOBOX_LIST";
            this.IDC_COMBOBOX_LIST.SelectedIndexChanged += new System.EventHandler(this.IDC_COMBOBOX_LIST_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.IDC_BUTTON_REFRESH);
            this.groupBox1.Controls.Add(this.IDC_TEXT_COMMENT);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.IDC_CHECK_PRINTFILE);
            this.groupBox1.Controls.Add(this.IDC_BUTTON_DEFAULT);
            this.groupBox1.Controls.Add(this.IDC_TEXT_LOCATION);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.IDC_TEXT_TYPE);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.IDC_TEXT_STATUS);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // IDC_BUTTON_REFRESH
            // 
            resources.ApplyResources(this.IDC_BUTTON_REFRESH, "IDC_BUTTON_REFRESH");
            this.IDC_BUTTON_REFRESH.Name = "IDC_BUTTON_REFRESH";
            this.IDC_BUTTON_REFRESH.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_REFRESH.Click += new System.EventHandler(this.IDC_BUTTON_REFRESH_Click);
            // 
            // IDC_TEXT_COMMENT
            // 
            resources.ApplyResources(this.IDC_TEXT_COMMENT, "IDC_TEXT_COMMENT");
            this.IDC_TEXT_COMMENT.Name = "IDC_TEXT_COMMENT";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // IDC_CHECK_PRINTFILE
            // 
            resources.ApplyResources(this.IDC_CHECK_PRINTFILE, "IDC_CHECK_PRINTFILE");
            this.IDC_CHECK_PRINTFILE.Name = "IDC_CHECK_PRINTFILE";
            this.IDC_CHECK_PRINTFILE.UseVisualStyleBackColor = true;
            // 
            // IDC_TEXT_LOCATION
            // 
            resources.ApplyResources(this.IDC_TEXT_LOCATION, "IDC_TEXT_LOCATION");
            this.IDC_TEXT_LOCATION.Name = "IDC_TEXT_LOCATION";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // IDC_TEXT_TYPE
            // 
            resources.ApplyResources(this.IDC_TEXT_TYPE, "IDC_TEXT_TYPE");
            this.IDC_TEXT_TYPE.Name = "IDC_TEXT_TYPE";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // IDC_TEXT_STATUS
            // 
            resources.ApplyResources(this.IDC_TEXT_STATUS, "IDC_TEXT_STATUS");
            this.IDC_TEXT_STATUS.Name = "IDC_TEXT_STATUS";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // IDC_BUTTON_OK
            // 
            resources.ApplyResources(this.IDC_BUTTON_OK, "IDC_BUTTON_OK");
            this.IDC_BUTTON_OK.Name = "IDC_BUTTON_OK";
            this.IDC_BUTTON_OK.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_OK.Click += new System.EventHandler(this.IDC_BUTTON_OK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.IDC_TEXT_TAIL);
            this.groupBox2.Controls.Add(this.IDC_TEXT_FRONT);
            this.groupBox2.Controls.Add(this.IDC_RADIO_SELAREA);
            this.groupBox2.Controls.Add(this.IDC_RADIO_SETPAGE);
            this.groupBox2.Controls.Add(this.IDC_RADIO_ALL);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // IDC_TEXT_TAIL
            // 
            resources.ApplyResources(this.IDC_TEXT_TAIL, "IDC_TEXT_TAIL");
            this.IDC_TEXT_TAIL.Name = "IDC_TEXT_TAIL";
            // 
            // IDC_TEXT_FRONT
            // 
            resources.ApplyResources(this.IDC_TEXT_FRONT, "IDC_TEXT_FRONT");
            this.IDC_TEXT_FRONT.Name = "IDC_TEXT_FRONT";
            // 
            // IDC_RADIO_SELAREA
            // 
            resources.ApplyResources(this.IDC_RADIO_SELAREA, "IDC_RADIO_SELAREA");
            this.IDC_RADIO_SELAREA.Name = "IDC_RADIO_SELAREA";
            this.IDC_RADIO_SELAREA.TabStop = true;
            this.IDC_RADIO_SELAREA.UseVisualStyleBackColor = true;
            // 
            // IDC_RADIO_SETPAGE
            // 
            resources.ApplyResources(this.IDC_RADIO_SETPAGE, "IDC_RADIO_SETPAGE");
            this.IDC_RADIO_SETPAGE.Name = "IDC_RADIO_SETPAGE";
            this.IDC_RADIO_SETPAGE.TabStop = true;
            this.IDC_RADIO_SETPAGE.UseVisualStyleBackColor = true;
            // 
            // IDC_RADIO_ALL
            // 
            resources.ApplyResources(this.IDC_RADIO_ALL, "IDC_RADIO_ALL");
            this.IDC_RADIO_ALL.Name = "IDC_RADIO_ALL";
            this.IDC_RADIO_ALL.TabStop = true;
            this.IDC_RADIO_ALL.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pictureBox3);
            this.groupBox3.Controls.Add(this.pictureBox2);
            this.groupBox3.Controls.Add(this.pictureBox1);
            this.groupBox3.Controls.Add(this.IDC_CHECK_PRINTSTEP);
            this.groupBox3.Controls.Add(this.IDC_SPIN_PRINTCOUNT);
            this.groupBox3.Controls.Add(this.label8);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // IDC_CHECK_PRINTSTEP
            // 
            resources.ApplyResources(this.IDC_CHECK_PRINTSTEP, "IDC_CHECK_PRINTSTEP");
            this.IDC_CHECK_PRINTSTEP.Name = "IDC_CHECK_PRINTSTEP";
            this.IDC_CHECK_PRINTSTEP.UseVisualStyleBackColor = true;
            // 
            // IDC_SPIN_PRINTCOUNT
            // 
            resources.ApplyResources(this.IDC_SPIN_PRINTCOUNT, "IDC_SPIN_PRINTCOUNT");
            this.IDC_SPIN_PRINTCOUNT.Name = "IDC_SPIN_PRINTCOUNT";
            this.IDC_SPIN_PRINTCOUNT.ValueChanged += new System.EventHandler(this.IDC_SPIN_PRINTCOUNT_ValueChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // IDC_BUTTON_CANCEL
            // 
            resources.ApplyResources(this.IDC_BUTTON_CANCEL, "IDC_BUTTON_CANCEL");
            this.IDC_BUTTON_CANCEL.Name = "IDC_BUTTON_CANCEL";
            this.IDC_BUTTON_CANCEL.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_CANCEL.Click += new System.EventHandler(this.IDC_BUTTON_CANCEL_Click);
            // 
            // PrintForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.IDC_BUTTON_CANCEL);
            this.Controls.Add(this.IDC_BUTTON_OK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.IDC_COMBOBOX_LIST);
            this.Controls.Add(this.groupBox1);
            this.Name = "PrintForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintForm_FormClosing);
            this.Load += new System.EventHandler(this.PrintForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_SPIN_PRINTCOUNT)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button IDC_BUTTON_DEFAULT;
        private System.Windows.Forms.ComboBox IDC_COMBOBOX_LIST;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button IDC_BUTTON_REFRESH;
        private System.Windows.Forms.Label IDC_TEXT_COMMENT;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label IDC_TEXT_LOCATION;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label IDC_TEXT_TYPE;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label IDC_TEXT_STATUS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button IDC_BUTTON_OK;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox IDC_TEXT_TAIL;
        private System.Windows.Forms.TextBox IDC_TEXT_FRONT;
        private System.Windows.Forms.RadioButton IDC_RADIO_SELAREA;
        private System.Windows.Forms.RadioButton IDC_RADIO_SETPAGE;
        private System.Windows.Forms.RadioButton IDC_RADIO_ALL;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox IDC_CHECK_PRINTSTEP;
        private System.Windows.Forms.NumericUpDown IDC_SPIN_PRINTCOUNT;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button IDC_BUTTON_CANCEL;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.CheckBox IDC_CHECK_PRINTFILE;
    }
}
