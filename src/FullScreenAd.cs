/*
 * Keeps one persistent instance, created on demand from the "FullScreenAd" resource. Awake keeps
 * the first instance, destroys later ones and starts a RevMob session from the platform-to-id map.
 * revmobGMG opens an ad link through that session, so an instance must already be awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class FullScreenAd : MonoBehaviour
{
    private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>() {
        { "Android" , "YOUR_REVMOB_APP_ID" }
    };
    
    private static RevMob revmob;
    
    public static FullScreenAd _sharedApp; 
    public static FullScreenAd SharedApp  { 
        get { 
            if (!_sharedApp) {
                // Awake on the new instance sets _sharedApp during Instantiate, so the getter
                // returns it.
                Instantiate(Resources.Load("FullScreenAd", typeof(FullScreenAd)));
            }
            return _sharedApp;  
        } 
    } 
       
    private void Awake()  
    {  
        if (_sharedApp == null) { 
            _sharedApp = this;  
            DontDestroyOnLoad(this);  
            revmob = RevMob.Start(appIds, "FullScreenAd"); 
        } else { 
            Destroy(gameObject); 
        } 
    }
    
    public static void revmobGMG() 
    {
        revmob.OpenAdLink();
    }
}
