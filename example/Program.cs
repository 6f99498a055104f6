// Example of the host program's part: it creates the organisation and the plug-in's parameter
// (the command-line arguments become its args), loads the plug-in and shows it.
using System;
using rz20simple;
using rz20PluginBase;
using rz30PlgConvOne;

namespace rz20host
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			PluginParameter pa = new PluginParameter();
			pa.団体 = new rz20団体();
			pa.args = args;
			IPlugin plugin = new rzPlugin();
			Console.WriteLine("タイトル: " + plugin.タイトル);
			Console.WriteLine("説明: " + plugin.説明);
			Console.WriteLine("Version: " + plugin.Version);
			plugin.doInit();
			plugin.doShow(pa);
			Console.WriteLine("Status: " + plugin.Status);
		}
	}
}
