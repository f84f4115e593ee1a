/*
 * Receives application lifecycle callbacks. A memory warning releases all images. Pausing or
 * losing focus moves a running game to the pause menu, unless GameManager reports a clicked video
 * ad. Quitting flushes PlayerPrefs to disk, and setVendorId stores a cleaned id in the static
 * VendorId.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class HandleApplicationState : MonoBehaviour
{
	public static string VendorId = "NULL";

	public void applicationDidBecomeActive()
	{
	}

	public void applicationWillResignActive()
	{
	}

	public void applicationDidReceiveMemoryWarning()
	{
		GetImages.ReleaseAllImages();
	}

	public void applicationWillTerminate()
	{
	}

	public void applicationWillEnterForeground()
	{
		if (GameManager.GetInstance != null && GameStates.currentState == GAME_STATE.INGAME && !GameManager.GetInstance.isvideoadclicked )
		{
			GameStates.SetCurrentStateTo(GAME_STATE.PAUSEMENU);
		}
	}

	public void applicationDidEnterBackground()
	{
		if (GameManager.GetInstance != null && GameStates.currentState == GAME_STATE.INGAME && !GameManager.GetInstance.isvideoadclicked)
		{
			GameStates.SetCurrentStateTo(GAME_STATE.PAUSEMENU);
		}
	}

	private void OnApplicationPause( bool pauseStatus ) 
	{
		if (pauseStatus )
		{
			applicationDidEnterBackground();
		}
	}

	private void OnApplicationFocus ( bool hasFocus ) 
	{
		// Losing focus, not regaining it, runs the same INGAME-to-PAUSEMENU check as entering the
		// background.
		if (!hasFocus )
		{
			applicationWillEnterForeground();
		}
	}

	private void OnApplicationQuit() 
	{
		PlayerPrefs.Save();
	}

	public void setVendorId(string vendorId = "NULL")
	{
		VendorId = vendorId;
		// Example: " 12AB-34CD " is stored as "12AB34CD".
		VendorId = VendorId.Trim().Replace("-", string.Empty);
	}
}
