// Stand-in for OpenNETCF.Windows.Forms.SoundPlayer, an outside library for handheld forms that no
// registry serves. It hands on to the framework's System.Media.SoundPlayer, which plays the .wav
// file without waiting (through ALSA under Mono).
namespace OpenNETCF.Windows.Forms
{
	public class SoundPlayer
	{
		private System.Media.SoundPlayer player;

		public SoundPlayer(string fileName)
		{
			player = new System.Media.SoundPlayer(fileName);
		}

		public void Play()
		{
			player.Play();
		}

		public void Stop()
		{
			player.Stop();
		}
	}
}
