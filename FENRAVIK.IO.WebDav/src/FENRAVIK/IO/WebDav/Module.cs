using System;
using System.Runtime.InteropServices;
using System.Security;

namespace FENRAVIK.IO.WebDav {
	internal static class Module {
		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_session_destroy (ne_session_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe sbyte* ne_get_error (ne_session_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ne_sock_init ();

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ne_sock_exit ();

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void delete (void* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe sbyte* strncpy (sbyte* p0, sbyte* p1, uint p2);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_ssl_cert_free (ne_ssl_certificate_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_ssl_trust_cert (ne_session_s* p0, ne_ssl_certificate_s* p1);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_ssl_certificate_s* ne_ssl_cert_read (sbyte* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_redirect_register (ne_session_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_set_useragent (ne_session_s* p0, sbyte* p1);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_session_s* ne_session_create (sbyte* p0, sbyte* p1, uint p2);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* @new (uint p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_request_destroy (ne_request_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void free (void* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_uri* ne_redirect_location (ne_session_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_status* ne_get_status (ne_request_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int ne_request_dispatch (ne_request_s* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_set_request_body_buffer (ne_request_s* p0, sbyte* p1, uint p2);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_add_request_header (ne_request_s* p0, sbyte* p1, sbyte* p2);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_request_s* ne_request_create (ne_session_s* p0, sbyte* p1, sbyte* p2);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* malloc (uint p0);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe uint strlen (sbyte* p0);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_set_server_auth (ne_session_s* p0, ne_auth_creds p1, void* p2);

		public static unsafe void* DeleteConnectionRoot(FENRAVIK.IO.WebDav.ConnectionRoot* root, uint flags) {
			System.Runtime.InteropServices.GCHandle handle=default(System.Runtime.InteropServices.GCHandle);
			System.IntPtr handlePtr=default(System.IntPtr);
			handlePtr = new System.IntPtr(*((System.Int32*)(root)));
			handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(handlePtr);
			System.Runtime.InteropServices.GCHandle toFree=default(System.Runtime.InteropServices.GCHandle);
			toFree = handle;
			toFree.Free();
			*((System.Int32*)(root)) = 0;
			if((((flags & 1)) != 0))
				Module.delete(((void*)(root)));
			return ((void*)(root));
		}

		public static unsafe int ServerAuth(void* userdata, System.SByte* realm, int attempts, System.SByte* user, System.SByte* pass) {
			if ((((attempts >= 3))))
				return -(1);
			FENRAVIK.IO.WebDav.Connection connection=null;
			System.SByte* password=null, username=null;
			System.IntPtr passwordToFree=default(System.IntPtr), usernameToFree=default(System.IntPtr), handlePtr=default(System.IntPtr);
			handlePtr = new System.IntPtr(*((System.Int32*)(userdata)));
			System.IntPtr passwordBuffer=default(System.IntPtr), usernameBuffer=default(System.IntPtr);
			System.Runtime.InteropServices.GCHandle handle=default(System.Runtime.InteropServices.GCHandle);
			handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(handlePtr);
			connection = (FENRAVIK.IO.WebDav.Connection)(handle.Target);
			if ((((connection.userinfo == null))))
			{
				connection.userinfo = new FENRAVIK.UI.Doodads.UserInfoWindow();
				connection.userinfo.Info = ("The server requires a password\r\nto write to this directory.");
			}
			else
			{
				connection.userinfo.Password = ("");
			}

			if ((((attempts > 0))))
				connection.userinfo.Status = "Password invalid.";
			connection.userinfo.Run(connection.owner);
			if ((((connection.userinfo.Cancelled))))
				return -(1);
			usernameBuffer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(connection.userinfo.@Username);
			username = (((System.SByte*)((usernameBuffer).ToPointer())));
			passwordBuffer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(connection.userinfo.@Password);
			password = (((System.SByte*)((passwordBuffer).ToPointer())));
			Module.strncpy(user, username, 256);
			Module.strncpy(pass, password, 256);
			usernameToFree = default(System.IntPtr);
			usernameToFree = new System.IntPtr(((void*)(username)));
			System.Runtime.InteropServices.Marshal.FreeHGlobal(usernameToFree);
			passwordToFree = default(System.IntPtr);
			passwordToFree = new System.IntPtr(((void*)(password)));
			System.Runtime.InteropServices.Marshal.FreeHGlobal(passwordToFree);
			return 0;
		}

		public static unsafe FENRAVIK.IO.WebDav.ConnectionRoot* InitConnectionRoot(FENRAVIK.IO.WebDav.ConnectionRoot* root) {
			System.Runtime.InteropServices.GCHandle handle=default(System.Runtime.InteropServices.GCHandle), allocated=default(System.Runtime.InteropServices.GCHandle);
			allocated = System.Runtime.InteropServices.GCHandle.Alloc(null);
			handle = allocated;
			System.IntPtr handlePtr=default(System.IntPtr);
			handlePtr = (((System.IntPtr)(handle)));
			*((System.Int32*)(root)) = handlePtr.ToInt32();
			return root;
		}

		public static unsafe void ReleaseConnectionRoot(FENRAVIK.IO.WebDav.ConnectionRoot* root) {
			System.Runtime.InteropServices.GCHandle handle=default(System.Runtime.InteropServices.GCHandle);
			System.IntPtr handlePtr=default(System.IntPtr);
			handlePtr = new System.IntPtr(*((System.Int32*)(root)));
			handle = (((System.Runtime.InteropServices.GCHandle)(handlePtr)));
			System.Runtime.InteropServices.GCHandle toFree=default(System.Runtime.InteropServices.GCHandle);
			toFree = handle;
			toFree.Free();
			*((System.Int32*)(root)) = 0;
		}

		public static unsafe FENRAVIK.IO.WebDav.ConnectionRoot* SetConnection(FENRAVIK.IO.WebDav.ConnectionRoot* root, FENRAVIK.IO.WebDav.Connection connection) {
			System.IntPtr handlePtr=default(System.IntPtr);
			handlePtr = new System.IntPtr(*((System.Int32*)(root)));
			System.Runtime.InteropServices.GCHandle handle=default(System.Runtime.InteropServices.GCHandle);
			handle = (((System.Runtime.InteropServices.GCHandle)(handlePtr)));
			handle.Target = ((System.Object)(connection));
			return root;
		}

		public static unsafe FENRAVIK.IO.WebDav.Connection GetConnection(FENRAVIK.IO.WebDav.ConnectionRoot* root) {
			System.IntPtr handlePtr=default(System.IntPtr);
			handlePtr = new System.IntPtr(*((System.Int32*)(root)));
			System.Runtime.InteropServices.GCHandle handle=default(System.Runtime.InteropServices.GCHandle);
			handle = (((System.Runtime.InteropServices.GCHandle)(handlePtr)));
			return ((FENRAVIK.IO.WebDav.Connection)(handle.Target));
		}
	}
}
