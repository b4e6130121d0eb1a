using System;

namespace MorseMaster
{
	/// <summary>
	/// Summary description for Version.
	/// </summary>
	public class Version
	{
		public Version()
		{
		}

		public static string version()
		{
			return "Torvatix";
		}
	}
}
