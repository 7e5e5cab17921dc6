using System.Drawing;

namespace BelneLia.ATULogger
{
	// The status bar flags, read from the .ico files embedded beside this file.
	internal class Resources
	{
		internal static Icon RedFlag
		{
			get { return new Icon(typeof(Resources), "RedFlag.ico"); }
		}
		internal static Icon GreenFlag
		{
			get { return new Icon(typeof(Resources), "GreenFlag.ico"); }
		}
		internal static Icon YellowFlag
		{
			get { return new Icon(typeof(Resources), "YellowFlag.ico"); }
		}
	}
}
