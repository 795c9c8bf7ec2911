/*
 * While startBlink is true, Update fades the image between black and near-white every frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class blinkAtwoWheel1 : MonoBehaviour
{
    Color highlight = new Color(54, 166, 16, 1);
    int multiplier = 5;

    void Update()
    {
        if (startBlink)
        {
            // PingPong keeps t between 0 and 0.9, so the image never reaches full white.
            image.color = Color.Lerp(Color.black, Color.white, Mathf.PingPong(Time.time * multiplier, 0.9f));
        }
    
    }
    public Image image;
    public Color color;
    public bool startBlink;
    bool changeColor;
}
