/*
 * File helpers for the client. Copying and moving go through the Windows shell function
 * SHFileOperation, so they can show its progress and confirmation dialogs and support undo. The
 * checks for files in use and for write rights try to open a file or create a directory and read
 * any failure as the answer. ClearPath deletes the files in one directory and ignores errors.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Runtime.InteropServices;

using Com.MelsaTo;
using Com.MelsaTo.FrameworkCommon.Exceptions;

namespace Com.MelsaTo.FrameworkCommon.Utility
{
	/// <summary>
	/// Utilities für den Umgang mit Files.
	/// </summary>
	public class FileSystemUtil
	{
		#region Declaraions
		//for copy or moving
		private const int FO_MOVE = 0x0001;
		/// <summary>
		/// These are the operation codes for wFunc in SHFileOperation.
		/// </summary>
		private const int FO_COPY = 0x0002;

		// for copy
		private const int FOF_ALLOWUNDO = 0x0040;
		/// <summary>
		/// These are bits for fFlags: FOF_SILENT hides the progress dialog, FOF_NOCONFIRMATION
		/// answers every prompt with yes, and FOF_ALLOWUNDO keeps undo information where possible.
		/// </summary>
		private const int FOF_NOCONFIRMATION = 0x0010;
		private const int FOF_SILENT = 0x0004;

		//Declaring the fileStructure
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct SHFILEOPSTRUCT
		{
			/// <summary>
			/// Field order and types mirror the native SHFILEOPSTRUCT, because the struct is passed
			/// by reference to shell32. Reordering the fields breaks the call.
			/// </summary>
			public IntPtr hwnd;
			public int wFunc;
			public string pFrom;
			public string pTo;
			public short fFlags;

			/// <summary>
			/// Marshalled as a four-byte Win32 BOOL to keep the native layout.
			/// </summary>
			[MarshalAs(UnmanagedType.Bool)]
			public bool fAnyOperationsAborted;
			public IntPtr hNameMappings;
			public String lpszProgressTitle;
		}
	
		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
		static extern int SHFileOperation(ref SHFILEOPSTRUCT fileOp);	
		#endregion

		#region Copy, Move

		/// <summary>
		/// Kopieren eine Datei oder eine Ordner (inkl. Untergeordnete) auf List.
		/// </summary>
		/// <param name="source">
		/// Path of the file or folder you want to copy.
		/// </param>
		/// <param name="dest">
		/// Path of the folder you want to copy to.
		/// </param>
		public static bool CopyFileOrFolder(string source, string dest, bool confirmOverwrites)
		{
			// Defaults to a silent operation that first creates the destination directory.
			return CopyFileOrFolder(source,dest,confirmOverwrites,true,true);
		}

		/// <param name="source"></param>
		/// <param name="dest"></param>
		/// <param name="confirmOverwrites"></param>
		/// <param name="silent">no dialog</param>
		public static bool CopyFileOrFolder(string source, string dest, bool confirmOverwrites, bool silent, bool createDirectory)
		{
			// Cleanup destPath
			if (createDirectory)
			{
				// CreateDirectory does nothing if the directory exists, and it creates missing
				// parent directories.
				Directory.CreateDirectory(dest);
			}

			SHFILEOPSTRUCT fileop;
			fileop = new SHFILEOPSTRUCT();
			fileop.wFunc=FO_COPY;
			// SHFileOperation reads pFrom and pTo as lists of null-terminated paths ended by an
			// empty entry, and the extra null characters supply that end.
			fileop.pFrom = source + "\x0\x0"; 
			fileop.pTo = dest + "\x0\x0";

			// The flags are chosen as follows: confirm and silent give SILENT and ALLOWUNDO;
			// confirm alone gives ALLOWUNDO; neither gives NOCONFIRMATION and ALLOWUNDO; silent
			// without confirm gives all three.
			if (confirmOverwrites && silent)
			{
				fileop.fFlags=FOF_SILENT|FOF_ALLOWUNDO; 
			}
			else if (confirmOverwrites && !silent)
			{
				fileop.fFlags=FOF_ALLOWUNDO;
			}
			else if (!confirmOverwrites && !silent)
			{
				fileop.fFlags=FOF_NOCONFIRMATION|FOF_ALLOWUNDO;
			}
			else
			{
				fileop.fFlags=FOF_SILENT|FOF_NOCONFIRMATION|FOF_ALLOWUNDO;
			}

			int result;
			try
			{
				result = SHFileOperation(ref fileop);
			}
			catch (DllNotFoundException)
			{
				// No Windows shell (Mono on Linux): the same copy, done by hand.
				result = Copy(source, dest);
			}

			// Only a zero return counts as success, and the nonzero shell error code itself is not
			// returned.
			return (result == 0);
		}

		/// <summary>
		/// Copies the file or folder source into the folder dest, overwriting.
		/// </summary>
		private static int Copy(string source, string dest)
		{
			string target = Path.Combine(dest, Path.GetFileName(source));
			if (File.Exists(source))
			{
				File.Copy(source, target, true);
				return 0;
			}
			Directory.CreateDirectory(target);
			foreach (string entry in Directory.GetFileSystemEntries(source))
			{
				Copy(entry, target);
			}
			return 0;
		}

		/// <summary>
		/// Verschiebt eine Datei oder einen Ordner(inkl. Untergeordnete) in einem Ordner.
		/// </summary>
		/// <param name="source">
		/// Path of the file or folder you want to move.
		/// </param>
		/// <param name="dest">
		/// Path of the folder you want to move the file or folder to.
		/// </param>
		public static bool MoveFileOrFolder(string source, string dest, bool confirmOverwrites)
		{
			// Cleanup destPath
			Directory.CreateDirectory(dest);

			SHFILEOPSTRUCT fileop;
			fileop = new SHFILEOPSTRUCT();
			fileop.wFunc	= FO_MOVE;
			fileop.pFrom	= source + "\x0\x0"; 
			fileop.pTo		= dest + "\x0\x0";

			// A move always creates the destination and is never silent, so the progress dialog
			// may appear. Only the overwrite prompts depend on confirmOverwrites.
			if (confirmOverwrites)
			{
				fileop.fFlags=FOF_ALLOWUNDO;
			}
			else
			{
				fileop.fFlags=FOF_NOCONFIRMATION|FOF_ALLOWUNDO;
			}

			int result = SHFileOperation(ref fileop);

			return (result == 0);
		}
		#endregion

		/// <summary>
		/// Gibt wieder ob eine Datei geöffnet ist.
		/// </summary>
		/// <param name="fileName">
		/// Path of the file.
		/// </param>
		public static bool IsFileInUse(string fileName)
		{
			// FileMode.Open alone requests read-write access, so any failure, including missing
			// rights or a read-only file, is reported as in use. A missing file reports false.
			bool fileStatus = false;
			FileStream fileStream = null;

			try
			{
				if (File.Exists(fileName))
				{ 
					fileStream = (new FileStream(fileName , FileMode.Open)); 
				} 
			}
			catch (Exception exc)
			{ // file is open so flag it 
				fileStatus = true;
			}
			finally
			{
				// Cleanup
				if(fileStream!= null)
				{
					fileStream.Close();
				}
			}
			return fileStatus;
		}

		/// <summary>
		/// Checkt die Schreibrechte in einem Verzeichnis.
		/// </summary>
		/// <param name="relativPath">
		/// Relativer Pfad.
		/// </param>
		/// <param name="startupPath">
		/// Startverzeichnis.
		/// </param>
		public static void CheckWritePermission(string relativPath, string startupPath)
		{
			// Without relativPath, the start directory itself is checked.
			string path = startupPath;
			if (relativPath != null)
			{
				if (relativPath.StartsWith("\\"))
				{
					// Dropped for the same Path.Combine reason as in AssemblyUtil: a rooted second
					// part would discard startupPath.
					relativPath = relativPath.Substring(1);
				}

				path = Path.Combine(startupPath, relativPath);
			}

			// A missing directory is not checked and raises nothing.
			if ((path != null) && (Directory.Exists(path)))
			{
				// Write rights are tested by creating a subdirectory with this fixed name and
				// removing it again.
				string tempDir = Path.Combine(path, "persmissionTmp");
				try
				{
					// CheckWritePermission
					Directory.CreateDirectory(tempDir);
				}
				catch (Exception exc)
				{
					// Any failure to create the directory, not only denied access, is reported as
					// missing write permission.
					throw new DaltedorWritePermissionDeniedException(MultiLang.ml.ml_string(4, "Keine Schreibberechtigung in Verzeichnis") + " <" + path + ">");
				}
				finally
				{
					if (Directory.Exists(tempDir))
					{
						Directory.Delete(tempDir);
					}
				}
			}
		}
		
		/// <summary>
		/// Überprüft Schreibberechtigung im angegebenen Verzeichnis.
		/// </summary>
		/// <param name="startupPath">Startverzeichnis.</param>
		public static void CheckWritePermission(string startupPath, string path, string fileName)
		{
			if (path.StartsWith("\\"))
			{
				path = path.Substring(1);
			}

			// The two Path.Combine calls build start\path\fileName once the leading backslash of
			// path is removed.
			FileSystemUtil.CheckWritePermission(Path.Combine(Path.Combine(startupPath, path), fileName));
		}
		
		/// <summary>
		/// Überprüft Schreibberechtigung im angegebenen Verzeichnis.
		/// </summary>
		/// <param name="fileName">Dateiname.</param>
		public static void CheckWritePermission(string fileName)
		{
			FileStream fileStream = null;
			FileInfo file = new FileInfo(fileName);

			// Only UnauthorizedAccessException becomes DaltedorWritePermissionDeniedException. Other
			// errors, such as a sharing violation, propagate unchanged.
			try
			{
				// Only an existing file is tested, so a missing file passes without error. Opening
				// it read-write tests the rights on the file itself.
				if (file.Exists)
				{ 
					fileStream = (new FileStream(fileName, FileMode.Open)); 
				} 
			}
			catch (UnauthorizedAccessException exc)
			{ 
				// CheckWritePermission Error
				throw new DaltedorWritePermissionDeniedException(MultiLang.ml.ml_string(4, "Keine Schreibberechtigung in Verzeichnis") + " <" + file.DirectoryName + ">");
			}			
			finally
			{
				// Cleanup
				if(fileStream!= null)
				{
					fileStream.Close();
				}
			}
		}

		/// <summary>
		/// Löscht den kompletten Inhalt eines Verzeichnisses. Fehler werden ignoriert.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="fileExtension">
		/// Wenn die Methode nur ein einem bestimmten Dateityp löschen soll, kann optional hier der Dateityp (ohne Punkt) angegeben werden.
		/// Wird die angegebene Dateierweiterung nicht verwendet spielt kein Wert.
		/// </param>
		public static void ClearPath(string path, string fileExtension)
		{
			// Only files directly in path are deleted; subdirectories and their contents stay.
			if (Directory.Exists(path))
			{
				string[] fileList = System.IO.Directory.GetFiles(path);

				foreach (string file in fileList)
				{
					if (!string.IsNullOrEmpty(fileExtension))
					{
						// The suffix match is case-sensitive, so 'txt' matches 'a.txt' but not
						// 'a.TXT'.
						if (file.EndsWith("." + fileExtension))
						{
							try
							{
								// A file that cannot be deleted, for example because it is open,
								// is skipped silently.
								File.Delete(file);
							}
							catch
							{
							}
						}
					}
					else
					{
						try
						{
							File.Delete(file);
						}
						catch
						{
						}
					}
				}
			}
		}
	}
}
