/*
 * Each test resets the program folder through Ui.Prepare, starts a fresh Form1 with Ui.Start and
 * drives it through its handlers, image buttons and modal dialogs, then checks the controls, the
 * Sender's message or the files the form writes. Prepare must come before Start because the form
 * reads settings.txt, usertext.txt and gui.txt as it starts. Tests that run a second start expect
 * the first form's Close to have written what that start reads back. Sending runs on past the
 * click that starts it, so each test that plays waits with WaitWhileSending before going on or
 * closing the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using Xunit;

namespace MorseMaster.Tests
{
	/// <summary>One test for each job in JOBS.md, through Form1 as a user drives it.</summary>
	public class JobTests
	{
		[Fact]
		public void StartWithoutSettingsShowsDefaultsAndReadsTheDataFiles()
		{
			// Passing null writes no settings.txt, so the label and text checked below are what
			// the form shows with no settings at all.
			Ui.Prepare(null);
			Form1 form = Ui.Start();

			Assert.Equal("WELCOME TO MORSEMASTER", Ui.Get<TextBox>(form, "txtMessage").Text);
			Assert.Equal("12 wpm / 700 Hz", Ui.Get<Label>(form, "label1").Text);
			Assert.Equal(4, form.Controls.OfType<ButtonEx>().Count());
			Assert.False(Ui.Get<ButtonEx>(form, "btnStop").Enabled);
			// The form keeps one list entry for each line of the data file, so the two counts must
			// match.
			Assert.Equal(File.ReadAllLines(Ui.Folder + "Abbrev.txt").Length, Ui.Get<System.Collections.ArrayList>(form, "abbrevs").Count);
			Assert.Equal(File.ReadAllLines(Ui.Folder + "Qsignals.txt").Length, Ui.Get<System.Collections.ArrayList>(form, "qsignals").Count);
			form.Close();
		}

		[Fact]
		public void PlaySendsTheTextAndDisablesTheControlsMeanwhile()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();
			Ui.Get<TextBox>(form, "txtMessage").Text = "PARIS";

			Ui.Press(form, "btnPlay");
			// Sent reads the Sender's message array at once, so the text must already have been
			// handed over by the time the Play click returns.
			Assert.Equal("PARIS", Ui.Sent(form));
			Assert.False(Ui.Get<MenuItem>(form, "mnuActionPlay").Enabled);
			Assert.False(Ui.Get<MenuItem>(form, "mnuSettings").Enabled);
			Assert.False(Ui.Get<ButtonEx>(form, "btnSpeed").Enabled);
			Assert.True(Ui.Get<ButtonEx>(form, "btnStop").Enabled);

			Assert.True(Ui.WaitWhileSending(form));
			Assert.True(Ui.Get<MenuItem>(form, "mnuActionPlay").Enabled);
			Assert.True(Ui.Get<MenuItem>(form, "mnuSettings").Enabled);
			Assert.True(Ui.Get<ButtonEx>(form, "btnSpeed").Enabled);
			Assert.False(Ui.Get<ButtonEx>(form, "btnStop").Enabled);
			form.Close();
		}

		[Fact]
		public void StopEndsTheSending()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();
			// Two hundred zeros keep the sending going long enough that Stop arrives while it is
			// still under way.
			Ui.Get<TextBox>(form, "txtMessage").Text = new string('0', 200);

			Ui.Click(form, "mnuActionPlay_Click");
			// Waits up to five seconds for the static sending flag to rise before Stop is pressed,
			// so the test really stops a sending in progress.
			Assert.True(Ui.Pump(() => Sender.sending, 5000));
			Ui.Press(form, "btnStop");

			Assert.True(Ui.WaitWhileSending(form, 5000));
			Assert.True(Ui.Get<ButtonEx>(form, "btnPlay").Enabled);
			form.Close();
		}

		[Fact]
		public void RandomTrainingSendsGroupsOfTheChosenCharacters()
		{
			// Prepare writes 3 groups of 4, so with only X, Y and Z allowed the text must be three
			// four-letter groups, each followed by a space.
			Ui.Prepare("XYZ");
			Form1 form = Ui.Start();
			// Index 1 of the training list is random groups; indexes 2 and 3 pick abbreviations
			// and Q signals, as the theory below uses them.
			Ui.Get<ComboBox>(form, "comboTypeOfTraining").SelectedIndex = 1;

			Ui.Click(form, "mnuActionPlay_Click");
			string text = Ui.Get<TextBox>(form, "txtMessage").Text;
			Assert.Matches("^([XYZ]{4} ){3}$", text);
			Assert.Equal(text, Ui.Sent(form));

			Ui.Click(form, "mnuActionStop_Click");
			Assert.True(Ui.WaitWhileSending(form));
			form.Close();
		}

		[Theory]
		[InlineData(2, "Abbrev.txt")]
		[InlineData(3, "Qsignals.txt")]
		public void TrainingFromAListSendsItsLines(int training, string list)
		{
			Ui.Prepare();
			Form1 form = Ui.Start();
			Ui.Get<ComboBox>(form, "comboTypeOfTraining").SelectedIndex = training;

			Ui.Click(form, "mnuActionPlay_Click");
			string[] words = Ui.Sent(form).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Three words, because the prepared settings ask for 3 groups; each must be a whole
			// line of the chosen data file.
			Assert.Equal(3, words.Length);
			Assert.Subset(File.ReadAllLines(Ui.Folder + list).ToHashSet(), words.ToHashSet());

			Ui.Click(form, "mnuActionStop_Click");
			Assert.True(Ui.WaitWhileSending(form));

			// An empty list leaves nothing to send.
			Ui.Get<System.Collections.ArrayList>(form, training == 2 ? "abbrevs" : "qsignals").Clear();
			string warning = null;
			// The empty list makes Play show a message box instead of sending; Answer reads its
			// text and closes it.
			Ui.Answer(() => Ui.Click(form, "mnuActionPlay_Click"), d => warning = Ui.MessageText(d));
			Assert.Equal("There is no message to send", warning);
			form.Close();
		}

		[Fact]
		public void TextVisibilityFollowsTheChoiceAndTheSending()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();
			TextBox text = Ui.Get<TextBox>(form, "txtMessage");
			ComboBox visibility = Ui.Get<ComboBox>(form, "comboTextVisability");

			// Index 1 hides the text, index 0 shows it, and index 2 keeps it shown until a sending
			// starts, hides it while sending and shows it again afterwards.
			visibility.SelectedIndex = 1;
			Assert.False(text.Visible);
			visibility.SelectedIndex = 0;
			Assert.True(text.Visible);
			visibility.SelectedIndex = 2;
			Assert.True(text.Visible);

			text.Text = "E";
			Ui.Click(form, "mnuActionPlay_Click");
			Assert.False(text.Visible);
			Assert.True(Ui.WaitWhileSending(form));
			Assert.True(text.Visible);
			form.Close();
		}

		[Fact]
		public void ClearEmptiesTheText()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();
			Ui.Get<TextBox>(form, "txtMessage").Text = "CQ";

			Ui.Click(form, "mnuActionClear_Click");
			Assert.Equal("", Ui.Get<TextBox>(form, "txtMessage").Text);
			form.Close();
		}

		[Fact]
		public void SaveWritesTheText()
		{
			// The file is deleted first so that one left by an earlier run cannot make the
			// read-back pass.
			string path = Path.Combine(Path.GetTempPath(), "morsemaster-save.txt");
			File.Delete(path);
			Ui.Prepare();
			Form1 form = Ui.Start();
			Ui.Get<TextBox>(form, "txtMessage").Text = "CQ CQ DE TEST";

			// The save dialog is answered by typing the path and pressing its confirm button,
			// which makes the handler write the text there.
			Ui.Answer(() => Ui.Click(form, "mnuFileSave_Click"), d => Ui.ChooseFile(Ui.Get<SaveFileDialog>(form, "saveFileDialog1"), path));
			Assert.Equal("CQ CQ DE TEST", File.ReadAllText(path));
			form.Close();
		}

		[Fact]
		public void ReadFileLoadsTheText()
		{
			string path = Path.Combine(Path.GetTempPath(), "morsemaster-read.txt");
			File.WriteAllText(path, "QTH PARIS");
			Ui.Prepare();
			Form1 form = Ui.Start();

			Ui.Answer(() => Ui.Click(form, "mnuFileReadFile_Click"), d => Ui.ChooseFile(Ui.Get<OpenFileDialog>(form, "openFileDialog1"), path));
			Assert.Equal("QTH PARIS", Ui.Get<TextBox>(form, "txtMessage").Text);
			form.Close();
		}

		[Fact]
		public void ClosingSavesTextAndChoicesForTheNextStart()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();
			Ui.Get<TextBox>(form, "txtMessage").Text = "MY TEXT";
			Ui.Get<ComboBox>(form, "comboTextVisability").SelectedIndex = 1;
			Ui.Get<ComboBox>(form, "comboTypeOfTraining").SelectedIndex = 3;
			// Closing writes the text and both choices; the second Start must read them back.
			form.Close();

			form = Ui.Start();
			Assert.Equal(1, Ui.Get<ComboBox>(form, "comboTextVisability").SelectedIndex);
			Assert.Equal(3, Ui.Get<ComboBox>(form, "comboTypeOfTraining").SelectedIndex);
			Ui.Get<ComboBox>(form, "comboTypeOfTraining").SelectedIndex = 0;
			Assert.Equal("MY TEXT", Ui.Get<TextBox>(form, "txtMessage").Text);
			form.Close();
		}

		[Fact]
		public void SpeedDialogSetsTheTempoForThisAndTheNextStart()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();

			Ui.Answer(() => Ui.Press(form, "btnSpeed"), d =>
			{
				// Index 0 of the unit list is cpm, so the label must read 100 cpm.
				Ui.Get<ComboBox>(d, "comboWpmCpm").SelectedIndex = 0;
				Ui.Get<NumericUpDown>(d, "scrollTempo").Value = 100;
			});
			Assert.Equal("100 cpm / 700 Hz", Ui.Get<Label>(form, "label1").Text);
			form.Close();

			form = Ui.Start();
			Assert.Equal("100 cpm / 700 Hz", Ui.Get<Label>(form, "label1").Text);
			// The restarted form holds 100 in its speed field, so the dialog's choice was saved as
			// well as shown.
			Assert.Equal(100, Ui.Get<int>(form, "speed"));
			form.Close();
		}

		[Fact]
		public void SoundDialogSetsPitchAndWave()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();

			Ui.Answer(() => Ui.Press(form, "btnSound"), d =>
			{
				Ui.Get<RadioButton>(d, "p900").Checked = true;
				Ui.Get<RadioButton>(d, "wSquare").Checked = true;
				Ui.Get<Button>(d, "btnTry").PerformClick();
			});
			// The speed of 200 cpm comes from Prepare; only the pitch changes.
			Assert.Equal("200 cpm / 900 Hz", Ui.Get<Label>(form, "label1").Text);
			string[] settings = File.ReadAllLines(Ui.Folder + "settings.txt");
			Assert.Equal("900", settings[4]);
			Assert.Equal("True", settings[5]);
			form.Close();
		}

		[Fact]
		public void RandomDialogSetsCharactersAndGroups()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();

			Ui.Answer(() => Ui.Click(form, "mnuSettingsRandom_Click"), d =>
			{
				Ui.Get<CheckBox>(d, "cB").Checked = false;
				Ui.Get<CheckBox>(d, "cs5").Checked = true;
				Ui.Get<NumericUpDown>(d, "scrollCpg").Value = 2;
				Ui.Get<NumericUpDown>(d, "scrollGroups").Value = 6;
			});
			string[] settings = File.ReadAllLines(Ui.Folder + "settings.txt");
			Assert.Equal(new string[] { "6", "2", "AC." }, settings.Skip(6).Take(3).ToArray());
			form.Close();
		}

		[Fact]
		public void MiscDialogSetsMarkerDelayAndWhatIsSaved()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();

			Ui.Answer(() => Ui.Click(form, "mnuSettingsMisc_Click"), d =>
			{
				Ui.Get<RadioButton>(d, "radioMarker").Checked = true;
				Ui.Get<NumericUpDown>(d, "scrollDelay").Value = 5;
				Ui.Get<CheckBox>(d, "checkSaveUserText").Checked = false;
			});
			string[] settings = File.ReadAllLines(Ui.Folder + "settings.txt");
			Assert.Equal(new string[] { "5", "True", "False", "True" }, settings.Skip(9).ToArray());
			form.Close();
		}

		[Fact]
		public void AboutShowsTheAboutBox()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();

			string text = null;
			Ui.Answer(() => Ui.Click(form, "mnuHelpAbout_Click"), d => text = d.Text + ": " + Ui.MessageText(d));
			Assert.StartsWith("About MorseMaster: MorseMaster 1.1", text);
			form.Close();
		}

		[Fact]
		public void MorseAlphabetListsTheSignsAndPlaysTheSelectedOne()
		{
			Ui.Prepare();
			Form1 form = Ui.Start();

			int rows = 0;
			double ratio = 0;
			Ui.Answer(() => Ui.Click(form, "mnuHelpMorse_Click"), d =>
			{
				ListView list = Ui.Get<ListView>(d, "listView1");
				rows = list.Items.Count;
				// Selecting an item plays its sign before Selected returns, so timing the
				// assignment measures how long the sign lasts.
				DateTime start = DateTime.Now;
				list.Items[4].Selected = true;
				TimeSpan e = DateTime.Now - start;
				list.Items[4].Selected = false;
				start = DateTime.Now;
				list.Items[41].Selected = true;
				TimeSpan zero = DateTime.Now - start;
				ratio = zero.TotalMilliseconds / e.TotalMilliseconds;
			});
			Assert.Equal(56, rows);
			// "E" is one dot and a pause of three, "0" five dashes: 22 units against 4.
			Assert.InRange(ratio, 3, 8);
			form.Close();
		}
	}
}
