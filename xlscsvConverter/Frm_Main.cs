/*
 * Shows a small borderless blinking notice while a background worker runs a VBScript through
 * wscript to convert between CSV and XLS, then closes. Load starts the blink timer and the worker;
 * on completion the timer stops, the script's exit code (or -1 on error) goes into Result, and the
 * form closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace xlscsvConverter
{
	public partial class Frm_Main : Form
	{
		/// <summary>
		/// Stays -1 until the worker finishes, and also if it threw.
		/// </summary>
		private int _nResult = -1;
		public int Result{get{return this._nResult;}}

		private string[] _saArgs;

		public Frm_Main(string[] saArgs)
		{

			this.InitializeComponent();

			_saArgs = saArgs;
		}

		private void Frm_Main_Load(object sender, EventArgs e)
		{
			this.tim_Message.Start();
			bw_Exec.RunWorkerAsync(_saArgs);//ワーカースレッドの起動
		}

		private static string RemoveQuotes(string sValue)
		{
			return sValue == null ? sValue : sValue.Replace("\"", "");
		}

		private void bw_Exec_DoWork(object sender, DoWorkEventArgs e)
		{
			Process prsVbs = null;

			try
			{
				string[] saArgs = (string[])e.Argument;

				prsVbs = new Process();

				prsVbs.StartInfo.FileName = "wscript";
				// "toXLS" picks the CSV-to-XLS script, any other value the reverse; saArgs[1] is
				// unused and fewer than seven elements surfaces as e.Error.
				prsVbs.StartInfo.Arguments = $"\"{Application.StartupPath + "\\" + (saArgs[0] == "toXLS" ? "createcsv2xls.vbs" : "createxls2csv.vbs")}\" \"{RemoveQuotes(saArgs[2])}\" \"{RemoveQuotes(saArgs[3])}\" {RemoveQuotes(saArgs[4])} {RemoveQuotes(saArgs[5])} {RemoveQuotes(saArgs[6])}";
				prsVbs.StartInfo.CreateNoWindow = true;
				prsVbs.Start();
				// Blocks only the worker thread, so the label keeps blinking.
				prsVbs.WaitForExit();

				e.Result = prsVbs.ExitCode;
			}
			catch (Exception err)
			{
				throw err;
			}
			finally
			{
				prsVbs?.Dispose();
			}


		}

		private void bw_Exec_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			tim_Message.Stop();
			if (e.Error != null)
			{
				MessageBox.Show("スクリプト起動でエラーが発生しました。\n" + e.Error.Message,
								"エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this._nResult = -1;
			}
			else
			{
				this._nResult = (int)e.Result;
			}

			this.Close();
		}

		private void tim_Message_Tick(object sender, EventArgs e)
		{
			// Each one-second tick swaps between empty and the message, making it blink.
			if (lbl_Message.Text == "")
			{
				lbl_Message.Text = "ファイル変換中";
			}
			else
			{
				lbl_Message.Text = "";
			}
		}

	}

}
