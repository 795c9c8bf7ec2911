/*
 * Holds one reprint list slot: its bill file path, label and button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class rePrintTwelve : MonoBehaviour
{
    public string dataPath;
    public TextMeshProUGUI textName;
    public Button button;
}
