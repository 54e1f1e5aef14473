/*
 * Logging entry points for screens and events; both method bodies are empty.
 */
using UnityEngine;

public class MyAnalytics : MonoBehaviour {
	
	public void LogScreen(string str)
	{
	}
	
	public void LogEvent(string eventName, string description)
	{
	}
}
