/*
 * Carries four send and exit settings into and out of a dialog. The constructor stores the
 * caller's values in public fields. The Load handler copies those fields into the controls. The
 * Closing handler copies the controls back into the same fields. The caller should read marker,
 * delay, saveText and saveTrainingSettings once the dialog has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace MorseMaster
{
	/// <summary>
	/// Summary description for MiscSettings.
	/// </summary>
	public class MiscSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioBeginning;
		private System.Windows.Forms.RadioButton radioMarker;
		private System.Windows.Forms.NumericUpDown scrollDelay;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// True means send from the marker, false means send from the beginning.
		/// </summary>
		public bool marker;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox checkSaveUserText;
		private System.Windows.Forms.CheckBox checkSaveTrainingSettings;
		public int delay;
		public bool saveText;
		public bool saveTrainingSettings;

		public MiscSettings(bool marker, int delay, bool saveText, bool saveTrainingSettings)
		{
			InitializeComponent();
			this.saveTrainingSettings = saveTrainingSettings;
			this.saveText = saveText;
			this.marker = marker;
			this.delay = delay;
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.radioBeginning = new System.Windows.Forms.RadioButton();
			this.radioMarker = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.scrollDelay = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label5 = new System.Windows.Forms.Label();
			this.checkSaveUserText = new System.Windows.Forms.CheckBox();
			this.checkSaveTrainingSettings = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Size = new System.Drawing.Size(224, 32);
			this.label1.Text = "If no text is selected, what should be done?";
			// 
			// radioBeginning
			// 
			this.radioBeginning.Checked = true;
			this.radioBeginning.Location = new System.Drawing.Point(24, 48);
			this.radioBeginning.Size = new System.Drawing.Size(224, 16);
			this.radioBeginning.Text = "Send from the beginning";
			// 
			// radioMarker
			// 
			this.radioMarker.Location = new System.Drawing.Point(24, 64);
			this.radioMarker.Size = new System.Drawing.Size(224, 16);
			this.radioMarker.Text = "Send from marker";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 88);
			this.label2.Size = new System.Drawing.Size(224, 16);
			this.label2.Text = "Delay before transmission begins";
			// 
			// scrollDelay
			// 
			this.scrollDelay.Location = new System.Drawing.Point(24, 104);
			this.scrollDelay.Maximum = new System.Decimal(new int[] {
																		10,
																		0,
																		0,
																		0});
			this.scrollDelay.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.scrollDelay.Size = new System.Drawing.Size(72, 20);
			this.scrollDelay.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(104, 106);
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.Text = "seconds";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 128);
			this.label4.Size = new System.Drawing.Size(208, 56);
			this.label4.Text = "(NOTE: There will be two short beeps to \"warm up\" the speakers during the delay)";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 176);
			this.label5.Size = new System.Drawing.Size(224, 16);
			this.label5.Text = "When exiting MorseMaster";
			// 
			// checkSaveUserText
			// 
			this.checkSaveUserText.Location = new System.Drawing.Point(24, 192);
			this.checkSaveUserText.Size = new System.Drawing.Size(208, 16);
			this.checkSaveUserText.Text = "Save \'user text\'";
			// 
			// checkSaveTrainingSettings
			// 
			this.checkSaveTrainingSettings.Location = new System.Drawing.Point(24, 208);
			this.checkSaveTrainingSettings.Size = new System.Drawing.Size(208, 16);
			this.checkSaveTrainingSettings.Text = "Save training settings";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 224);
			this.label6.Size = new System.Drawing.Size(224, 32);
			this.label6.Text = "All other settings are saved automatically in the licenced version";
			// 
			// MiscSettings
			// 
			this.Controls.Add(this.label6);
			this.Controls.Add(this.checkSaveTrainingSettings);
			this.Controls.Add(this.checkSaveUserText);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.scrollDelay);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.radioMarker);
			this.Controls.Add(this.radioBeginning);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Misc settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MiscSettings_Closing);
			this.Load += new System.EventHandler(this.MiscSettings_Load);

		}
		#endregion

		/// <summary>
		/// When marker is false nothing is changed, so the designer's default of radioBeginning
		/// being checked stands.
		/// </summary>
		private void MiscSettings_Load(object sender, System.EventArgs e)
		{
			if(marker)
			{
				radioMarker.Checked = true;
			}

			// scrollDelay only accepts 1 to 10, so a delay outside that range shows as the nearest
			// of them.
			scrollDelay.Value = Math.Min(Math.Max(delay, scrollDelay.Minimum), scrollDelay.Maximum);
			checkSaveTrainingSettings.Checked = saveTrainingSettings;
			checkSaveUserText.Checked = saveText;
		}

		private void MiscSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This runs however the dialog closes, so the fields always hold the controls' final
			// state, even when the user did not confirm.
			marker = radioMarker.Checked;
			delay = (int)scrollDelay.Value;
			saveText = checkSaveUserText.Checked;
			saveTrainingSettings = checkSaveTrainingSettings.Checked;
		}
	}
}
