/*
 * Keeps the screen awake, offers UI handlers that quit the app or open external web pages in the
 * browser, and freezes game time while the app is paused.
 */
using System;

[Serializable]
public class Social : UnityEngine.MonoBehaviour
{
	public bool paused;

	// Use this for initialization
	public virtual void Awake()
	{
		// -1 is SleepTimeout.NeverSleep, so the display does not dim during play.
		UnityEngine.Screen.sleepTimeout = -1;
	}

	public virtual void Quit()
	{
		UnityEngine.Application.Quit();
	}

	public virtual void youT()
	{
		UnityEngine.Application.OpenURL("https://www.youtube.com/user/ExampleStudioVideos/videos");
	}

	public virtual void Face()
	{
		UnityEngine.Application.OpenURL("http://www.facebook.com/pages/Example-Studio/000000000000000");
	}

	public virtual void Twit()
	{
		UnityEngine.Application.OpenURL("https://twitter.com/ExampleStudio");
	}

	public virtual void PlayS()
	{
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}

	public virtual void PP()
	{
		UnityEngine.Application.OpenURL("https://sites.google.com/view/example-studio/politica-de-privacidade");
	}

	public virtual void OnApplicationPause(bool pauseStatus)
	{
		this.paused = pauseStatus;
		// Resuming always sets timeScale to 1, whatever scale was in use before the pause.
		if (this.paused)
		{
			UnityEngine.Time.timeScale = 0f;
		}
		else
		{
			UnityEngine.Time.timeScale = 1f;
		}
	}

}
