/*
 * While startBlink is set, spritechange swaps the image between funTar's green and red button
 * sprites and re-invokes itself every 0.4 seconds. Start sets the flag but does not begin the
 * cycle.
 */
using UnityEngine;
using UnityEngine.UI;

public class spriteChange : MonoBehaviour
{
    public Image image;
    public Color color;
    public bool startBlink;
    public bool changeSprite;
    bool changeColor;
    public funTargetmainLogic funTar;
    public int imageNum;
    private void Start()
    {
        startBlink = true;
        image = GetComponent<Image>();
        // The screen is also kept from sleeping.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }


    public void spritechange()
    {
        if (startBlink)
        {
            changeSprite = !changeSprite;
            if (changeSprite)
            {
                image.sprite = funTar.greenbuttons.sprite;
            }
            else
            {
                image.sprite = funTar.redbuttons.sprite;
            }
            Invoke("spritechange", 0.4f);
        }
    }
}
