/*
 * Runs WebSaveStrategy and Connection against a local Apache WebDAV server that one WebServer
 * fixture starts for the whole class and stops by killing its process. Each save goes through
 * Validate, Begin, a written page, a copied image and Commit inside Ui.Answer, whose steps answer
 * the dialogs the strategy opens; the captions it returns are checked, then the files under the
 * server's www folder. Other tests check which save exceptions Connection throws for a redirect, a
 * missing path, a refused method and a closed port, and what Validate returns for a bad URL or a
 * missing parent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using FENRAVIK.IO;
using FENRAVIK.IO.Exceptions;
using FENRAVIK.IO.WebDav;
using FENRAVIK.UI.Doodads;
using Xunit;

namespace Tests
{
	// Debian's Apache with WebDAV on two free ports of 127.0.0.1, for the tests of one class
	public class WebServer : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "webdav-" + Guid.NewGuid());
		/// <summary>
		/// Field initializers run before the constructor, so both ports and Dir are set when the
		/// start script gets them.
		/// </summary>
		public readonly int Port = FreePort(), SslPort = FreePort();

		public WebServer()
		{
			string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "webdav", "start.sh");
			// Waiting for the script to return keeps the first test from starting before it has
			// finished.
			Process.Start("bash", string.Join(" ", script, Dir, Port, SslPort)).WaitForExit();
		}

		public static int FreePort()
		{
			// Port 0 lets the system pick an unused port; the listener is stopped at once so the
			// server can bind it.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public string Www(string path) { return Path.Combine(Dir, "www", path); }

		public void Dispose()
		{
			// Stops the server by killing the process id read from httpd.pid in Dir.
			Process.Start("kill", File.ReadAllText(Path.Combine(Dir, "httpd.pid")).Trim()).WaitForExit();
		}
	}

	public class WebTests : IClassFixture<WebServer>
	{
		readonly WebServer server;
		/// <summary>
		/// xUnit makes a new instance per test, so each test gets its own temp file; its four bytes
		/// are what SavesIntoNewFolder checks as the copied image's length.
		/// </summary>
		readonly string png = Path.GetTempFileName();

		public WebTests(WebServer server)
		{
			this.server = server;
			File.WriteAllBytes(png, new byte[] { 137, 80, 78, 71 });
		}

		string Url(string path) { return "http://127.0.0.1:" + server.Port + path; }

		static Action<Form> Login(string password)
		{
			return f => {
				// The login dialog's fields are found by control name, not by order, then OK is
				// clicked.
				Ui.Find<TextBox>(f, t => t.Name == "username_field").Text = "user";
				Ui.Find<TextBox>(f, t => t.Name == "password_field").Text = password;
				Ui.Click("OK")(f);
			};
		}

		// Saves a page and an image as the wizard would, answering the dialogs with steps; returns their captions
		List<string> Save(string url, string sslPath, string image, params Action<Form>[] steps)
		{
			// The second argument is a certificate path, used only by the HTTPS test here.
			WebSaveStrategy s = new WebSaveStrategy(null, sslPath);
			s.Location = url;
			return Ui.Answer(() => {
				// Validate must return Go before Begin; Commit is expected to hand back the same
				// URL.
				Assert.Equal(StrategyStatus.Go, s.Validate(s.Location, false));
				s.Begin();
				StreamWriter w = s.CreateStreamWriter("index.html");
				w.Write("<html/>");
				w.Close();
				s.Copy(png, image);
				Assert.Equal(url, s.Commit());
			}, steps);
		}

		[Fact]
		public void SavesIntoNewFolder()
		{
			// A new folder opens no dialog, and the backslashes in the image name become nested
			// folders on the server.
			Assert.Empty(Save(Url("/new/"), null, "images\\deep\\a.png"));
			Assert.Equal("<html/>", File.ReadAllText(server.Www("new/index.html")));
			Assert.Equal(4, new FileInfo(server.Www("new/images/deep/a.png")).Length);
		}

		[Fact]
		public void ExistingFolderIsDeletedOnYesAndKeptOnNo()
		{
			Save(Url("/old/"), null, "first\\a.png");
			// Yes on "Directory Exists" removes the old folder, so the first image is gone; No on
			// the next save keeps the second image beside the third.
			Assert.Equal(new[] { "Directory Exists" }, Save(Url("/old/"), null, "second\\a.png", Ui.Click("Yes")));
			Assert.False(Directory.Exists(server.Www("old/first")));
			Assert.Equal(new[] { "Directory Exists" }, Save(Url("/old/"), null, "third\\a.png", Ui.Click("No")));
			Assert.True(File.Exists(server.Www("old/second/a.png")));
			Assert.True(File.Exists(server.Www("old/third/a.png")));
		}

		[Fact]
		public void FileAtFolderNameIsDeletedOnYes()
		{
			// A PUT makes a plain file at /file, so the save to /file/ finds a file where its
			// folder should be.
			new WebClient().UploadData(Url("/file"), "PUT", new byte[] { 1 });
			Assert.Equal(new[] { "File Exists" }, Save(Url("/file/"), null, "a.png", Ui.Click("Yes")));
			Assert.True(File.Exists(server.Www("file/a.png")));
		}

		[Fact]
		public void PasswordFolderAsksAgainAfterWrongPassword()
		{
			string status = null;
			// The second dialog reads Status before logging in, so the message the first, wrong
			// password left is checked.
			Action<Form> right = f => { status = ((UserInfoWindow)f).Status; Login("secret")(f); };
			Assert.Equal(new[] { "Password Required", "Password Required" }, Save(Url("/secret/in/"), null, "a.png", Login("wrong"), right));
			Assert.Equal("Password invalid.", status);
			Assert.True(File.Exists(server.Www("secret/in/a.png")));
		}

		[Fact]
		public void PasswordCancelledStopsTheSaveAtBegin()
		{
			WebSaveStrategy s = new WebSaveStrategy(null, null);
			Action<Form> cancel = Ui.Click("Cancel");
			CriticalSaveException e = null;
			Ui.Answer(() => {
				Assert.Equal(StrategyStatus.Go, s.Validate(Url("/secret/out/"), false));
				e = Assert.Throws<CriticalSaveException>(() => s.Begin());
			}, cancel, cancel, cancel, Ui.Click("Yes"), cancel, cancel);
			Assert.IsType<AccessDeniedException>(e.Inner);
		}

		[Fact]
		public void HttpsTrustsTheGivenCertificate()
		{
			string url = "https://127.0.0.1:" + server.SslPort + "/tls/";
			Assert.Empty(Save(url, Path.Combine(server.Dir, "cert.pem"), "a.png"));
			Assert.True(File.Exists(server.Www("tls/index.html")));
		}

		[Fact]
		public void ConnectionTurnsResultsIntoSaveExceptions()
		{
			Connection conn = new Connection(new Uri(Url("/")), null, null);
			// MKCOL makes /conn/, so the GET of /conn without a slash is expected to give a
			// RedirectionException naming the slashed URL.
			conn.DispatchNoBase(ThrowingStrategy.Validate, "MKCOL", "/conn/");
			OuterSaveException e = Assert.Throws<CriticalSaveException>(() => conn.DispatchNoBase(ThrowingStrategy.Validate, "GET", "/conn"));
			Assert.Equal(Url("/conn/"), Assert.IsType<RedirectionException>(e.Inner).Text);
			// Dispatch takes paths relative to the base URI, where DispatchNoBase takes them from
			// the server root.
			e = Assert.Throws<CriticalSaveException>(() => conn.Dispatch(ThrowingStrategy.Save, "GET", "none/"));
			Assert.IsType<PathNotFoundException>(e.Inner);
			// Deleting a missing path under the Delete strategy is expected not to throw.
			conn.Dispatch(ThrowingStrategy.Delete, "DELETE", "none/", new[] { new Header("Depth", "infinity") });
			// A second MKCOL of an existing folder gives 405, which the Save strategy turns into
			// SaveAbortedException.
			Assert.Contains("405", Assert.Throws<SaveAbortedException>(() => conn.Dispatch(ThrowingStrategy.Save, "MKCOL", "conn/")).Text);
			conn.Close();
			// A freshly freed port has nothing listening, so the request is expected to abort the
			// save.
			conn = new Connection(new Uri("http://127.0.0.1:" + WebServer.FreePort() + "/"), null, null);
			Assert.Throws<SaveAbortedException>(() => conn.DispatchNoBase(ThrowingStrategy.Validate, "GET", "/"));
		}

		[Fact]
		public void BadUrlIsNoGoAndMissingParentUnknown()
		{
			WebSaveStrategy s = new WebSaveStrategy(null, null);
			StrategyStatus bad = StrategyStatus.Go, missing = StrategyStatus.Go, rootless = StrategyStatus.Go;
			List<string> texts = new List<string>();
			// Mono's message box keeps its text in this field
			Action<Form> read = f => { texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)); Ui.Click("OK")(f); };
			// a server that answers 404 even for its root
			HttpListener none = new HttpListener();
			string noneUrl = "http://127.0.0.1:" + WebServer.FreePort() + "/";
			none.Prefixes.Add(noneUrl);
			none.Start();
			// Only one request is handled, and it gets 404.
			none.BeginGetContext(r => { HttpListenerContext c = none.EndGetContext(r); c.Response.StatusCode = 404; c.Response.Close(); }, null);
			var seen = Ui.Answer(() => {
				bad = s.Validate("not a url", false);
				missing = s.Validate(Url("/none/site/"), false);
				rootless = s.Validate(noneUrl + "site/", false);
			}, Ui.Click("OK"), read, read);
			none.Stop();
			Assert.Equal(StrategyStatus.NoGo, bad);
			Assert.Equal(StrategyStatus.Unknown, missing);
			Assert.Equal(StrategyStatus.Unknown, rootless);
			Assert.Equal(new[] { "URL Invalid", "WebDAV Error", "WebDAV Error" }, seen);
			// For /none/site/ the missing parent is /none/; on the 404 server the parent reported
			// is /.
			Assert.StartsWith("The parent directory /none/ could not be found.", texts[0]);
			Assert.StartsWith("The parent directory / could not be found.", texts[1]);
		}
	}
}
