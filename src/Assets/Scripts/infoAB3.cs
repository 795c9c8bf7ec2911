/*
 * Shows recent draw results and checks a scanned ticket against the server. results copies each
 * draw's time text and result picture from wheelRot, using each splitArray entry as an index into
 * imageRef. scanfunc starts scanAPI, which sends a GET with the ticket number, splits the first
 * record's NARRATION on commas and chooses sprites and texts by the first part. A winning reply
 * sets youWin, and nothing in this class clears it after Start. gifDone hides the popup again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using System;
using UnityEngine.UI;

public class infoAB3 : MonoBehaviour
{
    /// <summary>
    /// anim is the popup root; it is shown for every reply that arrives without a network error.
    /// </summary>
    public GameObject anim;
    /// <summary>
    /// image and texts are filled in parallel by results, so texts needs at least as many entries
    /// as image.
    /// </summary>
    public Image[] image;
    public Sprite[] imageRef;
    public Image winImage;
    public Image textIm;
    public Sprite invalid;
    public Sprite counter;
    public Sprite lost;
    public Sprite deleted;
    public Sprite winIm;
    public Sprite notDeclared;
    public Sprite alreadyClaimed;

    public Sprite losetext;
    public Sprite invalidtext;
    public Sprite lostText;
    public Sprite winImtext;
    public Sprite notDecText;
    public Sprite alreadyText;
    public Sprite deleteText;


    public TextMeshProUGUI[] texts;
    
    public bool youWin;

    public TMP_InputField scanNum;
    int imageNum;

    public mainLogicATwo3 wheelRot;

    public TextMeshProUGUI scanText;

    public GameObject ticketInfoText;

    int k;
    Color color = new Color (255, 255, 255, 1);
    // Start is called before the first frame update
    void Start()
    {
        youWin = false;
    }

    
    public void gifDone()
    {
        anim.gameObject.SetActive(false);
        ticketInfoText.SetActive(false);
    }
    public void results()
    {
        for (int i = 0; i < image.Length; i++)
        {
            texts[i].text = wheelRot.timetexts[i];
            // Each splitArray entry is a result number as text, e.g. "3" picks imageRef[3]; a
            // non-numeric entry makes int.Parse throw.
            image[i].sprite = imageRef [int.Parse (wheelRot.splitArray [i])];
        }
    }


    public void scanfunc()
    {
        // Input of zero or one character starts no request.
        if(scanNum.text.Length>1)
        {
            StartCoroutine(scanAPI());
        }
    }


    IEnumerator scanAPI()
    {
        var h = new scanObj();

        using UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + scanNum.text);
        Debug.Log(loginID.url + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + scanNum.text);
        yield return www.SendWebRequest();

        Debug.Log(www.downloadHandler.text);

        // On a network error nothing on screen changes and the popup stays hidden.
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        
        else
        {
            h = JsonUtility.FromJson<scanObj>(www.downloadHandler.text);
            // A narration such as "YOU WIN,4" splits into {"YOU WIN", "4"}: the first part selects
            // the branch below and the second carries the detail.
            string[] sp = h.Get_TICKETDETAILS_Result[0].NARRATION.Split(char.Parse(","));
            anim.SetActive(true);
            // Only the ALREADY CLAIMED and YOU WIN branches read sp[1] and show ticketInfoText;
            // every other status hides it. An unlisted status leaves the previous sprites in the
            // visible popup.
            if (sp[0] == "ALREADY CLAIMED")
            {
                winImage.sprite = alreadyClaimed;
                Debug.Log(h.Get_TICKETDETAILS_Result[0].NARRATION);
                textIm.sprite = alreadyText;
                ticketInfoText.SetActive(true);
                scanText.text = sp[1];
            }
            else if (sp[0] == "YOU WIN")
            {
                // In a win the second narration part is the winning result number, used directly
                // as an imageRef index.
                winImage.sprite = imageRef[int.Parse(sp[1])];
                textIm.sprite = winImtext;
                youWin = true;
                Debug.Log(h.Get_TICKETDETAILS_Result[0].NARRATION);
                ticketInfoText.SetActive(true);
                // "f0" rounds to whole points, e.g. WINAMOUNT 250.6 shows "Win Points : 251".
                scanText.text = "Win Points : " + h.Get_TICKETDETAILS_Result[0].WINAMOUNT.ToString("f0");
            }
            else if (sp[0] == "YOU LOSE")
            {
                textIm.sprite = lostText;
                winImage.sprite = lost;
                Debug.Log(h.Get_TICKETDETAILS_Result[0].NARRATION);
                ticketInfoText.SetActive(false);
            }
            else if (sp[0] == "DELETED")
            {
                textIm.sprite = deleteText;
                winImage.sprite = deleted;
                ticketInfoText.SetActive(false);
                Debug.Log(h.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (sp[0] == "INVALID TICKET")
            {
                winImage.sprite = invalid;
                textIm.sprite = invalidtext;
                ticketInfoText.SetActive(false);
                Debug.Log(h.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (sp[0] == "RESULT NOT DECLARED")
            {
                textIm.sprite = notDecText;
                winImage.sprite = notDeclared;
                ticketInfoText.SetActive(false);
                Debug.Log(h.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (sp[0] == "INVALID COUNTER")
            {
                textIm.sprite = invalidtext;
                winImage.sprite = counter;
                ticketInfoText.SetActive(false);
                Debug.Log(h.Get_TICKETDETAILS_Result[0].NARRATION);
            }
        }
    }

    /// <summary>
    /// scanclass mirrors one JSON record; JsonUtility matches field names exactly, so these names
    /// must equal the server's keys.
    /// </summary>
    [Serializable]
    public class scanclass
    {
        public float WINAMOUNT;

        public string STATUS;

        public string NARRATION;
    }

    /// <summary>
    /// scanObj wraps the record array because JsonUtility cannot parse a top-level JSON array.
    /// </summary>
    [Serializable]

    public class scanObj
    {
        public scanclass[] Get_TICKETDETAILS_Result;
    }

    
    
}
