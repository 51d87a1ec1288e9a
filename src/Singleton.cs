using System;

/// <summary>
/// Instance d'objet à conserver unique
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T instance;
	
	/// <summary>
	/// Crée ou retourne en unique instance de T
	/// La méthode est thread-safe
	/// </summary>
	public static T GetInstance() 
	{
		// Locks on the Type object of T, which is shared by any other code that locks on
		// typeof(T).
		System.Type type = typeof(T);
		
		// Un thread à la fois sinon gare au travers de poireau
		System.Threading.Monitor.Enter(type);
		try
		{
			// Only the first call creates T; later calls return the same instance.
			if (instance==null)
			{
				instance=new T();
			}
		}
		finally
		{
			System.Threading.Monitor.Exit(type);
		}
		
		return instance;
	}

}
