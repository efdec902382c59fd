/*
 * Keeps two NGUI toggles in step with the Notifications and Mute PlayerPrefs keys and flips those
 * keys when the toggles are pressed. It also opens external pages, including an app page link that
 * falls back to a web page if the app has not gone to the background within five seconds. The
 * static options field is filled in Awake from the inspector reference.
 */
using System.Collections;
using UnityEngine;

public class OptionManager : MonoBehaviour
{
	public UIToggle notificationButton;
	public UIToggle soundButton;

	public OptionManager optionsGO;
	public static OptionManager options;

	private bool leftApp;

	void Awake()
	{
		options = optionsGO;
	}

	void Start()
	{
		Init();
	}

	public void Init()
	{
		// An unset key reads 0, so notifications start off and sound starts on. Mute is stored
		// opposite to the sound toggle.
		if (PlayerPrefs.GetInt("Notifications") == 1)
		{
			notificationButton.value = true;
		}
		else
		{
			notificationButton.value = false;
		}

		if (PlayerPrefs.GetInt("Mute") == 1)
		{
			soundButton.value = false;
		}
		else
		{
			soundButton.value = true;
		}
	}

	public void NotificationValue()
	{
		if (PlayerPrefs.GetInt("Notifications") == 1)
		{
			notificationButton.value = true;
		}
		else
		{
			notificationButton.value = false;
		}
	}

	public void Notification()
	{
		if (PlayerPrefs.GetInt("Notifications") == 1)
		{
			PlayerPrefs.SetInt("Notifications", 0);
			notificationButton.value = false;
		}
		else
		{
			notificationButton.value = true;
			PlayerPrefs.SetInt("Notifications", 1);
		}
	}

	public void MuteSound()
	{
		if (PlayerPrefs.GetInt("Mute") == 1)
		{
			PlayerPrefs.SetInt("Mute", 0);
			soundButton.value = true;
			// Pauses or resumes all audio along with the saved flag.
			AudioListener.pause = false;
		}
		else
		{
			PlayerPrefs.SetInt("Mute", 1);
			soundButton.value = false;
			AudioListener.pause = true;
		}
	}

	public void Eula()
	{
		Application.OpenURL("https://www.lordanex.example/Eula_EN.html");
	}

	public void Policy()
	{
		Application.OpenURL("https://www.lordanex.example/Policy_EN.html");
	}

	public void Facebook()
	{
		// Cleared before opening the link. OnApplicationPause sets it if the app goes to the
		// background, and the coroutine checks it after 5 seconds to decide on the web page.
		leftApp = false;

		Application.OpenURL("fb://page/000000000000000");

		StartCoroutine(OpenPageFallback());

		PlayerPrefs.SetInt("like", 1);
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			leftApp = true;
		}
	}

	private IEnumerator OpenPageFallback()
	{
		yield return new WaitForSeconds(5);

		if (!leftApp)
		{
			Application.OpenURL("http://www.facebook.com/ExampleGamePage");
		}
	}
}
