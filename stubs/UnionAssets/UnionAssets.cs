// Stand-in for the Union Assets (Mobile Native) plug-in: the event type and the native popup.
namespace UnionAssets.FLE {
	public class CEvent {}
}

public class MobileNativeMessage {
	public MobileNativeMessage(string title, string message) {
		System.Console.WriteLine("popup " + title + ": " + message);
	}
}
