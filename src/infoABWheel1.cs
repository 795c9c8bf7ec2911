/*
 * Looks up a ticket by number and shows its status. scanfunc reads the typed code and starts
 * scanAPI, which sends a GET with the logged-in user and ticket number. The reply is parsed by
 * JsonUtility into scanObj. The first result's NARRATION is split on commas, and its first token
 * chooses the status and text sprites. results separately fills the result images from
 * wheelRot.splitArray.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class infoABWheel1 : MonoBehaviour
{
    /// <summary>
    /// JsonUtility fills these fields by name, so they must match the response's JSON keys exactly.
    /// </summary>
    [System.Serializable]
    public class scanObj
    {
        public scanclass[] Get_TICKETDETAILS_Result;
    }
    [System.Serializable]
    public class scanclass
    {
        public float WINAMOUNT;
        public string STATUS;
        public string NARRATION;
        public string WINTYPE;
    }
    public GameObject anim;
    public Image[] image;
    public Sprite[] imageRef;
    public bool youWin;
    public TMP_InputField scanNum;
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
    int imageNum;
    public mainLogicATwoWheel1 wheelRot;
    int k;
    public TextMeshProUGUI scanText;
    public GameObject ticketInfoText;
    void Start()
    {
        youWin = false;
    }
    Color color = new Color(255, 255, 255, 1);
    /// <summary>
    /// Hides the animation and ticket info that scanAPI turns on.
    /// </summary>
    public void gifDone()
    {
        anim.gameObject.SetActive(false);
        ticketInfoText.SetActive(false);
    }
    /// <summary>
    /// Each image gets the sprite whose index is parsed from the matching splitArray entry; for
    /// example, "3" selects imageRef[3].
    /// </summary>
    public void results()
    {
        for (int i = 0; i < image.Length; i++)
        {
            image[i].sprite = imageRef[int.Parse(wheelRot.splitArray[i])];
        }
    }
    public void scanfunc()
    {
        // The code needs at least two characters, with W or w second. For example, "AW12345" sends
        // ticket "12345".
        if (scanNum.text.Length > 1)
        {
            if (scanNum.text[1].ToString() == "W" || scanNum.text[1].ToString() == "w")
            {
                string ticketNumber = scanNum.text.Substring(2);
                Debug.Log(ticketNumber);
             StartCoroutine(scanAPI(ticketNumber));
            }
        }
    }
    IEnumerator scanAPI(string ticketNumber)
    {
        using UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + ticketNumber);
        scanObj value = new scanObj();
        Debug.Log(loginID.url + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + scanNum.text);
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        // A failed request is only logged, and no result UI is shown.
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            value = JsonUtility.FromJson<scanObj>(www.downloadHandler.text);
            // The first token is the status. The second is either the text to show or, for a win,
            // a sprite index: "YOU WIN,4" shows imageRef[4].
            string[] Scanwinarray = value.Get_TICKETDETAILS_Result[0].NARRATION.Split(',');
            // The animation is turned on before the status check, so it also appears for an
            // unrecognised status.
            anim.SetActive(true);
            if (Scanwinarray[0] == "ALREADY CLAIMED")
            {
                winImage.sprite = alreadyClaimed;
                Debug.Log(value.Get_TICKETDETAILS_Result[0].NARRATION);
                textIm.sprite = alreadyText;
                ticketInfoText.SetActive(true);
                scanText.text = Scanwinarray[1];
            }
            else if (Scanwinarray[0] == "YOU WIN")
            {
                winImage.sprite = imageRef[int.Parse(Scanwinarray[1])];
                textIm.sprite = winImtext;
                youWin = true;
                Debug.Log(value.Get_TICKETDETAILS_Result[0].NARRATION);
                ticketInfoText.SetActive(true);
                // WINAMOUNT is shown with no decimals, so 250.0 prints "Win Points : 250" followed
                // by WINTYPE.
                scanText.text = "Win Points : " + value.Get_TICKETDETAILS_Result[0].WINAMOUNT.ToString("f0") + "   " + value.Get_TICKETDETAILS_Result[0].WINTYPE;

            }
            else if (Scanwinarray[0] == "YOU LOSE")
            {
                textIm.sprite = lostText;
                winImage.sprite = lost;
                Debug.Log(value.Get_TICKETDETAILS_Result[0].NARRATION);
                ticketInfoText.SetActive(false);
            }
            else if (Scanwinarray[0] == "DELETED")
            {
                textIm.sprite = deleteText;
                winImage.sprite = deleted;
                ticketInfoText.SetActive(false);
                Debug.Log(value.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (Scanwinarray[0] == "INVALID TICKET")
            {
                winImage.sprite = invalid;
                textIm.sprite = invalidtext;
                ticketInfoText.SetActive(false);
                Debug.Log(value.Get_TICKETDETAILS_Result[0].NARRATION);

            }
            else if (Scanwinarray[0] == "RESULT NOT DECLARED")
            {
                textIm.sprite = notDecText;
                winImage.sprite = notDeclared;
                ticketInfoText.SetActive(false);
                Debug.Log(value.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (Scanwinarray[0] == "INVALID COUNTER")
            {
                // Reuses the invalid-ticket text sprite but shows the counter image.
                textIm.sprite = invalidtext;
                winImage.sprite = counter;
                ticketInfoText.SetActive(false);
                Debug.Log(value.Get_TICKETDETAILS_Result[0].NARRATION);
            }

        }
    }
}
