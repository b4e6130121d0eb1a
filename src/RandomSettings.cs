/*
 * Lets the user choose which characters go into random practice groups, how many characters each
 * group has and how many groups there are. The constructor only stores the caller's values in
 * public fields. On Load those values are pushed into the two numeric controls, and fillChars
 * ticks the box for each character found in the chars string. On Closing, getChars and the numeric
 * controls write the user's choices back into the same public fields. A static lookup table, built
 * on the first Load and then shared by every instance, links each character to the checkbox that
 * stands for it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace MorseMaster
{
	/// <summary>
	/// Summary description for RandomSettings.
	/// </summary>
	public class RandomSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MainMenu mainMenu1;

		/// <summary>
		/// Copied into scrollCpg on Load and overwritten from it on Closing, so it holds the user's
		/// choice once the form has closed.
		/// </summary>
		public int charPerGroup;
		/// <summary>
		/// Same round trip as charPerGroup, through scrollGroups.
		/// </summary>
		public int groups;
		private System.Windows.Forms.NumericUpDown scrollGroups;
		private System.Windows.Forms.NumericUpDown scrollCpg;
		/// <summary>
		/// Checkbox names follow the tab they sit on: c plus a letter for A-Z, c plus a digit for
		/// numbers, cn plus a number for national characters and cs plus a number for specials; the
		/// cn and cs numbers are what the switch in fillChars relies on.
		/// </summary>
		private System.Windows.Forms.CheckBox cV;
		private System.Windows.Forms.CheckBox cW;
		private System.Windows.Forms.CheckBox cX;
		private System.Windows.Forms.CheckBox cY;
		private System.Windows.Forms.CheckBox cZ;
		private System.Windows.Forms.CheckBox cU;
		private System.Windows.Forms.CheckBox cL;
		private System.Windows.Forms.CheckBox cM;
		private System.Windows.Forms.CheckBox cN;
		private System.Windows.Forms.CheckBox cO;
		private System.Windows.Forms.CheckBox cP;
		private System.Windows.Forms.CheckBox cQ;
		private System.Windows.Forms.CheckBox cR;
		private System.Windows.Forms.CheckBox cS;
		private System.Windows.Forms.CheckBox cT;
		private System.Windows.Forms.CheckBox cK;
		private System.Windows.Forms.CheckBox cB;
		private System.Windows.Forms.CheckBox cC;
		private System.Windows.Forms.CheckBox cD;
		private System.Windows.Forms.CheckBox cE;
		private System.Windows.Forms.CheckBox cF;
		private System.Windows.Forms.CheckBox cG;
		private System.Windows.Forms.CheckBox cH;
		private System.Windows.Forms.CheckBox cI;
		private System.Windows.Forms.CheckBox cJ;
		private System.Windows.Forms.CheckBox cA;
		private System.Windows.Forms.CheckBox c0;
		private System.Windows.Forms.CheckBox c2;
		private System.Windows.Forms.CheckBox c4;
		private System.Windows.Forms.CheckBox c6;
		private System.Windows.Forms.CheckBox c8;
		private System.Windows.Forms.CheckBox c9;
		private System.Windows.Forms.CheckBox c1;
		private System.Windows.Forms.CheckBox c3;
		private System.Windows.Forms.CheckBox c5;
		private System.Windows.Forms.CheckBox c7;
		private System.Windows.Forms.CheckBox cn10;
		private System.Windows.Forms.CheckBox cn8;
		private System.Windows.Forms.CheckBox cn6;
		private System.Windows.Forms.CheckBox cn4;
		private System.Windows.Forms.CheckBox cn2;
		private System.Windows.Forms.CheckBox cn9;
		private System.Windows.Forms.CheckBox cn7;
		private System.Windows.Forms.CheckBox cn5;
		private System.Windows.Forms.CheckBox cn3;
		private System.Windows.Forms.CheckBox cn1;
		private System.Windows.Forms.CheckBox cs12;
		private System.Windows.Forms.CheckBox cs9;
		private System.Windows.Forms.CheckBox cs6;
		private System.Windows.Forms.CheckBox cs3;
		private System.Windows.Forms.CheckBox cs14;
		private System.Windows.Forms.CheckBox cs11;
		private System.Windows.Forms.CheckBox cs8;
		private System.Windows.Forms.CheckBox cs5;
		private System.Windows.Forms.CheckBox cs2;
		private System.Windows.Forms.CheckBox cs13;
		private System.Windows.Forms.CheckBox cs10;
		private System.Windows.Forms.CheckBox cs7;
		private System.Windows.Forms.CheckBox cs4;
		private System.Windows.Forms.CheckBox cs1;
		/// <summary>
		/// On input this may hold any characters in any case; on Closing it is replaced by getChars
		/// with uppercase characters in a fixed order.
		/// </summary>
		public string chars;
		/// <summary>
		/// Built lazily by fillChars and kept for the life of the process, so every later form
		/// reuses the same table; keys are one-character uppercase strings, values are the indexes
		/// 0 to 59 used by the switch.
		/// </summary>
		private static Hashtable charIndexes;

		public RandomSettings(int charPerGroup,int groups,string chars)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
			// The controls are not touched here; Load copies these values into them later, once
			// the form is about to show.
			this.charPerGroup = charPerGroup;
			this.groups = groups;
			this.chars = chars;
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.cV = new System.Windows.Forms.CheckBox();
			this.cW = new System.Windows.Forms.CheckBox();
			this.cX = new System.Windows.Forms.CheckBox();
			this.cY = new System.Windows.Forms.CheckBox();
			this.cZ = new System.Windows.Forms.CheckBox();
			this.cU = new System.Windows.Forms.CheckBox();
			this.cL = new System.Windows.Forms.CheckBox();
			this.cM = new System.Windows.Forms.CheckBox();
			this.cN = new System.Windows.Forms.CheckBox();
			this.cO = new System.Windows.Forms.CheckBox();
			this.cP = new System.Windows.Forms.CheckBox();
			this.cQ = new System.Windows.Forms.CheckBox();
			this.cR = new System.Windows.Forms.CheckBox();
			this.cS = new System.Windows.Forms.CheckBox();
			this.cT = new System.Windows.Forms.CheckBox();
			this.cK = new System.Windows.Forms.CheckBox();
			this.cB = new System.Windows.Forms.CheckBox();
			this.cC = new System.Windows.Forms.CheckBox();
			this.cD = new System.Windows.Forms.CheckBox();
			this.cE = new System.Windows.Forms.CheckBox();
			this.cF = new System.Windows.Forms.CheckBox();
			this.cG = new System.Windows.Forms.CheckBox();
			this.cH = new System.Windows.Forms.CheckBox();
			this.cI = new System.Windows.Forms.CheckBox();
			this.cJ = new System.Windows.Forms.CheckBox();
			this.cA = new System.Windows.Forms.CheckBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.c0 = new System.Windows.Forms.CheckBox();
			this.c2 = new System.Windows.Forms.CheckBox();
			this.c4 = new System.Windows.Forms.CheckBox();
			this.c6 = new System.Windows.Forms.CheckBox();
			this.c8 = new System.Windows.Forms.CheckBox();
			this.c9 = new System.Windows.Forms.CheckBox();
			this.c1 = new System.Windows.Forms.CheckBox();
			this.c3 = new System.Windows.Forms.CheckBox();
			this.c5 = new System.Windows.Forms.CheckBox();
			this.c7 = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.cn10 = new System.Windows.Forms.CheckBox();
			this.cn8 = new System.Windows.Forms.CheckBox();
			this.cn6 = new System.Windows.Forms.CheckBox();
			this.cn4 = new System.Windows.Forms.CheckBox();
			this.cn2 = new System.Windows.Forms.CheckBox();
			this.cn9 = new System.Windows.Forms.CheckBox();
			this.cn7 = new System.Windows.Forms.CheckBox();
			this.cn5 = new System.Windows.Forms.CheckBox();
			this.cn3 = new System.Windows.Forms.CheckBox();
			this.cn1 = new System.Windows.Forms.CheckBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.cs12 = new System.Windows.Forms.CheckBox();
			this.cs9 = new System.Windows.Forms.CheckBox();
			this.cs6 = new System.Windows.Forms.CheckBox();
			this.cs3 = new System.Windows.Forms.CheckBox();
			this.cs14 = new System.Windows.Forms.CheckBox();
			this.cs11 = new System.Windows.Forms.CheckBox();
			this.cs8 = new System.Windows.Forms.CheckBox();
			this.cs5 = new System.Windows.Forms.CheckBox();
			this.cs2 = new System.Windows.Forms.CheckBox();
			this.cs13 = new System.Windows.Forms.CheckBox();
			this.cs10 = new System.Windows.Forms.CheckBox();
			this.cs7 = new System.Windows.Forms.CheckBox();
			this.cs4 = new System.Windows.Forms.CheckBox();
			this.cs1 = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.scrollCpg = new System.Windows.Forms.NumericUpDown();
			this.scrollGroups = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 192);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.cV);
			this.tabPage1.Controls.Add(this.cW);
			this.tabPage1.Controls.Add(this.cX);
			this.tabPage1.Controls.Add(this.cY);
			this.tabPage1.Controls.Add(this.cZ);
			this.tabPage1.Controls.Add(this.cU);
			this.tabPage1.Controls.Add(this.cL);
			this.tabPage1.Controls.Add(this.cM);
			this.tabPage1.Controls.Add(this.cN);
			this.tabPage1.Controls.Add(this.cO);
			this.tabPage1.Controls.Add(this.cP);
			this.tabPage1.Controls.Add(this.cQ);
			this.tabPage1.Controls.Add(this.cR);
			this.tabPage1.Controls.Add(this.cS);
			this.tabPage1.Controls.Add(this.cT);
			this.tabPage1.Controls.Add(this.cK);
			this.tabPage1.Controls.Add(this.cB);
			this.tabPage1.Controls.Add(this.cC);
			this.tabPage1.Controls.Add(this.cD);
			this.tabPage1.Controls.Add(this.cE);
			this.tabPage1.Controls.Add(this.cF);
			this.tabPage1.Controls.Add(this.cG);
			this.tabPage1.Controls.Add(this.cH);
			this.tabPage1.Controls.Add(this.cI);
			this.tabPage1.Controls.Add(this.cJ);
			this.tabPage1.Controls.Add(this.cA);
			this.tabPage1.Location = new System.Drawing.Point(4, 4);
			this.tabPage1.Size = new System.Drawing.Size(232, 166);
			this.tabPage1.Text = "A-Z";
			// 
			// cV
			// 
			this.cV.Location = new System.Drawing.Point(144, 64);
			this.cV.Size = new System.Drawing.Size(32, 16);
			this.cV.Text = "V";
			// 
			// cW
			// 
			this.cW.Location = new System.Drawing.Point(144, 80);
			this.cW.Size = new System.Drawing.Size(32, 16);
			this.cW.Text = "W";
			// 
			// cX
			// 
			this.cX.Location = new System.Drawing.Point(144, 96);
			this.cX.Size = new System.Drawing.Size(32, 16);
			this.cX.Text = "X";
			// 
			// cY
			// 
			this.cY.Location = new System.Drawing.Point(176, 16);
			this.cY.Size = new System.Drawing.Size(32, 16);
			this.cY.Text = "Y";
			// 
			// cZ
			// 
			this.cZ.Location = new System.Drawing.Point(176, 32);
			this.cZ.Size = new System.Drawing.Size(32, 16);
			this.cZ.Text = "Z";
			// 
			// cU
			// 
			this.cU.Location = new System.Drawing.Point(144, 48);
			this.cU.Size = new System.Drawing.Size(32, 16);
			this.cU.Text = "U";
			// 
			// cL
			// 
			this.cL.Location = new System.Drawing.Point(64, 96);
			this.cL.Size = new System.Drawing.Size(32, 16);
			this.cL.Text = "L";
			// 
			// cM
			// 
			this.cM.Location = new System.Drawing.Point(104, 16);
			this.cM.Size = new System.Drawing.Size(32, 16);
			this.cM.Text = "M";
			// 
			// cN
			// 
			this.cN.Location = new System.Drawing.Point(104, 32);
			this.cN.Size = new System.Drawing.Size(32, 16);
			this.cN.Text = "N";
			// 
			// cO
			// 
			this.cO.Location = new System.Drawing.Point(104, 48);
			this.cO.Size = new System.Drawing.Size(32, 16);
			this.cO.Text = "O";
			// 
			// cP
			// 
			this.cP.Location = new System.Drawing.Point(104, 64);
			this.cP.Size = new System.Drawing.Size(32, 16);
			this.cP.Text = "P";
			// 
			// cQ
			// 
			this.cQ.Location = new System.Drawing.Point(104, 80);
			this.cQ.Size = new System.Drawing.Size(32, 16);
			this.cQ.Text = "Q";
			// 
			// cR
			// 
			this.cR.Location = new System.Drawing.Point(104, 96);
			this.cR.Size = new System.Drawing.Size(32, 16);
			this.cR.Text = "R";
			// 
			// cS
			// 
			this.cS.Location = new System.Drawing.Point(144, 16);
			this.cS.Size = new System.Drawing.Size(32, 16);
			this.cS.Text = "S";
			// 
			// cT
			// 
			this.cT.Location = new System.Drawing.Point(144, 32);
			this.cT.Size = new System.Drawing.Size(32, 16);
			this.cT.Text = "T";
			// 
			// cK
			// 
			this.cK.Location = new System.Drawing.Point(64, 80);
			this.cK.Size = new System.Drawing.Size(32, 16);
			this.cK.Text = "K";
			// 
			// cB
			// 
			this.cB.Location = new System.Drawing.Point(24, 32);
			this.cB.Size = new System.Drawing.Size(32, 16);
			this.cB.Text = "B";
			// 
			// cC
			// 
			this.cC.Location = new System.Drawing.Point(24, 48);
			this.cC.Size = new System.Drawing.Size(32, 16);
			this.cC.Text = "C";
			// 
			// cD
			// 
			this.cD.Location = new System.Drawing.Point(24, 64);
			this.cD.Size = new System.Drawing.Size(32, 16);
			this.cD.Text = "D";
			// 
			// cE
			// 
			this.cE.Location = new System.Drawing.Point(24, 80);
			this.cE.Size = new System.Drawing.Size(32, 16);
			this.cE.Text = "E";
			// 
			// cF
			// 
			this.cF.Location = new System.Drawing.Point(24, 96);
			this.cF.Size = new System.Drawing.Size(32, 16);
			this.cF.Text = "F";
			// 
			// cG
			// 
			this.cG.Location = new System.Drawing.Point(64, 16);
			this.cG.Size = new System.Drawing.Size(32, 16);
			this.cG.Text = "G";
			// 
			// cH
			// 
			this.cH.Location = new System.Drawing.Point(64, 32);
			this.cH.Size = new System.Drawing.Size(32, 16);
			this.cH.Text = "H";
			// 
			// cI
			// 
			this.cI.Location = new System.Drawing.Point(64, 48);
			this.cI.Size = new System.Drawing.Size(32, 16);
			this.cI.Text = "I";
			// 
			// cJ
			// 
			this.cJ.Location = new System.Drawing.Point(64, 64);
			this.cJ.Size = new System.Drawing.Size(32, 16);
			this.cJ.Text = "J";
			// 
			// cA
			// 
			this.cA.Location = new System.Drawing.Point(24, 16);
			this.cA.Size = new System.Drawing.Size(32, 16);
			this.cA.Text = "A";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.c0);
			this.tabPage2.Controls.Add(this.c2);
			this.tabPage2.Controls.Add(this.c4);
			this.tabPage2.Controls.Add(this.c6);
			this.tabPage2.Controls.Add(this.c8);
			this.tabPage2.Controls.Add(this.c9);
			this.tabPage2.Controls.Add(this.c1);
			this.tabPage2.Controls.Add(this.c3);
			this.tabPage2.Controls.Add(this.c5);
			this.tabPage2.Controls.Add(this.c7);
			this.tabPage2.Location = new System.Drawing.Point(4, 4);
			this.tabPage2.Size = new System.Drawing.Size(232, 166);
			this.tabPage2.Text = "Numbers";
			// 
			// c0
			// 
			this.c0.Location = new System.Drawing.Point(184, 32);
			this.c0.Size = new System.Drawing.Size(32, 16);
			this.c0.Text = "0";
			// 
			// c2
			// 
			this.c2.Location = new System.Drawing.Point(24, 32);
			this.c2.Size = new System.Drawing.Size(32, 16);
			this.c2.Text = "2";
			// 
			// c4
			// 
			this.c4.Location = new System.Drawing.Point(64, 32);
			this.c4.Size = new System.Drawing.Size(32, 16);
			this.c4.Text = "4";
			// 
			// c6
			// 
			this.c6.Location = new System.Drawing.Point(104, 32);
			this.c6.Size = new System.Drawing.Size(32, 16);
			this.c6.Text = "6";
			// 
			// c8
			// 
			this.c8.Location = new System.Drawing.Point(144, 32);
			this.c8.Size = new System.Drawing.Size(32, 16);
			this.c8.Text = "8";
			// 
			// c9
			// 
			this.c9.Location = new System.Drawing.Point(184, 16);
			this.c9.Size = new System.Drawing.Size(32, 16);
			this.c9.Text = "9";
			// 
			// c1
			// 
			this.c1.Location = new System.Drawing.Point(24, 16);
			this.c1.Size = new System.Drawing.Size(32, 16);
			this.c1.Text = "1";
			// 
			// c3
			// 
			this.c3.Location = new System.Drawing.Point(64, 16);
			this.c3.Size = new System.Drawing.Size(32, 16);
			this.c3.Text = "3";
			// 
			// c5
			// 
			this.c5.Location = new System.Drawing.Point(104, 16);
			this.c5.Size = new System.Drawing.Size(32, 16);
			this.c5.Text = "5";
			// 
			// c7
			// 
			this.c7.Location = new System.Drawing.Point(144, 16);
			this.c7.Size = new System.Drawing.Size(32, 16);
			this.c7.Text = "7";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.cn10);
			this.tabPage3.Controls.Add(this.cn8);
			this.tabPage3.Controls.Add(this.cn6);
			this.tabPage3.Controls.Add(this.cn4);
			this.tabPage3.Controls.Add(this.cn2);
			this.tabPage3.Controls.Add(this.cn9);
			this.tabPage3.Controls.Add(this.cn7);
			this.tabPage3.Controls.Add(this.cn5);
			this.tabPage3.Controls.Add(this.cn3);
			this.tabPage3.Controls.Add(this.cn1);
			this.tabPage3.Location = new System.Drawing.Point(4, 4);
			this.tabPage3.Size = new System.Drawing.Size(232, 166);
			this.tabPage3.Text = "National";
			// 
			// cn10
			// 
			this.cn10.Location = new System.Drawing.Point(184, 32);
			this.cn10.Size = new System.Drawing.Size(32, 16);
			this.cn10.Text = "Ó";
			// 
			// cn8
			// 
			this.cn8.Location = new System.Drawing.Point(144, 32);
			this.cn8.Size = new System.Drawing.Size(32, 16);
			this.cn8.Text = "Ä";
			// 
			// cn6
			// 
			this.cn6.Location = new System.Drawing.Point(104, 32);
			this.cn6.Size = new System.Drawing.Size(32, 16);
			this.cn6.Text = "À";
			// 
			// cn4
			// 
			this.cn4.Location = new System.Drawing.Point(64, 32);
			this.cn4.Size = new System.Drawing.Size(32, 16);
			this.cn4.Text = "Å";
			// 
			// cn2
			// 
			this.cn2.Location = new System.Drawing.Point(24, 32);
			this.cn2.Size = new System.Drawing.Size(32, 16);
			this.cn2.Text = "Ñ";
			// 
			// cn9
			// 
			this.cn9.Location = new System.Drawing.Point(184, 16);
			this.cn9.Size = new System.Drawing.Size(32, 16);
			this.cn9.Text = "Ö";
			// 
			// cn7
			// 
			this.cn7.Location = new System.Drawing.Point(144, 16);
			this.cn7.Size = new System.Drawing.Size(32, 16);
			this.cn7.Text = "Â";
			// 
			// cn5
			// 
			this.cn5.Location = new System.Drawing.Point(104, 16);
			this.cn5.Size = new System.Drawing.Size(32, 16);
			this.cn5.Text = "Á";
			// 
			// cn3
			// 
			this.cn3.Location = new System.Drawing.Point(64, 16);
			this.cn3.Size = new System.Drawing.Size(32, 16);
			this.cn3.Text = "Ü";
			// 
			// cn1
			// 
			this.cn1.Location = new System.Drawing.Point(24, 16);
			this.cn1.Size = new System.Drawing.Size(32, 16);
			this.cn1.Text = "É";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.cs12);
			this.tabPage4.Controls.Add(this.cs9);
			this.tabPage4.Controls.Add(this.cs6);
			this.tabPage4.Controls.Add(this.cs3);
			this.tabPage4.Controls.Add(this.cs14);
			this.tabPage4.Controls.Add(this.cs11);
			this.tabPage4.Controls.Add(this.cs8);
			this.tabPage4.Controls.Add(this.cs5);
			this.tabPage4.Controls.Add(this.cs2);
			this.tabPage4.Controls.Add(this.cs13);
			this.tabPage4.Controls.Add(this.cs10);
			this.tabPage4.Controls.Add(this.cs7);
			this.tabPage4.Controls.Add(this.cs4);
			this.tabPage4.Controls.Add(this.cs1);
			this.tabPage4.Location = new System.Drawing.Point(4, 4);
			this.tabPage4.Size = new System.Drawing.Size(232, 166);
			this.tabPage4.Text = "Special";
			// 
			// cs12
			// 
			this.cs12.Location = new System.Drawing.Point(144, 48);
			this.cs12.Size = new System.Drawing.Size(32, 16);
			this.cs12.Text = "#";
			// 
			// cs9
			// 
			this.cs9.Location = new System.Drawing.Point(104, 48);
			this.cs9.Size = new System.Drawing.Size(32, 16);
			this.cs9.Text = "/";
			// 
			// cs6
			// 
			this.cs6.Location = new System.Drawing.Point(64, 48);
			this.cs6.Size = new System.Drawing.Size(32, 16);
			this.cs6.Text = ",";
			// 
			// cs3
			// 
			this.cs3.Location = new System.Drawing.Point(24, 48);
			this.cs3.Size = new System.Drawing.Size(32, 16);
			this.cs3.Text = "\"";
			// 
			// cs14
			// 
			this.cs14.Location = new System.Drawing.Point(184, 32);
			this.cs14.Size = new System.Drawing.Size(32, 16);
			this.cs14.Text = "@";
			// 
			// cs11
			// 
			this.cs11.Location = new System.Drawing.Point(144, 32);
			this.cs11.Size = new System.Drawing.Size(32, 16);
			this.cs11.Text = "~";
			// 
			// cs8
			// 
			this.cs8.Location = new System.Drawing.Point(104, 32);
			this.cs8.Size = new System.Drawing.Size(32, 16);
			this.cs8.Text = "-";
			// 
			// cs5
			// 
			this.cs5.Location = new System.Drawing.Point(64, 32);
			this.cs5.Size = new System.Drawing.Size(32, 16);
			this.cs5.Text = ".";
			// 
			// cs2
			// 
			this.cs2.Location = new System.Drawing.Point(24, 32);
			this.cs2.Size = new System.Drawing.Size(32, 16);
			this.cs2.Text = ")";
			// 
			// cs13
			// 
			this.cs13.Location = new System.Drawing.Point(184, 16);
			this.cs13.Size = new System.Drawing.Size(32, 16);
			this.cs13.Text = "+";
			// 
			// cs10
			// 
			this.cs10.Location = new System.Drawing.Point(144, 16);
			this.cs10.Size = new System.Drawing.Size(32, 16);
			this.cs10.Text = "=";
			// 
			// cs7
			// 
			this.cs7.Location = new System.Drawing.Point(104, 16);
			this.cs7.Size = new System.Drawing.Size(32, 16);
			this.cs7.Text = "?";
			// 
			// cs4
			// 
			this.cs4.Location = new System.Drawing.Point(64, 16);
			this.cs4.Size = new System.Drawing.Size(32, 16);
			this.cs4.Text = ":";
			// 
			// cs1
			// 
			this.cs1.Location = new System.Drawing.Point(24, 16);
			this.cs1.Size = new System.Drawing.Size(32, 16);
			this.cs1.Text = "(";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 210);
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.Text = "Characters per group";
			// 
			// scrollCpg
			// 
            this.scrollCpg.Location = new System.Drawing.Point(128, 208);
            this.scrollCpg.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.scrollCpg.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.scrollCpg.Size = new System.Drawing.Size(104, 20);
            this.scrollCpg.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// scrollGroups
			// 
            this.scrollGroups.Location = new System.Drawing.Point(128, 232);
            this.scrollGroups.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.scrollGroups.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.scrollGroups.Size = new System.Drawing.Size(104, 20);
            this.scrollGroups.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 234);
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.Text = "Number of groups";
			// 
			// RandomSettings
			// 
			this.Controls.Add(this.scrollGroups);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.scrollCpg);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tabControl1);
			this.Menu = this.mainMenu1;
			this.Text = "Random settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RandomSettings_Closing);
			this.Load += new System.EventHandler(this.RandomSettings_Load);

		}
		#endregion

		/// <summary>
		/// Runs after the constructor, so the fields already hold the caller's values; the numeric
		/// controls accept 1 to 1000, the range set in InitializeComponent.
		/// </summary>
		private void RandomSettings_Load(object sender, System.EventArgs e)
		{
			scrollCpg.Value = charPerGroup;
			scrollGroups.Value = groups;
			// fillChars only ever sets boxes to checked, so it depends on every box starting
			// unchecked on a freshly built form.
			fillChars();
		}

		private void fillChars()
		{
			// The table is static, so this block runs only on the first Load in the process.
			if (charIndexes==null) 
			{
				
				// Keys are strings rather than chars because the lookup below converts each
				// character with ToString before searching.
				Hashtable active_chars = new Hashtable(122,.5F);
				// Index order is letters 0-25, digits 26-35, national 36-45 and specials 46-59;
				// the switch cases and the append order in getChars follow the same sequence.
				active_chars.Add("A",0);
				active_chars.Add("B",1);
				active_chars.Add("C",2);
				active_chars.Add("D",3);
				active_chars.Add("E",4);
				active_chars.Add("F",5);
				active_chars.Add("G",6);
				active_chars.Add("H",7);
				active_chars.Add("I",8);
				active_chars.Add("J",9);
				active_chars.Add("K",10);
				active_chars.Add("L",11);
				active_chars.Add("M",12);
				active_chars.Add("N",13);
				active_chars.Add("O",14);
				active_chars.Add("P",15);
				active_chars.Add("Q",16);
				active_chars.Add("R",17);
				active_chars.Add("S",18);
				active_chars.Add("T",19);
				active_chars.Add("U",20);
				active_chars.Add("V",21);
				active_chars.Add("W",22);
				active_chars.Add("X",23);
				active_chars.Add("Y",24);
				active_chars.Add("Z",25);
				// The digits run 1 to 9 and then 0, so "0" gets 35, not 26.
				active_chars.Add("1",26);
				active_chars.Add("2",27);
				active_chars.Add("3",28);
				active_chars.Add("4",29);
				active_chars.Add("5",30);
				active_chars.Add("6",31);
				active_chars.Add("7",32);
				active_chars.Add("8",33);
				active_chars.Add("9",34);
				active_chars.Add("0",35);
				active_chars.Add("É",36);
				active_chars.Add("Ñ",37);
				active_chars.Add("Ü",38);
				active_chars.Add("Å",39);
				active_chars.Add("Á",40);
				active_chars.Add("À",41);
				active_chars.Add("Â",42);
				active_chars.Add("Ä",43);
				active_chars.Add("Ö",44);
				active_chars.Add("Ó",45);
				active_chars.Add("(",46);
				active_chars.Add(")",47);
				active_chars.Add("\"",48);
				active_chars.Add(":",49);
				active_chars.Add(".",50);
				active_chars.Add(",",51);
				active_chars.Add("?",52);
				active_chars.Add("-",53);
				active_chars.Add("/",54);
				active_chars.Add("=",55);
				active_chars.Add("~",56);
				active_chars.Add("#",57);
				active_chars.Add("+",58);
				active_chars.Add("@",59);
				charIndexes=active_chars;
				
			}

			// chars must not be null here, because reading Length on a null string throws
			// NullReferenceException.
			for (int i=0;i<chars.Length;i++)
			{
				char c = chars[i];
				// Uppercasing lets lowercase input match, so "e" finds the key "E" and ticks cE.
				String s = c.ToString().ToUpper();
				object index = charIndexes[s];
				// Characters missing from the table are skipped without error, and a repeated
				// character just checks the same box again.
				if (index == null)
				{
					continue;
				}
				// The Hashtable holds boxed ints, so the cast unboxes the value stored for this
				// key.
				switch ((int)index)
				{
					case 0:
						cA.Checked=true;
						break;
					case 1:
						cB.Checked=true;
						break;
					case 2:
						cC.Checked=true;
						break;
					case 3:
						cD.Checked=true;
						break;
					case 4:
						cE.Checked=true;
						break;
					case 5:
						cF.Checked=true;
						break;
					case 6:
						cG.Checked=true;
						break;
					case 7:
						cH.Checked=true;
						break;
					case 8:
						cI.Checked=true;
						break;
					case 9:
						cJ.Checked=true;
						break;
					case 10:
						cK.Checked=true;
						break;
					case 11:
						cL.Checked=true;
						break;
					case 12:
						cM.Checked=true;
						break;
					case 13:
						cN.Checked=true;
						break;
					case 14:
						cO.Checked=true;
						break;
					case 15:
						cP.Checked=true;
						break;
					case 16:
						cQ.Checked=true;
						break;
					case 17:
						cR.Checked=true;
						break;
					case 18:
						cS.Checked=true;
						break;
					case 19:
						cT.Checked=true;
						break;
					case 20:
						cU.Checked=true;
						break;
					case 21:
						cV.Checked=true;
						break;
					case 22:
						cW.Checked=true;
						break;
					case 23:
						cX.Checked=true;
						break;
					case 24:
						cY.Checked=true;
						break;
					case 25:
						cZ.Checked=true;
						break;
					case 26:
						c1.Checked=true;
						break;
					case 27:
						c2.Checked=true;
						break;
					case 28:
						c3.Checked=true;
						break;
					case 29:
						c4.Checked=true;
						break;
					case 30:
						c5.Checked=true;
						break;
					case 31:
						c6.Checked=true;
						break;
					case 32:
						c7.Checked=true;
						break;
					case 33:
						c8.Checked=true;
						break;
					case 34:
						c9.Checked=true;
						break;
					case 35:
						c0.Checked=true;
						break;
					// For the national group the checkbox number is the index minus 35, so 36 maps
					// to cn1.
					case 36:
						cn1.Checked=true;
						break;
					case 37:
						cn2.Checked=true;
						break;
					case 38:
						cn3.Checked=true;
						break;
					case 39:
						cn4.Checked=true;
						break;
					case 40:
						cn5.Checked=true;
						break;
					case 41:
						cn6.Checked=true;
						break;
					case 42:
						cn7.Checked=true;
						break;
					case 43:
						cn8.Checked=true;
						break;
					case 44:
						cn9.Checked=true;
						break;
					case 45:
						cn10.Checked=true;
						break;
					// For the special group the checkbox number is the index minus 45, so 46 maps
					// to cs1.
					case 46:
						cs1.Checked=true;
						break;
					case 47:
						cs2.Checked=true;
						break;
					case 48:
						cs3.Checked=true;
						break;
					case 49:
						cs4.Checked=true;
						break;
					case 50:
						cs5.Checked=true;
						break;
					case 51:
						cs6.Checked=true;
						break;
					case 52:
						cs7.Checked=true;
						break;
					case 53:
						cs8.Checked=true;
						break;
					case 54:
						cs9.Checked=true;
						break;
					case 55:
						cs10.Checked=true;
						break;
					case 56:
						cs11.Checked=true;
						break;
					case 57:
						cs12.Checked=true;
						break;
					case 58:
						cs13.Checked=true;
						break;
					case 59:
						cs14.Checked=true;
						break;
				}
				
			}
		}

		  /// <summary>
		  /// Rebuilds chars from scratch out of the checkbox states, in table order and not in the
		  /// order the characters were given. For example, an input of "ba?x" left unchanged comes
		  /// back as "ABX?". Unrecognised input characters and lowercase forms are lost, and if
		  /// nothing is ticked the result is an empty string.
		  /// </summary>
		  private void getChars()
		  {

			  System.Text.StringBuilder sb=new System.Text.StringBuilder();
			  if(cA.Checked)
			  {
				  sb.Append("A");
			  }
			  if(cB.Checked)
			  {
				  sb.Append("B");
			  }
			  if(cC.Checked)
			  {
				  sb.Append("C");
			  }

			  if(cD.Checked)
			  {
				  sb.Append("D");
			  }

			  if(cE.Checked)
			  {
				  sb.Append("E");
			  }
			  if(cF.Checked)
			  {
				  sb.Append("F");
			  }

			  if(cG.Checked)
			  {
				  sb.Append("G");
			  }
			  
			  if(cH.Checked)
			  {
				  sb.Append("H");
			  }
			  
			  if(cI.Checked)
			  {
				  sb.Append("I");
			  }
			  
			  if(cJ.Checked)
			  {
				  sb.Append("J");
			  }

			  if(cK.Checked)
			  {
				  sb.Append("K");
			  }

			  if(cL.Checked)
			  {
				  sb.Append("L");
			  }

			  if(cM.Checked)
			  { 
				  sb.Append("M");
			  }
			  if(cN.Checked)
			  {  
				  sb.Append("N");
			  }

			  if(cO.Checked)
			  {  
				  sb.Append("O");
			  }

			  if(cP.Checked)
			  {  
				  sb.Append("P");
			  }

			  if(cQ.Checked)
			  {  
				  sb.Append("Q");
			  }

			  if(cR.Checked)
			  {  
				  sb.Append("R");
			  }
			  
			  if(cS.Checked)
			  {  
				  sb.Append("S");
			  }
			  
			  if(cT.Checked)
			  {  
				  sb.Append("T");
			  }

			  if(cU.Checked)
			  {   
				  sb.Append("U");
			  }

			  if(cV.Checked)
			  {   
				  sb.Append("V");
			  }
			  
			  if(cW.Checked)
			  {
				  sb.Append("W");
			  }
			  if(cX.Checked)
			  {
				  sb.Append("X");
			  }
			  
			  if(cY.Checked)
			  {
				  sb.Append("Y");
			  }

			  if(cZ.Checked)
			  {   
				  sb.Append("Z");
			  }

			  // The digits are appended 1 to 9 and then 0, matching their table indexes.
			  if(c1.Checked)
			  {   
				  sb.Append("1");
			  }
			  if(c2.Checked)
			  {   
				  sb.Append("2");
			  }
			  if(c3.Checked)
			  {   
				  sb.Append("3");
			  }
			  if(c4.Checked)
			  {   
				  sb.Append("4");
			  }
			  if(c5.Checked)
			  {   
				  sb.Append("5");
			  }
			  if(c6.Checked)
			  {   
				  sb.Append("6");
			  }
			  if(c7.Checked)
			  {   
				  sb.Append("7");
			  }
			  if(c8.Checked)
			  {   
				  sb.Append("8");
			  }
			  if(c9.Checked)
			  {   
				  sb.Append("9");
			  }
			  if(c0.Checked)
			  {   
				  sb.Append("0");
			  }
			  // National characters come after all the digits, in cn1 to cn10 order.
			  if(cn1.Checked)
			  {  
				  sb.Append("É");
			  }
			  if(cn2.Checked)
			  { 
				  sb.Append("Ñ");
			  }
			  if(cn3.Checked)
			  { 
				  sb.Append("Ü");
			  }
			  if(cn4.Checked)
			  { 
				  sb.Append("Å");
			  }
			  if(cn5.Checked)
			  { 
				  sb.Append("Á");
			  }
			  if(cn6.Checked)
			  { 
				  sb.Append("À");
			  }
			  if(cn7.Checked)
			  { 
				  sb.Append("Â");
			  }
			  if(cn8.Checked)
			  {   
				  sb.Append("Ä");
			  }
			  if(cn9.Checked)
			  { 
				  sb.Append("Ö");
			  }
			  if(cn10.Checked)
			  { 
				  sb.Append("Ó");
			  }
			  // Specials come last, in cs1 to cs14 order, which is the 46 to 59 table order.
			  if(cs1.Checked)
			  { 
				  sb.Append("(");
			  }
			  if(cs2.Checked)
			  { 
				  sb.Append(")");
			  }
			  if(cs3.Checked)
			  { 
				  sb.Append("\"");
			  }
			  if(cs4.Checked)
			  { 
				  sb.Append(":");
			  }
			  if(cs5.Checked)
			  { 
				  sb.Append(".");
			  }
			  if(cs6.Checked)
			  { 
				  sb.Append(",");
			  }
			  if(cs7.Checked)
			  { 
				  sb.Append("?");
			  }
			  if(cs8.Checked)
			  { 
				  sb.Append("-");
			  }
			  if(cs9.Checked)
			  {   
				  sb.Append("/");
			  }
			  if(cs10.Checked)
			  {   
				  sb.Append("=");
			  }
			  if(cs11.Checked)
			  { 
				  sb.Append("~");
			  }
			  if(cs12.Checked)
			  {   
				  sb.Append("#");
			  }
			  if(cs13.Checked)
			  { 
				  sb.Append("+");
			  }
			  if(cs14.Checked)
			  { 
				  sb.Append("@");
			  }
			  chars =sb.ToString();
		  }


		/// <summary>
		/// Nothing here sets e.Cancel, so closing always goes ahead, and the fields are rewritten
		/// however the form is closed.
		/// </summary>
		private void RandomSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			getChars();
			// The controls are limited to 1 to 1000, so the decimal always fits when cast to int.
			groups=(int)scrollGroups.Value;
			charPerGroup=(int)scrollCpg.Value;
		}



	}
}
