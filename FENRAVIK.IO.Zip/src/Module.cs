/*
 * Declares the minizip calls that write a zip archive, plus the native new allocator, with
 * zip_fileinfo mirroring minizip's per-entry info. minizip takes the calls in this order: open the
 * archive, open an entry, write its bytes, close the entry, then close the archive.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace FENRAVIK.IO.Zip {
	internal static class Module {
		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* zipOpen (sbyte* pathname, int append);

		/// <summary>
		/// method and level choose the compression for the new entry, and zipfi supplies its time
		/// stamp and file attributes.
		/// </summary>
		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipOpenNewFileInZip (void* file, sbyte* filename, zip_fileinfo* zipfi, void* extrafield_local, uint size_extrafield_local, void* extrafield_global, uint size_extrafield_global, sbyte* comment, int method, int level);

		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipWriteInFileInZip (void* file, void* buf, uint len);

		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipCloseFileInZip (void* file);

		/// <summary>
		/// global_comment is the archive comment that is written when the zip is closed.
		/// </summary>
		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipClose (void* file, sbyte* global_comment);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* @new (uint size);
	}

	// minizip's zip_fileinfo: the date as six uInt (tm_zip), then three uLong, as wide as a pointer on Linux
	[StructLayout(LayoutKind.Sequential)]
	internal struct zip_fileinfo {
		public uint tm_sec, tm_min, tm_hour, tm_mday, tm_mon, tm_year;
		public UIntPtr dosDate;
		public UIntPtr internal_fa;
		public UIntPtr external_fa;
	}
}
