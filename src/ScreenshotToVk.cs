/*
 * Posts a Session or Records screenshot to the VK wall of the logged-in user as a chain of
 * callbacks. The chain logs in, fetches a wall upload server, captures the image through
 * ScreenshotProvider, uploads it, saves it as a wall photo, and posts it with a message. A timeout
 * coroutine runs alongside. Steps along the way reset lastCallbackTime, so the timeout measures
 * the gap since the last progress rather than the whole post. Every step first checks isAborted,
 * and the outcome reaches resultCallback as true or false.
 */
using UnityEngine;
using System.Collections;
using com.playGenesis.VkUnityPlugin;
using System.Collections.Generic;
using System;
using Altevel;


public class ScreenshotToVk : MonoBehaviour {

    public VkApi VkApi;

    public string PostSessionMessage = "#Altevel #AlienMassacre";
    public string PostRecordsMessage = "#Altevel #AlienMassacre";

    /// <summary>
    /// Seconds allowed since the last reset of lastCallbackTime before the post counts as failed.
    /// </summary>
    public float TimeoutTime = 20;
    private string uploadURL;
    private ScreenshotType currentScreenshotType;
    private Action<bool> resultCallback;
    private float lastCallbackTime;
    private int attempts = 1;
    private bool isAborted;

	/// <summary>
	/// Only the timeout coroutine is stopped here; a reply arriving later sees the flag and ends
	/// the chain without calling resultCallback.
	/// </summary>
	public void AbortPost() {
        StopCoroutine("TimeOutCoroutine");
        isAborted = true;
    }
    private void InvokePostResultCallback(bool value) {
        // Stopping the timeout first keeps it from reporting a second, false result after this
        // one.
        StopCoroutine("TimeOutCoroutine");
        if (resultCallback != null) {
            resultCallback(value);
        }
    }
    public void PostScreenshot(ScreenshotType screenshotType, Action<bool> callback){
		currentScreenshotType = screenshotType;
        resultCallback = callback;
        PostScreenshot();
    }
    /// <summary>
    /// Unlike the overload that takes a callback, this keeps whatever resultCallback was set
    /// earlier.
    /// </summary>
    public void PostSessionScreenshot() {
        currentScreenshotType = ScreenshotType.Session;
        PostScreenshot();
    }
    public void PostRecordsScreenshot() {
        currentScreenshotType = ScreenshotType.Records;
        PostScreenshot();
    }

    private IEnumerator TimeOutCoroutine() {
        lastCallbackTime = Time.time;
        // The timeout polls every half second; with a TimeoutTime of 20, a 12-second login
        // followed by a 12-second upload still passes, because each gap is under 20.
        while (Time.time - lastCallbackTime < TimeoutTime) {
            if (isAborted) yield break;
            yield return new WaitForSeconds(0.5f);
        }
        // A timeout ends the post: a step answering later stops there, as after an abort.
        isAborted = true;
        InvokePostResultCallback(false);
    }

    private void PostScreenshot() {
        Logger.Log("Login");
        // The flag is cleared before login, so an earlier abort or timeout does not stop this
        // post.
        isAborted = false;

        VkApi.Login();
        // The coroutine is started by name so that AbortPost and InvokePostResultCallback can stop
        // it by name.
        StartCoroutine("TimeOutCoroutine");
    }

    void Awake(){
        // LoggedIn is the only way back into the chain after Login, so it is hooked before any
        // post can start.
        VkApi.LoggedIn += VkApi_LoggedIn;     
    }

    void VkApi_LoggedIn ()
	{
        Logger.Log("LoggedIn");
        lastCallbackTime = Time.time;
        if (isAborted) {
            // StopAllCoroutines ends the timeout along with any other coroutine on this component.
            StopAllCoroutines();
            return;
        }
        string call = "photos.getWallUploadServer?group_id=" + 0;
        // The reply carries the upload_url that UploadImage needs later.
        VkApi.Call(call, GetWallUploadServerCallback, attempts);
	}

	private void GetWallUploadServerCallback(VkResponseRaw arg1, object[] arg2)
	{
        Logger.Log("getWallUploadServerDone");
        lastCallbackTime = Time.time;
        if (isAborted) {
            StopAllCoroutines();
            return;
        }


        try {
            Dictionary<string, object> responseData = Json.Deserialize(arg1.text) as Dictionary<string, object>;
            // A missing key or a reply of an unexpected shape throws here, and the catch turns it
            // into a false result.
            uploadURL = (responseData["response"] as Dictionary<string, object>)["upload_url"] as string;

            // The capture runs as a ScreenshotProvider coroutine with its fade, and UploadImage
            // receives the bytes later, which is why the URL is kept in a field.
            CreateScreenshot();
        }
        catch (Exception ex) {
            Logger.Log(ex.Message);
            InvokePostResultCallback(false);
        }
        Logger.Log("getWallUploadServerDoneEndFunc");
    }

    private void CreateScreenshot() {
        if (isAborted) {
            StopAllCoroutines();
            return;
        }
        // No reset of lastCallbackTime happens here, so the fade-in time counts toward the gap
        // before UploadImage.
        ScreenshotProvider.Instance.GetScreenshotBytesAsync(currentScreenshotType, UploadImage);
    }
    private void UploadImage(byte[] screenshotBytes) {
        if (isAborted) {
            StopAllCoroutines();
            return;
        }
        lastCallbackTime = Time.time;

        VkApi.UploadToserverCall(uploadURL, UploadToserverCallback, screenshotBytes, "screenShot.png", "image/png");
    }

    private void UploadToserverCallback(VkResponseRaw arg1, object[] arg2) {
        Logger.Log("UploadToserverDone");
        lastCallbackTime = Time.time;
        if (isAborted) {
            StopAllCoroutines();
            return;
        }

        try {
            var dict = Json.Deserialize(arg1.text) as Dictionary<string, object>;

            // The server, photo and hash from the upload reply are passed back unchanged to save
            // the photo for the logged-in user.
            var wallPhotoCall = string.Format("photos.saveWallPhoto?server={0}&photo={1}&hash={2}&user_id={3}",
                                                dict["server"],dict["photo"],dict["hash"], VkApi.currentToken.user_id);
            VkApi.Call(wallPhotoCall, SaveWallPhotoCallback, attempts);
        }
        catch (Exception ex) {
            Logger.Log(ex.Message);
            InvokePostResultCallback(false);
        }
    }

    private void SaveWallPhotoCallback(VkResponseRaw arg1, object[] arg2) {
        Logger.Log("saveWallPhotoDone");
        lastCallbackTime = Time.time;
        if (isAborted) {
            StopAllCoroutines();
            return;
        }
        try {
            var responce = (Json.Deserialize(arg1.text) as Dictionary<string, object>)["response"];
            // The response is a list of saved photos, and only the first one is attached.
            var photo = ((responce as IList)[0]) as Dictionary<string, object>;
            var message = currentScreenshotType == ScreenshotType.Records ? PostRecordsMessage : PostSessionMessage;
            // The user id serves as both the owner and the photo owner, so user 5 and photo 7 give
            // attachments=photo5_7.
            var wallPost = string.Format("wall.post?owner_id={0}&message={1}&attachments=photo{0}_{2}", VkApi.currentToken.user_id, message, photo["id"]);
            VkApi.Call(wallPost, WallPostCallback, attempts);

        }
        catch (Exception ex) {
            Logger.Log(ex.Message);
            InvokePostResultCallback(false);
        }
    }

    private void WallPostCallback(VkResponseRaw arg1, object[] arg2) {
        if (isAborted) {
            StopAllCoroutines();
            return;
        }
        // This reply is not parsed: only the presence of error info decides the result.
        if(arg1.ei != null) {
            Logger.Log("WallPostCallback done. Errors - " + arg1.ei.error_msg);
            InvokePostResultCallback(false);
        } else {
            Logger.Log("WallPostCallback succeed");
            InvokePostResultCallback(true);
        }
    }
}
