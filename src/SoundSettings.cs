/*
 * Dialog for picking one of three tone pitches and a sine or square wave, starting from the values
 * passed to the constructor. The Load handler copies the pitch and square fields onto the radio
 * buttons, replacing the designer defaults. The Closing handler copies the selection back, so the
 * caller reads the public fields after the dialog closes. Try plays the WAV file named by the
 * current selection, using the same naming as Sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

namespace MorseMaster
{
	/// <summary>
	/// Dialog for choosing the tone pitch and wave form.
	/// </summary>
	public class SoundSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read by the caller after the dialog closes; once Closing has run it is always 500, 700
		/// or 900.
		/// </summary>
		public int pitch;
		public bool square;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton p500;
		private System.Windows.Forms.RadioButton p700;
		private System.Windows.Forms.RadioButton p900;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton wSine;
		private System.Windows.Forms.RadioButton wSquare;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnTry;
		private System.Windows.Forms.Panel panel2;
		
		/// <summary>
		/// The fields are set after InitializeComponent but before the form loads, so Load sees the
		/// values passed in.
		/// </summary>
		public SoundSettings( int pitch, bool square )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.pitch = pitch;
			this.square = square;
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
			this.p500 = new System.Windows.Forms.RadioButton();
			this.p700 = new System.Windows.Forms.RadioButton();
			this.p900 = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.wSine = new System.Windows.Forms.RadioButton();
			this.wSquare = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.btnTry = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.Text = "Pitch:";
			// 
			// p500
			// 
			this.p500.Location = new System.Drawing.Point(8, 32);
			this.p500.Size = new System.Drawing.Size(72, 16);
			this.p500.Text = "500 Hz";
			// 
			// p700
			// 
			this.p700.Checked = true;
			this.p700.Location = new System.Drawing.Point(88, 32);
			this.p700.Size = new System.Drawing.Size(72, 16);
			this.p700.Text = "700 Hz";
			// 
			// p900
			// 
			this.p900.Location = new System.Drawing.Point(168, 32);
			this.p900.Size = new System.Drawing.Size(72, 16);
			this.p900.Text = "900 Hz";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.Text = "Wave:";
			// 
			// wSine
			// 
			this.wSine.Checked = true;
			this.wSine.Location = new System.Drawing.Point(8, 8);
			this.wSine.Size = new System.Drawing.Size(112, 16);
			this.wSine.Text = "Sine";
			// 
			// wSquare
			// 
			this.wSquare.Location = new System.Drawing.Point(88, 8);
			this.wSquare.Size = new System.Drawing.Size(112, 16);
			this.wSquare.Text = "Square";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Location = new System.Drawing.Point(8, 152);
			this.panel1.Size = new System.Drawing.Size(224, 112);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Size = new System.Drawing.Size(208, 40);
			this.label4.Text = "Wave is the type of wave used. Sine waves are smooth sounding and square waves are" +
				" a bit rougher.";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Size = new System.Drawing.Size(208, 40);
			this.label3.Text = "Pitch is the frequency that you will hear in your speaker or your head phones. Se" +
				"lect one that sounds pleasant to you.";
			// 
			// btnTry
			// 
			this.btnTry.Location = new System.Drawing.Point(8, 120);
			this.btnTry.Size = new System.Drawing.Size(64, 24);
			this.btnTry.Text = "Try";
			this.btnTry.Click += new System.EventHandler(this.btnTry_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.wSquare);
			this.panel2.Controls.Add(this.wSine);
			this.panel2.Location = new System.Drawing.Point(0, 80);
			this.panel2.Size = new System.Drawing.Size(232, 32);
			// 
			// SoundSettings
			// 
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.btnTry);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.p900);
			this.Controls.Add(this.p700);
			this.Controls.Add(this.p500);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Text = "Sound settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SoundSettings_Closing);
			this.Load += new System.EventHandler(this.SoundSettings_Load);
		}
		#endregion

		/// <summary>
		/// Builds the file name from the radio buttons rather than the pitch and square fields, so
		/// an unsaved choice can be heard.
		/// </summary>
		private void btnTry_Click(object sender, System.EventArgs e)
		{
			string waveForm = "";
			if( p500.Checked ) {
				waveForm += "500";
			}
			else if( p700.Checked ) {
				waveForm += "700";
			}
			else {
				waveForm += "900";
			}
			if( wSquare.Checked ) {
				waveForm += "sq";
			}
			waveForm += "hz.wav";
			SoundPlayer sp = new SoundPlayer("\\Program Files\\MorseMaster\\"+waveForm);
			sp.Play();
		}

		private void SoundSettings_Load(object sender, System.EventArgs e)
		{
			// Any pitch other than 500 or 700 selects 900.
			if (pitch == 500) {
				p500.Checked = true;
			} else if (pitch == 700) {
				p700.Checked = true;
			} else {
				p900.Checked = true;
			}
			if (square == true) {
				wSquare.Checked = true;
			} else {
				wSine.Checked = true;
			}
		}

		private void SoundSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{			
			if (p500.Checked == true) {
				pitch = 500;
			} else if (p700.Checked == true) {
				pitch = 700;
			} else {
				pitch = 900;
			}
			square = false;
			if (wSquare.Checked == true) {
				square = true;
			}
		}
	}
}
