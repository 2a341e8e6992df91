using System;
using UnityEngine;
#if !UNITY_EDITOR && UNITY_ANDROID
using Openfeint;
#endif
public class OpenFeintController : MonoBehaviour {
	
	#if !UNITY_EDITOR && UNITY_ANDROID
	private const string openFeintAppName = "Trial Xtreme 2";
	private const string openFeintKey = "YOUR_OPENFEINT_KEY";
	private const string openFeintSecret = "YOUR_OPENFEINT_SECRET";
	private const string openFeintId = "YOUR_OPENFEINT_APP_ID";
	
	private static OpenFeintFacade facade;
	#endif
	
	#region Singleton
	public static OpenFeintController _instance = null;
	public static OpenFeintController Instance { 
		get { return _instance; } 
	}

	protected void Awake()
	{
		if( !_instance ) {
			_instance = this;
			DontDestroyOnLoad( this );
		} else {
			Destroy( gameObject );
		}
	}
	#endregion
	
	public static string openFeintLeaderboard 
	{
		get
		{
			return  ProductInfo.Instance.openFeintID;
		}
	}
	
	// Use this for initialization
	protected void Start () 
	{
		print("Open feint start "+SystemInfo.deviceModel);
		if (SystemInfo.deviceModel.Contains("Nexus") || 
			SystemInfo.deviceModel.Contains("GT-I9300") || 
			SystemInfo.deviceModel.Contains("SCH-i535") || 
			SystemInfo.deviceModel.Contains("SGH-T999") || 
			SystemInfo.deviceModel.Contains("SGH-i747") ||
			SystemInfo.deviceModel.Contains("S III"))
		{
		}
		else if(ProductInfo.Instance.isOpenFeint)
		{
			#if !UNITY_EDITOR && UNITY_ANDROID
			facade = new OpenFeintFacade();
			#endif
			init();
		}
	}
	
	void init()
	{
		#if !UNITY_EDITOR && UNITY_ANDROID
		if(ProductInfo.Instance.isOpenFeint)
		{
				
			Debug.Log("---- HAS OpenFeint ----");
			if(!Application.isEditor)
			{
				Debug.Log("---- IS Not an editor ----");
				if(!facade.isUserLoggedIn()) 
				{
					Debug.Log("---- !USER logged in ----");
					if(!facade.isInitialized())
					{
						Debug.Log("---- INIT OpenFeint ----");
						facade.Init(	
							openFeintAppName, 
							openFeintKey, 
							openFeintSecret, 
							openFeintId, 
							OFOrientation.OFO_Landscape);
					}
				}
			}
		}
		#endif
	}
	
	
	public static bool IsActive
	{
		get
		{
			#if !UNITY_EDITOR && UNITY_ANDROID
			return ProductInfo.Instance.isOpenFeint && _instance && facade!=null && facade.isInitialized() && facade.isUserLoggedIn();
			#else
			return false;
			#endif
		}
	}
	
	public void ReportScore( int score )
	{
		#if !UNITY_EDITOR && UNITY_ANDROID
		if(ProductInfo.Instance.isOpenFeint && facade!=null && facade.isInitialized() && facade.isUserLoggedIn())
		{
			facade.SubmitScore(openFeintLeaderboard, score);
		}
		#endif
	}
	
	public void Dashboard()
	{
		#if !UNITY_EDITOR && UNITY_ANDROID
		if(ProductInfo.Instance.isOpenFeint && facade!=null && facade.isInitialized())
		{
			facade.LaunchDashboardWithLeaderboardID(openFeintLeaderboard);
		}
		#endif
	}
}
