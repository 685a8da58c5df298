// Stand-in for the Tapjoy ad plug-in: no ad server is reached; it prints what it is asked.
using System;
using System.Collections.Generic;

public class TapjoyPlugin {
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;

	public static void RequestTapjoyConnect(string appID, string secretKey, Dictionary<string, object> flags) {
		Console.WriteLine("Tapjoy connect: " + appID + " " + string.Join(", ", flags));
		(string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(secretKey) ? connectCallFailed : connectCallSucceeded)?.Invoke();
	}

	public static void ActionComplete(string actionID) {
		Console.WriteLine("Tapjoy action complete: " + actionID);
	}
}
