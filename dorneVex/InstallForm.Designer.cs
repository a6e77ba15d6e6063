namespace dorneVex
{
    partial class InstallForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.IDC_PICTURE_FILETYPE = new System.Windows.Forms.PictureBox();
            this.IDC_PICTURE_ACROBATAPP = new System.Windows.Forms.PictureBox();
            this.IDC_PICTURE_DEFAULTAPP = new System.Windows.Forms.PictureBox();
            this.IDC_BUTTON_REFRESH = new System.Windows.Forms.Button();
            this.IDC_BUTTON_CLOSE = new System.Windows.Forms.Button();
            this.IDC_BUTTON_INSTALL = new System.Windows.Forms.Button();
            this.IDC_STATIC_CONTENT2 = new System.Windows.Forms.Label();
            this.IDC_STATIC_CONTENT = new System.Windows.Forms.Label();
            this.IDC_STATIC_PLUGIN_INSTALL = new System.Windows.Forms.Label();
            this.IDC_STATIC_PLUGIN_FILENAME = new System.Windows.Forms.Label();
            this.IDC_STATIC_FILETYPE = new System.Windows.Forms.Label();
            this.IDC_STATIC_DEFAULTAPP = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.IDC_STATIC_ACROBAT_FILENAME = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.IDC_STATIC_ACROBAT_INSTALL = new System.Windows.Forms.Label();
            this.IDC_STATIC_PLUGIN_FILESIZE = new System.Windows.Forms.Label();
            this.IDC_STATIC_ACROBAT_FILESIZE = new System.Windows.Forms.Label();
            this.IDC_PROGRESSBAR_PLUGIN_INSTALL = new System.Windows.Forms.ProgressBar();
            this.IDC_PROGRESSBAR_ACROBAT_INSTALL = new System.Windows.Forms.ProgressBar();
            this.IDC_GROUP_FILETYPE = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_PICTURE_FILETYPE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_PICTURE_ACROBATAPP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_PICTURE_DEFAULTAPP)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.IDC_PICTURE_FILETYPE);
            this.groupBox1.Controls.Add(this.IDC_PICTURE_ACROBATAPP);
            this.groupBox1.Controls.Add(this.IDC_PICTURE_DEFAULTAPP);
            this.groupBox1.Controls.Add(this.IDC_BUTTON_REFRESH);
            this.groupBox1.Controls.Add(this.IDC_BUTTON_CLOSE);
            this.groupBox1.Controls.Add(this.IDC_BUTTON_INSTALL);
            this.groupBox1.Controls.Add(this.IDC_STATIC_CONTENT2);
            this.groupBox1.Controls.Add(this.IDC_STATIC_CONTENT);
            this.groupBox1.Controls.Add(this.IDC_STATIC_PLUGIN_INSTALL);
            this.groupBox1.Controls.Add(this.IDC_STATIC_PLUGIN_FILENAME);
            this.groupBox1.Controls.Add(this.IDC_STATIC_FILETYPE);
            this.groupBox1.Controls.Add(this.IDC_STATIC_DEFAULTAPP);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.IDC_STATIC_ACROBAT_FILENAME);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.IDC_STATIC_ACROBAT_INSTALL);
            this.groupBox1.Controls.Add(this.IDC_STATIC_PLUGIN_FILESIZE);
            this.groupBox1.Controls.Add(this.IDC_STATIC_ACROBAT_FILESIZE);
            this.groupBox1.Controls.Add(this.IDC_PROGRESSBAR_PLUGIN_INSTALL);
            this.groupBox1.Controls.Add(this.IDC_PROGRESSBAR_ACROBAT_INSTALL);
            this.groupBox1.Controls.Add(this.IDC_GROUP_FILETYPE);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // IDC_PICTURE_FILETYPE
            // 
            resources.ApplyResources(this.IDC_PICTURE_FILETYPE, "IDC_PICTURE_FILETYPE");
            this.IDC_PICTURE_FILETYPE.Name = "IDC_PICTURE_FILETYPE";
            this.IDC_PICTURE_FILETYPE.TabStop = false;
            // 
            // IDC_PICTURE_ACROBATAPP
            // 
            resources.ApplyResources(this.IDC_PICTURE_ACROBATAPP, "IDC_PICTURE_ACROBATAPP");
            this.IDC_PICTURE_ACROBATAPP.Name = "IDC_PICTURE_ACROBATAPP";
            this.IDC_PICTURE_ACROBATAPP.TabStop = false;
            // 
            // IDC_PICTURE_DEFAULTAPP
            // 
            resources.ApplyResources(this.IDC_PICTURE_DEFAULTAPP, "IDC_PICTURE_DEFAULTAPP");
            this.IDC_PICTURE_DEFAULTAPP.Name = "IDC_PICTURE_DEFAULTAPP";
            this.IDC_PICTURE_DEFAULTAPP.TabStop = false;
            // 
            // IDC_BUTTON_REFRESH
            // 
            resources.ApplyResources(this.IDC_BUTTON_REFRESH, "IDC_BUTTON_REFRESH");
            this.IDC_BUTTON_REFRESH.Name = "IDC_BUTTON_REFRESH";
            this.IDC_BUTTON_REFRESH.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_REFRESH.Click += new System.EventHandler(this.IDC_BUTTON_REFRESH_Click);
            // 
            // IDC_BUTTON_CLOSE
            // 
            resources.ApplyResources(this.IDC_BUTTON_CLOSE, "IDC_BUTTON_CLOSE");
            this.IDC_BUTTON_CLOSE.Name = "IDC_BUTTON_CLOSE";
            this.IDC_BUTTON_CLOSE.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_CLOSE.Click += new System.EventHandler(this.IDC_BUTTON_CLOSE_Click);
            // 
            // IDC_BUTTON_INSTALL
            // 
            resources.ApplyResources(this.IDC_BUTTON_INSTALL, "IDC_BUTTON_INSTALL");
            this.IDC_BUTTON_INSTALL.Name = "IDC_BUTTON_INSTALL";
            this.IDC_BUTTON_INSTALL.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_INSTALL.Click += new System.EventHandler(this.IDC_BUTTON_INSTALL_Click);
            // 
            // IDC_STATIC_CONTENT2
            // 
            resources.ApplyResources(this.IDC_STATIC_CONTENT2, "IDC_STATIC_CONTENT2");
            this.IDC_STATIC_CONTENT2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_CONTENT2.Name = "IDC_STATIC_CONTENT2";
            // 
            // IDC_STATIC_CONTENT
            // 
            resources.ApplyResources(this.IDC_STATIC_CONTENT, "IDC_STATIC_CONTENT");
            this.IDC_STATIC_CONTENT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_CONTENT.Name = "IDC_STATIC_CONTENT";
            // 
            // IDC_STATIC_PLUGIN_INSTALL
            // 
            resources.ApplyResources(this.IDC_STATIC_PLUGIN_INSTALL, "IDC_STATIC_PLUGIN_INSTALL");
            this.IDC_STATIC_PLUGIN_INSTALL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_PLUGIN_INSTALL.Name = "IDC_STATIC_PLUGIN_INSTALL";
            // 
            // IDC_STATIC_PLUGIN_FILENAME
            // 
            resources.ApplyResources(this.IDC_STATIC_PLUGIN_FILENAME, "IDC_STATIC_PLUGIN_FILENAME");
            this.IDC_STATIC_PLUGIN_FILENAME.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_PLUGIN_FILENAME.Name = "IDC_STATIC_PLUGIN_FILENAME";
            // 
            // IDC_STATIC_FILETYPE
            // 
            resources.ApplyResources(this.IDC_STATIC_FILETYPE, "IDC_STATIC_FILETYPE");
            this.IDC_STATIC_FILETYPE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_FILETYPE.Name = "IDC_STATIC_FILETYPE";
            // 
            // IDC_STATIC_DEFAULTAPP
            // 
            resources.ApplyResources(this.IDC_STATIC_DEFAULTAPP, "IDC_STATIC_DEFAULTAPP");
            this.IDC_STATIC_DEFAULTAPP.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_DEFAULTAPP.Name = "IDC_STATIC_DEFAULTAPP";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Name = "label1";
            // 
            // IDC_STATIC_ACROBAT_FILENAME
            // 
            resources.ApplyResources(this.IDC_STATIC_ACROBAT_FILENAME, "IDC_STATIC_ACROBAT_FILENAME");
            this.IDC_STATIC_ACROBAT_FILENAME.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_ACROBAT_FILENAME.Name = "IDC_STATIC_ACROBAT_FILENAME";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Name = "label3";
            // 
            // IDC_STATIC_ACROBAT_INSTALL
            // 
            resources.ApplyResources(this.IDC_STATIC_ACROBAT_INSTALL, "IDC_STATIC_ACROBAT_INSTALL");
            this.IDC_STATIC_ACROBAT_INSTALL.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_ACROBAT_INSTALL.Name = "IDC_STATIC_ACROBAT_INSTALL";
            // 
            // IDC_STATIC_PLUGIN_FILESIZE
            // 
            resources.ApplyResources(this.IDC_STATIC_PLUGIN_FILESIZE, "IDC_STATIC_PLUGIN_FILESIZE");
            this.IDC_STATIC_PLUGIN_FILESIZE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_PLUGIN_FILESIZE.Name = "IDC_STATIC_PLUGIN_FILESIZE";
            // 
            // IDC_STATIC_ACROBAT_FILESIZE
            // 
            resources.ApplyResources(this.IDC_STATIC_ACROBAT_FILESIZE, "IDC_STATIC_ACROBAT_FILESIZE");
            this.IDC_STATIC_ACROBAT_FILESIZE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.IDC_STATIC_ACROBAT_FILESIZE.Name = "IDC_STATIC_ACROBAT_FILESIZE";
            // 
            // IDC_PROGRESSBAR_PLUGIN_INSTALL
            // 
            resources.ApplyResources(this.IDC_PROGRESSBAR_PLUGIN_INSTALL, "IDC_PROGRESSBAR_PLUGIN_INSTALL");
            this.IDC_PROGRESSBAR_PLUGIN_INSTALL.Name = "IDC_PROGRESSBAR_PLUGIN_INSTALL";
            // 
            // IDC_PROGRESSBAR_ACROBAT_INSTALL
            // 
            resources.ApplyResources(this.IDC_PROGRESSBAR_ACROBAT_INSTALL, "IDC_PROGRESSBAR_ACROBAT_INSTALL");
            this.IDC_PROGRESSBAR_ACROBAT_INSTALL.Name = "IDC_PROGRESSBAR_ACROBAT_INSTALL";
            // 
            // IDC_GROUP_FILETYPE
            // 
            resources.ApplyResources(this.IDC_GROUP_FILETYPE, "IDC_GROUP_FILETYPE");
            this.IDC_GROUP_FILETYPE.Name = "IDC_GROUP_FILETYPE";
            this.IDC_GROUP_FILETYPE.TabStop = false;
            // 
            // InstallForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstallForm";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallForm_FormClosing);
            this.Load += new System.EventHandler(this.InstallForm_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_PICTURE_FILETYPE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_PICTURE_ACROBATAPP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDC_PICTURE_DEFAULTAPP)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label IDC_STATIC_ACROBAT_FILESIZE;
        private System.Windows.Forms.ProgressBar IDC_PROGRESSBAR_ACROBAT_INSTALL;
        private System.Windows.Forms.Label IDC_STATIC_ACROBAT_INSTALL;
        private System.Windows.Forms.Label IDC_STATIC_CONTENT;
        private System.Windows.Forms.Label IDC_STATIC_PLUGIN_INSTALL;
        private System.Windows.Forms.Label IDC_STATIC_PLUGIN_FILESIZE;
        private System.Windows.Forms.ProgressBar IDC_PROGRESSBAR_PLUGIN_INSTALL;
        private System.Windows.Forms.Label IDC_STATIC_CONTENT2;
        private System.Windows.Forms.Button IDC_BUTTON_INSTALL;
        private System.Windows.Forms.Label IDC_STATIC_PLUGIN_FILENAME;
        private System.Windows.Forms.Label IDC_STATIC_ACROBAT_FILENAME;
        private System.Windows.Forms.Label IDC_STATIC_DEFAULTAPP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox IDC_PICTURE_DEFAULTAPP;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox IDC_PICTURE_FILETYPE;
        private System.Windows.Forms.Label IDC_STATIC_FILETYPE;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox IDC_GROUP_FILETYPE;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox IDC_PICTURE_ACROBATAPP;
        private System.Windows.Forms.Button IDC_BUTTON_REFRESH;
        private System.Windows.Forms.Button IDC_BUTTON_CLOSE;
    }
}
