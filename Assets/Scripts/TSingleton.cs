/// <summary>
/// One instance of T, made on first use.
/// </summary>
public class TSingleton<T> where T : new()
{
	public static T singleton
	{
		get
		{
			if (m_Instance == null)
				m_Instance = new T();
			return m_Instance;
		}
	}

	static T m_Instance;
}
