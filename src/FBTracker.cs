/*
 * Reports app activation to the Facebook SDK on wake and on every resume from pause, initializing
 * the SDK first when needed, and the object survives scene loads.
 */
using UnityEngine;
using Facebook.Unity;

public class FBTracker : MonoBehaviour
{
    void Awake()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(() =>
            {
                FB.ActivateApp();
            });
        }

        DontDestroyOnLoad(gameObject);
    }
	void OnApplicationPause (bool pauseStatus)
    {
		if (!pauseStatus)
		{
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
			}
			else
			{
				FB.Init(() =>
				{
					FB.ActivateApp();
				});
			}
		}		
	}
}
