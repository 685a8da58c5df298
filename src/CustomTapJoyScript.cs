/*
 * Requests a Tapjoy connect on Android at startup with logging enabled, and handles the result
 * through static plugin events: success reports an action as complete, while failure only logs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomTapJoyScript : MonoBehaviour
{
	//-- Extra connect options (Android)
	private static string ENABLE_LOGGING_ANDROID		= "enable_logging";
	
	void Start()
	{
		if (Application.platform == RuntimePlatform.Android)
			AndroidJNI.AttachCurrentThread();

	
		// Extra dictionary params to be sent on connect call.
		Dictionary<string, object> connectFlags = new Dictionary<string, object>();
		
		// Other platforms send no connect request.
		if (Application.platform == RuntimePlatform.Android) {
			connectFlags.Add(ENABLE_LOGGING_ANDROID, true);
			TapjoyPlugin.RequestTapjoyConnect(
			    "YOUR_TAPJOY_APP_ID",
			    "YOUR_TAPJOY_SECRET_KEY",
			    connectFlags);
		}
	}
	
	void OnEnable()
	{
		// OnEnable runs before Start, so these handlers are attached before the connect request;
		// OnDisable removes them so the static events stop calling this object.
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		 
	}

	void OnDisable()
	{
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
	}


	public void HandleTapjoyConnectSuccess()
	{
		Debug.Log("C#: HandleTapjoyConnectSuccess");
		TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID");
	}

	public void HandleTapjoyConnectFailed()
	{
		Debug.Log("C#: HandleTapjoyConnectFailed");
	}

}
