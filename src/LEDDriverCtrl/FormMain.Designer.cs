namespace LEDDriverCtrl
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージリソースを破棄する場合は、<c>true</c>
        /// を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._trackBar_R = new System.Windows.Forms.TrackBar();
            this._trackBar_G = new System.Windows.Forms.TrackBar();
            this._trackBar_B = new System.Windows.Forms.TrackBar();
            this._checkBox_SW = new System.Windows.Forms.CheckBox();
            this._button_Save = new System.Windows.Forms.Button();
            this._button_Load = new System.Windows.Forms.Button();
            this._groupBox_Ctrl = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._button_COMOpen = new System.Windows.Forms.Button();
            this._button_COMClose = new System.Windows.Forms.Button();
            this._toolStripStatusLabel_Message = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._comboBox_PortName = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this._trackBar_R)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackBar_G)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackBar_B)).BeginInit();
            this._groupBox_Ctrl.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _trackBar_R
            // 
            this._trackBar_R.Location = new System.Drawing.Point(25, 18);
            this._trackBar_R.Maximum = 255;
            this._trackBar_R.Name = "_trackBar_R";
            this._trackBar_R.Size = new System.Drawing.Size(171, 45);
            this._trackBar_R.TabIndex = 0;
            this._trackBar_R.TickFrequency = 16;
            this._trackBar_R.ValueChanged += new System.EventHandler(this._trackBar_R_ValueChanged);
            // 
            // _trackBar_G
            // 
            this._trackBar_G.Location = new System.Drawing.Point(25, 59);
            this._trackBar_G.Maximum = 255;
            this._trackBar_G.Name = "_trackBar_G";
            this._trackBar_G.Size = new System.Drawing.Size(171, 45);
            this._trackBar_G.TabIndex = 0;
            this._trackBar_G.TickFrequency = 16;
            this._trackBar_G.ValueChanged += new System.EventHandler(this._trackBar_G_ValueChanged);
            // 
            // _trackBar_B
            // 
            this._trackBar_B.Location = new System.Drawing.Point(25, 102);
            this._trackBar_B.Maximum = 255;
            this._trackBar_B.Name = "_trackBar_B";
            this._trackBar_B.Size = new System.Drawing.Size(171, 45);
            this._trackBar_B.TabIndex = 0;
            this._trackBar_B.TickFrequency = 16;
            this._trackBar_B.ValueChanged += new System.EventHandler(this._trackBar_B_ValueChanged);
            // 
            // _checkBox_SW
            // 
            this._checkBox_SW.AutoSize = true;
            this._checkBox_SW.Location = new System.Drawing.Point(11, 162);
            this._checkBox_SW.Name = "_checkBox_SW";
            this._checkBox_SW.Size = new System.Drawing.Size(72, 16);
            this._checkBox_SW.TabIndex = 1;
            this._checkBox_SW.Text = "点灯制御";
            this._checkBox_SW.UseVisualStyleBackColor = true;
            this._checkBox_SW.CheckedChanged += new System.EventHandler(this._checkBox_SW_CheckedChanged);
            // 
            // _button_Save
            // 
            this._button_Save.Location = new System.Drawing.Point(121, 144);
            this._button_Save.Name = "_button_Save";
            this._button_Save.Size = new System.Drawing.Size(75, 23);
            this._button_Save.TabIndex = 0;
            this._button_Save.Text = "保存";
            this._button_Save.UseVisualStyleBackColor = true;
            this._button_Save.Click += new System.EventHandler(this._button_Save_Click);
            // 
            // _button_Load
            // 
            this._button_Load.Location = new System.Drawing.Point(121, 173);
            this._button_Load.Name = "_button_Load";
            this._button_Load.Size = new System.Drawing.Size(75, 23);
            this._button_Load.TabIndex = 2;
            this._button_Load.Text = "読み込み";
            this._button_Load.UseVisualStyleBackColor = true;
            this._button_Load.Click += new System.EventHandler(this._button_Load_Click);
            // 
            // _groupBox_Ctrl
            // 
            this._groupBox_Ctrl.Controls.Add(this.label4);
            this._groupBox_Ctrl.Controls.Add(this.label3);
            this._groupBox_Ctrl.Controls.Add(this.label2);
            this._groupBox_Ctrl.Controls.Add(this._trackBar_R);
            this._groupBox_Ctrl.Controls.Add(this._button_Load);
            this._groupBox_Ctrl.Controls.Add(this._trackBar_G);
            this._groupBox_Ctrl.Controls.Add(this._button_Save);
            this._groupBox_Ctrl.Controls.Add(this._trackBar_B);
            this._groupBox_Ctrl.Controls.Add(this._checkBox_SW);
            this._groupBox_Ctrl.Enabled = false;
            this._groupBox_Ctrl.Location = new System.Drawing.Point(99, 12);
            this._groupBox_Ctrl.Name = "_groupBox_Ctrl";
            this._groupBox_Ctrl.Size = new System.Drawing.Size(210, 212);
            this._groupBox_Ctrl.TabIndex = 3;
            this._groupBox_Ctrl.TabStop = false;
            this._groupBox_Ctrl.Text = "LED制御";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "B";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "G";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "R";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "使用COMポート";
            // 
            // _button_COMOpen
            // 
            this._button_COMOpen.Location = new System.Drawing.Point(12, 72);
            this._button_COMOpen.Name = "_button_COMOpen";
            this._button_COMOpen.Size = new System.Drawing.Size(75, 23);
            this._button_COMOpen.TabIndex = 0;
            this._button_COMOpen.Text = "オープン";
            this._button_COMOpen.UseVisualStyleBackColor = true;
            this._button_COMOpen.Click += new System.EventHandler(this._button_COMOpen_Click);
            // 
            // _button_COMClose
            // 
            this._button_COMClose.Enabled = false;
            this._button_COMClose.Location = new System.Drawing.Point(12, 101);
            this._button_COMClose.Name = "_button_COMClose";
            this._button_COMClose.Size = new System.Drawing.Size(75, 23);
            this._button_COMClose.TabIndex = 1;
            this._button_COMClose.Text = "クローズ";
            this._button_COMClose.UseVisualStyleBackColor = true;
            this._button_COMClose.Click += new System.EventHandler(this._button_COMClose_Click);
            // 
            // _toolStripStatusLabel_Message
            // 
            this._toolStripStatusLabel_Message.Name = "_toolStripStatusLabel_Message";
            this._toolStripStatusLabel_Message.Size = new System.Drawing.Size(110, 17);
            this._toolStripStatusLabel_Message.Text = "オープンしてください。";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toolStripStatusLabel_Message});
            this.statusStrip1.Location = new System.Drawing.Point(0, 238);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(322, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // _comboBox_PortName
            // 
            this._comboBox_PortName.FormattingEnabled = true;
            this._comboBox_PortName.Location = new System.Drawing.Point(12, 27);
            this._comboBox_PortName.Name = "_comboBox_PortName";
            this._comboBox_PortName.Size = new System.Drawing.Size(73, 20);
            this._comboBox_PortName.TabIndex = 8;
            this._comboBox_PortName.Text = "COM1";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 260);
            this.Controls.Add(this._comboBox_PortName);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this._button_COMClose);
            this.Controls.Add(this._button_COMOpen);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._groupBox_Ctrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMain";
            this.Text = "LEDDriver テストアプリ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this._trackBar_R)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackBar_G)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackBar_B)).EndInit();
            this._groupBox_Ctrl.ResumeLayout(false);
            this._groupBox_Ctrl.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TrackBar _trackBar_R;
        private System.Windows.Forms.TrackBar _trackBar_G;
        private System.Windows.Forms.TrackBar _trackBar_B;
        private System.Windows.Forms.CheckBox _checkBox_SW;
        private System.Windows.Forms.Button _button_Save;
        private System.Windows.Forms.Button _button_Load;
        private System.Windows.Forms.GroupBox _groupBox_Ctrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _button_COMOpen;
        private System.Windows.Forms.Button _button_COMClose;
        private System.Windows.Forms.ToolStripStatusLabel _toolStripStatusLabel_Message;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _comboBox_PortName;
    }
}
