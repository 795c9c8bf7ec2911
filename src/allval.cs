/*
 * Stores last-result strings for several games on one object kept across scene loads; an extra
 * instance found at Start destroys itself.
 */
using TMPro;
using UnityEngine;
 
public class allval: MonoBehaviour
{
    public string lasta2b2;
    public string lastsorat;
    public string lastwheel;
    public string laastHorse;
    public string lastdice;
    public string lasttwelveNums;
    public string lastCard;



    public void Start()
    {
        if (FindObjectsOfType<allval>().Length != 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
    
}  
