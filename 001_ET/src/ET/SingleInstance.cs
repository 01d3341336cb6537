namespace ET
{
	/// <summary>
	/// One lazily made instance, reached through the derived class too (Cache.Instance).
	/// </summary>
	public class SingleInstance<T> where T: new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}
