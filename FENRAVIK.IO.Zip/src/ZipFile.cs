using System;
using System.IO;
using System.Runtime.InteropServices;
using FENRAVIK.IO.Exceptions;

namespace FENRAVIK.IO.Zip
{
	public class ZipFile
	{
		/// <summary>
		/// Zip file handle
		/// </summary>
		unsafe private void* zf;

		/// <summary>
		/// Zip file info struct
		/// </summary>
		unsafe private zip_fileinfo* info;
		
		/// <summary>
		/// Creates a new instance of the FENRAVIK.IO.Zip.ZipFile class
		/// </summary>
		/// <param name="path">File path to the zip file</param>
		/// <param name="append">Overwrites file if false</param>
		unsafe public ZipFile(string path, bool append)
		{
			sbyte* pPath = null;
			try
			{
				if (!append)
				{
					File.Delete(path);
				}
				pPath = (sbyte*)Marshal.StringToHGlobalAnsi(path);
				zf = Module.zipOpen(pPath, append ? 2 : 0);

				if (zf == null)
				{
					throw new SaveAbortedException("Write Error", "An error occurred while writing to the ZIP file.");
				}

				DateTime now = DateTime.Now;
				info = (zip_fileinfo*)Module.@new((uint)sizeof(zip_fileinfo));
				info->tm_mon = (uint)now.Month - 1;
				info->tm_mday = (uint)now.Day;
				info->tm_year = (uint)now.Year;
				info->tm_hour = (uint)now.Hour;
				info->tm_min = (uint)now.Minute;
				info->tm_sec = (uint)now.Second;
				info->external_fa = UIntPtr.Zero;
				info->internal_fa = UIntPtr.Zero;
				info->dosDate = UIntPtr.Zero;
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)pPath);
			}
		}
		
		/// <summary>
		/// Closes the zip file
		/// </summary>
		unsafe public void Close()
		{
			if (Module.zipClose(zf, null) != 0)
			{
				throw new SaveAbortedException("Write Error", "An error occurred while writing to the ZIP file.");
			}
		}
		
		/// <summary>
		/// Opens a file within the zip
		/// </summary>
		/// <param name="path">Path within the zip for the new file</param>
		unsafe public void OpenSubFile(string path)
		{
			sbyte* pPath = null;
			try
			{
				pPath = (sbyte*)Marshal.StringToHGlobalAnsi(path);
				
				if (Module.zipOpenNewFileInZip(zf, pPath, info, null, 0u, null, 0u, null, 8, -1) != 0)
				{
					throw new SaveAbortedException("Write Error", "An error occurred while writing to the ZIP file.");
				}
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)pPath);
			}
		}
		
		/// <summary>
		/// Writes into the file opened by OpenSubFile
		/// </summary>
		unsafe public void WriteInSubFile(byte[] buf, int offset, int count)
		{
			fixed (byte* p = buf)
			{
				if (Module.zipWriteInFileInZip(zf, p + offset, (uint)count) != 0)
				{
					throw new SaveAbortedException("Write Error", "An error occurred while writing to the ZIP file.");
				}
			}
		}
		
		/// <summary>
		/// Closes the subfile
		/// </summary>
		unsafe public void CloseSubFile()
		{
			if (Module.zipCloseFileInZip(zf) != 0)
			{
				throw new SaveAbortedException("Write Error", "An error occurred while writing to the ZIP file.");
			}
		}
	}
}
