/// <summary>
/// One row of bundleInfo.txt, filled in by ResourcesManager.InitBundleInfo.
/// </summary>
public class BundleData
{
    public string name;
    public int size;
    public int version;
}//public class BundleData
