/*
 * Forwards one pointer release to every holdButton in hol. A left release adds to each one, but
 * only while mainMoney minus three chips stays at or above zero and milli exceeds 10. Any other
 * button subtracts from each. isPressed is true only between press and release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class multipleBets : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public int index;

    public bool isPressed;

    public holdButton[] hol;
    public wheelRotation buttonlog;

    float invokeHelp;

    public void OnPointerDown(PointerEventData data){

        isPressed = true;

    }

    public void OnPointerUp(PointerEventData data){

        // Clears the hold timer on each release, whichever button was used.
        invokeHelp = 0f;
        isPressed = false;     
         

        if(data.button == PointerEventData.InputButton.Left){

        //func for adding amount on left press
            if(buttonlog.mainMoney - buttonlog.chipMoney*3 >= 0 && buttonlog.milli >10 )
            {
                for(int i=0;i<hol.Length;i++){
                hol[i].external();
                }
            }
            
        }
        
        else{

        //func for subtracting amount
            for(int i=0;i<hol.Length;i++){
                hol[i].externalMinus();
                }
           
        }

    }

}
