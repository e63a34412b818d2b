/*
 * Builds the main form from the command-line arguments, runs it until it closes, then returns its
 * Result as the process exit code.
 */
using System;
using System.Windows.Forms;

namespace xlscsvConverter
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// 終了コードはスクリプトの終了コード（起動できなかった場合は-1）
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Frm_Main frm = new Frm_Main(args);
			Application.Run(frm);
			// Application.Run blocks until the form closes, so Result is read only after the form
			// has finished.
			return frm.Result;
		}
	}
}
