/*
 * Stores one public recieveClass reference on its GameObject.
 */
using UnityEngine;

public class recieveHelpSorat : MonoBehaviour
{
    public recieveClass receiveclass;
}
