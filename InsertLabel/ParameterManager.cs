/*
 * A lazily created single instance that reads "name%value" lines from a text file into parameters
 * through SetParameter, and writes them back through the SaveFile overload that takes a writer.
 */
using System;

namespace InsertLabel
{
	/// <summary>
	/// プリセットデータManagerクラス
	/// </summary>
	public class ParameterManager : Parameter
	{
		#region コンストラクタ

		/// <summary>プライベートコンストラクタ</summary>
		private ParameterManager()	{}
		/// <summary>静的コンストラクタ</summary>
		static ParameterManager()	{}

		#endregion

		#region オブジェクト

		// インスタンス
		private static ParameterManager instance;

		/// <summary>インスタンスプロパティ</summary>
		public static ParameterManager Instance
		{
			// The first access creates the instance, and later accesses return that same object.
			get
			{
				// インスタンスが生成されていない時
				if (instance == null)
				{
					// インスタンスを生成
					instance = new ParameterManager();
				}
				return instance;
			}
		}

		#endregion

		#region パブリックメソッド

		/// <summary>
		/// パラメータファイルの読み込み
		/// </summary>
		/// <param name="Filename">読み込みファイル名</param>
		/// <returns>成功/失敗</returns>
		public bool LoadFile(string Filename)
		{
			// With '%' as the separator, "Width%100" splits into "Width" and "100". Only the first
			// two pieces are used.
			char[]	cSepara = new char[] { '%' };
			string[] strValues;
			string sTemp;
			System.IO.FileStream FileSt = null;
			System.IO.StreamReader Sr = null;
			string strLine;

			try
			{
				// ファイルスト−リムの準備
				FileSt = new System.IO.FileStream(Filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				// Encoding.Default is the system's ANSI code page, which SaveFile also uses.
				Sr = new System.IO.StreamReader(FileSt, System.Text.Encoding.Default);

				// ファイルの読み込み開始
				while ( (strLine = Sr.ReadLine()) != null)
				{
					// コメントアウトされた行は処理しない
					if (strLine.Length > 0 &&
						strLine[0] != '\'' &&
						strLine[0] != '#')
					{
						// 不必用な空白は削除
						sTemp = strLine.Replace("　", " ").Replace("\t", " ").Trim();
				
						// 空白行でなければ
						if (sTemp.Length > 0)
						{
							// 区分記号（％）でデリメーターして、パラメータと値を分割
							strValues = sTemp.Split(cSepara);

							// パラメータと値の設定
							SetParameter(strValues[0], strValues[1]);
						}
					}
				}

				Sr.Close();
				FileSt.Close();

				return true;
			}
			catch (System.Exception)
			{
				// Any exception, such as a missing file or a line without '%', gives false. Pairs
				// set before the failing line stay applied.
				return false;
			}
			finally
			{
				// The file is released on failure as well.
				if (Sr != null) Sr.Close();
				if (FileSt != null) FileSt.Close();
			}
		}

		/// <summary>
		/// パラメータファイルの更新
		/// </summary>
		/// <returns>true - 成功, false - 失敗</returns>
		public bool SaveFile(string Filename)
		{
			System.IO.StreamWriter Sw = null;	// ファイルライター
			// An empty comment line is passed to the overload.
			string CommentLine = "";		// コメント行

			try
			{
				// ファイルライターの準備
				Sw = new System.IO.StreamWriter(Filename, false, System.Text.Encoding.Default);
				
				// パラメータファイルを更新
				SaveFile(Sw, CommentLine);

				return (true);
			}
			catch (System.Exception)
			{
				return (false);
			}
			finally
			{
				// The file was opened with append false, so it is overwritten. The writer is
				// closed on success and on failure.
				if (Sw != null)
				{
					Sw.Close();
					Sw.Dispose();
					Sw = null;
				}
			}
		}

		#endregion
	}
}
