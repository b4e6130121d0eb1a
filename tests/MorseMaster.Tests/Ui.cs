using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MorseMaster.Tests
{
	/// <summary>
	/// Drives the program's forms as a user would: the program folder's state, the handlers
	/// Form1 wires, and the dialogs they open.
	/// </summary>
	static class Ui
	{
		public const string Folder = "/Program Files/MorseMaster/";
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		/// <summary>
		/// Removes what earlier starts left in the program folder and writes settings.txt in
		/// readSettings' order: 200 cpm, 3 groups of 4, one second of delay; none when chars is null.
		/// </summary>
		public static void Prepare(string chars = "ABC", bool marker = false, bool saveText = true)
		{
			foreach (string name in new string[] { "settings.txt", "usertext.txt", "gui.txt" })
				File.Delete(Folder + name);
			if (chars != null)
				File.WriteAllLines(Folder + "settings.txt", new string[] { "True", "True", "200", "200", "700", "False",
					"3", "4", chars, "1", marker.ToString(), saveText.ToString(), "True" });
		}

		public static Form1 Start()
		{
			Form1 form = new Form1();
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, Any).GetValue(o);
		}

		public static void Click(object o, string handler)
		{
			o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { o, EventArgs.Empty });
		}

		/// <summary>Clicks one of Form1's image buttons.</summary>
		public static void Press(Form1 form, string button)
		{
			typeof(Control).GetMethod("OnClick", Any).Invoke(Get<Control>(form, button), new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Calls open, which shows a modal dialog or message box, runs answer on it and closes it.
		/// </summary>
		public static void Answer(Action open, Action<Form> answer)
		{
			Exception failure = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is Form1 || !f.Visible)
						continue;
					timer.Stop();
					try { answer(f); }
					catch (Exception e) { failure = e; }
					if (f.Visible)
						f.Close();
					return;
				}
			};
			timer.Start();
			open();
			timer.Dispose();
			if (failure != null)
				throw new Exception("answering the dialog", failure);
		}

		public static string MessageText(Form box)
		{
			return Get<string>(box, "msgbox_text");
		}

		/// <summary>Types a file name into a file dialog of Form1's and confirms it.</summary>
		public static void ChooseFile(FileDialog dialog, string path)
		{
			((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
			((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
		}

		public static bool Pump(Func<bool> until, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!until() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return until();
		}

		/// <summary>Waits until the sending has ended and Form1 has enabled its menus again.</summary>
		public static bool WaitWhileSending(Form1 form, int milliseconds = 20000)
		{
			return Pump(() => !Sender.sending && !Get<System.Windows.Forms.Timer>(form, "timer1").Enabled, milliseconds);
		}

		/// <summary>What Form1 handed to its Sender.</summary>
		public static string Sent(Form1 form)
		{
			return new string(Get<char[]>(Get<Sender>(form, "s"), "message"));
		}
	}
}
