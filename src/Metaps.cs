/*
 * Bridges the Android offer wall plugin into the game. Awake attaches the current thread to the
 * JVM, initializes the plugin in production mode and subscribes to its point and error events, and
 * OnDestroy unsubscribes the same handlers. Points earned through an offer are added to
 * GameManager item 0.
 */
using UnityEngine;

public class Metaps : MonoBehaviour
{
    public string applicationId;
    public string applicationKey;

    string endUserId;

    public string clientId = "YOUR_CLIENT_ID";

    void Awake()
    {
        AndroidJNI.AttachCurrentThread();

        Debug.Log("initialization");
        
        MetapsPluginAndroid.Initialize(applicationId, true, MetapsPluginAndroid.SdkModeProduction());

        MetapsPluginAndroid.retrievePoints += MetapsRetrievePoints;
        MetapsPluginAndroid.finalizeOfferOnError += MetapsFinalizeOfferOnError;
    }

    void showOfferWall()
    {
        // The offer wall is launched only after plugin initialization has finished; otherwise the
        // call does nothing.
        if(MetapsPluginAndroid.IsInitializationFinished())
        {
            ConfirmMetaps();
            MetapsPluginAndroid.LaunchOfferWall(null, null);
        }
      
    }

    void ConfirmMetaps()
    {
     MetapsPluginAndroid.RunInstallReport();
    }

    public void MetapsRetrievePoints(int points, MetapsPluginAndroid.Offer offer)
    {
        SingletonMonoBehaviourFast<GameManager>.Instance.addItem(0, points);

    }

    void OnDestroy()
    {
        MetapsPluginAndroid.retrievePoints -= MetapsRetrievePoints;
        MetapsPluginAndroid.finalizeOfferOnError -= MetapsFinalizeOfferOnError;
    }

    public void MetapsFinalizeOfferOnError(MetapsPluginAndroid.Offer offer)
    {

    }
}
