/*
 * Keeps its GameObject alive across scene loads by calling DontDestroyOnLoad in Start.
 */
using UnityEngine;

public class dontDestroy : MonoBehaviour {


	void Start () {
        Debug.Log("notDestroy");
        DontDestroyOnLoad(gameObject);
	}

}
