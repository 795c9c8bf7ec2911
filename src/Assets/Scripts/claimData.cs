/*
 * Holds a game name and ten text fields, with no behaviour.
 */
using UnityEngine;
using TMPro;

public class claimData : MonoBehaviour
{
    public string gameName;
    public TextMeshProUGUI gamename, Ticket, ID, qty, points, status, drawpoints, DrawDate, drawtime, amount;
}
