/*
 * Holds the app's store settings (versions, bundle ids, game and company names, leaderboard ids)
 * as an asset that code reads through the lazily loaded, cached Instance property; each getter
 * returns the Android-side field.
 */
using SDF;
using UnityEngine;

[ExecuteInEditMode]
[CreateAssetMenu(fileName = "AppEventHandlerData", menuName = "Template/AppEventHandlerData", order = 1)]
public class AppEventHandlerData : ScriptableObject
{
    public enum Account
    {
        None,
        AlleTro,
        Wellanor,
        Dradarel,
        JalviTra
    }

	#region Fields.

	public Account accountiOS = Account.Wellanor;
	public Account accountAndroid = Account.Wellanor;

	public string bundleVersionFree = "2.11.2";
	public string bundleVersionFull = "1.0.0";
	public string bundleVersionAndroid = "2.11.2";

	public string bundleIdFree = "com.wellanorgames.MineCarsFree";
	public string bundleIdFull = "com.Car.Speed.Racing.CSR";
	public string bundleIdAndroid = "com.wellanorgames.MineCars";

    public string gameNameFree = "Mine Cars";
    public string gameNameFull = "Car Speed Racing";
    public string gameNameAndroid = "Car Speed Racing";

    public string companyNameiOS = "AlleTro Apps S.L";
    public string companyNameAndroid = "Wellanor Games";

    /// <summary>
    /// Has no initializer, so it reads as 0 unless the asset sets it.
    /// </summary>
    public int bundleVersionCodeAndroid;

    public string codeGame = "E20";
    
    public string base64 = string.Empty;

	public string leaderboardIdFree = "gc.topspeedrunnerfree.wellanorgames.com";
	public string leaderboardIdFull = "gc.topspeedrunnerfree.wellanorgames.com";
	public string leaderboardIdAndroid = "gc.topspeedrunnerfree.wellanorgames.com";
	
	#endregion

	private static AppEventHandlerData instance;
    
	/// <summary>
	/// Being private, this constructor keeps other code from using new; instances come from
	/// Resources.Load or CreateInstance.
	/// </summary>
	private AppEventHandlerData()
	{
    }

    /// <summary>
    /// Returns accountAndroid; accountiOS is not consulted here.
    /// </summary>
    public Account account => accountAndroid;

    public string BundleVersion
    {
        get
        {
            return bundleVersionAndroid;
        }
    }
    
    public string BundleId
    {
        get
        {
            return bundleIdAndroid;
        }
    }

    public string GameName
    {
        get
        {
            return gameNameAndroid;
        }
    }

    public string CompanyName
    {
        get
        {
            return companyNameAndroid;
        }
    }

    public string LeaderboardId
    {
        get
        {
            return leaderboardIdAndroid;
        }
    }
    

    public enum PrizeType
    {
        Free,
        Coins,
        Euros
    }

    public static AppEventHandlerData Instance 
	{
		get 
		{
			// Only the first access, or one after the cached asset is destroyed, reaches the load;
			// later calls return the cached reference.
			if (instance == null) 
			{
				instance = Resources.Load("AppEventHandlerData") as AppEventHandlerData;
				// Fallback when no asset named AppEventHandlerData is in a Resources folder: a
				// fresh in-memory object with the field defaults above, not saved to disk.
				if (instance == null)
					instance = CreateInstance<AppEventHandlerData>();
			}
			return instance;
		}
	}
}
