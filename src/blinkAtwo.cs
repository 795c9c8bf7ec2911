/*
 * Pulses a UI image while startBlink is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class blinkAtwo : MonoBehaviour
{
    public Image image;
    public Color color;
    public bool startBlink;
    private bool changeColor;
    private Color highlight = new Color(54, 166, 16, 1);
    private int multiplier = 5;
    
    void Update()
    {
        if (startBlink)
        {
            // PingPong keeps t between 0 and 0.9, and with Time.time times 5 it completes a cycle
            // every 0.36 seconds.
            image.color =  Color.Lerp(Color.black, Color.white, Mathf.PingPong(Time.time * multiplier, .9f));
        }
    }
}
