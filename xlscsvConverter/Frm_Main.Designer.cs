namespace xlscsvConverter
{
	partial class Frm_Main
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
			this.components = new System.ComponentModel.Container();
			this.bw_Exec = new System.ComponentModel.BackgroundWorker();
			this.lbl_Message = new System.Windows.Forms.Label();
			this.tim_Message = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// bw_Exec
			// 
			this.bw_Exec.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bw_Exec_DoWork);
			this.bw_Exec.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bw_Exec_RunWorkerCompleted);
			// 
			// lbl_Message
			// 
			this.lbl_Message.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbl_Message.ForeColor = System.Drawing.Color.Red;
			this.lbl_Message.Location = new System.Drawing.Point(-1, 9);
			this.lbl_Message.Name = "lbl_Message";
			this.lbl_Message.Size = new System.Drawing.Size(173, 23);
			this.lbl_Message.TabIndex = 0;
			this.lbl_Message.Text = "ファイル変換中";
			this.lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tim_Message
			// 
			this.tim_Message.Interval = 1000;
			this.tim_Message.Tick += new System.EventHandler(this.tim_Message_Tick);
			// 
			// Frm_Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(172, 38);
			this.ControlBox = false;
			this.Controls.Add(this.lbl_Message);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "Frm_Main";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Frm_Main";
			this.Load += new System.EventHandler(this.Frm_Main_Load);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.BackgroundWorker bw_Exec;
		private System.Windows.Forms.Label lbl_Message;
		private System.Windows.Forms.Timer tim_Message;
	}
}
