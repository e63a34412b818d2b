/*
 * Splits CSV text into string fields, one record per call, from a StreamReader the instance owns.
 * ReadFields pulls lines with ReadLine and, in multiline mode, keeps joining lines while the
 * running count from GetQuoteCount is odd, then hands the joined record to Parse. Reset rewinds
 * that same reader, so the input can be scanned again until Close releases it.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

namespace InsertLabel
{
	//
	// CSV形式テキストを1行ずつ読み込むためのクラス。
	//
	public class CSVReader
    {
		
		//入力元のストリームリーダー
		private StreamReader reader;
		
		//
		//CSVReaderクラスを初期化する。
		//
		public CSVReader(string filename, Encoding enc)
		{
            // FileShare.ReadWrite lets the file be opened even while another process holds it open
            // for writing.
            reader = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), enc);
		}

		//
		//CSVReaderクラスを初期化する。
		//
		public CSVReader(Stream input, Encoding enc)
		{
            reader = new StreamReader(input, enc);
		}

		//
		//引数1行分の入力から、フィールドごとに分解したstringを返す。
		//
		public string[] ReadFields(bool multiline)
		{
			StringBuilder appender = new StringBuilder();
			string[] fields = null;
			string line = null;
			int count = 0;

			// Returns null when the stream is already at its end, and also when it ends while the
			// quote count is still odd, because fields is then never assigned.
			while((line = reader.ReadLine()) != null) {
				if(multiline) {
					// The count builds up over the joined lines. For the lines a,"b and c",d the
					// first gives 1, which is odd, so it is kept with CRLF. The total of 2 makes
					// Parse see a,"b CRLF c",d and return a, b CRLF c and d.
					count += GetQuoteCount(line);
					if(count % 2 != 0) {
						//
						//二重引用符が奇数のとき該当フィールドは複数行にまたがっている。
						//
						appender.Append(line);
						appender.Append("\r\n");
						continue;
					}
					else{
						//
						//二重引用符が偶数のとき該当フィールドは複数行にまたがっていない。
						//
						if(appender.Length != 0) {
							appender.Append(line);
							fields = Parse(appender.ToString());
							break;
						}
						else {
							fields = Parse(line);
							break;
						}
					}
				}
				else{
					//
					//複数行へのまたがりを検査しないとき
					//
					fields = Parse(line);
					break;
				}
			}
			return(fields);
		}
		//
		//データファイル読み取り位置を先頭にリセットする。
		//
		public void Reset()
		{
			reader.BaseStream.Seek(0, SeekOrigin.Begin);
			reader.DiscardBufferedData();
		}

		//
		//ストリームを閉じる。
		//
		public void Close()
		{
			reader.Close();
		}

		/// <summary>
		/// A quoted field runs to the first quote not followed by another quote and loses its outer
		/// quotes. Doubled quotes become single, and text after the closing quote up to the comma
		/// is dropped. An unclosed quote throws ApplicationException. An unquoted field runs to the
		/// comma and loses trailing white space. For x , "a""b" ,y the result is x, a"b and y. A
		/// trailing comma adds an empty field.
		/// </summary>
		private string[] Parse(string source)
		{
			ArrayList ret = new ArrayList();
			string addObj = null;
			int srcLength = source.Length;
			int pointer1 = 0, pointer2 = 0;

			source = source.Trim(new char[] { '\r', '\n' });

			//フィールドの切り出しを繰り返す
			while (true) {
				while (pointer1 < srcLength && char.IsWhiteSpace(source[pointer1])) pointer1++;
				if(pointer1 < srcLength && source[pointer1] == '"') {
					//フィールドがダブルクォーテーションで始まるときの処理
					pointer2 = pointer1;
					while(true) {
						pointer2 = source.IndexOf('"', pointer2 + 1);
						if (pointer2 < 0) throw(new ApplicationException("ダブルクォーテーションに不整合"));
						if (pointer2 + 1 == srcLength || source[pointer2 + 1] != '"') break;
						pointer2++;
					}

					addObj = source.Substring(pointer1, pointer2 - pointer1 + 1);
					//前後のダブルクォーテーションを外し、二重化されたダブルクォーテーションを1つに戻す
					addObj = addObj.Substring(1, addObj.Length - 2).Replace("\"\"", "\"");

					pointer2++;
					while (pointer2 < srcLength && source[pointer2] != ',') pointer2++;
				}
				else {
					//フィールドがダブルクォーテーションで始まっていないときの処理
					pointer2 = pointer1;
					while (pointer2 < srcLength && source[pointer2] != ',') pointer2++;
					addObj = source.Substring(pointer1, pointer2 - pointer1);
					addObj = addObj.TrimEnd();
				}
				ret.Add(addObj);
				if (pointer2 >= srcLength) {
					//最後のフィールドの最後の文字まで走査したときループを抜ける
					break;
				}
				pointer1 = pointer2 + 1;
			}
			return ((string[])ret.ToArray(typeof(string)));
		}
		//
		//引数の文字列に含まれる'"'の個数を返す。
		//
		private int GetQuoteCount(string target)
		{
			int ret = 0, idx = -1;
			if (target == null) return 0;
			while(idx < target.Length - 1) {
				idx = target.IndexOf('"', idx + 1);
				if (idx == -1) {
					break;
				}
				ret++;
			}
			return(ret);
		}
	}
}
