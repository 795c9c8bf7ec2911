/*
 * Per-bet data holder; printSorat prints each entry whose money is above zero, using its array
 * position as image index.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class moneyClass : MonoBehaviour
{
    public float money;

    public float prevMoney;

    public Image buttonImage;

    public string nameBet;

    public float multiHelp;

    public TextMeshProUGUI moneyText;

    public float limiter;

    public GameObject coinIm;

}
