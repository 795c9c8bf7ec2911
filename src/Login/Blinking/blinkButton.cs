using UnityEngine;
using UnityEngine.UI;

public class blinkButton : MonoBehaviour
{
    public Image image;
    Color highlight = new Color(54,166,16,1);
    public Color color;
    int multiplier = 5;
    public bool startBlink;
    private bool changeColor;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Image assigned in the Inspector with this object's own.
        image = GetComponent<Image>();
        
        // This is a global setting and stays in force after this object is gone.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    

    // Update is called once per frame
    void Update()
    {
        if(startBlink){
        // PingPong ranges from 0 to 0.9, so the colour never reaches full green. One cycle takes 2
        // × 0.9 / 5 = 0.36 s.
        image.color = Color.Lerp(Color.black,Color.green, Mathf.PingPong(Time.time * multiplier, .9f));
        }
    }
}
