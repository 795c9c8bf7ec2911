/*
 * While startBlink is set, each frame moves the image colour between black and almost white,
 * repeating faster as multiplier grows.
 */
using UnityEngine;
using UnityEngine.UI;
public class blinkAtwo2 : MonoBehaviour
{
    Color highlight = new Color(54,166,16,1);
    public Image image;
    public Color color;
    public bool startBlink;
    bool changeColor;
    int multiplier = 5;

    void Update()
    {     
        if (startBlink)
            image.color = Color.Lerp(Color.black, Color.white, Mathf.PingPong(Time.time*multiplier, 0.9f));
    }
}
