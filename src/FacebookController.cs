/*
 * Wraps the Facebook SDK. Awake stores the latest instance in a static field, and login asks for
 * publish_actions. The callbacks fire onFacebookLoginComplete only if the user is logged in
 * afterwards, and onPostFeedComplete only for a share with no error and no cancellation.
 */
using System;
using UnityEngine;
using Facebook.Unity;

public class FacebookController : MonoBehaviour {
    public string shareLink;
    public Action onFacebookLoginComplete, onPostFeedComplete;

    public static FacebookController instance;

    void Awake() {
        instance = this;
    }

    public void InitFacebook() {
        if (!FB.IsInitialized) {
            FB.Init();
        }
    }

    public void LoginFacebook() {
        FB.LogInWithPublishPermissions(new string[] { "publish_actions" }, OnLoginComplete);
    }

    void OnLoginComplete(Result result) {
        if (FB.IsLoggedIn && onFacebookLoginComplete != null) {
            onFacebookLoginComplete();
        }
    }

    public void ShareLink() {
        // new Uri throws on a null or malformed shareLink.
        FB.ShareLink(new Uri(shareLink), OnShareComplete);
    }

    void OnShareComplete(Result result) {
        if (result.Error == null && !result.Cancelled && onPostFeedComplete != null) {
            onPostFeedComplete();
        }
    }
}
