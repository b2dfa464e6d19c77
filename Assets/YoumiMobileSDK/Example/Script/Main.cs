using UnityEngine;
public class Main : MonoBehaviour
{
	public Texture adShowBtn;
	public Texture popShowBtn;
	public Texture offerShowBtn;
	public Texture getPointsBtn;

	public Texture userPoints;

	public string mPoints = string.Empty;

	public GUISkin myskin;

	#region 程序入口
	/// <summary>
	/// Runs once at startup: initializes the SDK, shows the banner ad, then initializes the second
	/// ad service, in that order.
	/// </summary>
	void Start()
	{
		WapsUnitySDK.init ();
		WapsUnitySDK.bannerAdShowAction ();

		WapsUnitySDK.initYoumi ();
	}

	/// <summary>
	/// Replaces the stored points text with the given string as-is.
	/// </summary>
	private void updatePoints(string javaPoints)
	{
		mPoints = javaPoints;
	}

	void OnGUI()
	{
	}

	void Update()
	{
		// GetKeyDown is true only on the frame the key goes down, so holding the key triggers one
		// call.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			WapsUnitySDK.youmiBanner();
		}
	}

	#endregion
}
