/*
 * Wraps Windows shell and help services for a Windows Forms program. HelpSystem builds the path of
 * a compiled help file beside the executable and opens it at its index or at a keyword.
 * FileOperation fills SHFILEOPSTRUCT and SHELLEXECUTEINFO records and calls into shell32 to copy,
 * move and delete files, to run shell verbs such as open or print, and to show a property sheet.
 * FileIcon asks the shell for a file's icon and returns a managed copy. NotificationEvent carries
 * a status text with a current and total count.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace LordeRio.Classes
{
	/// <summary>
	/// Provides access to the HTML help function.
	/// </summary>
	internal class HelpSystem
	{
		/// <summary>
		/// Full path of the help file, set by the constructor; ShowHelp reads it and checks that it
		/// exists on each call, so a caller may overwrite it before showing help.
		/// </summary>
		public string mHelpFile = "";
		public string mHelpTopic = "";

		/// <summary>
		/// For an executable in C:\Tools this yields C:\Tools\IxveTec.chm, because GetAppPath
		/// already adds the trailing backslash.
		/// </summary>
		public HelpSystem() 
		{
			// construct the URL for the help file
			mHelpFile = GetAppPath();
			// GetAppPath returns an empty string after an error, and this check then turns the
			// path into just \IxveTec.chm.
			if(!mHelpFile.EndsWith("\\")){mHelpFile += "\\";}
			mHelpFile += "IxveTec.chm";
		}

		/// <summary>
		/// Returns the current execution path without the filename.
		/// </summary>
		/// <returns>The current excution path without the filename.</returns>
		private string GetAppPath()
		{
			// A failure is shown in a message box and an empty string is returned, so the
			// constructor does not throw from here.
			try
			{
				string sPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
				if(!sPath.EndsWith("\\")){sPath += "\\";}
				return sPath;
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return "";
			}
		}

		/// <summary>
		/// Displays an HTML help file.
		/// </summary>
		/// <param name="parent">The form of the caller requiring help.</param>
		/// <param name="sSection">The context sensitive section of the HTML help file to show.</param>
		public void ShowHelp(Control parent, string sSection)
		{
			try
			{
				// The existence check gives the user a plain message and keeps a missing file from
				// reaching the Help calls.
				if(!System.IO.File.Exists(mHelpFile))
				{
					MessageBox.Show("Help file not found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// An empty section opens the help index; any other value is passed as the
					// keyword to Help.ShowHelp.
					if(sSection == ""){Help.ShowHelpIndex(parent, mHelpFile);}
					else{Help.ShowHelp(parent, mHelpFile, sSection);}
				}
			}
			catch(Exception ex)
			{
				// Errors are shown to the user and not passed back, so the caller cannot tell
				// whether help opened.
				MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>
	/// Opens a file's property sheet like FileOperation.Properties, using the same SHELLEXECUTEINFO
	/// record, but it does not read the result of the call.
	/// </summary>
	internal class Shell32
	{
		public const int SEE_MASK_NOCLOSEPROCESS = 0x00000040;
		public const int SEE_MASK_INVOKEIDLIST = 12;
		public const int SEE_MASK_FLAG_NO_UI = 0x00000400;

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		static extern bool ShellExecuteEx(ref FileOperation.SHELLEXECUTEINFO lpExecInfo);

		/// <summary>
		/// Show the native Windows properties window for a file.
		/// </summary>
		public static void ShowProperties(string fileName)
		{
			FileOperation.SHELLEXECUTEINFO info = new FileOperation.SHELLEXECUTEINFO();
			// cbSize must hold the marshalled size of the record so the shell can read the fields
			// that follow it.
			info.cbSize = Marshal.SizeOf(info);
			info.fMask = SEE_MASK_NOCLOSEPROCESS | SEE_MASK_INVOKEIDLIST | SEE_MASK_FLAG_NO_UI;
			info.lpVerb = "properties";
			info.nShow = 0;
			info.lpFile = fileName;

			// The boolean result is discarded, so a failure is not reported to the caller.
			ShellExecuteEx(ref info);
		}
	}

	/// <summary>
	/// Uses the SHFileOperation command to process files
	/// </summary>
	public class FileOperation
	{
		const int SW_SHOW = 5;
		const int SW_SHOWNORMAL = 1;
		public const int SEE_MASK_NOCLOSEPROCESS = 0x00000040;
		public const int SEE_MASK_INVOKEIDLIST = 12;
		public const int SEE_MASK_FLAG_NO_UI = 0x00000400;

		/// <summary>
		/// The values are the wFunc codes that SHFileOperation reads to choose its action.
		/// </summary>
		public enum FO_Func : uint
		{
			FO_MOVE = 0x0001,
			FO_COPY = 0x0002,
			FO_DELETE = 0x0003,
			FO_RENAME = 0x0004
		}

		/// <summary>
		/// Each public boolean stands for one bit; the Flag property packs the set bits into the
		/// 16-bit word placed in SHFILEOPSTRUCT.fFlags.
		/// </summary>
		public class FILEOP_FLAGS
		{
			public bool FOF_MULTIDESTFILES;
			public bool FOF_CONFIRMMOUSE;
			public bool FOF_SILENT;
			public bool FOF_RENAMEONCOLLISION;
			public bool FOF_NOCONFIRMATION;
			public bool FOF_WANTMAPPINGHANDLE;
			public bool FOF_ALLOWUNDO;
			public bool FOF_FILESONLY;
			public bool FOF_SIMPLEPROGRESS;
			public bool FOF_NOCONFIRMMKDIR;
			public bool FOF_NOERRORUI;
			public bool FOF_NOCOPYSECURITYATTRIBS;
			public bool FOF_NORECURSION;
			public bool FOF_NO_CONNECTED_ELEMENTS;
			public bool FOF_WANTNUKEWARNING;
			public bool FOF_NORECURSEREPARSE;
						
			public ushort Flag
			{
				get
				{
					// Starts at zero and ORs in one bit for each true field; with only
					// FOF_ALLOWUNDO set the result is 0x0040, which is 64.
					FILEOP_FLAGS_ENUM Flags = 0;
					if(FOF_MULTIDESTFILES)   Flags |= FILEOP_FLAGS_ENUM.FOF_MULTIDESTFILES;
					if(FOF_CONFIRMMOUSE)     Flags |= FILEOP_FLAGS_ENUM.FOF_CONFIRMMOUSE;
					if(FOF_SILENT)           Flags |= FILEOP_FLAGS_ENUM.FOF_SILENT;
					if(FOF_RENAMEONCOLLISION)Flags |= FILEOP_FLAGS_ENUM.FOF_RENAMEONCOLLISION;
					if(FOF_NOCONFIRMATION)   Flags |= FILEOP_FLAGS_ENUM.FOF_NOCONFIRMATION;
					if(FOF_WANTMAPPINGHANDLE)Flags |= FILEOP_FLAGS_ENUM.FOF_WANTMAPPINGHANDLE;
					if(FOF_ALLOWUNDO)        Flags |= FILEOP_FLAGS_ENUM.FOF_ALLOWUNDO;
					if(FOF_FILESONLY)        Flags |= FILEOP_FLAGS_ENUM.FOF_FILESONLY;
					if(FOF_SIMPLEPROGRESS)   Flags |= FILEOP_FLAGS_ENUM.FOF_SIMPLEPROGRESS;
					if(FOF_NOCONFIRMMKDIR)   Flags |= FILEOP_FLAGS_ENUM.FOF_NOCONFIRMMKDIR;
					if(FOF_NOERRORUI)        Flags |= FILEOP_FLAGS_ENUM.FOF_NOERRORUI;
					if(FOF_NOCOPYSECURITYATTRIBS) Flags |= FILEOP_FLAGS_ENUM.FOF_NOCOPYSECURITYATTRIBS;
					if(FOF_NORECURSION)      Flags |= FILEOP_FLAGS_ENUM.FOF_NORECURSION;
					if(FOF_NO_CONNECTED_ELEMENTS) Flags |= FILEOP_FLAGS_ENUM.FOF_NO_CONNECTED_ELEMENTS;
					if(FOF_WANTNUKEWARNING)  Flags |= FILEOP_FLAGS_ENUM.FOF_WANTNUKEWARNING;
					if(FOF_NORECURSEREPARSE) Flags |= FILEOP_FLAGS_ENUM.FOF_NORECURSEREPARSE;
					return (ushort)Flags;
				}
			}

			[Flags]
			private enum FILEOP_FLAGS_ENUM : ushort
			{
				FOF_MULTIDESTFILES   = 0x0001,
				FOF_CONFIRMMOUSE     = 0x0002,
				FOF_SILENT           = 0x0004,
				FOF_RENAMEONCOLLISION= 0x0008,
				FOF_NOCONFIRMATION   = 0x0010,
				FOF_WANTMAPPINGHANDLE= 0x0020,
				FOF_ALLOWUNDO        = 0x0040,
				FOF_FILESONLY        = 0x0080,
				FOF_SIMPLEPROGRESS   = 0x0100,
				FOF_NOCONFIRMMKDIR   = 0x0200,
				FOF_NOERRORUI        = 0x0400,
				FOF_NOCOPYSECURITYATTRIBS  = 0x0800,
				FOF_NORECURSION      = 0x1000,
				FOF_NO_CONNECTED_ELEMENTS = 0x2000,
				FOF_WANTNUKEWARNING  = 0x4000,
				FOF_NORECURSEREPARSE = 0x8000
			}
		}

		/// <summary>
		/// Field order and types must match the native record, since it is passed by reference; the
		/// strings go out as wide strings to match the Unicode import of SHFileOperation.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SHFILEOPSTRUCT  
		{
			public IntPtr   hwnd;
			public FO_Func  wFunc;
			[MarshalAs(UnmanagedType.LPWStr)] public string   pFrom;
			[MarshalAs(UnmanagedType.LPWStr)] public string   pTo;
			public ushort   fFlags;
			public int      fAnyOperationsAborted;
			public IntPtr   hNameMappings;
			[MarshalAs(UnmanagedType.LPWStr)] public string   lpszProgressTitle;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)] 
		public struct SHELLEXECUTEINFO 
		{ 
			public int cbSize; 
			public uint fMask; 
			public IntPtr hwnd; 
			public string lpVerb; 
			public string lpFile; 
			public string lpParameters; 
			public string lpDirectory; 
			public int nShow; 
			public IntPtr hInstApp; 
			public IntPtr lpIDList; 
			public string lpClass; 
			public IntPtr hkeyClass; 
			public uint dwHotKey; 
			public IntPtr hIcon; 
			public IntPtr hProcess; 
		}

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern int SHFileOperation([In] ref SHFILEOPSTRUCT lpFileOp);
		/// <summary>
		/// With no CharSet on this import the ANSI entry point is used, and the string arguments
		/// are marshalled as ANSI strings to match.
		/// </summary>
		[DllImport("shell32.dll",EntryPoint="ShellExecute", SetLastError=true)]
		public static extern IntPtr ShellExecute(IntPtr hwnd,
			[MarshalAs(UnmanagedType.LPStr)] String lpOperation,
			[MarshalAs(UnmanagedType.LPStr)] String lpFile,
			[MarshalAs(UnmanagedType.LPStr)] String lpParameters,
			[MarshalAs(UnmanagedType.LPStr)] String lpDirectory,
			int nShowCmd);
		[DllImport("shell32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

		public static void Copy(string FileFrom, string FileTo)
		{
			SHFILEOPSTRUCT lpFileOp = new SHFILEOPSTRUCT();

			FILEOP_FLAGS Flags = new FILEOP_FLAGS();
			Flags.FOF_SILENT = false;
			Flags.FOF_ALLOWUNDO = true;

			lpFileOp.fFlags = Flags.Flag;
	
			lpFileOp.hwnd = IntPtr.Zero;
			lpFileOp.wFunc = FO_Func.FO_COPY;
			// pFrom and pTo are lists of names ended by an empty name; the marshaller adds one
			// terminator, so this appended null closes the list.
			lpFileOp.pFrom = FileFrom + '\0';
			lpFileOp.pTo = FileTo + '\0';
			lpFileOp.fAnyOperationsAborted = 0;
			lpFileOp.hNameMappings = IntPtr.Zero;
			lpFileOp.lpszProgressTitle = "Copying...";
			// Neither the return value nor fAnyOperationsAborted is read, so Copy gives the caller
			// no success or cancel status.
			SHFileOperation(ref lpFileOp);
		}

		public static void Move(string FileFrom, string FileTo)
		{
			SHFILEOPSTRUCT lpFileOp = new SHFILEOPSTRUCT();

			FILEOP_FLAGS Flags = new FILEOP_FLAGS();
			Flags.FOF_SILENT = false;
			Flags.FOF_ALLOWUNDO = true;

			lpFileOp.fFlags = Flags.Flag;
	
			lpFileOp.hwnd = IntPtr.Zero;
			lpFileOp.wFunc = FO_Func.FO_MOVE;
			lpFileOp.pFrom = FileFrom + '\0' + '\0';
			lpFileOp.pTo = FileTo + '\0' + '\0';
			lpFileOp.fAnyOperationsAborted = 0;
			lpFileOp.hNameMappings = IntPtr.Zero;
			lpFileOp.lpszProgressTitle = "Moving...";
			SHFileOperation(ref lpFileOp);
		}

		public static void Delete(string Filename)
		{
			SHFILEOPSTRUCT lpFileOp = new SHFILEOPSTRUCT();

			FILEOP_FLAGS Flags = new FILEOP_FLAGS();
			Flags.FOF_SILENT = false;
			Flags.FOF_ALLOWUNDO = true;

			lpFileOp.fFlags = Flags.Flag;
	
			lpFileOp.hwnd = IntPtr.Zero;
			lpFileOp.wFunc = FO_Func.FO_DELETE;
			lpFileOp.pFrom = Filename + '\0' + '\0';
			// A delete has no destination, so pTo is an empty string.
			lpFileOp.pTo = "";
			lpFileOp.fAnyOperationsAborted = 0;
			lpFileOp.hNameMappings = IntPtr.Zero;
			lpFileOp.lpszProgressTitle = "Deleteing...";
			SHFileOperation(ref lpFileOp);

		}

		public static void Open(string Filename)
		{
			try
			{
				// The handle returned by ShellExecute is read as an integer code; any code of 32
				// or below is turned into an exception for the caller.
				int retval = (int)ShellExecute(IntPtr.Zero, "open", Filename, "", "", SW_SHOWNORMAL);
				// ShellExecute returns a value above 32 on success. 31 means no application is
				// associated with the file type, and any other value up to 32 is another error code.
				if(retval == 31){throw new Exception("No file association for this file type!");}
				else if(retval <= 32)
				{
					throw new Exception("Could not open, windows returned error code: " + retval.ToString());
				}

			}
			catch(Exception ex) {		throw ex;	}
		}
		public static void Edit(string Filename)
		{
			try
			{
				// Same result check as Open, with the edit verb.
				int retval = (int)ShellExecute(IntPtr.Zero, "edit", Filename, "", "", SW_SHOWNORMAL);
				if(retval == 31){throw new Exception("No file association for this file type!");}
				else if(retval <= 32)
				{
					throw new Exception("Could not edit, windows returned error code: " + retval.ToString());
				}

			}
			catch(Exception ex) {		throw ex;	}
		}

		public static void Print(string Filename)
		{
			try
			{
				int retval = (int)ShellExecute(IntPtr.Zero, "print", Filename, "", "", SW_SHOWNORMAL);
				if(retval == 31){throw new Exception("No file association for this file type!");}
				else if(retval <= 32)
				{
					throw new Exception("Could not print, windows returned error code: " + retval.ToString());
				}

			}
			catch(Exception ex) {		throw ex;	}
		}

		public static void Explore(string Filename)
		{
			try
			{
				int retval = (int)ShellExecute(IntPtr.Zero, "explore", Filename, "", "", SW_SHOWNORMAL);
				if(retval == 31){throw new Exception("No file association for this file type!");}
				else if(retval <= 32)
				{
					throw new Exception("Could not explore, windows returned error code: " + retval.ToString());
				}

			}
			catch(Exception ex) {		throw ex;	}
		}

		public static void Find(string Filename)
		{
			try
			{
				// Same result check as Open, with the find verb.
				int retval = (int)ShellExecute(IntPtr.Zero, "find", Filename, "", "", SW_SHOWNORMAL);
				if(retval == 31){throw new Exception("No file association for this file type!");}
				else if(retval <= 32)
				{
					throw new Exception("Could not find, windows returned error code: " + retval.ToString());
				}

			}
			catch(Exception ex) {		throw ex;	}
		}


		public static void Properties(string Filename)
		{
			try
			{
				SHELLEXECUTEINFO info = new SHELLEXECUTEINFO(); 
				info.cbSize = Marshal.SizeOf(info); 
				info.fMask = SEE_MASK_NOCLOSEPROCESS | SEE_MASK_INVOKEIDLIST | SEE_MASK_FLAG_NO_UI; 
				info.lpVerb = "properties"; 
				info.nShow = 0; 
				info.lpFile = Filename; 

				bool bRetVal = ShellExecuteEx(ref info); 
				// SetLastError on the import keeps the Win32 error code available here, and
				// Win32Exception turns that code into a readable message.
				if(!bRetVal){throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());}
			}
			catch(Exception ex) {	throw ex; }
		}
	}

	/// <summary>
	/// Extracts the associated icon of a file.
	/// </summary>
	public class FileIcon
	{
		private class Win32
		{
			public const uint SHGFI_ICON              = 0x000000100;     // get icon
			public const uint SHGFI_LARGEICON         = 0x000000000;     // get large icon
			public const uint SHGFI_SMALLICON         = 0x000000001;     // get small icon

			[DllImport("shell32.dll")]
			public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

			[DllImport("user32.dll")]
			public static extern bool DestroyIcon(IntPtr hIcon);
		}

		/// <summary>
		/// Marshalled with the default character set of the SHGetFileInfo import; the two fixed
		/// strings hold 260 and 80 characters inside the record.
		/// </summary>
		private struct SHFILEINFO 
		{
			public IntPtr hIcon;
			public IntPtr iIcon;
			public uint   dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		public static System.Drawing.Icon GetSmallIcon(string Filename)
		{
			try
			{
				SHFILEINFO shinfo = new SHFILEINFO();

				// If SHGetFileInfo fails, hIcon stays IntPtr.Zero and Icon.FromHandle throws. The
				// returned Icon is a copy, so the shell's handle is destroyed here.
				Win32.SHGetFileInfo(Filename, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON);
				System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shinfo.hIcon).Clone();
				Win32.DestroyIcon(shinfo.hIcon);
				return icon;
			}
			catch(Exception ex)	{		throw ex;	}
		}

		public static System.Drawing.Icon GetLargeIcon(string Filename)
		{
			try
			{
				SHFILEINFO shinfo = new SHFILEINFO();

				// SHGFI_LARGEICON is zero, so the flags equal SHGFI_ICON alone and the large icon
				// is the shell's default size.
				Win32.SHGetFileInfo(Filename, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), Win32.SHGFI_ICON | Win32.SHGFI_LARGEICON);
				System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shinfo.hIcon).Clone();
				Win32.DestroyIcon(shinfo.hIcon);
				return icon;
			}
			catch(Exception ex){		throw ex;	}
		}
	}

	/// <summary>
	/// Event data for progress reports, fixed at construction and read through getters only.
	/// </summary>
	public class NotificationEvent : EventArgs
	{
		private string mStatus = string.Empty;
		private int mTotal = 0;
		private int mCurrent = 0;

		public string Status
		{
			get { return mStatus; }
		}

		public int Total
		{
			get { return mTotal; }
		}		

		public int Current
		{
			get { return mCurrent; }
		}
		
		/// <summary>
		/// For the third of ten items a caller would pass Current 3 and Total 10, which a handler
		/// can show as 3 of 10.
		/// </summary>
		public NotificationEvent(string Status, int Current, int Total)
		{
			this.mStatus = Status;
			this.mCurrent = Current;
			this.mTotal = Total;
		}
	}
}
