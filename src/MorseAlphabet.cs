/*
 * Shows a chart of Morse signs and plays the one the user selects. When the form loads, the list
 * is filled with letters, accented letters, digits and punctuation. Each row shows a sign image by
 * its ImageIndex. Indices 0 to 55 must follow the order in which InitializeComponent adds the 56
 * resources to imageList1. When a row is selected, the first character of its Char column is sent
 * through a new Sender. The Sender uses the speed, tempo, freq and square values given to the
 * constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace MorseMaster
{
	/// <summary>
	/// Summary description for MorseAlphabet.
	/// </summary>
	public class MorseAlphabet : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		/// <summary>
		/// speed, tempo, freq and square are only stored here and passed unchanged to each Sender.
		/// </summary>
		private int speed;
		private int tempo;
		private int freq;
		private System.Windows.Forms.Label label1;
		private bool square;

		public MorseAlphabet(int speed, int tempo, int freq, bool square)
		{
			InitializeComponent();
			this.speed=speed;
			this.tempo=tempo;
			this.freq=freq;
			this.square=square;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MorseAlphabet));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
			// 
			// listView1
			// 
			this.listView1.Columns.Add(this.columnHeader1);
			this.listView1.Columns.Add(this.columnHeader2);
			this.listView1.Columns.Add(this.columnHeader3);
			this.listView1.FullRowSelect = true;
			this.listView1.Size = new System.Drawing.Size(240, 245);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Sign";
			this.columnHeader1.Width = 55;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Char";
			this.columnHeader2.Width = 50;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Explanation";
			this.columnHeader3.Width = 115;
			// 
			// imageList1
			// 
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource22"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource23"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource24"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource25"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource26"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource27"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource28"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource29"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource30"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource31"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource32"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource33"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource34"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource35"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource36"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource37"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource38"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource39"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource40"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource41"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource42"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource43"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource44"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource45"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource46"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource47"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource48"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource49"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource50"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource51"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource52"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource53"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource54"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource55"))));
			this.imageList1.ImageSize = new System.Drawing.Size(45, 14);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 248);
			this.label1.Size = new System.Drawing.Size(240, 24);
			this.label1.Text = "Select a sign to hear it";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// MorseAlphabet
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView1);
			this.Menu = this.mainMenu1;
			this.Text = "MorseAlphabet";
			this.Load += new System.EventHandler(this.MorseAlphabet_Load);

		}
		#endregion

		private void MorseAlphabet_Load(object sender, System.EventArgs e)
		{
			ListViewItem lvi=null;
			// One array is reused for every row. Only the Char text changes, and the Explanation
			// column stays empty until the punctuation rows set it.
			string[] items=new string[3];
			items[0]=""; items[2]="";
			// Codes 65 to 90 are 'A' to 'Z', so the image index x-65 runs from 0 for A to 25 for
			// Z.
			for(int x=65; x<91; x++)
			{
				items[1]=Convert.ToChar(x).ToString();
				lvi= new ListViewItem(items);
				lvi.ImageIndex=x-65;
				this.listView1.Items.Add(lvi);
			}
			
			// Extra accented letters
			items[1]="É";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=26;
			this.listView1.Items.Add(lvi);
			items[1]="Ñ";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=27;
			this.listView1.Items.Add(lvi);
			items[1]="Ü";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=28;
			this.listView1.Items.Add(lvi);
			// Several characters share one sign here. Selecting this row plays only 'Å', because
			// the handler takes the first character of the text.
			items[1]="Å, Á, À, Â";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=29;
			this.listView1.Items.Add(lvi);
			items[1]="Ä";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=30;
			this.listView1.Items.Add(lvi);
			items[1]="Ö, Ó";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=31;
			this.listView1.Items.Add(lvi);

			// digits
			for(int x=0; x<10; x++)
			{
				// x runs from 0 to 9, giving the labels "1" to "9" and then "0". The image index
				// 32+x gives 32 for "1" and 41 for "0".
				items[1]=(x+1).ToString();
				if(x+1==10)
				{
					items[1]="0";
				}
				lvi= new ListViewItem(items);
				lvi.ImageIndex=32+x;
				this.listView1.Items.Add(lvi);
			}

			items[1]="(";
			// From here on, each row overwrites the explanation, so no text carries over from an
			// earlier row.
			items[2]="Left parenthesis";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=42;
			this.listView1.Items.Add(lvi);

			items[1]=")";
			items[2]="Right parenthesis";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=43;
			this.listView1.Items.Add(lvi);

			items[1]="\"";
			items[2]="Quotation mark";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=44;
			this.listView1.Items.Add(lvi);

			items[1]=":";
			items[2]="Colon";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=45;
			this.listView1.Items.Add(lvi);

			items[1]=".";
			items[2]="Period";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=46;
			this.listView1.Items.Add(lvi);

			items[1]=",";
			items[2]="Comma";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=47;
			this.listView1.Items.Add(lvi);

			items[1]="?";
			items[2]="Question mark";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=48;
			this.listView1.Items.Add(lvi);

			items[1]="-";
			items[2]="Hyphen";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=49;
			this.listView1.Items.Add(lvi);

			items[1]="/";
			items[2]="Slash";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=50;
			this.listView1.Items.Add(lvi);

			items[1]="=";
			items[2]="Separation mark";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=51;
			this.listView1.Items.Add(lvi);

			items[1]="~";
			items[2]="Attention";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=52;
			this.listView1.Items.Add(lvi);

			items[1]="#";
			items[2]="Error";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=53;
			this.listView1.Items.Add(lvi);

			items[1]="+";
			items[2]="End of message";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=54;
			this.listView1.Items.Add(lvi);

			items[1]="@";
			items[2]="End of transmission";
			lvi= new ListViewItem(items);
			lvi.ImageIndex=55;
			this.listView1.Items.Add(lvi);
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Pending window messages are processed before sending starts.
			Application.DoEvents();
			// ok here we will make the morse of the selected char
			if(listView1.SelectedIndices.Count>0)
			{
				// Any exception from building the Sender or sending is caught and ignored, so
				// selecting a row never ends the form.
				try
				{
					int i=listView1.SelectedIndices[0];
					// Only the first character of the Char column is sent, for example "(" from
					// "(" or 'Ö' from "Ö, Ó".
					string charToSend=listView1.Items[i].SubItems[1].Text[0].ToString();
					// A new Sender is built for every selection, with the form's stored speed,
					// tempo, freq and square.
					Sender morseSender=new Sender(null, false, this.speed, this.tempo, this.freq, 0, this.square, false);
					morseSender.setMessage(charToSend.ToCharArray());
					morseSender.send();
				}
				catch(Exception)
				{
				}
			}
		}
	}
}
