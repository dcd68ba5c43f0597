/// <summary>
/// Static path prefixes for locating assets under the project's Assets folder.
/// </summary>
public class AssetDefine {
	public static string AssetDataLoadPrefix = "Assets/";
	public static string AssetDataPath = "Assets/Resources/";
	public static string AssetDataPrefix = "AssetData/";
}
