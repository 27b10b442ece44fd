using System;
using System.Runtime.InteropServices;
using System.Security;

namespace FENRAVIK.IO.Zip {
	internal static class Module {
		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* zipOpen (sbyte* p0, int p1);

		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipOpenNewFileInZip (void* p0, sbyte* p1, zip_fileinfo* p2, void* p3, uint p4, void* p5, uint p6, sbyte* p7, int p8, int p9);

		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipWriteInFileInZip (void* p0, void* p1, uint p2);

		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipCloseFileInZip (void* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("minizip.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int zipClose (void* p0, sbyte* p1);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* @new (uint p0);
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
