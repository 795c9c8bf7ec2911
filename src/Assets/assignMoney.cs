/*
 * A MonoBehaviour whose Start and Update bodies are both empty.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class assignMoney : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
