/*
 * Declares the native entry points of neon and the C runtime that Connection calls, and holds the
 * managed side of the password callback. Each Connection owns a ConnectionRoot, a native cell
 * holding a GCHandle. InitConnectionRoot allocates an empty handle, SetConnection points it at the
 * Connection, GetConnection reads it back inside ServerAuth, and DeleteConnectionRoot frees the
 * handle and, with flag 1, the cell too. ServerAuth keeps one UserInfoWindow per Connection and
 * copies the typed name and password into the buffers neon passes in.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace FENRAVIK.IO.WebDav {
	internal static class Module {
		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_session_destroy (ne_session_s* sess);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe sbyte* ne_get_error (ne_session_s* sess);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ne_sock_init ();

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ne_sock_exit ();

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void delete (void* ptr);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe sbyte* strncpy (sbyte* dest, sbyte* src, uint n);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_ssl_cert_free (ne_ssl_certificate_s* cert);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_ssl_trust_cert (ne_session_s* sess, ne_ssl_certificate_s* cert);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_ssl_certificate_s* ne_ssl_cert_read (sbyte* filename);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_redirect_register (ne_session_s* sess);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_set_useragent (ne_session_s* sess, sbyte* product);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_session_s* ne_session_create (sbyte* scheme, sbyte* hostname, uint port);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* @new (uint size);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_request_destroy (ne_request_s* req);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void free (void* ptr);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_uri* ne_redirect_location (ne_session_s* sess);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_status* ne_get_status (ne_request_s* req);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe int ne_request_dispatch (ne_request_s* req);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_set_request_body_buffer (ne_request_s* req, sbyte* buffer, uint size);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_add_request_header (ne_request_s* req, sbyte* name, sbyte* value);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe ne_request_s* ne_request_create (ne_session_s* sess, sbyte* method, sbyte* path);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void* malloc (uint size);

		[SuppressUnmanagedCodeSecurity, DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe uint strlen (sbyte* s);

		[SuppressUnmanagedCodeSecurity, DllImport("neon.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern unsafe void ne_set_server_auth (ne_session_s* sess, ne_auth_creds creds, void* userdata);

		/// <summary>
		/// With flags 0 only the handle is freed and the cell stays allocated; Connection.Close
		/// passes 1, so both go. The pointer is returned in either case.
		/// </summary>
		public static unsafe void* DeleteConnectionRoot(ConnectionRoot* root, uint flags) {
			ReleaseConnectionRoot(root);
			if((flags & 1) != 0)
				Module.delete(root);
			return root;
		}

		/// <summary>
		/// attempts of 0, 1 and 2 each show the window; 3 or more returns -1 without showing it,
		/// and a cancel also returns -1. A return of 0 comes only after both buffers are filled.
		/// The window is kept on the Connection, so later prompts keep the typed user name while
		/// the password field is cleared.
		/// </summary>
		public static unsafe int ServerAuth(void* userdata, sbyte* realm, int attempts, sbyte* user, sbyte* pass) {
			if (attempts >= 3)
				return -1;
			Connection connection = GetConnection((ConnectionRoot*)userdata);
			if (connection.userinfo == null)
			{
				connection.userinfo = new FENRAVIK.UI.Doodads.UserInfoWindow();
				connection.userinfo.Info = "The server requires a password\r\nto write to this directory.";
			}
			else
			{
				connection.userinfo.Password = "";
			}

			// From the second try on, the status line tells the user the last password failed.
			if (attempts > 0)
				connection.userinfo.Status = "Password invalid.";
			connection.userinfo.Run(connection.owner);
			if (connection.userinfo.Cancelled)
				return -1;
			sbyte* username = (sbyte*)Marshal.StringToHGlobalAnsi(connection.userinfo.Username);
			sbyte* password = (sbyte*)Marshal.StringToHGlobalAnsi(connection.userinfo.Password);
			// At most 256 bytes are copied into each buffer, and the HGlobal copies are freed
			// right after.
			Module.strncpy(user, username, 256);
			Module.strncpy(pass, password, 256);
			Marshal.FreeHGlobal((IntPtr)username);
			Marshal.FreeHGlobal((IntPtr)password);
			return 0;
		}

		/// <summary>
		/// This is a normal GCHandle with no target yet, stored as an int in the native cell. Neon
		/// carries only a raw pointer, so this handle is what keeps the Connection reachable for
		/// the collector and what lets ServerAuth find it.
		/// </summary>
		public static unsafe ConnectionRoot* InitConnectionRoot(ConnectionRoot* root) {
			GCHandle handle = GCHandle.Alloc(null);
			root->handle = ((IntPtr)handle).ToInt32();
			return root;
		}

		/// <summary>
		/// Zeroing the field marks the cell as no longer holding a handle.
		/// </summary>
		public static unsafe void ReleaseConnectionRoot(ConnectionRoot* root) {
			GCHandle handle = (GCHandle)new IntPtr(root->handle);
			handle.Free();
			root->handle = 0;
		}

		/// <summary>
		/// This must follow InitConnectionRoot, because it reinterprets the stored int as that
		/// handle.
		/// </summary>
		public static unsafe ConnectionRoot* SetConnection(ConnectionRoot* root, Connection connection) {
			GCHandle handle = (GCHandle)new IntPtr(root->handle);
			handle.Target = connection;
			return root;
		}

		public static unsafe Connection GetConnection(ConnectionRoot* root) {
			GCHandle handle = (GCHandle)new IntPtr(root->handle);
			return (Connection)handle.Target;
		}
	}
}
