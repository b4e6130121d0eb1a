/*
 * Plays text as audible Morse code by timing bursts of a WAV tone with Thread.Sleep. The
 * constructor turns character-per-minute rates into element and spacing durations and picks the
 * WAV file. setMessage stores the character array, hasIllegalChars rewrites line breaks in it and
 * reports unsupported characters, and send maps each supported character to a dot-dash pattern
 * that sendChar plays. send blocks the calling thread for the whole message; stop only sets a flag
 * that send checks between characters, and the static sending flag is true while send runs.
 * sendParis plays a fixed pattern at an explicit unit length, independent of the configured rates.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;
using OpenNETCF.Windows.Forms;

namespace MorseMaster
{
	/// <summary>
	/// Holds the timing, the tone player and the message between calls; lastChar carries spacing
	/// state from one sendChar call to the next, even across separate send calls.
	/// </summary>
	public class Sender
	{
		[ DllImport( "CoreDll.dll" ) ]
		public static extern int QueryPerformanceFrequency( ref long lpFrequency );
		[ DllImport( "CoreDll.dll" ) ]
		public static extern int QueryPerformanceCounter( ref long lpPerformanceCount );

		/// <summary>
		/// Polled once per character by send, which clears it both when it starts and when it
		/// finishes.
		/// </summary>
		private bool stopping = false;
		/// <summary>
		/// Stored by reference, so hasIllegalChars edits the caller's array in place; it must be
		/// set before hasIllegalChars or send, which index it directly.
		/// </summary>
		private char[] message;
		/// <summary>
		/// Made visible when send finishes, but only if showWhenDone is true.
		/// </summary>
		private TextBox t;
		private bool showWhenDone;
		private string lf = Convert.ToChar( 10 ).ToString();
		private string cr = Convert.ToChar( 13 ).ToString();
		private int speedCpm;
		private int tempoCpm;
		private int shortDuration;
		private int longDuration;
		private int pauseDuration;
		/// <summary>
		/// Holds " " after a word space (and initially) and "X" after a character; this decides
		/// whether the next space waits 7 or 4 pause units, so a leading space waits 7.
		/// </summary>
		private string lastChar = " ";
		private SoundPlayer sp;
		/// <summary>
		/// Warm-up lead time in seconds, used only when warmUp is set.
		/// </summary>
		private int delay;
		private bool square;
		private bool warmUp = false;

		public Sender( TextBox t, bool showWhenDone,
			int speedCpm, int tempoCpm, int freq, int delay,
			bool square, bool warmUp ) {
			this.warmUp = warmUp;
			this.square = square;
			this.delay = delay;
			this.t = t;
			this.showWhenDone = showWhenDone;
			this.speedCpm = speedCpm;
			this.tempoCpm = tempoCpm;
			
			// Calculate durations
			shortDuration = 6000 / speedCpm;
			// The unit length in ms comes from speedCpm: 60 cpm gives 6000 / 60 = 100 ms dots and
			// 300 ms dashes. A speedCpm of 0 throws on the integer division.
			longDuration = 3 * shortDuration;
			// When the two rates are equal, the pause unit equals the dot length, so all spacing
			// follows the speed setting.
			if( tempoCpm == speedCpm ) {
				pauseDuration = shortDuration;
			}
			else {
				// Supercharged - calculate pause time
				double tempoWpm = tempoCpm / 5.0;
				// Solves tempoWpm × (31 × shortDuration + 19 × pauseDuration) = 60000 for
				// pauseDuration, so only the spacing stretches to reach the tempo. Example: 100
				// cpm gives 60 ms dots; a tempo of 50 cpm is 10 wpm, so (60000 − 18600) / 190 =
				// 217 ms after truncation.
				pauseDuration = (int)( ( 60000 - ( tempoWpm * 31 * shortDuration ) ) / ( 19 * tempoWpm ) );
			}

			// The file name is the frequency, then "sq" for a square wave, then "hz.wav"; 700 with
			// square gives 700sqhz.wav. The Try button in SoundSettings uses the same scheme.
			string waveForm = freq.ToString();
			if( square ) {
				waveForm = waveForm + "sq";
			}
			waveForm = waveForm + "hz.wav";
			sp = new SoundPlayer( "\\Program Files\\MorseMaster\\" + waveForm );
		}

		/// <summary>
		/// Static, so every instance shares it: it is true from the start of send until send
		/// completes.
		/// </summary>
		public static bool sending = false;

		/// <summary>
		/// Takes effect only at the next character boundary in send; the character in progress
		/// still plays fully, and sendParis ignores the flag.
		/// </summary>
		public void stop() {
			stopping = true;
		}

		public void setMessage( char[] message ) {
			this.message = message;
		}

		/// <summary>
		/// Each character is upper-cased before lookup, so lower-case input is accepted. LF and CR
		/// are rewritten in place to a space, or to '%' when the previous character is already a
		/// space, so a CR LF pair becomes " %"; '%' is not in the table, so send skips it and only
		/// one word gap results. Returns true if any other unknown character is present; those
		/// characters are left unchanged and are also skipped by send.
		/// </summary>
		public bool hasIllegalChars() {
			Hashtable keys = new Hashtable( 124, (float)0.5 ); // Contains 61 key values which are
			// all the legal characters.
			keys.Add( "A",0 );
			keys.Add( "B",1 );
			keys.Add( "C",2 );
			keys.Add( "D",3 );
			keys.Add( "E",4 );
			keys.Add( "F",5 );
			keys.Add( "G",6 );
			keys.Add( "H",7 );
			keys.Add( "I",8 );
			keys.Add( "J",9 );
			keys.Add( "K",10 );
			keys.Add( "L",11 );
			keys.Add( "M",12 );
			keys.Add( "N",13 );
			keys.Add( "O",14 );
			keys.Add( "P",15 );
			keys.Add( "Q",16 );
			keys.Add( "R",17 );
			keys.Add( "S",18 );
			keys.Add( "T",19 );
			keys.Add( "U",20 );
			keys.Add( "V",21 );
			keys.Add( "W",22 );
			keys.Add( "X",23 );
			keys.Add( "Y",24 );
			keys.Add( "Z",25 );
			keys.Add( "1",26 );
			keys.Add( "2",27 );
			keys.Add( "3",28 );
			keys.Add( "4",29 );
			keys.Add( "5",30 );
			keys.Add( "6",31 );
			keys.Add( "7",32 );
			keys.Add( "8",33 );
			keys.Add( "9",34 );
			keys.Add( "0",35 );
			keys.Add( "É",36 );
			keys.Add( "Ñ",37 );
			keys.Add( "Ü",38 );
			keys.Add( "Å",39 );
			keys.Add( "Á",40 );
			keys.Add( "À",41 );
			keys.Add( "Â",42 );
			keys.Add( "Ä",43 );
			keys.Add( "Ö",44 );
			keys.Add( "Ó",45 );
			keys.Add( "(",46 );
			keys.Add( ")",47 );
			keys.Add( "\"",48 );
			keys.Add( ":",49 );
			keys.Add( ".",50 );
			keys.Add( ",",51 );
			keys.Add( "?",52 );
			keys.Add( "-",53 );
			keys.Add( "/",54 );
			keys.Add( "=",55 );
			keys.Add( "~",56 );
			keys.Add( "#",57 );
			keys.Add( "+",58 );
			keys.Add( "@",59 );
			keys.Add( " ",60 );
			bool foundIllegalChars = false;

			for( int i = 0; i < message.Length; i++ ) {
				// The Hashtable indexer yields null for a missing key rather than throwing.
				if( keys[message[i].ToString().ToUpper()] != null ) {
					continue;
				}
				// Replace newlines and carriage returns with space
				if( message[i] == Convert.ToChar( 10 ) || 
					message[i] == Convert.ToChar( 13 ) ) {
					message[i] = ' ';
					if( i > 0 && message[i - 1] == ' ' ) {
						message[i] = '%';
					}
					continue;					
				}
				// If the char was not a valid morse query
				foundIllegalChars = true;					
			}

			return foundIllegalChars;
		}

		/// <summary>
		/// Blocks until the whole message has played or a stop is seen. Its key table must stay in
		/// step with the one in hasIllegalChars and with the switch below, which matches on each
		/// stored number as a string.
		/// </summary>
		public void send() {
			Hashtable keys = new Hashtable( 124, (float)0.5 ); // Contains 61 key values which are
			// all the legal characters.
			keys.Add( "A",0 );
			keys.Add( "B",1 );
			keys.Add( "C",2 );
			keys.Add( "D",3 );
			keys.Add( "E",4 );
			keys.Add( "F",5 );
			keys.Add( "G",6 );
			keys.Add( "H",7 );
			keys.Add( "I",8 );
			keys.Add( "J",9 );
			keys.Add( "K",10 );
			keys.Add( "L",11 );
			keys.Add( "M",12 );
			keys.Add( "N",13 );
			keys.Add( "O",14 );
			keys.Add( "P",15 );
			keys.Add( "Q",16 );
			keys.Add( "R",17 );
			keys.Add( "S",18 );
			keys.Add( "T",19 );
			keys.Add( "U",20 );
			keys.Add( "V",21 );
			keys.Add( "W",22 );
			keys.Add( "X",23 );
			keys.Add( "Y",24 );
			keys.Add( "Z",25 );
			keys.Add( "1",26 );
			keys.Add( "2",27 );
			keys.Add( "3",28 );
			keys.Add( "4",29 );
			keys.Add( "5",30 );
			keys.Add( "6",31 );
			keys.Add( "7",32 );
			keys.Add( "8",33 );
			keys.Add( "9",34 );
			keys.Add( "0",35 );
			keys.Add( "É",36 );
			keys.Add( "Ñ",37 );
			keys.Add( "Ü",38 );
			keys.Add( "Å",39 );
			keys.Add( "Á",40 );
			keys.Add( "À",41 );
			keys.Add( "Â",42 );
			keys.Add( "Ä",43 );
			keys.Add( "Ö",44 );
			keys.Add( "Ó",45 );
			keys.Add( "(",46 );
			keys.Add( ")",47 );
			keys.Add( "\"",48 );
			keys.Add( ":",49 );
			keys.Add( ".",50 );
			keys.Add( ",",51 );
			keys.Add( "?",52 );
			keys.Add( "-",53 );
			keys.Add( "/",54 );
			keys.Add( "=",55 );
			keys.Add( "~",56 );
			keys.Add( "#",57 );
			keys.Add( "+",58 );
			keys.Add( "@",59 );
			keys.Add( " ",60 );

			// Cleared first so that a stop issued after a previous run has ended does not cancel
			// this one.
			stopping = false;
			sending = true;
			// Warm up first
			if( warmUp ) {
				// The two 75 ms beeps with a 50 ms gap take 200 ms, which the last sleep
				// subtracts, so the first character starts about delay seconds after the call.
				// Delay 2 sleeps 1800 ms; delay 0 clamps to 0.
				sp.Play();
				Thread.Sleep( 75 );
				sp.Stop();
				Thread.Sleep( 50 );
				sp.Play();
				Thread.Sleep( 75 );
				sp.Stop();
				Thread.Sleep( Math.Max( 0, ( delay * 1000 ) - 200 ) );
			}

			for( int i = 0; i < message.Length; i++ ) {
				// Hvis der er bed om at stoppe, skal loopet afsluttes øjeblikkeligt.
				if( stopping ) {
					break;
				}
				// Characters not in the table, including '%' and any unconverted line breaks,
				// produce neither sound nor gap.
				object key = keys[ message[ i ].ToString().ToUpper() ];
				if( key == null ) {
					continue;
				}
				// The boxed int is compared as its decimal string, so each case label must match
				// the table's number exactly.
				switch( key.ToString() ) {
					case "0": // a
						sendChar( ".-" );
						break;
					case "1": // b
						sendChar( "-..." );
						break;
					case "2": // c
						sendChar( "-.-." );
						break;
					case "3": // d
						sendChar( "-.." );
						break;
					case "4": // e
						sendChar( "." );
						break;
					case "5": // f
						sendChar( "..-." );
						break;
					case "6": // g
						sendChar( "--." );
						break;
					case "7": // h
						sendChar( "...." );
						break;
					case "8": // i
						sendChar( ".." );
						break;
					case "9": // j
						sendChar( ".---" );
						break;
					case "10": // k
						sendChar( "-.-" );
						break;
					case "11": // l
						sendChar( ".-.." );
						break;
					case "12": // m		
						sendChar( "--" );
						break;
					case "13": // n
						sendChar( "-." );
						break;
					case "14": // o
						sendChar( "---" );
						break;
					case "15": // p
						sendChar( ".--." );
						break;
					case "16": // q	
						sendChar( "--.-" );
						break;
					case "17": // r
						sendChar( ".-." );
						break;
					case "18": // s		
						sendChar( "..." );
						break;
					case "19": // t
						sendChar( "-" );
						break;
					case "20": // u
						sendChar( "..-" );
						break;
					case "21": // v
						sendChar( "...-" );
						break;
					case "22": // w
						sendChar( ".--" );
						break;
					case "23": // x
						sendChar( "-..-" );
						break;
					case "24": // y
						sendChar( "-.--" );
						break;
					case "25": // z
						sendChar( "--.." );
						break;
					case "26": // 1
						sendChar( ".----" );
						break;
					case "27": // 2
						sendChar( "..---" );
						break;
					case "28": // 3
						sendChar( "...--" );
						break;
					case "29": // 4
						sendChar( "....-" );
						break;
					case "30": // 5
						sendChar( "....." );
						break;
					case "31": // 6
						sendChar( "-...." );
						break;
					case "32": // 7
						sendChar( "--..." );
						break;
					case "33": // 8
						sendChar( "---.." );
						break;
					case "34": // 9
						sendChar( "----." );
						break;
					case "35": // 0
						sendChar( "-----" );
						break;
					case "36": // É
						sendChar( "..-.." );
						break;
					case "37": // Ñ
						sendChar( "--.--" );
						break;
					case "38": // Ü
						sendChar( "..--" );
						break;
					case "39": // Å
					// These accented letters share one pattern, as do Ö and Ó below.
					case "40": // Á
					case "41": // À
					case "42": // Â
						sendChar( ".--.-" );
						break;
					case "43": // Ä
						sendChar( ".-.-" );
						break;
					case "44": // Ö
					case "45": // Ó
						sendChar( "---." );
						break;
					case "46": // (
						sendChar( "-.--." );
						break;
					case "47": // )
						sendChar( "-.--.-" );
						break;
					case "48": // "
						sendChar( ".-..-." );
						break;
					case "49": // :
						sendChar( "---..." );
						break;
					case "50": // .
						sendChar( ".-.-.-" );
						break;
					case "51": // ,
						sendChar( "--..--" );
						break;
					case "52": // ?
						sendChar( "..--.." );
						break;
					case "53": // -
						sendChar( "-....-" );
						break;
					case "54": // /
						sendChar( "-..-." );
						break;
					case "55": // =
						sendChar( "-...-" );
						break;
					case "56": // ~
						sendChar( "-.-.-" );
						break;
					case "57": // #
						sendChar( "........" );
						break;
					case "58": // +
						sendChar( ".-.-." );
						break;
					case "59": // @
						sendChar( "...-.-" );
						break;
					case "60": // space
						// A pattern that is a single space makes sendChar insert a word gap
						// instead of a tone.
						sendChar( " " );
						break;
				}
			}
			stopping = false;
			if( showWhenDone ) {
				t.Visible = true;
			}
			sending = false;
		}

		/// <summary>
		/// Plays one dot-dash pattern. Each symbol except the last is followed by one dot length of
		/// silence. The last symbol is followed by 3 pause units and sets lastChar, which gives the
		/// gap between characters. A space adds 4 units after a character (7 in all), or a full 7
		/// after another space. At 60 cpm with equal tempo, "-." plays 300 on, 100 off, 100 on, 300
		/// off, 800 ms in all. An empty string does nothing.
		/// </summary>
		private void sendChar( string s ) {
			// The loop stops before the last symbol, which the block after it plays with the
			// longer trailing gap.
			for( int i = 0; i < s.Length - 1; i++ ) {
				if( s[i] == ' ' ) {
					if( lastChar == " " ) {
						Thread.Sleep( 7 * pauseDuration );
					}
					else {
						Thread.Sleep( 4 * pauseDuration );
					}
					lastChar = " ";
					continue;
				}
				if( s[i] == '.' ) {
					sp.Play();
					Thread.Sleep( shortDuration );
					sp.Stop();
					Thread.Sleep( shortDuration );
					continue;
				}
				if( s[i] == '-' ) {
					sp.Play();
					Thread.Sleep( longDuration );
					sp.Stop();
					Thread.Sleep( shortDuration );
					continue;
				}
				// Any other symbol only shows a message box and plays nothing.
				MessageBox.Show( "ERRONEOUS CHAR IN SENDCHAR" );
			}
			if( s.Length > 0 ) {
				if( s[s.Length - 1] == ' ' ) {
					if( lastChar == " " ) {
						Thread.Sleep( 7 * pauseDuration );
					}
					else {
						Thread.Sleep( 4 * pauseDuration );
					}
					lastChar = " ";
					return;
				}
				if( s[s.Length - 1] == '.' ) {
					sp.Play();
					Thread.Sleep( shortDuration );
					sp.Stop();
					Thread.Sleep( 3 * pauseDuration );
					lastChar = "X";
					return;
				}
				if( s[s.Length - 1] == '-' ) {
					sp.Play();
					Thread.Sleep( longDuration );
					sp.Stop();
					Thread.Sleep( 3 * pauseDuration );
					lastChar = "X";
					return;
				}
				MessageBox.Show( "ERRONEOUS CHAR IN SENDCHAR" );
			}
		}

		/// <summary>
		/// Plays P, A, R, I, S using multiples of dur (dot 1, dash 3, gap inside a letter 1, gap
		/// after each letter 3). It ignores the configured durations, lastChar and stop. The whole
		/// call lasts 46 × dur ms, for example 4.6 s when dur is 100.
		/// </summary>
		public void sendParis( int dur ) {
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( 3 * dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( 3 * dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( 3 * dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( 3 * dur );
			sp.Stop();

			Thread.Sleep( 3 * dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( 3 * dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( 3 * dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( 3 * dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			Thread.Sleep( dur );
			sp.Play();
			Thread.Sleep( dur );
			sp.Stop();

			// Ends with a letter gap only; no word gap follows.
			Thread.Sleep( 3 * dur );
		}
	}
}
