/// <summary>
/// Build and store constants: a keystore path beside the data folder, version values, a market tag
/// built from the market name, and terms-of-use addresses.
/// </summary>
public class AppSetting {
	
	static public string KEYSTORE_PATH = UnityEngine.Application.dataPath + "/../_Keystore/projectb2.keystore";
	public const string BUNDLE_VERSION = "1.1.43";
	public const int VERSION_CODE = 49;
	public const string MARKET_NAME = "google";

	public const string CURRENT_MARKET = "market_" + MARKET_NAME;
	public const string PACKAGE_NAME = "com.qualevan.projectb2";

    public const string URL_TERMS_OF_USE_KR = "http://community.example/terms/3";
    public const string URL_TERMS_OF_USE_EN = "http://community.example/terms/1026";
}
