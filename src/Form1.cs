/*
 * Runs the main window for Morse training. On load it restores settings, word lists, saved text
 * and combo choices from fixed files under \Program Files\MorseMaster. Play builds the text to
 * send: user text, a selection, text from the caret, or randomly drawn characters, abbreviations
 * or Q-signals. It hands that text to a Sender running on a worker thread and locks the menus and
 * image buttons. A 400 ms timer polls the static Sender.sending flag and unlocks the controls once
 * it turns false, while the settings dialogs copy values back into fields and rewrite
 * settings.txt.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;

namespace MorseMaster
{
	/// <summary>
	/// Holds all UI and settings state; sending is shared with the Sender only through the field s
	/// and the static Sender.sending flag the form polls.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuAction;
		private System.Windows.Forms.MenuItem mnuActionPlay;
		private System.Windows.Forms.MenuItem mnuActionStop;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox txtMessage;
		
		/// <summary>
		/// Worker thread running s.send; a new one is created for each Play and is only checked for
		/// null when stopping.
		/// </summary>
		private Thread senderThread;
		/// <summary>
		/// Current Sender; set on Play, cleared by Stop, and used by Form1_Closing to stop a
		/// session still running.
		/// </summary>
		private Sender s;

		private System.Windows.Forms.ComboBox comboTextVisability;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.MenuItem mnuFileReadFile;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.MenuItem mnuFileSave;
		private OpenNETCF.Windows.Forms.ButtonEx btnPlay;
		private OpenNETCF.Windows.Forms.ButtonEx btnStop;
		private OpenNETCF.Windows.Forms.ButtonEx btnSpeed;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboTypeOfTraining;
		private System.Windows.Forms.MenuItem mnuSettings;
		private System.Windows.Forms.MenuItem mnuSettingsRandom;
		private System.Windows.Forms.MenuItem mnuSettingsSound;
		private System.Windows.Forms.MenuItem mnuSettingsSpeed;
		private OpenNETCF.Windows.Forms.ButtonEx btnSound;

		/// <summary>
		/// Text typed in User text mode, stashed when switching to another training type so it can
		/// be restored and saved on close.
		/// </summary>
		private string userText;
		/// <summary>
		/// Lines of Abbrev.txt, one entry per line, drawn at random in Abbreviations mode; qsignals
		/// does the same for Qsignals.txt.
		/// </summary>
		private ArrayList abbrevs;
		private ArrayList qsignals;
		/// <summary>
		/// Training type index before the latest change; tells the change handler whether the text
		/// box still holds user text.
		/// </summary>
		private int prevSelected = 0;

		// settings
		private bool cpm;
		private bool couple;
		/// <summary>
		/// speed and tempo both go to Sender and the speed dialog, but only tempo is shown in
		/// label1.
		/// </summary>
		private int speed;
		private int tempo;
		private int pitch;
		private bool square;
		private int charPerGroup;
		/// <summary>
		/// Number of groups per random text; in the abbreviation and Q-signal modes it is the
		/// number of entries drawn.
		/// </summary>
		private int groups;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Character pool for random text; each generated character is picked from it.
		/// </summary>
		private string randomChars;
		private int delay;
		private System.Windows.Forms.MenuItem mnuSettingsMisc;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuHelpAbout;
		/// <summary>
		/// When true and nothing is selected in User text mode, sending starts at the caret instead
		/// of the start of the text.
		/// </summary>
		private bool marker;
		/// <summary>
		/// When true, the text is written to usertext.txt on close and read back on load;
		/// saveTrainingSettings does the same for the combo indices in gui.txt.
		/// </summary>
		private bool saveText;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuHelpMorse;
		private System.Windows.Forms.MenuItem mnuActionClear;
		private System.Windows.Forms.MenuItem menuItem4;
		private bool saveTrainingSettings;
		
		
		
		public Form1()
		{
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.mnuFileReadFile = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuAction = new System.Windows.Forms.MenuItem();
			this.mnuActionStop = new System.Windows.Forms.MenuItem();
			this.mnuActionPlay = new System.Windows.Forms.MenuItem();
			this.mnuSettings = new System.Windows.Forms.MenuItem();
			this.mnuSettingsMisc = new System.Windows.Forms.MenuItem();
			this.mnuSettingsRandom = new System.Windows.Forms.MenuItem();
			this.mnuSettingsSound = new System.Windows.Forms.MenuItem();
			this.mnuSettingsSpeed = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuHelpMorse = new System.Windows.Forms.MenuItem();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.comboTextVisability = new System.Windows.Forms.ComboBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.comboTypeOfTraining = new System.Windows.Forms.ComboBox();
			this.timer1 = new System.Windows.Forms.Timer();
			this.mnuActionClear = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.mnuFile);
			this.mainMenu1.MenuItems.Add(this.mnuAction);
			this.mainMenu1.MenuItems.Add(this.mnuSettings);
			this.mainMenu1.MenuItems.Add(this.mnuHelp);
			// 
			// mnuFile
			// 
			this.mnuFile.MenuItems.Add(this.mnuFileSave);
			this.mnuFile.MenuItems.Add(this.mnuFileReadFile);
			this.mnuFile.MenuItems.Add(this.menuItem2);
			this.mnuFile.MenuItems.Add(this.mnuFileExit);
			this.mnuFile.Text = "File";
			this.mnuFile.Click += new System.EventHandler(this.mnuFile_Click);
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Text = "Save...";
			this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
			// 
			// mnuFileReadFile
			// 
			this.mnuFileReadFile.Text = "Read file...";
			this.mnuFileReadFile.Click += new System.EventHandler(this.mnuFileReadFile_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Text = "Exit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuAction
			// 
			this.mnuAction.MenuItems.Add(this.mnuActionClear);
			this.mnuAction.MenuItems.Add(this.menuItem4);
			this.mnuAction.MenuItems.Add(this.mnuActionStop);
			this.mnuAction.MenuItems.Add(this.mnuActionPlay);
			this.mnuAction.Text = "Action";
			// 
			// mnuActionStop
			// 
			this.mnuActionStop.Enabled = false;
			this.mnuActionStop.Text = "Stop";
			this.mnuActionStop.Click += new System.EventHandler(this.mnuActionStop_Click);
			// 
			// mnuActionPlay
			// 
			this.mnuActionPlay.Text = "Play";
			this.mnuActionPlay.Click += new System.EventHandler(this.mnuActionPlay_Click);
			// 
			// mnuSettings
			// 
			this.mnuSettings.MenuItems.Add(this.mnuSettingsMisc);
			this.mnuSettings.MenuItems.Add(this.mnuSettingsRandom);
			this.mnuSettings.MenuItems.Add(this.mnuSettingsSound);
			this.mnuSettings.MenuItems.Add(this.mnuSettingsSpeed);
			this.mnuSettings.Text = "Settings";
			// 
			// mnuSettingsMisc
			// 
			this.mnuSettingsMisc.Text = "Miscellaneous...";
			this.mnuSettingsMisc.Click += new System.EventHandler(this.mnuSettingsMisc_Click);
			// 
			// mnuSettingsRandom
			// 
			this.mnuSettingsRandom.Text = "Random text...";
			this.mnuSettingsRandom.Click += new System.EventHandler(this.mnuSettingsRandom_Click);
			// 
			// mnuSettingsSound
			// 
			this.mnuSettingsSound.Text = "Sound...";
			this.mnuSettingsSound.Click += new System.EventHandler(this.mnuSettingsSound_Click);
			// 
			// mnuSettingsSpeed
			// 
			this.mnuSettingsSpeed.Text = "Speed...";
			this.mnuSettingsSpeed.Click += new System.EventHandler(this.mnuSettingsSpeed_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.MenuItems.Add(this.mnuHelpAbout);
			this.mnuHelp.MenuItems.Add(this.menuItem1);
			this.mnuHelp.MenuItems.Add(this.mnuHelpMorse);
			this.mnuHelp.Text = "Help";
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Text = "About...";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// mnuHelpMorse
			// 
			this.mnuHelpMorse.Text = "Morse Alphabet...";
			this.mnuHelpMorse.Click += new System.EventHandler(this.mnuHelpMorse_Click);
			// 
			// txtMessage
			// 
			this.txtMessage.BackColor = System.Drawing.Color.White;
			this.txtMessage.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular);
			this.txtMessage.Multiline = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(240, 190);
			this.txtMessage.Text = "";
			// 
			// comboTextVisability
			// 
			this.comboTextVisability.Items.Add("Show text");
			this.comboTextVisability.Items.Add("Hide text");
			this.comboTextVisability.Items.Add("Hide while training");
			this.comboTextVisability.Location = new System.Drawing.Point(0, 194);
			this.comboTextVisability.Size = new System.Drawing.Size(120, 21);
			this.comboTextVisability.SelectedIndexChanged += new System.EventHandler(this.comboTextVisability_SelectedIndexChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Size = new System.Drawing.Size(240, 272);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.FileName = "doc1";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(0, 254);
			this.label1.Size = new System.Drawing.Size(240, 16);
			this.label1.Text = "60 cpm / 700 Hz";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// comboTypeOfTraining
			// 
			this.comboTypeOfTraining.Items.Add("User text");
			this.comboTypeOfTraining.Items.Add("Random text");
			this.comboTypeOfTraining.Items.Add("Abbreviations");
			this.comboTypeOfTraining.Items.Add("Q-signals");
			this.comboTypeOfTraining.Location = new System.Drawing.Point(120, 194);
			this.comboTypeOfTraining.Size = new System.Drawing.Size(120, 21);
			this.comboTypeOfTraining.SelectedIndexChanged += new System.EventHandler(this.comboTypeOfTraining_SelectedIndexChanged);
			// 
			// timer1
			// 
			this.timer1.Interval = 400;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// mnuActionClear
			// 
			this.mnuActionClear.Text = "Clear text";
			this.mnuActionClear.Click += new System.EventHandler(this.mnuActionClear_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(240, 272);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(161)), ((System.Byte)(170)), ((System.Byte)(238)));
			this.Controls.Add(this.comboTypeOfTraining);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboTextVisability);
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.pictureBox1);
			this.Menu = this.mainMenu1;
			this.Text = "MorseMaster";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new Form1());
		}

		

		

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			// Runs the save-on-close logic directly, with a fresh non-cancelled argument, before
			// asking the application to exit.
			Form1_Closing(sender, new System.ComponentModel.CancelEventArgs(false));
			Application.Exit();
		}

		#region Main functionality

		

		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Setting the indices runs both change handlers, so the box is visible and
			// prevSelected is 0 before anything is loaded.
			comboTextVisability.SelectedIndex = 0;
			comboTypeOfTraining.SelectedIndex = 0;

			// The buttons must exist before any later code enables or disables them.
			fixButtons();

			// Settings are read before updateInfo because the label is built from tempo and pitch.
			readSettings();
			updateInfo();

			abbrevs = new ArrayList();
			readAbbrevs();

			// Lets the form process pending messages between the file loads.
			Application.DoEvents();

			qsignals = new ArrayList();
			readQsignals();

			Application.DoEvents();

			// The saved text is read before the combo indices are restored. If the restored type
			// is not User text, the change handler stashes this text in userText before showing
			// the notice, so it is kept. Example: usertext.txt holds "CQ" and gui.txt restores
			// type 1, so userText becomes "CQ" and the box shows the random-text notice.
			if (saveText)
				readUserText();

			if (saveTrainingSettings)
				readTrainingSettings();

			Application.DoEvents();

			// Version.version() is compared with the literal "demo"; the demo build also skips
			// saving settings and reading files.
			if (Version.version() == "demo")
			{
				MessageBox.Show("You are using the demo version of MorseMaster.","Demo",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}
		}

		private void readUserText()
		{
			StreamReader r=null;

			try
			{
				// Any failure, such as a missing file, is ignored and leaves the current text in
				// place.
				r = new StreamReader(@"\Program Files\MorseMaster\usertext.txt");

				txtMessage.Text = r.ReadToEnd();
			}
			catch(Exception)
			{
			}
			finally
			{
				if(r!=null)
					r.Close();
			}
		}
		
		private void readTrainingSettings()
		{
			StreamReader r=null;

			try
			{
				// gui.txt holds two lines as written by Form1_Closing: the visibility index, then
				// the training type index. A missing or non-numeric first line leaves both combos
				// unchanged; a bad second line leaves only the type unchanged.
				r = new StreamReader(@"\Program Files\MorseMaster\gui.txt");

				int index = 0;

				index = int.Parse(r.ReadLine());
				// Out-of-range values are skipped; setting SelectedIndex fires the matching change
				// handler.
				if (index>=0 && index<=2)
					comboTextVisability.SelectedIndex = index;
				index = int.Parse(r.ReadLine());
				if (index>=0 && index<=3)
					comboTypeOfTraining.SelectedIndex = index;

			}
				
			catch(Exception)
			{
			}
			finally
			{
				if(r!=null)
					r.Close();
			}
		}

		private void readAbbrevs()
		{
			StreamReader r=null;
			string st;

			try
			{
				r = new StreamReader(@"\Program Files\MorseMaster\Abbrev.txt");

				// Each line, empty ones included, becomes one entry; on failure the entries read
				// so far are kept.
				while((st = r.ReadLine())!=null)
				{
					abbrevs.Add(st);
				}
			}
			catch
			{
			}
			finally
			{
				if(r!=null)
					r.Close();
			}
		}

		private void readQsignals()
		{
			StreamReader r=null;
			string st;

			try
			{
				r = new StreamReader(@"\Program Files\MorseMaster\Qsignals.txt");

				while((st = r.ReadLine())!=null)
				{
					qsignals.Add(st);
				}
			}
			catch
			{
			}
			finally
			{
				if(r!=null)
					r.Close();
			}
		}

		private void updateInfo()
		{
			// wpm uses integer division of tempo by 5, e.g. tempo 60 gives "12 wpm / 700 Hz" and
			// tempo 64 also gives 12.
			if(cpm==true)
			{
				label1.Text = tempo + " cpm / " + pitch + " Hz";
			}
			else
			{
				label1.Text = (tempo/5) + " wpm / " + pitch + " Hz";
			}
		}

		private void fixButtons()
		{
			// The four image buttons are built in code, each loading its normal and disabled image
			// from an embedded resource.
			btnPlay = new OpenNETCF.Windows.Forms.ButtonEx();
			btnPlay.BackgroundImage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.play.png"));
			btnPlay.BackgroundImageDisabled = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.playdis.png"));
			btnPlay.Location = new Point(40,216);
			btnPlay.Size = new Size(34,34);
			btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
			btnPlay.BorderStyle = BorderStyle.None;
			this.Controls.Add(btnPlay);
			// pictureBox1 fills the whole 240x272 client area, so each button is brought to the
			// front to stay visible above it.
			btnPlay.BringToFront();
			
			btnStop = new OpenNETCF.Windows.Forms.ButtonEx();
			btnStop.BackgroundImage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.stop.png"));
			btnStop.BackgroundImageDisabled = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.stopdis.png"));
			btnStop.Location = new Point(82,216);
			btnStop.Size = new Size(34,34);
			btnStop.Click += new System.EventHandler(this.btnStop_Click);
			btnStop.BorderStyle = BorderStyle.None;
			this.Controls.Add(btnStop);
			btnStop.BringToFront();
			// Stop starts disabled, matching mnuActionStop, until startSend enables it.
			btnStop.Enabled = false;

			btnSpeed = new OpenNETCF.Windows.Forms.ButtonEx();
			btnSpeed.BackgroundImage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.speed.png"));
			btnSpeed.BackgroundImageDisabled = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.speeddis.png"));
			btnSpeed.Location = new Point(124,216);
			btnSpeed.Size = new Size(34,34);
			btnSpeed.Click += new System.EventHandler(this.btnSpeed_Click);
			btnSpeed.BorderStyle = BorderStyle.None;
			this.Controls.Add(btnSpeed);
			btnSpeed.BringToFront();
			
			btnSound = new OpenNETCF.Windows.Forms.ButtonEx();
			btnSound.BackgroundImage = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.sound.png"));
			btnSound.BackgroundImageDisabled = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("MorseMaster.pic.sounddis.png"));
			btnSound.Location = new Point(166,216);
			btnSound.Size = new Size(34,34);
			btnSound.Click += new System.EventHandler(this.btnSound_Click);
			btnSound.BorderStyle = BorderStyle.None;
			this.Controls.Add(btnSound);
			btnSound.BringToFront();

		}

		/// <summary>
		/// The four image buttons only forward to the matching menu handlers, so both paths share
		/// one implementation.
		/// </summary>
		private void btnPlay_Click(object sender, System.EventArgs e)
		{
			mnuActionPlay_Click(sender, e);
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			mnuActionStop_Click(sender, e);
		}

		private void btnSpeed_Click(object sender, System.EventArgs e)
		{
			mnuSettingsSpeed_Click(sender, e);
		}

		private void btnSound_Click(object sender, System.EventArgs e)
		{
			mnuSettingsSound_Click(sender, e);
		}

		private void mnuActionPlay_Click(object sender, System.EventArgs e)
		{
			StringBuilder tempTextBuilder = new StringBuilder();
			// Seeded from the low 32 bits of the clock ticks, so each Play gives a different
			// sequence.
			Random rnd = new Random((int) DateTime.Now.Ticks);

			// Index 1 builds groups groups of charPerGroup characters from randomChars, each
			// followed by a space. Example: groups 5, charPerGroup 5, pool "ABC" gives five
			// five-letter groups such as "ABCCA " with a trailing space.
			if(comboTypeOfTraining.SelectedIndex == 1)
			{
				int maxLen = randomChars.Length;
				int temp=0;

				for(int i=0; i<groups; i++)
				{
					for(int j=0; j<charPerGroup; j++)
					{
						temp = rnd.Next(0,maxLen);
						if(temp > maxLen-1)
							temp = maxLen-1;

						tempTextBuilder.Append(randomChars[temp]);
					}
					tempTextBuilder.Append(' ');
				}

				txtMessage.Text = tempTextBuilder.ToString();
			}
			else if(comboTypeOfTraining.SelectedIndex == 2)
			{
				// Index 2 draws groups abbreviations with repetition. With an empty list Next(0,0)
				// returns 0, which exceeds maxLen-1 = -1, so the loop breaks, the text ends up
				// empty and the no-message box appears.
				int maxLen = abbrevs.Count;
				int temp=0;

				for(int i=0; i<groups; i++)
				{
					temp = rnd.Next(0,maxLen);
					if(temp > maxLen-1)
						break;

					tempTextBuilder.Append((string)abbrevs[temp]);
					tempTextBuilder.Append(" ");
				}

				txtMessage.Text = tempTextBuilder.ToString();
			}
			else if(comboTypeOfTraining.SelectedIndex == 3)
			{
				// Works like index 2 but draws from the Q-signal list.
				int maxLen = qsignals.Count;
				int temp=0;

				for(int i=0; i<groups; i++)
				{
					temp = rnd.Next(0,maxLen);
					if(temp > maxLen-1)
						break;

					tempTextBuilder.Append((string)qsignals[temp]);
					tempTextBuilder.Append(" ");
				}

				txtMessage.Text = tempTextBuilder.ToString();
			}
			
			// Lets the text box repaint with the generated text before sending starts.
			Application.DoEvents();

			char[] character;

			// Only User text mode honours a selection or the marker; the generated modes always
			// send the whole text.
			if(comboTypeOfTraining.SelectedIndex == 0 && txtMessage.SelectionLength > 0)
			{
				// A portion of message is selected. Send selected portion only.
				character = txtMessage.SelectedText.ToCharArray();
			}
			else if(comboTypeOfTraining.SelectedIndex == 0 && txtMessage.SelectionLength == 0 && marker==true)
			{
				// Start marker has been set. Start sending from marker to end.
				character = txtMessage.Text.Substring(txtMessage.SelectionStart).ToCharArray();
			}
			else
			{
				// Send entire message.
				character = txtMessage.Text.ToCharArray();
			}


			if(character.Length > 0)
			{
				// checkIfSending never touches txtMessage.Visible; the hide-while-training flag is
				// also passed to Sender.
				if(comboTextVisability.SelectedIndex == 2)
				{
					txtMessage.Visible = false;
				}

				// The message is set before hasIllegalChars is checked and before the thread
				// starts.
				s = new Sender(txtMessage,comboTextVisability.SelectedIndex == 2,speed,tempo,pitch,delay,square,true);
				s.setMessage(character);

				if(s.hasIllegalChars())
					MessageBox.Show("There are unsendable characters in the message.\n\nThese will be skipped.","MorseMaster",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);

				Application.DoEvents();

				// send runs on its own thread so the UI stays responsive; startSend then locks the
				// controls and starts the polling timer.
				senderThread = new Thread(new ThreadStart(s.send));

				senderThread.Start();

				startSend();
			}
			else
			{
				MessageBox.Show("There is no message to send","MorseMaster",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}
		}

		private void mnuActionStop_Click(object sender, System.EventArgs e)
		{
			// Only asks the Sender to stop and drops the reference; the timer re-enables the
			// controls once Sender.sending turns false.
			if(senderThread != null && s != null)
			{
				s.stop();
				s = null;
			}
		}

		private void comboTextVisability_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mode 2 follows Sender.sending: hidden while a session runs, shown otherwise.
			if(comboTextVisability.SelectedIndex==0)
				txtMessage.Visible = true;
			else if(comboTextVisability.SelectedIndex==1)
				txtMessage.Visible = false;
			else if(comboTextVisability.SelectedIndex==2 && Sender.sending == true)
				txtMessage.Visible = false;
			else if(comboTextVisability.SelectedIndex==2 && Sender.sending == false)
				txtMessage.Visible = true;
		}

		private void mnuFileReadFile_Click(object sender, System.EventArgs e)
		{
			if (Version.version()=="demo")
			{
				MessageBox.Show("This feature is not available in the demo version of MorseMaster.","Demo",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
			}
			else
			{
				if(openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					try
					{
						// This local s hides the Sender field of the same name.
						StreamReader s = new StreamReader(openFileDialog1.FileName);

						txtMessage.Text = s.ReadToEnd();

						s.Close();
					}
					catch(Exception)
					{
						MessageBox.Show("Failed to read file");
					}
				}
			}
		}

		private void mnuFileSave_Click(object sender, System.EventArgs e)
		{
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The using block closes the writer even if Write throws; any failure only
					// shows a message.
					using(StreamWriter s = new StreamWriter(saveFileDialog1.FileName))
					{
						s.Write(txtMessage.Text);
						s.Flush();
					}
				}
				catch(Exception)
				{
					MessageBox.Show("Failed to save file");
				}
			}
		}


		private void mnuFile_Click(object sender, System.EventArgs e)
		{
			
		}

		private void comboTypeOfTraining_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// User text is stashed only when leaving index 0, so moving between the other types
			// keeps it. Example: type "CQ", choose Random text (userText = "CQ"), then Q-signals,
			// then User text: "CQ" is shown again.
			if (comboTypeOfTraining.SelectedIndex!=0 && prevSelected==0)
			{
				userText = txtMessage.Text;

				if(comboTypeOfTraining.SelectedIndex ==1)
					txtMessage.Text = "Text will be randomized when you press 'Play'";
				else if(comboTypeOfTraining.SelectedIndex ==2)
					txtMessage.Text = "Abbreviations will be randomized when you press 'Play'";
				else if(comboTypeOfTraining.SelectedIndex ==3)
					txtMessage.Text = "Q-signals will be randomized when you press 'Play'";
				else
					txtMessage.Text = "";
			}
			else if(comboTypeOfTraining.SelectedIndex!=0)
			{
				if(comboTypeOfTraining.SelectedIndex ==1)
					txtMessage.Text = "Text will be randomized when you press 'Play'";
				else if(comboTypeOfTraining.SelectedIndex ==2)
					txtMessage.Text = "Abbreviations will be randomized when you press 'Play'";
				else if(comboTypeOfTraining.SelectedIndex ==3)
					txtMessage.Text = "Q-signals will be randomized when you press 'Play'";
				else
					txtMessage.Text = "";
			}
			else
			{
				// Returning to User text restores the stashed text.
				txtMessage.Text = userText;
			}
			
			prevSelected = comboTypeOfTraining.SelectedIndex;
		}

		private void mnuSettingsSpeed_Click(object sender, System.EventArgs e)
		{
			// The values are read back however the dialog was closed, so the dialog's own
			// properties decide whether a cancel keeps the old settings.
			SpeedSettings dialog = new SpeedSettings(cpm, couple, speed, tempo);
			dialog.ShowDialog();

			cpm = dialog.cpm;
			couple = dialog.couple;
			speed = dialog.speed;
			tempo = dialog.tempo;

			updateInfo();

			Application.DoEvents();

			// The whole settings file is rewritten after every settings dialog.
			saveSettings();
		}

		private void saveSettings()
		{
			// In the demo version settings are never written, so each start uses whatever
			// settings.txt holds or the defaults.
			if (Version.version()=="demo")
				return;

			StreamWriter s=null;
			try
			{
				s = new StreamWriter(@"\Program Files\MorseMaster\settings.txt");

				// Thirteen lines, one value each, in exactly the order readSettings parses them;
				// booleans are written as True/False, which bool.Parse reads back.
				s.WriteLine(cpm);
				s.WriteLine(couple);
				s.WriteLine(speed);
				s.WriteLine(tempo);
				s.WriteLine(pitch);
				s.WriteLine(square);
				s.WriteLine(groups);
				s.WriteLine(charPerGroup);
				s.WriteLine(randomChars);
				s.WriteLine(delay);
				s.WriteLine(marker);
				s.WriteLine(saveText);
				s.WriteLine(saveTrainingSettings);
			}
			catch(Exception)
			{
			}
			finally
			{
				if(s!=null)
				{
					s.Flush();
					s.Close();
				}
			}
		}

		private void readSettings()
		{
			StreamReader s=null;

			try
			{
				s = new StreamReader(@"\Program Files\MorseMaster\settings.txt");

				// Any missing or malformed line throws, and the catch then resets every setting to
				// its default, not just the failing one.
				cpm = bool.Parse(s.ReadLine());
				couple = bool.Parse(s.ReadLine());
				speed = int.Parse(s.ReadLine());
				tempo = int.Parse(s.ReadLine());
				pitch = int.Parse(s.ReadLine());
				square = bool.Parse(s.ReadLine());
				groups = int.Parse(s.ReadLine());
				charPerGroup = int.Parse(s.ReadLine());
				randomChars = s.ReadLine();
				delay = int.Parse(s.ReadLine());
				marker = bool.Parse(s.ReadLine());
				saveText = bool.Parse(s.ReadLine());
				saveTrainingSettings = bool.Parse(s.ReadLine());
			}
			catch(Exception)
			{
				cpm=false;
				couple = true;
				speed = 60;
				tempo = 60;
				pitch = 700;
				square = false;
				groups = 5;
				charPerGroup = 5;
				randomChars = "ABC";
				delay = 3;
				marker = false;
				saveTrainingSettings = true;
				saveText = true;
				// The defaults also replace the text; readUserText in Form1_Load may overwrite it
				// afterwards when saveText is true.
				txtMessage.Text = "WELCOME TO MORSEMASTER";
			}
			finally
			{
				if(s!=null)
				{
					s.Close();
				}
			}
		}

		private void mnuSettingsSound_Click(object sender, System.EventArgs e)
		{
			SoundSettings dialog = new SoundSettings(pitch, square);
			dialog.ShowDialog();

			pitch = dialog.pitch;
			square = dialog.square;

			updateInfo();

			Application.DoEvents();

			saveSettings();
		}

		private void mnuSettingsRandom_Click(object sender, System.EventArgs e)
		{
			RandomSettings dialog = new RandomSettings(charPerGroup, groups, randomChars);
			dialog.ShowDialog();

			groups = dialog.groups;
			charPerGroup = dialog.charPerGroup;
			randomChars = dialog.chars;

			Application.DoEvents();

			saveSettings();
		}

		
		/// <summary>
		/// Fires every 400 ms while a session runs, from when startSend enables the timer.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			checkIfSending();
		}

		/// <summary>
		/// Locks everything except Stop for the session; checkIfSending undoes each of these
		/// changes.
		/// </summary>
		private void startSend()
		{
			mnuHelp.Enabled = false;
			mnuActionClear.Enabled = false;
			mnuFile.Enabled = false;
			mnuActionPlay.Enabled = false;
			mnuActionStop.Enabled = true;
			mnuSettings.Enabled = false;

			btnPlay.Enabled = false;
			btnStop.Enabled = true;
			btnSpeed.Enabled = false;
			btnSound.Enabled = false;

			timer1.Enabled = true;
		}

		private void checkIfSending()
		{
			// Once the Sender clears its static flag, the timer stops itself and every control
			// locked by startSend is enabled again.
			if(Sender.sending == false)
			{
				timer1.Enabled = false;
				mnuFile.Enabled = true;
				mnuSettings.Enabled = true;
				mnuActionPlay.Enabled = true;
				mnuActionStop.Enabled = false;

				btnPlay.Enabled = true;
				btnStop.Enabled = false;
				btnSpeed.Enabled = true;
				btnSound.Enabled = true;

				mnuActionClear.Enabled = true;

				mnuHelp.Enabled = true;
			}
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Here s is the Sender field; the StreamWriter locals named s below live only in their
			// own blocks. Any exception from stop, including one from a cleared field, is caught
			// and reported.
			if(Sender.sending == true)
			{
				try
				{
					s.stop();
				}
				catch(Exception)
				{
					MessageBox.Show("You seem to be training at the moment. MorseMaster failed to terminate the session.","MorseMaster",MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
				}
			}

			if(saveText)
			{
				StreamWriter s=null;
				try
				{
					s = new StreamWriter(@"\Program Files\MorseMaster\usertext.txt");

					// In another training type the box holds generated text or a notice, so the
					// stashed user text is saved instead.
					if(comboTypeOfTraining.SelectedIndex == 0)
						s.Write(txtMessage.Text);
					else
						s.Write(userText);
	
					s.Flush();
				}
				catch(Exception)
				{
				}
				finally
				{
					if(s!=null)
						s.Close();
				}
			}

			if(saveTrainingSettings)
			{
				StreamWriter s=null;
				try
				{
					s = new StreamWriter(@"\Program Files\MorseMaster\gui.txt");

					// Written in the order readTrainingSettings expects: visibility first, then
					// training type.
					s.WriteLine(comboTextVisability.SelectedIndex.ToString());
					s.WriteLine(comboTypeOfTraining.SelectedIndex.ToString());
	
					s.Flush();
				}
				catch(Exception)
				{
				}
				finally
				{
					if(s!=null)
						s.Close();
				}
			}
		}

		#endregion
		private void mnuSettingsMisc_Click(object sender, System.EventArgs e)
		{
			// The marker, delay and both save flags are copied back and persisted like the other
			// settings dialogs.
			MiscSettings dialog = new MiscSettings(marker, delay, saveText, saveTrainingSettings);
			dialog.ShowDialog();

			delay = dialog.delay;
			marker = dialog.marker;
			saveTrainingSettings = dialog.saveTrainingSettings;
			saveText = dialog.saveText;

			Application.DoEvents();

			saveSettings();
		}

		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			string st;
			
			// Fixed about text shown in a plain message box.
			st = "MorseMaster 1.1\n" +
				"By Jane Doe (XX0XXX)\n\n" +
				"Info:\nhttp://www.author.example/home\n" +
				"author@author.example";

			MessageBox.Show(st,"About MorseMaster");
		}

		private void mnuHelpMorse_Click(object sender, System.EventArgs e)
		{
			// The alphabet dialog receives the current speed and sound settings; nothing is read
			// back.
			MorseAlphabet dialog = new MorseAlphabet(speed, tempo, pitch, square);
			dialog.ShowDialog();
		}

		private void mnuActionClear_Click(object sender, System.EventArgs e)
		{
			// Clears only the box; in another training type the stashed userText is unaffected.
			txtMessage.Text = "";
		}
	}
}
