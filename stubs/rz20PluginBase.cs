// Stand-in for the host library rz20PluginBase: the plug-in contract that the host program
// loads plug-ins through. Only the members the plug-in implements or reads are here.
namespace rz20PluginBase
{
	public interface IPlugin
	{
		string タイトル { get; }
		string 説明 { get; }
		string Version { get; }
		int Status { get; }
		void doInit();
		void doShow(PluginParameter pa);
		void doExec(PluginParameter pa);
		void doExec(PluginParameter pa, int value);
	}

	// What the host hands to a plug-in: the organisation and the plug-in's arguments.
	public class PluginParameter
	{
		public rz20simple.rz20団体 団体 { get; set; }
		public string[] args { get; set; }
	}
}
