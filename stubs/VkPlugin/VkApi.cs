// Stand-in for the VK Unity plugin (com.playGenesis.VkUnityPlugin): a plain VK on this machine. Login opens a sign-in
// window ("[Popup]VkLogin": VkAllow signs the local user in, VkCancel closes it); calls are answered from what they
// send (an upload address, the uploaded photo kept in DATA/vk/, the saved photo, the wall post); each wall post is
// written to DATA/vk/wall.txt and logged ("vk: wall post ...").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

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
		private const string LocalUser = "1";
		private const string UploadAddress = "vk://upload/wall/";

		public event Action LoggedIn;

		public VKToken currentToken = new VKToken();

		private static string Folder
		{
			get { return Path.Combine(Application.persistentDataPath, "vk"); }
		}

		public void Login()
		{
			var window = new GameObject("[Popup]VkLogin");
			Button("VkAllow", window.transform).onClick.AddListener(() =>
			{
				Destroy(window);
				currentToken = new VKToken { access_token = Guid.NewGuid().ToString("N"), user_id = LocalUser };
				if (LoggedIn != null) LoggedIn();
			});
			Button("VkCancel", window.transform).onClick.AddListener(() => Destroy(window));
		}

		private static Button Button(string name, Transform parent)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent);
			go.AddComponent<Image>();
			return go.AddComponent<Button>();
		}

		public void Call(string urlWithParams, Action<VkResponseRaw, object[]> callback, int attempts)
		{
			var parts = urlWithParams.Split(new[] { '?' }, 2);
			var args = (parts.Length > 1 ? parts[1] : "").Split('&').Where(p => p.Contains("="))
				.ToDictionary(p => p.Substring(0, p.IndexOf('=')), p => Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1)));
			callback(Answer(parts[0], args), null);
		}

		private VkResponseRaw Answer(string method, Dictionary<string, string> args)
		{
			if (currentToken.access_token == null)
				return Error(5, "User authorization failed: not signed in.");

			switch (method)
			{
				case "photos.getWallUploadServer":
					return Response(new JObject { ["upload_url"] = UploadAddress + currentToken.user_id });
				case "photos.saveWallPhoto":
					string photo;
					args.TryGetValue("photo", out photo);
					var file = Path.Combine(Folder, photo ?? "");
					if (photo == null || !File.Exists(file) || Hash(File.ReadAllBytes(file)) != Value(args, "hash"))
						return Error(100, "One of the parameters specified was missing or invalid: photo");
					return Response(new JArray(new JObject { ["id"] = Path.GetFileNameWithoutExtension(file).Substring(6), ["owner_id"] = Value(args, "user_id") }));
				case "wall.post":
					var attachment = Value(args, "attachments");
					var prefix = "photo" + Value(args, "owner_id") + "_";
					if (!attachment.StartsWith(prefix) || !File.Exists(Path.Combine(Folder, "photo_" + attachment.Substring(prefix.Length) + ".png")))
						return Error(100, "One of the parameters specified was missing or invalid: attachments");
					var wall = Path.Combine(Folder, "wall.txt");
					int post = File.Exists(wall) ? File.ReadAllLines(wall).Length + 1 : 1;
					var line = string.Format("post {0} by {1}: {2} [{3}]", post, Value(args, "owner_id"), Value(args, "message"), attachment);
					File.AppendAllText(wall, line + Environment.NewLine);
					Debug.Log("vk: wall " + line);
					return Response(new JObject { ["post_id"] = post });
				default:
					return Error(3, "Unknown method passed: " + method);
			}
		}

		public void UploadToserverCall(string url, Action<VkResponseRaw, object[]> callback, byte[] data, string fileName, string mime)
		{
			if (url != UploadAddress + currentToken.user_id || data == null || data.Length == 0)
			{
				callback(Error(100, "One of the parameters specified was missing or invalid: upload"), null);
				return;
			}
			Directory.CreateDirectory(Folder);
			int number = Directory.GetFiles(Folder, "photo_*.png").Length + 1;
			var photo = "photo_" + number + ".png";
			File.WriteAllBytes(Path.Combine(Folder, photo), data);
			var answer = new JObject { ["server"] = 1, ["photo"] = photo, ["hash"] = Hash(data) };
			callback(new VkResponseRaw { text = answer.ToString() }, null);
		}

		private static string Value(Dictionary<string, string> args, string name)
		{
			string value;
			return args.TryGetValue(name, out value) ? value : "";
		}

		private static string Hash(byte[] data)
		{
			return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(data)).ToLowerInvariant();
		}

		private static VkResponseRaw Response(JToken response)
		{
			return new VkResponseRaw { text = new JObject { ["response"] = response }.ToString() };
		}

		private static VkResponseRaw Error(int code, string message)
		{
			var error = new JObject { ["error_code"] = code, ["error_msg"] = message };
			return new VkResponseRaw { text = new JObject { ["error"] = error }.ToString(), ei = new VkError { error_code = code, error_msg = message } };
		}
	}
}
