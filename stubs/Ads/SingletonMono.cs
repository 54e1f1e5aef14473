// Stand-in for the com.norriria.gameworks plug-in's SingletonMono<T>: the one T in the scene,
// made on a new object when there is none.
using UnityEngine;

namespace com.norriria.gameworks
{
	public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) instance = (T)FindObjectOfType(typeof(T));
				if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}
	}
}
