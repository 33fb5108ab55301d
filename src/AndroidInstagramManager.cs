using System;
using UnityEngine;
using SA.Pattern;

public class AndroidInstagramManager : Singleton<AndroidInstagramManager> {
    private static Action<InstagramPostResult> postingCompleteHandler;
    /// <summary>
    /// Posting complete event. 
    /// Receives a native result enum as a parameter.
    /// </summary>
    public static event Action<InstagramPostResult> OnPostingCompleteAction = delegate {};



    /// <summary>
    /// Posts an image without text.
    /// </summary>
    public void Share(Texture2D texture) {
        Share(texture, string.Empty);
    }

    /// <summary>
    /// Posts an image with text.
    /// </summary>
    public void Share(Texture2D texture, string message) {
        // Base64 turns the PNG bytes into text for the string-based native call.
        AN_SocialSharingProxy.InstagramPostImage(Convert.ToBase64String(texture.EncodeToPNG()), message);
    }

    void OnPostSuccess() {
        OnPostingCompleteAction(InstagramPostResult.RESULT_OK);
    }

    void OnPostFailed(string data) {
        int code = Convert.ToInt32(data);

        // Any code other than 1 or 2, including null data (which converts to 0), reports
        // NO_APPLICATION_INSTALLED. Non-numeric data throws FormatException and no event is
        // raised.
        InstagramPostResult res = InstagramPostResult.NO_APPLICATION_INSTALLED;
        switch (code) {
            case 1:
                res = InstagramPostResult.NO_APPLICATION_INSTALLED;
                break;
            case 2:
                res = InstagramPostResult.INTERNAL_EXCEPTION;
                break;
        }

        OnPostingCompleteAction(res);
    }
}
