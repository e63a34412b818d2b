/*
 * Static file helpers shared across the program: temporary names under
 * CommonValue.Instance.TmpDir, and creating, copying and moving files with one retry after a 500
 * ms pause. They also cover deletes that can throw or stay quiet, extension tests, the DocuWorks
 * viewer path lookup and trimming of input strings. The retrying helpers wrap the last failure in
 * a CommonException that carries the paths. MoveFile moves a file by copying and then deleting,
 * using FixTargetFileName and DeleteFile.
 */
namespace InsertLabel {
    using System;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
    /// Summary description for CommonUtilities.
	/// </summary>
	class CommonUtilities
	{
		/// <summary>
		/// A leading dot is added when it is missing, so "xdw" and ".xdw" give the same result.
		/// Random names are drawn again until one does not already exist on disk.
		/// </summary>
		public static string GetTempFile(string ext)
		{
			if(!ext.StartsWith(".")) ext = "." + ext;
			string temp = Path.Combine(CommonValue.Instance.TmpDir,Path.GetRandomFileName()+ext);
			while(File.Exists(temp))
				temp = Path.Combine(CommonValue.Instance.TmpDir,Path.GetRandomFileName()+ext);
			return temp;
		}

		public static FileStream CreateFileStream(string path)
		{
			FileStream stream = null;
			bool sucess = false;
			int retrycount = 1;
			int msec = 500;
			int cnt = 0;  
			// With retrycount 1 the body runs at most twice: a failure with cnt 0 sleeps and
			// retries, and a failure with cnt 1 throws.
			while(!sucess && cnt <= retrycount)
			{
				try
				{  
					// The caller owns the returned stream. FileShare.Read lets other readers open
					// the file while it is held.
					stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
					sucess = true;
				}
				catch(Exception e)
				{
					if (!sucess && cnt == retrycount)
					{
						throw new CommonException(CommonMessage.MsgFileCreateRetryErr+" ["+e.Message+"]\n file["+path+"]",e);
					}
					cnt ++ ;
					System.Threading.Thread.Sleep(msec);
				}
			}
			return stream;
		}
		public static string CopyToTempFolder(string source)
		{
			string temp = GetTempFile(Path.GetExtension(source));
			bool sucess = false;
			int retrycount = 1;
			int msec = 500;
			int cnt = 0;  
			while(!sucess && cnt <= retrycount)
			{
				try
				{
					File.Copy(source, temp);
					// 　コピーした作業用のファイルは常に書き込み可
					FileAttributes attr = File.GetAttributes(temp);
					// File.Copy carries the source's attributes over, so a read-only source would
					// otherwise give a read-only work file.
					attr &= ~FileAttributes.ReadOnly;
					File.SetAttributes(temp, attr);
					sucess = true;
				}
				catch(Exception e)
				{
					if (!sucess && cnt == retrycount)
					{
						throw new CommonException(CommonMessage.MsgFileTmpCopyErr+" ["+e.Message+"]\n from["+source+"] to["+temp+"]",e);
					}
					cnt ++;
					System.Threading.Thread.Sleep(msec);
				}
			}
			return temp;
		}

		/// <summary>
		/// Copies and then deletes the original, and returns the name actually used, which may
		/// carry a -2 or -3 suffix from FixTargetFileName. Each attempt picks the name afresh.
		/// </summary>
		public static string MoveFile(string orgFile, string targetFile)
		{
			bool sucess = false;
			int retrycount = 1;
			int msec = 500;
			int cnt = 0;  
            string targetfile = string.Empty;
            while(!sucess && cnt <= retrycount)
			{
                targetfile = FixTargetFileName(targetFile);
                bool copied = false;
                
				try
				{
					File.Copy(orgFile,targetfile);
					copied = true;
					// noticeError is true, so a failed delete of the original makes this attempt
					// fail, and the catch removes the copy.
					DeleteFile(orgFile, true);
					sucess = true;
				}
				catch(Exception e)
				{
                    // The copy this try made is removed, so the retry doesn't pick a new suffix to
                    // step around it. A file that another process made under the name is left alone.
                    if (copied && File.Exists(targetfile))
                    {
                        DeleteFile(targetfile, false);
                    }
					if (!sucess && cnt == retrycount)
					{
                        throw new CommonException(CommonMessage.MsgFileMoveErr + " [" + e.Message + "]\n 移動元[" + orgFile + "] 移動先[" + targetfile + "]", e);
					}
					cnt ++;
					System.Threading.Thread.Sleep(msec);
				}
			}
            return targetfile;
		}

        private static string FixTargetFileName(string targetFile)
        {
            // ファイルが存在している場合は、名前に-2付加する。
            // ファイルが存在していない場合は、そのまま返す。
            string newTargetName = targetFile;
            string dirName, fileName, ext;
            int count;
            // Trailing backslashes are trimmed and one is added back, so the directory part ends
            // in exactly one.
            dirName = Path.GetDirectoryName(targetFile).TrimEnd(@"\".ToCharArray()) + "\\";
            fileName = Path.GetFileNameWithoutExtension(targetFile);
            ext = Path.GetExtension(targetFile);
            count = 2;

            // Example: if out\a.xdw and out\a-2.xdw both exist, the loop returns out\a-3.xdw.
            while (File.Exists(newTargetName))
            {
                newTargetName = Path.Combine(dirName, fileName + "-" + count + ext);
                count++;
            }
            return newTargetName;
        }
		/// <summary>
		/// With noticeError false any failure is swallowed; with true it is rethrown to the caller.
		/// </summary>
		public static void DeleteFile(string path, bool noticeError)
		{
			try
			{
				File.Delete(path);
			}
			catch(Exception e)
			{
				if(noticeError) throw e;
			}
		}

		public static void ClearFolder(string folder, bool noticeError)
		{
			try
			{
				// A missing folder is a no-op. Subfolders are deleted with their contents before
				// the files, the folder itself stays, and the first failure stops the rest.
				if(!Directory.Exists(folder)) return;
				string[] dirs = Directory.GetDirectories(folder);
				foreach(string dir in dirs)
					Directory.Delete(dir,true);

				string[] files = Directory.GetFiles(folder);
				foreach(string file in files)
					File.Delete(file);
			}
			catch(Exception e)
			{
				if(noticeError) throw e;
			}		
		}

		public static bool IsDWFile(string path)
		{
			// The extension comparisons ignore case, so .XDW and .Xbd match too.
			if(string.Compare(Path.GetExtension(path),".xdw",true)==0
				||string.Compare(Path.GetExtension(path),".xbd",true)==0)
				return true;
			return false;
		}
		public static bool IsExcelFile(string path,bool acceptXLSX)
		{
			if(string.Compare(Path.GetExtension(path),".xls",true)==0)
				return true;
            if(acceptXLSX && string.Compare(Path.GetExtension(path),".xlsx",true)==0)
				return true;
			return false;
		}

		public static bool IsCSVFile(string path)
		{
			if(string.Compare(Path.GetExtension(path),".csv",true)==0)
				return true;
			return false;
		}

        /// <summary>
        /// Returns an empty string when the toolkit reports an error.
        /// </summary>
        public static string GetDwViewerPath()
        {
            string path = string.Empty;
            int retc = FujiXerox.DocuWorks.Toolkit.Xdwapi.XDW_GetInformation(FujiXerox.DocuWorks.Toolkit.Xdwapi.XDW_INFO_TYPE.XDWINFO_DWVIEWER_PATH,ref path);
            if (retc != 0)
            {
                return string.Empty;
            }
            return path;
        }

        public static string GetTrimmedString(string target)
        {
            if (string.IsNullOrEmpty(target)) return string.Empty;

            string trimed = string.Empty;
            // 　長すぎる場合は切る
            if (target.Length > CommonValue.MaxInputLength)
            {
                trimed = target.Substring(0, CommonValue.MaxInputLength);
            }
            else
            {
                trimed = target;
            }
            // タブはスペースに置換し、末尾のスペース、全角空白は切る
            if (trimed.EndsWith(" ") || trimed.EndsWith("　") || trimed.Contains("\t"))
            {
                trimed = trimed.Replace('\t', ' ');
                trimed = trimed.TrimEnd(new char[] { ' ', '　' });
            }
            return trimed;
        }
    }
}
