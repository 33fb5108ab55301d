/// <summary>
/// A social network's links: its web page, and its app's link once the app is known to be installed.
/// </summary>
public class SocialNetworkInfo
{
	private string url;
	private string packageUrl;
	private bool packageInstalled;

	public SocialNetworkInfo(string url, string packageId, string packageName, string packageUrl)
	{
		this.url = url;
		PackageId = packageId;
		PackageName = packageName;
		this.packageUrl = packageUrl;
	}

	public string PackageId { get; private set; }
	public string PackageName { get; private set; }

	public string Url
	{
		get { return packageInstalled ? packageUrl : url; }
	}

	public void PackageIsInstalled()
	{
		packageInstalled = true;
	}
}
