/*
 * Checks the rules beneath the jobs one at a time, mostly on Sender and the settings dialogs built
 * directly, without Form1's menus. Sender's timings are read from its fields and measured with a
 * stopwatch; the dialogs are shown and closed at once, and their public fields are read after
 * Close. Tests that need Form1 use Ui.Prepare and Ui.Start as the job tests do.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MorseMaster.Tests
{
	/// <summary>The rules the jobs rest on: durations, sendable characters, what Play sends,
	/// the speed dialog's units and coupling, what is saved, and the dialogs' round trips.</summary>
	public class RuleTests
	{
		/// <summary>
		/// Speed and tempo vary between tests; the last argument false leaves out the warm-up that
		/// WarmUpNeedsNoDelay turns on.
		/// </summary>
		static Sender NewSender(int speed, int tempo)
		{
			return new Sender(null, false, speed, tempo, 700, 0, false, false);
		}

		[Fact]
		public void DurationsFollowSpeedAndStretchPausesToTheTempo()
		{
			// At 100 cpm, 20 words of PARIS a minute, one unit lasts 60 ms; a dash is three units,
			// and a pause stays one unit while tempo equals speed.
			Sender same = NewSender(100, 100);
			Assert.Equal(60, Ui.Get<int>(same, "shortDuration"));
			Assert.Equal(180, Ui.Get<int>(same, "longDuration"));
			Assert.Equal(60, Ui.Get<int>(same, "pauseDuration"));

			// PARIS takes 31 units of signs and 19 of pauses; at 58 cpm it lasts 60000 / 11.6 ms.
			Sender slower = NewSender(100, 58);
			int paris = 31 * Ui.Get<int>(slower, "shortDuration") + 19 * Ui.Get<int>(slower, "pauseDuration");
			// Integer durations can each be rounded down, losing under one ms on each of the 19
			// pause units, hence the lower bound.
			Assert.InRange(paris, 60000 / 11.6 - 19, 60000 / 11.6);

			// sendParis plays those 31 units, three between each two letters and three after them.
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			same.sendParis(30);
			// With a 30 ms unit, 31 + 4 × 3 + 3 = 46 units last 1380 ms; the upper bound allows
			// four units of overhead.
			Assert.InRange(watch.ElapsedMilliseconds, 46 * 30, 50 * 30);
		}

		[Fact]
		public void WarmUpNeedsNoDelay()
		{
			Sender s = new Sender(null, false, 100, 100, 700, 0, false, true);
			s.setMessage("E".ToCharArray());
			// send returns only after the whole message, so the flag must already be down when it
			// does.
			s.send();
			Assert.False(Sender.sending);
		}

		[Fact]
		public void LineBreaksBecomeOneSpaceAndOtherCharactersAreIllegal()
		{
			Sender s = NewSender(100, 100);
			char[] message = "ab\r\nÉ, 73?".ToCharArray();
			s.setMessage(message);
			Assert.False(s.hasIllegalChars());
			// setMessage rewrites the array in place with its length kept: the CR becomes a space
			// and the LF a '%'; lower case, É, the comma, digits and '?' count as sendable.
			Assert.Equal("ab %É, 73?", new string(message));

			s.setMessage("SOS*".ToCharArray());
			Assert.True(s.hasIllegalChars());
		}

		[Fact]
		public void PlaySendsTheSelectionOrFromTheMarkerAndWarnsOfWhatItCannotSend()
		{
			Ui.Prepare(marker: true);
			Form1 form = Ui.Start();
			TextBox text = Ui.Get<TextBox>(form, "txtMessage");
			text.Text = "CQ DE TEST";

			// A selection sends only its own characters, here DE.
			text.Select(3, 2);
			Ui.Click(form, "mnuActionPlay_Click");
			Assert.Equal("DE", Ui.Sent(form));
			Assert.True(Ui.WaitWhileSending(form));

			// With no selection and the marker on, sending runs from the caret to the end.
			text.Select(6, 0);
			Ui.Click(form, "mnuActionPlay_Click");
			Assert.Equal("TEST", Ui.Sent(form));
			Assert.True(Ui.WaitWhileSending(form));

			string warning = null;
			text.Text = "E*";
			Ui.Answer(() => Ui.Click(form, "mnuActionPlay_Click"), d => warning = Ui.MessageText(d));
			// Unsendable characters bring a warning, yet the sending still goes ahead and must be
			// waited for.
			Assert.StartsWith("There are unsendable characters", warning);
			Assert.True(Ui.WaitWhileSending(form));

			text.Text = "";
			Ui.Answer(() => Ui.Click(form, "mnuActionPlay_Click"), d => warning = Ui.MessageText(d));
			Assert.Equal("There is no message to send", warning);
			// An empty text warns and leaves Play enabled, because no sending started.
			Assert.True(Ui.Get<MenuItem>(form, "mnuActionPlay").Enabled);
			form.Close();
		}

		[Fact]
		public void SpeedSwitchesBetweenCpmAndWpm()
		{
			SpeedSettings dialog = new SpeedSettings(true, false, 80, 60);
			dialog.Show();
			NumericUpDown tempo = Ui.Get<NumericUpDown>(dialog, "scrollTempo");
			NumericUpDown speed = Ui.Get<NumericUpDown>(dialog, "scrollSpeed");
			ComboBox unit = Ui.Get<ComboBox>(dialog, "comboWpmCpm");

			// Switching to wpm divides both values by five (60 to 12, 80 to 16); switching back
			// multiplies them again.
			unit.SelectedIndex = 1;
			Assert.Equal(new decimal[] { 12, 16 }, new decimal[] { tempo.Value, speed.Value });
			unit.SelectedIndex = 0;
			Assert.Equal(new decimal[] { 60, 80 }, new decimal[] { tempo.Value, speed.Value });
			unit.SelectedIndex = 1;
			dialog.Close();

			// The unit left chosen is reported, but tempo and speed come back in cpm whatever the
			// unit.
			Assert.False(dialog.cpm);
			Assert.Equal(60, dialog.tempo);
			Assert.Equal(80, dialog.speed);
		}

		[Fact]
		public void CoupledSpeedFollowsTheTable()
		{
			SpeedSettings dialog = new SpeedSettings(true, true, 60, 60);
			dialog.Show();
			NumericUpDown tempo = Ui.Get<NumericUpDown>(dialog, "scrollTempo");
			NumericUpDown speed = Ui.Get<NumericUpDown>(dialog, "scrollSpeed");

			// With coupling on, setting the tempo sets the speed from a table: equal at 75 and
			// rising as the tempo falls, to 80 at a tempo of 30.
			foreach (int[] pair in new int[][] { new int[] { 75, 75 }, new int[] { 55, 65 }, new int[] { 44, 73 }, new int[] { 30, 80 } })
			{
				tempo.Value = pair[0];
				Assert.Equal(pair[1], (int)speed.Value);
			}
			Ui.Get<ComboBox>(dialog, "comboWpmCpm").SelectedIndex = 1;
			// In wpm the same coupling holds divided by five: 30 and 80 cpm read 6 and 16, and a
			// tempo of 9 gives 14.
			Assert.Equal(new decimal[] { 6, 16 }, new decimal[] { tempo.Value, speed.Value });
			tempo.Value = 9;
			Assert.Equal(14, (int)speed.Value);
			dialog.Close();
		}

		[Fact]
		public void ClosingLeavesTheUserTextAloneWhenItIsNotToBeSaved()
		{
			Ui.Prepare(saveText: false);
			Form1 form = Ui.Start();
			Ui.Get<TextBox>(form, "txtMessage").Text = "NOT KEPT";
			form.Close();

			// With saving off, no usertext.txt is written, but gui.txt still is.
			Assert.False(File.Exists(Ui.Folder + "usertext.txt"));
			Assert.True(File.Exists(Ui.Folder + "gui.txt"));
		}

		[Fact]
		public void RandomSettingsKeepTheSendableCharactersInTheirOrder()
		{
			RandomSettings dialog = new RandomSettings(3, 7, "zÉ1(@x*");
			dialog.Show();
			dialog.Close();

			// Each sendable character comes back upper-cased in the dialog's own order, not the
			// input's, and the '*' is dropped.
			Assert.Equal("XZ1É(@", dialog.chars);
			Assert.Equal(3, dialog.charPerGroup);
			Assert.Equal(7, dialog.groups);
		}

		[Fact]
		public void MiscSettingsComeBackAsTheyWent()
		{
			MiscSettings dialog = new MiscSettings(true, 7, false, true);
			dialog.Show();
			dialog.Close();

			Assert.True(dialog.marker);
			Assert.Equal(7, dialog.delay);
			Assert.False(dialog.saveText);
			Assert.True(dialog.saveTrainingSettings);

			// No delay, as settings.txt may hold, opens the dialog at its shortest delay.
			dialog = new MiscSettings(false, 0, true, true);
			dialog.Show();
			dialog.Close();
			Assert.Equal(1, dialog.delay);
		}
	}
}
