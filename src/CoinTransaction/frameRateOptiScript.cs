/*
 * Lets UI events set the application's target frame rate to either 50 or 24 frames per second.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class frameRateOptiScript : MonoBehaviour
{

    public void frameRateOpti(){
        Application.targetFrameRate = 50;
    }
    public void frameRateOptitwo(){
        Application.targetFrameRate = 24;
    }
}
