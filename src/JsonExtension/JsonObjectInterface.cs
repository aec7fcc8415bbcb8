namespace JsonExtension
{
	/// <summary>
	/// Класс содержит методы расширения для работы со строками json объекта
	/// </summary>
	public static class JsonObjectInterface
	{
		/// <summary>
		/// Десериализация json объекта в объект типа T
		/// </summary>
		/// <typeparam name="T">Тип к которому необходимо привести json объект</typeparam>
		/// <param name="json">Json объект</param>
		public static T FromJson<T>(string json) where T : IJsonObject
		{
			// The IJsonObject constraint applies only here; JsonHelper.FromJSON itself accepts any
			// type.
			return JsonHelper.FromJSON<T>(json);
		}
	}
}
