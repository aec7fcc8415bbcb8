/*
 * Opens store and social pages for menu actions. The instance methods for rating and for listing
 * the studio's games take an id from the running application, either the bundle identifier or the
 * company name. They pass it to the static OpenBundlePage or OpenCompanyPage, which append it to a
 * Google Play address prefix and open the result with Application.OpenURL. The social methods open
 * fixed addresses directly. Other classes can call the static methods with their own ids and need
 * no instance.
 */
using UnityEngine;

namespace Altevel
{
    /// <summary>
    /// Manages parameters for cross-promotion of our games
    /// </summary>
    public class AboutUs : Singleton<AboutUs>
    {
        public const string FB_URL = @"https://facebook.example/studio-profile";
        public const string TW_URL = @"https://twitter.example/studio-profile";
        public const string VK_URL = @"https://vk.example/studio-profile";
        public const string GP_URL = @"https://plus.example/studio-profile/posts";

        private const string ANDROID_APP = @"https://play.google.com/store/apps/details?id=";
        private const string ANDROID_DEV = @"https://play.google.com/store/apps/developer?id=";
        private const string IOS_APP = @"https://itunes.apple.com/app/id";
        private const string IOS_DEV = @"https://itunes.apple.com/developer/id";

        public string IOSAppId;
        public string IOSDeveloperId = "YOUR_IOS_DEVELOPER_ID";

        /// <summary>
        /// Rating goes through OpenGamePage and then OpenBundlePage, so it opens the Google Play
        /// details page of the current bundle.
        /// </summary>
        public void RateUs()
        {
            this.OpenGamePage();
        }

        /// <summary>
        /// The company name configured in Player Settings is used as the Google Play developer id.
        /// </summary>
        public void OurGames()
        {
            this.OpenCompanyPage();
        }

        public void OurFacebook()
        {
            Application.OpenURL(AboutUs.FB_URL);
        }

        public void OurTwitter()
        {
            Application.OpenURL(AboutUs.TW_URL);
        }

        public void OurVk()
        {
            Application.OpenURL(AboutUs.VK_URL);
        }

        public void OurGooglePlus()
        {
            Application.OpenURL(AboutUs.GP_URL);
        }

        public void OpenGamePage()
        {
            this.OpenBundlePage();
        }

        public void OpenBundlePage()
        {
            string id = Application.bundleIdentifier;
            AboutUs.OpenBundlePage(id);
        }

        public void OpenCompanyPage()
        {
            string id = Application.companyName;
            AboutUs.OpenCompanyPage(id);
        }

        /// <summary>
        /// The URL is built from the given developer id and always targets the Google Play
        /// developer page.
        /// </summary>
        public static void OpenCompanyPage(string companyId)
        {
            string adress = AboutUs.ANDROID_DEV + companyId;
            Application.OpenURL(adress);
        }

        public static void OpenBundlePage(string bundle)
        {
            // The id is appended exactly as given, with no encoding, so the resulting address is
            // the ANDROID_APP prefix followed by the bundle string.
            string adress = AboutUs.ANDROID_APP + bundle;
            Application.OpenURL(adress);
        }

    }
}
