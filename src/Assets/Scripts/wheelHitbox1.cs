using UnityEngine;

public class wheelHitbox1 : MonoBehaviour
{
   public mainLogicATwoWheel1 mainLog;
   /// <summary>
   /// Stores the most recent object to enter this 2D trigger in the wheel logic's num field.
   /// </summary>
   void OnTriggerEnter2D(Collider2D collision)
   {
       mainLog.num = collision.gameObject;
   }
}
