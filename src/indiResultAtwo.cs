/*
 * Holds the number text and image for one result entry.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class indiResultAtwo : MonoBehaviour
{
    public TextMeshProUGUI nums;
    
    public Image image;
}
