/*
 * Generic base that gives each MonoBehaviour type T a lazily found scene-wide instance. Awake
 * destroys the whole GameObject of any duplicate that resolves to a different instance.
 */
using UnityEngine;

public class Singleton <T>: MonoBehaviour where T : MonoBehaviour {
		
    protected static T instance;
    public static T Instance{
        get {
            if (instance == null) {
                // Found with FindObjectOfType on first access. If none exists, an error is logged
                // and null is returned.
                instance = (T)FindObjectOfType (typeof(T));
                if (instance == null) {
                    Debug.LogError ("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
                }
            }
            return instance;
        }
    }    	
	
	public virtual void Awake(){
		if (Instance != null && Instance != this) {
			DebugMessages.Write("Another instance of " + this + " exists -> destroy " + this);
			DestroyImmediate (gameObject);
		}
	}
}
