/*
 * Broadcasts a PlayMaker event when the app pauses or resumes, skipping either one whose name is
 * empty.
 */
using UnityEngine;


public class RZ_ApplicationStateSender : MonoBehaviour
{
	public string openEventName;
	public string closeEventName;


	void OnApplicationPause(bool pauseStatus)
	{
		var eventToSend = pauseStatus ? closeEventName : openEventName;
		if (!string.IsNullOrEmpty(eventToSend))
		{
			PlayMakerFSM.BroadcastEvent(eventToSend);			
		}
	}

}
