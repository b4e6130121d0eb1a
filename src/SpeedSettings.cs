/*
 * Shows a fixed dialog where the user sets a Morse tempo and a per-character speed, in characters
 * or words per minute, and hands the result back through public fields that the caller reads after
 * the form closes. The constructor takes values in characters per minute, sets the spinner ranges
 * for the chosen unit, and relies on the change handlers firing while it fills the controls. The
 * handlers keep speed at or above tempo, recompute speed from tempo when coupling is on, and scale
 * both spinners by five when the unit changes. A shared flag tells a unit switch apart from a user
 * edit. On closing, the spinners are read back and converted to characters per minute.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MorseMaster
{
	/// <summary>
	/// Summary description for SpeedSettings.
	/// </summary>
	public class SpeedSettings : System.Windows.Forms.Form
	{
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.Label label2;
      private System.Windows.Forms.NumericUpDown scrollTempo;
      private System.Windows.Forms.NumericUpDown scrollSpeed;
      private System.Windows.Forms.CheckBox checkCouple;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.MainMenu mainMenu1;
      private System.Windows.Forms.Label label3;
      private System.Windows.Forms.Label label4;
      private System.Windows.Forms.Label label5;
      private System.Windows.Forms.ComboBox comboWpmCpm;

      /// <summary>
      /// True only while comboWpmCpm_SelectedIndexChanged runs, so that scrollTempo_ValueChanged
      /// scales speed by five instead of applying the speed-at-least-tempo rule.
      /// </summary>
      private bool changing = false;

      /// <summary>
      /// Unit currently shown in the spinners; the combo handler compares against it to decide
      /// whether a conversion is needed.
      /// </summary>
      public bool cpm = true;
      public bool couple;
      /// <summary>
      /// Both hold characters per minute on input and on output, whatever unit the dialog shows.
      /// </summary>
      public int speed;
      public int tempo;

      /// <summary>
      /// The values must fit the spinner range for the mode (30 to 200 cpm, or 30 to 200 divided by
      /// five in wpm), or NumericUpDown throws when Value is assigned.
      /// </summary>
      public SpeedSettings(bool cpm, bool couple, int speed, int tempo)
      {
         InitializeComponent();

         // Storing cpm before SelectedIndex is set means the combo handler sees no unit change and
         // only toggles the changing flag.
         this.cpm = cpm;
         this.couple = couple;
         this.speed = speed;
         this.tempo = tempo;

         if (cpm)
         {
            scrollSpeed.Minimum = 30;
            scrollTempo.Minimum = 30;
            scrollSpeed.Maximum = 200;
            scrollTempo.Maximum = 200;
            comboWpmCpm.SelectedIndex = 0;
            // Tempo is set first; scrollTempo_ValueChanged may raise speed, and the speed
            // assignment then triggers scrollSpeed_ValueChanged, which may lower tempo.
            scrollTempo.Value = tempo;
            scrollSpeed.Value = speed;
         }
         else
         {
            scrollSpeed.Minimum = 6;
            scrollTempo.Minimum = 6;
            scrollSpeed.Maximum = 40;
            scrollTempo.Maximum = 40;
            comboWpmCpm.SelectedIndex = 1;
            // Integer division truncates: 53 cpm shows as 10 wpm.
            scrollTempo.Value = tempo/5;
            scrollSpeed.Value = speed/5;
         }

         // This is set last; if it turns the box on, checkCouple_CheckStateChanged disables the
         // speed spinner and replaces the passed speed with the fixSpeed result.
         checkCouple.Checked = couple;
      }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.label1 = new System.Windows.Forms.Label();
         this.scrollTempo = new System.Windows.Forms.NumericUpDown();
         this.scrollSpeed = new System.Windows.Forms.NumericUpDown();
         this.label2 = new System.Windows.Forms.Label();
         this.comboWpmCpm = new System.Windows.Forms.ComboBox();
         this.checkCouple = new System.Windows.Forms.CheckBox();
         this.panel1 = new System.Windows.Forms.Panel();
         this.label5 = new System.Windows.Forms.Label();
         this.label4 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.mainMenu1 = new System.Windows.Forms.MainMenu();
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(8, 10);
         this.label1.Size = new System.Drawing.Size(80, 16);
         this.label1.Text = "Tempo:";
         // 
         // scrollTempo
         // 
         this.scrollTempo.Location = new System.Drawing.Point(56, 8);
         this.scrollTempo.Maximum = new decimal(new int[] {
                                                             200,
                                                             0,
                                                             0,
                                                             0});
         this.scrollTempo.Minimum = new decimal(new int[] {
                                                             30,
                                                             0,
                                                             0,
                                                             0});
         this.scrollTempo.Size = new System.Drawing.Size(64, 20);
         this.scrollTempo.Value = new decimal(new int[] {
                                                           30,
                                                           0,
                                                           0,
                                                           0});
         this.scrollTempo.ValueChanged += new System.EventHandler(this.scrollTempo_ValueChanged);
         // 
         // scrollSpeed
         // 
         this.scrollSpeed.Location = new System.Drawing.Point(56, 32);
         this.scrollSpeed.Maximum = new decimal(new int[] {
                                                             200,
                                                             0,
                                                             0,
                                                             0});
         this.scrollSpeed.Minimum = new decimal(new int[] {
                                                             30,
                                                             0,
                                                             0,
                                                             0});
         this.scrollSpeed.Size = new System.Drawing.Size(64, 20);
         this.scrollSpeed.Value = new decimal(new int[] {
                                                           30,
                                                           0,
                                                           0,
                                                           0});
         this.scrollSpeed.ValueChanged += new System.EventHandler(this.scrollSpeed_ValueChanged);
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(8, 34);
         this.label2.Size = new System.Drawing.Size(80, 16);
         this.label2.Text = "Speed:";
         // 
         // comboWpmCpm
         // 
         this.comboWpmCpm.Items.Add("char. per min.");
         this.comboWpmCpm.Items.Add("words per min.");
         this.comboWpmCpm.Location = new System.Drawing.Point(128, 20);
         this.comboWpmCpm.Size = new System.Drawing.Size(104, 21);
         this.comboWpmCpm.SelectedIndexChanged += new System.EventHandler(this.comboWpmCpm_SelectedIndexChanged);
         // 
         // checkCouple
         // 
         this.checkCouple.Location = new System.Drawing.Point(24, 64);
         this.checkCouple.Size = new System.Drawing.Size(200, 16);
         this.checkCouple.Text = "Couple speed to tempo";
         this.checkCouple.CheckStateChanged += new System.EventHandler(this.checkCouple_CheckStateChanged);
         // 
         // panel1
         // 
         this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
         this.panel1.Controls.Add(this.label5);
         this.panel1.Controls.Add(this.label4);
         this.panel1.Controls.Add(this.label3);
         this.panel1.Location = new System.Drawing.Point(8, 88);
         this.panel1.Size = new System.Drawing.Size(224, 176);
         // 
         // label5
         // 
         this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
         this.label5.Location = new System.Drawing.Point(8, 104);
         this.label5.Size = new System.Drawing.Size(208, 64);
         this.label5.Text = "Select the option 'Couple speed to tempo' to get values that match each other (e" +
            "specially at low tempos). Un-select this option to set the parameters yourself.";
         // 
         // label4
         // 
         this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
         this.label4.Location = new System.Drawing.Point(8, 56);
         this.label4.Size = new System.Drawing.Size(208, 40);
         this.label4.Text = "Speed is the speed of each individual character, i.e. if speed is 60 then each ch" +
            "aracter will be sent using this speed.";
         // 
         // label3
         // 
         this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
         this.label3.Location = new System.Drawing.Point(8, 8);
         this.label3.Size = new System.Drawing.Size(208, 40);
         this.label3.Text = "Tempo is the rate at which characters are sent, i.e. if tempo is 60 cpm then 60 " +
            "characters will be sent per minute.";
         // 
         // SpeedSettings
         // 
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Controls.Add(this.panel1);
         this.Controls.Add(this.checkCouple);
         this.Controls.Add(this.comboWpmCpm);
         this.Controls.Add(this.scrollSpeed);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.scrollTempo);
         this.Controls.Add(this.label1);
         this.MaximizeBox = false;
         this.Menu = this.mainMenu1;
         this.MinimizeBox = false;
         this.Text = "Speed settings";
         this.Closing += new System.ComponentModel.CancelEventHandler(this.SpeedSettings_Closing);
         this.Load += new System.EventHandler(this.SpeedSettings_Load);
      }
        

      private void SpeedSettings_Load(object sender, System.EventArgs e)
      {	
      }

      /// <summary>
      /// Derives speed from tempo for coupled mode and always yields speed at or above tempo, so
      /// setting speed never pulls tempo down through scrollSpeed_ValueChanged. Tempos with no
      /// matching case leave speed unchanged.
      /// </summary>
      private void fixSpeed()
      {
         if (comboWpmCpm.SelectedIndex == 0)
         {
            if (scrollTempo.Value >= new Decimal(60))
            {
               scrollSpeed.Value = scrollTempo.Value;
            }

            else if (scrollTempo.Value >= new Decimal(50))
            {
               // Between 50 and 59 cpm, speed falls as tempo rises: 55 gives 65, and 59 gives 61.
               scrollSpeed.Value = new Decimal(120) - scrollTempo.Value;
            }

            else
            {
               // Below 50 cpm, speed rises by one for every two cpm of lower tempo, from 70 at 49
               // to 80 at 30.
               switch ((int)scrollTempo.Value)
               {
                  case 49:
                     scrollSpeed.Value = 70;
                     break;
                  case 47:
                  case 48:
                     scrollSpeed.Value = 71;
                     break;
                  case 45:
                  case 46:
                     scrollSpeed.Value = 72;
                     break;
                  case 43:
                  case 44:
                     scrollSpeed.Value = 73;
                     break;
                  case 41:
                  case 42:
                     scrollSpeed.Value = 74;
                     break;
                  case 39:
                  case 40:
                     scrollSpeed.Value = 75;
                     break;
                  case 37:
                  case 38:
                     scrollSpeed.Value = 76;
                     break;
                  case 35:
                  case 36:
                     scrollSpeed.Value = 77;
                     break;
                  case 33:
                  case 34:
                     scrollSpeed.Value = 78;
                     break;
                  case 31:
                  case 32:
                     scrollSpeed.Value = 79;
                     break;
                  case 30:
                     scrollSpeed.Value = 80;
                     break;
               }
            }
         } 

         else
         {
            if (scrollTempo.Value >= new Decimal(12))
            {
               scrollSpeed.Value = scrollTempo.Value;
            }

            else
            {
               // The wpm table runs from 13 at 11 wpm up to 16 at 6 wpm.
               switch ((int)scrollTempo.Value)
               {
                  case 11: 
                     scrollSpeed.Value = 13;
                     break;
                  case 9:
                  case 10:
                     scrollSpeed.Value = 14;
                     break;
                  case 7:
                  case 8:
                     scrollSpeed.Value = 15;
                     break;
                  case 6:
                     scrollSpeed.Value = 16;
                     break;

               }
            }
         }
      }

      /// <summary>
      /// Uncoupled user edits raise speed to match tempo. When coupled, speed is recomputed
      /// instead. During an uncoupled unit switch, speed is scaled to follow the tempo that was
      /// just converted.
      /// </summary>
      private void scrollTempo_ValueChanged(object sender, System.EventArgs e)
      {
         if (checkCouple.Checked == false && changing == false)
         {
            if ((int)scrollTempo.Value > (int)scrollSpeed.Value)
            {
               scrollSpeed.Value = scrollTempo.Value;
            }
         }
         else 
         {
            if (checkCouple.Checked == true)
            {
               fixSpeed();
               changing = false;
            }
            else if (changing == true)
            {
               // cpm has already been flipped by the combo handler, so true means the switch was
               // to cpm and speed is multiplied. For example, tempo 10 wpm with speed 12 wpm
               // becomes 50 and 60 cpm.
               if (cpm == true)
               {
                  scrollSpeed.Value = scrollSpeed.Value * 5;
               }
               else 
               {
                  scrollSpeed.Value = ((int)scrollSpeed.Value)/5;
               }
               changing = false;
            }

         }
      }

      /// <summary>
      /// Keeps tempo at or below speed when the user lowers speed.
      /// </summary>
      private void scrollSpeed_ValueChanged(object sender, System.EventArgs e)
      {
         if ((int)scrollSpeed.Value < (int)scrollTempo.Value)
         {
            scrollTempo.Value = scrollSpeed.Value;
         }
      }

      /// <summary>
      /// While coupled, speed is not editable and is recomputed immediately from the current tempo.
      /// </summary>
      private void checkCouple_CheckStateChanged(object sender, System.EventArgs e)
      {	
         if (checkCouple.Checked == true)
         {
            scrollSpeed.Enabled = false;
            fixSpeed();
         }
         else
         {
            scrollSpeed.Enabled = true;
         }
      }

      /// <summary>
      /// Converts tempo between units. The tempo ValueChanged handler then scales or recomputes
      /// speed, depending on coupling.
      /// </summary>
      private void comboWpmCpm_SelectedIndexChanged(object sender, System.EventArgs e)
      {
         changing = true;
         if (comboWpmCpm.SelectedIndex == 0)  // Changing to cpm.
         {
            if (cpm != true)
            {
               cpm = true;

               int inter = (int)scrollTempo.Value;
               // The ranges are widened first because the converted value lies outside the old
               // unit's range (for example 10 wpm becomes 50 cpm), and NumericUpDown throws on
               // out-of-range values.
               scrollSpeed.Minimum = 0;
               scrollTempo.Minimum = 0;
               scrollSpeed.Maximum = 2000;
               scrollTempo.Maximum = 2000;
             
               scrollTempo.Value = 5 * inter;

               // Narrowing happens only after both spinners hold converted values, which fall
               // inside the new range.
               scrollSpeed.Minimum = 30;
               scrollTempo.Minimum = 30;
               scrollSpeed.Maximum = 200;
               scrollTempo.Maximum = 200;
            }
         }
         else if (comboWpmCpm.SelectedIndex == 1) // Changing from cpm to wpm.
         {
            if (cpm == true)
            {
               cpm = false;
               
               int inter = (int)scrollTempo.Value;
               scrollSpeed.Minimum = 0;
               scrollTempo.Minimum = 0;
               scrollSpeed.Maximum = 2000;
               scrollTempo.Maximum = 2000;
             
               scrollTempo.Value = inter / 5;

               scrollSpeed.Minimum = 6;
               scrollTempo.Minimum = 6;
               scrollSpeed.Maximum = 40;
               scrollTempo.Maximum = 40;
            }
         }
         // Reset here as well, because ValueChanged does not fire when the mode did not change or
         // the value stayed the same.
         changing = false;
      }

      /// <summary>
      /// Fills the public fields from the controls when the dialog closes, converting wpm to cpm by
      /// multiplying by five.
      /// </summary>
      private void SpeedSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         cpm = (comboWpmCpm.SelectedIndex == 0); 
         couple = checkCouple.Checked;
        
         if (cpm == true)
         {
            // In demo mode, tempo is clamped to 50 to 80 cpm. When coupled, speed takes the
            // fixSpeed value for the clamped tempo. Otherwise the spinner speed is kept only if it
            // exceeds the new tempo.
            if (Version.version() == "demo")
            {
               if ((int)scrollTempo.Value < 50)
               {
				  MessageBox.Show("This is the demo version of MorseMaster. It only supports tempo between 50 and 80 cpm.\n\nTempo will be set to 50 cpm.", "Demo", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                  tempo = 50;
                  if (checkCouple.Checked == true)
                  {
                     // 70 is what fixSpeed gives at 50 cpm (120 - 50).
                     speed = 70;
                  } 
                  else
                  {
                     if ((int)scrollSpeed.Value > tempo)
                     {
                        speed = (int) scrollSpeed.Value;
                     }
                     else 
                     {
                        speed = tempo;
                     }
                  }
                  
               }
               else if ((int)scrollTempo.Value > 80)
               {
                  MessageBox.Show("This is the demo version of MorseMaster. It only supports tempo between 50 and 80 cpm.\n\nTempo will be set to 80 cpm.", "Demo", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                  tempo = 80;
                  if (checkCouple.Checked == true)
                  {
                     speed = 80;
                  } 
                  else
                  {
                     if ((int)scrollSpeed.Value > tempo)
                     {
                        speed = (int) scrollSpeed.Value;
                     }
                     else 
                     {
                        speed = tempo;
                     }
                  }
               }
				else
				{
					speed = (int)scrollSpeed.Value;
					tempo = (int)scrollTempo.Value;
				}
            }
            else
            {
               speed = (int) scrollSpeed.Value;
               tempo = (int) scrollTempo.Value;
            }
         }

         else
         {
            if (Version.version() == "demo")
            {
               if ((int)scrollTempo.Value < 10)
               {
                  MessageBox.Show("This is the demo version of MorseMaster. It only supports tempo between 10 and 16 wpm.\n\nTempo will be set to 10 wpm.", "Demo", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                  // tempo is stored in cpm, so 50 here is the 10 wpm shown in the message, and 80
                  // below is 16 wpm.
                  tempo = 50;
                  if (checkCouple.Checked == true)
                  {
                     speed = 70;
                  } 
                  else
                  {
                     // Speed is scaled to cpm before it is compared with the cpm tempo.
                     if ((int)scrollSpeed.Value * 5 > tempo)
                     {
                        speed = (int) scrollSpeed.Value * 5;
                     }
                     else 
                     {
                        speed = tempo;
                     }
                  }
               }
               else if ((int)scrollTempo.Value > 16)
               {
                  MessageBox.Show("This is the demo version of MorseMaster. It only supports tempo between 10 and 16 wpm.\n\nTempo will be set to 16 wpm.", "Demo", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                  tempo = 80;
                  if (checkCouple.Checked == true)
                  {
                     speed = 80;
                  } 
                  else
                  {
                     if ((int)scrollSpeed.Value * 5 > tempo)
                     {
                        speed = (int) scrollSpeed.Value*5;
                     }
                     else 
                     {
                        speed = tempo;
                     }
                  }
               }
               else
               {
                  // For example, 12 wpm tempo and 15 wpm speed are stored as 60 and 75 cpm.
                  speed = 5 * (int) scrollSpeed.Value;
                  tempo = 5 * (int) scrollTempo.Value;
               }
            }
            else
            {
               speed = 5 * (int) scrollSpeed.Value;
               tempo = 5 * (int) scrollTempo.Value;
            }
         }

      }
	}
}
