/*
 * On entering a 2D trigger, records the other object on mainLog as num, or as numTwo when
 * secondObj is set.
 */
using UnityEngine;

public class hitboxEbgl : MonoBehaviour
{
    public bool secondObj;
    public webglDoubleWheel mainLog;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(secondObj == false)
        {
            mainLog.num = collision.gameObject;
        }
        else
        {
            mainLog.numTwo = collision.gameObject;
        }
       
    }
}
