/*
 * Holds money and chip values for the betting UI. Its static fields are shared by every instance
 * and persist across scene loads; for example, loginID sets mainMoney from the login balance.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class buttonLogic : MonoBehaviour
{

    public moneyClass[] buttons;
    public Image image;
    public float middleMoney, indiMon;
     
    Color colortwo = new Color(255,255,255,0);
    Color color = new Color(255,255,255,1);
    public Color imageColor;
    public static float chipMoney, betMoney, coinCancel, refund;
    public TextMeshProUGUI coinVal;
    public static float mainMoney;
    static GameObject buttonName;
    public float thisVal;
    public float previousVal;
   
}
