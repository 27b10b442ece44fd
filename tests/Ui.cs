using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Answers the modal dialogs that an action opens, as a user would: each dialog on top gets the next step.
	static class Ui
	{
		public static List<string> Answer(Action action, params Action<Form>[] steps)
		{
			List<string> seen = new List<string>();
			int next = 0;
			bool busy = false;
			Form last = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				Form top = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !f.IsDisposed).LastOrDefault();
				if (top == null || (busy && top == last)) return;
				last = top;
				busy = true;
				seen.Add(top.Text);
				Action<Form> step = next < steps.Length ? steps[next++] : (Action<Form>)(f => f.Close());
				top.BeginInvoke((Action)delegate {
					// A step that does not fit the dialog closes it, so the run goes on and its captions tell
					try { step(top); }
					catch (Exception) { seen.Add("failed step"); top.Close(); }
					busy = false;
				});
			};
			timer.Start();
			try { action(); }
			finally { timer.Dispose(); }
			return seen;
		}

		public static T Find<T>(Control c, Func<T, bool> match) where T : Control
		{
			foreach (Control child in c.Controls)
			{
				T hit = child as T;
				if (hit != null && match(hit)) return hit;
				hit = Find(child, match);
				if (hit != null) return hit;
			}
			return null;
		}

		// Clicks the button whose text, without its mnemonic, is the one given.
		public static Action<Form> Click(string text)
		{
			return f => Find<Button>(f, b => b.Text.Replace("&", "") == text).PerformClick();
		}

		public static Action<Form> Type(string text, string button)
		{
			return f => { Find<TextBox>(f, t => true).Text = text; Click(button)(f); };
		}
	}
}
