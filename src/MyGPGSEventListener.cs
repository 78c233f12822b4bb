using System.Collections;
using Prime31;
using UnityEngine;

/// <summary>
/// The game's glue over the Play Games plug-in: signs in and waits for the plug-in's answer.
/// </summary>
[System.Serializable]
public class MyGPGSEventListener : MonoBehaviour
{
	public static MyGPGSEventListener Instance;
	public float authenticateTimeout = 10.0f;
	private bool isAuthenticating = false;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
	}

	void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
	}

	void authenticationSucceededEvent(string playerId)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGPGSEventListener authenticationSucceededEvent: " + playerId);
		isAuthenticating = false;
	}

	void authenticationFailedEvent(string error)
	{
		if (Debug.isDebugBuild) Debug.Log("MyGPGSEventListener authenticationFailedEvent: " + error);
		isAuthenticating = false;
	}

	/// <summary>Starts the sign-in and runs until the plug-in answers or the time runs out.</summary>
	public virtual IEnumerator authenticate()
	{
		isAuthenticating = true;
		PlayGameServices.authenticate();
		for (float waited = 0; isAuthenticating && waited < authenticateTimeout; waited += Time.unscaledDeltaTime)
			yield return null;
		isAuthenticating = false;
	}
}
