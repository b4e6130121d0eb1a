// Stand-in for OpenNETCF.Windows.Forms.SoundPlayer, an outside library for handheld forms that no
// registry serves. It hands on to OpenAL through OpenTK: each .wav file's PCM data is loaded once
// into a buffer with a source of its own, so Play() starts the tone at once and Stop() ends it at
// once. Without a sound device (or without OpenAL) it stays silent.
using System;
using System.Collections;
using System.IO;
using OpenTK.Audio;
using OpenTK.Audio.OpenAL;

namespace OpenNETCF.Windows.Forms
{
	public class SoundPlayer
	{
		private static AudioContext context;
		private static bool silent;
		private static Hashtable sources = new Hashtable();
		private int source = -1;

		public SoundPlayer(string fileName)
		{
			lock (sources)
			{
				if (silent)
					return;
				try
				{
					if (context == null)
						context = new AudioContext();
					if (sources[fileName] == null)
						sources[fileName] = Load(fileName);
					source = (int)sources[fileName];
				}
				catch (Exception)
				{
					silent = context == null;
				}
			}
		}

		/// <summary>Reads the format and data chunks of a PCM .wav file into a new source.</summary>
		private static int Load(string fileName)
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(fileName)));
			reader.ReadBytes(12);
			int channels = 1, rate = 0, bits = 16;
			while (true)
			{
				string chunk = new string(reader.ReadChars(4));
				int size = reader.ReadInt32();
				if (chunk == "fmt ")
				{
					reader.ReadInt16();
					channels = reader.ReadInt16();
					rate = reader.ReadInt32();
					reader.ReadBytes(6);
					bits = reader.ReadInt16();
					reader.ReadBytes(size - 16);
				}
				else if (chunk == "data")
				{
					byte[] data = reader.ReadBytes(size);
					ALFormat format = channels == 1
						? (bits == 8 ? ALFormat.Mono8 : ALFormat.Mono16)
						: (bits == 8 ? ALFormat.Stereo8 : ALFormat.Stereo16);
					int buffer = AL.GenBuffer();
					AL.BufferData(buffer, format, data, data.Length, rate);
					int source = AL.GenSource();
					AL.Source(source, ALSourcei.Buffer, buffer);
					return source;
				}
				else
					reader.ReadBytes(size + size % 2);
			}
		}

		public void Play()
		{
			if (source >= 0)
				AL.SourcePlay(source);
		}

		public void Stop()
		{
			if (source >= 0)
				AL.SourceStop(source);
		}
	}
}
