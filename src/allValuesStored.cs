/*
 * Keeps shared game values in public fields on a single object that survives scene loads; Start
 * clears gameHasStarted, then removes any extra instance.
 */
using TMPro;
using UnityEngine;

public class allValuesStored : MonoBehaviour
{
    
    public float[] allTargetStored;
    public float[] rouletteMoney;
    public float[] twoMiddle;
    public float[] specialClassRoulette;
    public float[] roulettemoneyActual;
    public float[] roulettteMiddleMon;

    public float targetBetMon;
    public float rouletteBetHold;

    public bool gameHasStarted;


    public float lastMinuteCountroulette;
    public int lastMinuteCountfunTarget;
    public int lastroundCountSorat;
    public float soratBetMoney;
    public int lastroundCountATwo;

    public string lastticketNum;
    public string lastTransactionnumTwelve;
    



    public void Start()
    {
        gameHasStarted=false;
        // A copy loaded with a later scene counts the persistent one too, so it destroys itself
        // and leaves the stored values intact.
        if (FindObjectsOfType<allValuesStored>().Length != 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
    
}  
