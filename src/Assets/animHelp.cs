/*
 * Holds a mainLogicSuperseven reference; its hel method has an empty body.
 */
using UnityEngine;

public class animHelp : MonoBehaviour {

    public mainLogicSuperseven ml;
    public void hel()
    {
    }
}
