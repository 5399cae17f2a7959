/*
 * Wraps a Java offer-wall SDK class through Unity's Android bridge: static methods forward calls
 * to it, and a MonoBehaviour instance receives its callbacks. Awake renames the host GameObject to
 * this class's name and registers that name as the handler, so the Java side can send messages to
 * ReceiverRetrieve and ReceiverFinalizeOnError by method name. Those receivers rebuild an Offer
 * from the JSON payload and raise static events.
 */
using System;
using UnityEngine;

public class MetapsPluginAndroid : MonoBehaviour
{
	public class Offer
	{
		public readonly string AppId;
		public readonly string CampaignId;
		public readonly string PackageName;
		public readonly string Scenario;
		public readonly string AppName;
		public readonly int RewardEndUser;
		public readonly int RewardDeveloper;
		public readonly int OfferStatus;

		public Offer(AndroidJavaObject androidOffer)
		{
			AppId = androidOffer.Call<string>("getAppId");
			CampaignId = androidOffer.Call<string>("getCampaignId");
			PackageName = androidOffer.Call<string>("getPackageName");
			Scenario = androidOffer.Call<string>("getScenario");
			AppName = androidOffer.Call<string>("getAppName");
			RewardEndUser = androidOffer.Call<int>("getRewardForUser");
			RewardDeveloper = androidOffer.Call<int>("getRewardForMedia");
			OfferStatus = androidOffer.Call<int>("getStatus");
		}
	}

	/// <summary>
	/// Filled lazily by Factory on first use, so every static call shares one Java class handle and
	/// the class is loaded only once.
	/// </summary>
	static private AndroidJavaClass factory;

	static private AndroidJavaClass Factory
	{
		get
		{
			if (factory == null)
			{
				Debug.Log("Loading metaps unity wrapper");
				factory = new AndroidJavaClass("net.metaps.sdk.UnityWrapper");
			}
			return factory;
		}
	}

	void Awake()
	{
		// The registered handler name is this object's name, so the object must keep that name
		// after Awake for callbacks to reach it.
		gameObject.name = GetType().ToString();

		SetCallbackHandler(gameObject.name);
		Debug.Log("Wrapper sends message to " + gameObject.name);
		// Keeps the receiver alive across scene loads.
		DontDestroyOnLoad(this);
	}

	static void SetCallbackHandler(String handlerName)
	{
		Factory.CallStatic("setHandlerName", handlerName);
	}

	public static int SdkModeProduction()
	{
		return Factory.CallStatic<int>("getSdkModeProductionValue");
	}

	public static int SdkModeTest()
	{
		return Factory.CallStatic<int>("getSdkModeTestValue");
	}

	public static void Initialize(String applicationId, Boolean useReceiver, int mode)
	{
		Factory.CallStatic("initialize", applicationId, useReceiver, mode);
	}

	public static Boolean IsInitializationFinished()
	{
		return Factory.CallStatic<bool>("isInitializationFinished");
	}

	public static void LaunchOfferWall(String endUserId, String scenario)
	{
		Factory.CallStatic("launchOfferWall", endUserId, scenario);
	}

	public static void SendAction(String applicationId)
	{
		Factory.CallStatic("sendAction", applicationId);
	}

	public static void RunInstallReport()
	{
		Factory.CallStatic("runInstallReport");
	}

	public void ReceiverRetrieve(String offerJsonString)
	{
		// With no subscriber the JSON is not parsed at all, and the reported points are the
		// offer's end-user reward.
		if (retrievePoints != null)
		{
			Offer o = new Offer(Factory.CallStatic<AndroidJavaObject>("buildOfferFromJson", offerJsonString));
			retrievePoints(o.RewardEndUser, o);
		}
	}

	public void ReceiverFinalizeOnError(String offerJsonString)
	{
		if (finalizeOfferOnError != null)
		{
			Offer o = new Offer(Factory.CallStatic<AndroidJavaObject>("buildOfferFromJson", offerJsonString));
			finalizeOfferOnError(o);
		}
	}

	static public event Action<int, Offer> retrievePoints;
	static public event Action<Offer> finalizeOfferOnError;
}
