using System.Runtime.InteropServices;

namespace FENRAVIK.IO.WebDav {
	// The native cell that holds the connection's GCHandle, handed to neon as userdata
	[StructLayout(LayoutKind.Sequential)]
	internal struct ConnectionRoot {
		public int handle;
	}

	// neon's own types: the first three are opaque to C#
	internal struct ne_session_s { }
	internal struct ne_request_s { }
	internal struct ne_ssl_certificate_s { }

	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct ne_status {
		public int major_version, minor_version, code, klass;
		public sbyte* reason_phrase;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct ne_uri {
		public sbyte* scheme, host, userinfo;
		public uint port;
		public sbyte* path, query, fragment;
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal unsafe delegate int ne_auth_creds (void* userdata, sbyte* realm, int attempt, sbyte* username, sbyte* password);

	// neon's socket start and end, once for each save strategy
	public static class Main {
		public static void Init () { Module.ne_sock_init (); }
		public static void Fini () { Module.ne_sock_exit (); }
	}
}
