using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // The native ad callback interface.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Each name is a key to pass to GetImageByteArray or GetText.
        /// </summary>
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        // Android only.
        void PerformClick(string assetName);

        // Android only.
        void RecordImpression();
    }
}
