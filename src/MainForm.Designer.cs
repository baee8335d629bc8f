namespace CymeFen
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.openFolderBrowserButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.extractButton = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.progressCancelButton = new System.Windows.Forms.Button();
            this.customProgressBar1 = new CymeFen.CustomProgressBar();
            this.openDemoButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // openFolderBrowserButton
            // 
            this.openFolderBrowserButton.Location = new System.Drawing.Point(400, 34);
            this.openFolderBrowserButton.Name = "openFolderBrowserButton";
            this.openFolderBrowserButton.Size = new System.Drawing.Size(33, 23);
            this.openFolderBrowserButton.TabIndex = 0;
            this.openFolderBrowserButton.Text = "...";
            this.openFolderBrowserButton.UseVisualStyleBackColor = true;
            this.openFolderBrowserButton.Click += new System.EventHandler(this.openFolderBrowserButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Extract to:";
            // 
            // extractButton
            // 
            this.extractButton.Location = new System.Drawing.Point(171, 64);
            this.extractButton.Name = "extractButton";
            this.extractButton.Size = new System.Drawing.Size(128, 28);
            this.extractButton.TabIndex = 3;
            this.extractButton.Text = "Extract";
            this.extractButton.UseVisualStyleBackColor = true;
            this.extractButton.Click += new System.EventHandler(this.extractButton_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 34);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(365, 20);
            this.textBox1.TabIndex = 5;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(305, 64);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(128, 28);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // progressCancelButton
            // 
            this.progressCancelButton.Location = new System.Drawing.Point(155, 68);
            this.progressCancelButton.Name = "progressCancelButton";
            this.progressCancelButton.Size = new System.Drawing.Size(128, 28);
            this.progressCancelButton.TabIndex = 8;
            this.progressCancelButton.Text = "Cancel";
            this.progressCancelButton.UseVisualStyleBackColor = true;
            this.progressCancelButton.Click += new System.EventHandler(this.progressCancelButton_Click);
            // 
            // customProgressBar1
            // 
            this.customProgressBar1.CustomText = null;
            this.customProgressBar1.DisplayStyle = CymeFen.ProgressBarDisplayText.Percentage;
            this.customProgressBar1.Location = new System.Drawing.Point(15, 39);
            this.customProgressBar1.Name = "customProgressBar1";
            this.customProgressBar1.Size = new System.Drawing.Size(414, 23);
            this.customProgressBar1.TabIndex = 7;
            // 
            // openDemoButton
            // 
            this.openDemoButton.Location = new System.Drawing.Point(155, 68);
            this.openDemoButton.Name = "openDemoButton";
            this.openDemoButton.Size = new System.Drawing.Size(128, 28);
            this.openDemoButton.TabIndex = 9;
            this.openDemoButton.Text = "Open Demo";
            this.openDemoButton.UseVisualStyleBackColor = true;
            this.openDemoButton.Click += new System.EventHandler(this.openDemoButton_Click);
            // 
            // MainForm
            // 
            this.AcceptButton = this.extractButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 104);
            this.Controls.Add(this.openDemoButton);
            this.Controls.Add(this.progressCancelButton);
            this.Controls.Add(this.customProgressBar1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.extractButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.openFolderBrowserButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "MainForm";
            this.Text = "Telerik UI for WinForms Demo Application";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button openFolderBrowserButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button extractButton;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button cancelButton;
        private CustomProgressBar customProgressBar1;
        private System.Windows.Forms.Button progressCancelButton;
        private System.Windows.Forms.Button openDemoButton;
    }
}
