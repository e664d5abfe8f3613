// Stand-in for the IGAWorks SDK (IgaworksUnityAOS): the plug-in start does nothing.
namespace IgaworksUnityAOS {
	public class IgaworksUnityPluginAOS {
		public static void InitPlugin() {
		}
	}
}
