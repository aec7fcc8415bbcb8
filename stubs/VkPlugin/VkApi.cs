// Stand-in for the VK Unity plugin (com.playGenesis.VkUnityPlugin): no VK here, so login never succeeds and every call answers an error.
using System;
using UnityEngine;

namespace com.playGenesis.VkUnityPlugin
{
	public class VKToken
	{
		public string access_token;
		public string user_id;
	}

	public class VkError
	{
		public int error_code;
		public string error_msg;
	}

	public class VkResponseRaw
	{
		public string text;
		public VkError ei;
	}

	public class VkApi : MonoBehaviour
	{
		public event Action LoggedIn;

		public VKToken currentToken = new VKToken();

		/// <summary>
		/// Never logs in: LoggedIn is not raised.
		/// </summary>
		public void Login()
		{
		}

		public void Call(string urlWithParams, Action<VkResponseRaw, object[]> callback, int attempts)
		{
			callback(ErrorResponse(), null);
		}

		public void UploadToserverCall(string url, Action<VkResponseRaw, object[]> callback, byte[] data, string fileName, string mime)
		{
			callback(ErrorResponse(), null);
		}

		private static VkResponseRaw ErrorResponse()
		{
			const string message = "User authorization failed: no VK connection.";
			return new VkResponseRaw
			{
				text = "{\"error\":{\"error_code\":5,\"error_msg\":\"" + message + "\"}}",
				ei = new VkError { error_code = 5, error_msg = message }
			};
		}
	}
}
