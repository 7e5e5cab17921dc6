// Stand-in for the HTML Help invoker, which drives the Windows HTML Help viewer (a host program
// that is not here): each call only writes one line to standard output of what it was asked.
using System;

namespace BelneLia.HtmlHelp.StrongNameInvoke
{
	public class HtmlHelpStrongNameInvoker
	{
		public void HtmlHelpInitWrap(string title, string externalVersion, string productVersion, string helpRoot, string helpTitle, string extractor, bool flag)
		{
			Console.WriteLine("HTML Help initialized: root " + helpRoot + ", extractor " + extractor);
		}

		public void HtmlHelpDisplayTopicWrap(string topic)
		{
			Console.WriteLine("HTML Help topic shown: " + topic);
		}

		public void HtmlHelpCloseWrap()
		{
			Console.WriteLine("HTML Help closed");
		}
	}
}
