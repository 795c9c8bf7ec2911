/*
 * Holds one TextMeshPro text reference, shown in the Unity Inspector, and defines no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class indiResultsSepOne : MonoBehaviour
{
	public TextMeshProUGUI nums;
}
