/*
 * Runs WebDAV requests over a native neon session. The constructor opens the session, turns on
 * redirect handling, may trust a certificate file for HTTPS, and hooks a password prompt that
 * finds this object again through a native ConnectionRoot cell. Dispatch and DispatchNoBase each
 * send one request through Send, which turns neon's result and the HTTP status into exceptions.
 * Close destroys the session and releases the cell. Strings reach neon as ANSI copies that are
 * freed right after the call that uses them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FENRAVIK.IO.Exceptions;

namespace FENRAVIK.IO.WebDav {
	// One request header, e.g. Depth: infinity
	public class Header {
		public string name, value;
		public Header (string name, string value) { this.name = name; this.value = value; }
	}

	// A neon session with one WebDAV server.  Failures come back through the caller's ThrowingStrategy
	public class Connection {
		const int NE_OK = 0, NE_AUTH = 3, NE_REDIRECT = 9;

		internal FENRAVIK.UI.Doodads.UserInfoWindow userinfo;
		internal IWin32Window owner;
		unsafe ne_session_s* session;
		unsafe ConnectionRoot* root;
		// neon holds this callback for the session's lifetime
		ne_auth_creds auth;
		// the URL's own folder, in front of the paths given to Dispatch
		string basePath;

		public unsafe Connection (Uri url, IWin32Window owner, string sslPath) {
			this.owner = owner;
			basePath = url.AbsolutePath;
			sbyte* scheme = Ansi (url.Scheme), host = Ansi (url.Host), agent = Ansi ("FENRAVIK.IO.WebDav");
			session = Module.ne_session_create (scheme, host, (uint)url.Port);
			Module.ne_set_useragent (session, agent);
			Free (scheme); Free (host); Free (agent);
			Module.ne_redirect_register (session);
			if (url.Scheme == Uri.UriSchemeHttps && sslPath != null) {
				sbyte* file = Ansi (sslPath);
				ne_ssl_certificate_s* cert = Module.ne_ssl_cert_read (file);
				Free (file);
				if (cert != null) {
					Module.ne_ssl_trust_cert (session, cert);
					Module.ne_ssl_cert_free (cert);
				}
			}
			// The cell is allocated with the native new and holds a GCHandle to this object. It is
			// the userdata that neon passes back to Module.ServerAuth.
			root = Module.InitConnectionRoot ((ConnectionRoot*)Module.@new ((uint)sizeof (ConnectionRoot)));
			Module.SetConnection (root, this);
			auth = new ne_auth_creds (Module.ServerAuth);
			Module.ne_set_server_auth (session, auth, root);
		}

		// path from the server's root
		public void DispatchNoBase (ThrowingStrategy ts, string method, string path, params Header[] headers) {
			Send (ts, method, path, headers, null, 0, 0);
		}

		// path below the URL's own folder
		public void Dispatch (ThrowingStrategy ts, string method, string path, Header[] headers = null, byte[] data = null, int offset = 0, int count = 0) {
			// The join is plain concatenation, so no slash is added: a base of "/docs/" and a path
			// of "a.html" give "/docs/a.html".
			Send (ts, method, basePath + path, headers, data, offset, count);
		}

		public unsafe void Close () {
			Module.ne_session_destroy (session);
			// The session, which holds root as its auth userdata, is destroyed first. Flag 1 also
			// deletes root's native memory after its handle is freed.
			Module.DeleteConnectionRoot (root, 1);
		}

		unsafe void Send (ThrowingStrategy ts, string method, string path, Header[] headers, byte[] data, int offset, int count) {
			sbyte* m = Ansi (method), p = Ansi (path);
			ne_request_s* req = Module.ne_request_create (session, m, p);
			Free (m); Free (p);
			try {
				if (headers != null) foreach (Header h in headers) {
					sbyte* name = Ansi (h.name), value = Ansi (h.value);
					Module.ne_add_request_header (req, name, value);
					Free (name); Free (value);
				}
				int result;
				// The array stays pinned from setting the body through the dispatch. With no data
				// the pointer is null and no body is set. offset and count pick the slice: offset
				// 4 and count 10 send bytes 4 to 13.
				fixed (byte* body = data) {
					if (data != null) Module.ne_set_request_body_buffer (req, (sbyte*)body + offset, (uint)count);
					result = Module.ne_request_dispatch (req);
				}
				int code = Module.ne_get_status (req)->code;
				string error = new string (Module.ne_get_error (session));
				try {
					// The checks run in order: a redirect first, then auth failures, then 404 or
					// 409, and last any other non-OK result or any status outside 200 to 299, such
					// as 500. A NonCriticalSaveException raised here is swallowed, so Send returns
					// normally.
					if (result == NE_REDIRECT) new RedirectionException (Location ()).Hurl (ts);
					if (result == NE_AUTH || code == 401 || code == 403) new AccessDeniedException ("Access Denied", error).Hurl (ts);
					if (code == 404 || code == 409) new PathNotFoundException (error).Hurl (ts);
					if (result != NE_OK || code < 200 || code > 299) throw new SaveAbortedException ("WebDAV Error", error);
				} catch (NonCriticalSaveException) { }
			} finally {
				Module.ne_request_destroy (req);
			}
		}

		unsafe string Location () {
			ne_uri* uri = Module.ne_redirect_location (session);
			if (uri == null) return "";
			return new string (uri->scheme) + "://" + new string (uri->host) + (uri->port != 0 ? ":" + uri->port : "") + new string (uri->path);
		}

		static unsafe sbyte* Ansi (string s) { return (sbyte*)Marshal.StringToHGlobalAnsi (s); }
		static unsafe void Free (sbyte* s) { Marshal.FreeHGlobal ((IntPtr)s); }
	}
}
