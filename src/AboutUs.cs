using UnityEngine;

/// <summary>
/// Класс содержит утилитарный методы для открытия страницы в apps и кнопки соц сетей
/// </summary>
public class AboutUs : MonoBehaviour 
{
	public const string FB_URL      = "https://www.facebook.com/profile.php?id=000000000000000";
	public const string TW_URL 		= "https://twitter.com/ExampleStudio";
	public const string VK_URL 		= "https://vk.com/example.studio";
	public const string GP_URL	    = "https://plus.google.com/u/1/000000000000000000000/posts";

    private const string ANDROID_APP    = "https://play.google.com/store/apps/details?id=";
    private const string ANDROID_DEV    = "https://play.google.com/store/apps/developer?id=";
    private const string IOS_APP        = "https://itunes.apple.com/app/id";
    private const string IOS_DEV        = "https://itunes.apple.com/developer/id";

    /// <summary>
	/// Открывает страницу в магазине, на которой можно оценить игру.
	/// </summary>
	public void RateUs()
	{
		OpenGamePage();
	}

	/// <summary>
	/// Открывает страницу в магазине, на которой можно посмотреть другие игры компании.
	/// </summary>
	public void OurGames()
	{
        OpenCompanyPage();
	}

	/// <summary>
	/// Открывает нашу страницу в фейсбуке.
	/// </summary>
	public void OurFacebook()
	{
		Application.OpenURL (FB_URL);
	}

	/// <summary>
	/// Открывает нашу страницу в Твиттере.
	/// </summary>
	public void OurTwitter()
	{
		Application.OpenURL (TW_URL);
	}

	/// <summary>
	/// Открывает нашу страницу в ВК.
	/// </summary>
	public void OurVk()
	{
		Application.OpenURL (VK_URL);
	}

	/// <summary>
	/// Открывает нашу страницу в Google+
	/// </summary>
	public void OurGooglePlus()
	{
		Application.OpenURL (GP_URL);
	}


    /// <summary>
    /// Открывает страницу игры на магазине.
    /// </summary>
    public void OpenGamePage() 
    {
        OpenBundlePage();
    }

    /// <summary>
    /// Opens the Google Play page for this app's bundle id, on every platform.
    /// </summary>
    public static void OpenBundlePage() 
    {
        OpenBundlePage(Application.bundleIdentifier);
    }

    /// <summary>
    /// Открывает страницу компании. 
    /// </summary>
    public static void OpenCompanyPage()
    {
        // Application.companyName is used as the store developer id.
        OpenCompanyPage(Application.companyName);
    }

    public static void OpenCompanyPage(string companyId)
    {
        // Only the Google Play developer URL is used here.
        Application.OpenURL(ANDROID_DEV + companyId);
    }


    /// <summary>
    /// Открывает страницу игры в магазине
    /// </summary>
    public static void OpenBundlePage(string bundle) 
    {
        Application.OpenURL(ANDROID_APP + bundle);
    }

}
