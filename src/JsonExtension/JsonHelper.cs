using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
namespace JsonExtension
{
	public static class JsonHelper
	{
		public enum JsonSerializationType
		{
			/// <summary>
			/// Стандартный сериализатор Newtonsoft.Json
			/// </summary>
			JavaSerializer = 0,
			/// <summary>
			/// Возврат метода ToString
			/// </summary>
			ToString = 1,
			/// <summary>
			/// Объект должен быть явно помечен атрибутом json объекта
			/// </summary>
			CheckRequered = 2
		}

		/// <summary>
		/// Сериализация объекта в json строку
		/// </summary>
		/// <param name="obj">Сериализуемый объект</param>
		/// <param name="type">Метод сериализации</param>
		/// <param name="json">Сериализованный в json объект </param>

		public static void ToJSON<T>(T obj, out String json,
			JsonSerializationType type = JsonSerializationType.JavaSerializer)
		{
			// Types carrying an attribute assignable to JsonAtrType are written through ToString;
			// all others go through Newtonsoft.
			if (type == JsonSerializationType.CheckRequered)
			{
				var attributes = typeof(T).GetCustomAttributes(JsonAtrType, false);
				type = attributes.Length == 0 ? JsonSerializationType.JavaSerializer : JsonSerializationType.ToString;
			}


			// With ToString the type is responsible for producing valid JSON itself.
			json = type == JsonSerializationType.JavaSerializer
				? JsonConvert.SerializeObject(obj)
				: obj.ToString();
		}

		/// <summary>
		/// Сериализация объекта в json строку
		/// </summary>
		/// <param name="obj">Сериализуемый объект</param>
		/// <param name="type">Метод сериализации</param>
		public static String ToJSON<T>(T obj, JsonSerializationType type = JsonSerializationType.JavaSerializer)
		{
			String json;
			ToJSON(obj, out json, type);
			return json;
		}

		/// <summary>
		/// Сериализация объекта в json в поток
		/// </summary>
		/// <param name="obj">Сериализуемый объект</param>
		/// <param name="stream">Поток для записи</param>
		/// <param name="type">Метод сериализации</param>
		public static void ToJSON<T>(T obj, Stream stream, JsonSerializationType type = JsonSerializationType.JavaSerializer)
		{
			String json;
			ToJSON(obj, out json, type);
			// Written as UTF-8, so text outside ASCII survives the round trip.
			var data = Encoding.UTF8.GetBytes(json);
			stream.Write(data, 0, data.Length);
		}

		public static void ToJSON<T>(T obj, string path, JsonSerializationType type = JsonSerializationType.JavaSerializer)
		{
			// FileMode.Create truncates an existing file before writing.
			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				ToJSON(obj, fs, type);
			}
		}

		public static T FromJSON<T>(String json)
		{
			T obj;
			FromJSON(json, out obj);
			return obj;
		}

		public static void FromJSON<T>(Stream stream, out T obj)
		{
			// Needs a seekable stream, since Length and Position are used; it reads from the
			// current position to the end.
			var buffer = new byte[stream.Length - stream.Position];
			// A single Read call may return fewer bytes than requested; the result is not checked.
			stream.Read(buffer, 0, buffer.Length);
			String json = Encoding.UTF8.GetString(buffer);
			FromJSON(json, out obj);
		}

		public static void FromJSON<T>(String json, out T obj)
		{
			obj = (T)FromJSON(json, typeof(T));
		}

		public static Object FromJSON(Stream stream, Type type)
		{
			// Same rules as the generic stream overload: seekable stream, UTF-8, one Read.
			var buffer = new byte[stream.Length - stream.Position];
			stream.Read(buffer, 0, buffer.Length);
			String json = Encoding.UTF8.GetString(buffer);
			return FromJSON(json, type);
		}

		public static Object FromJSON(String json, Type type)
		{
			return JsonConvert.DeserializeObject(json, type);
		}

		/// <summary>
		/// Добавление элемента в Json-строку
		/// </summary>
		public static void AppendJsonElement<T>(StringBuilder builder, string name, T field)
		{
			AppendJsonElement(builder, name, field, null);
		}

		/// <summary>
		/// Добавление элемента в Json-строку
		/// </summary>
		public static void AppendJsonElement<T>(StringBuilder builder, string name, T field, IFormatProvider provider)
		{
			// Writes "name":value with no escaping and no separating comma; the caller adds commas
			// and quotes string values.
			builder.Append("\"");
			builder.Append(name);
			builder.Append("\":");
			// A null provider formats with the current culture, so decimals may get a comma
			// separator.
			builder.AppendFormat(provider, "{0}", field);
		}

		public static readonly Type JsonAtrType = typeof(IJsonObject);
	}
}
