/*
 * Shows round results and the status of a scanned ticket. results fills each result image with the
 * sprite picked by the matching entry of wheelRot.splitArray. scanfunc starts a coroutine that
 * asks the server for the details of the typed ticket number for the logged-in user. The coroutine
 * parses the JSON reply into the nested serializable classes and picks status and caption sprites
 * from the first word of the narration. gifDone hides the status animation and the ticket text
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class infoAB2 : MonoBehaviour
{
    public GameObject anim;//win lost invalid deleted
    public Image winImage, textIm;
    public Sprite invalid, counter, lost, deleted, winIm, notDeclared, alreadyClaimed;
    public Sprite losetext, invalidtext, lostText, winImtext, notDecText, alreadyText, deleteText;
    Color color = new Color(255, 255, 255, 1);
    int imageNum;
    int k;
    public Image[] image;
    public Sprite[] imageRef;
    public TextMeshProUGUI[] texts;
    public bool youWin;
    public TMP_InputField scanNum;
    public TextMeshProUGUI scanText;
    public mainLogicATwo2 wheelRot;
    public GameObject ticketInfoText;
    private void Start()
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
        for (int i =0;i< image.Length;i++)
        {
            // Each splitArray entry must parse as an integer index into imageRef, and splitArray
            // needs at least as many entries as there are images.
            image[i].sprite = imageRef[int.Parse(wheelRot.splitArray[i])];
        }
    }
    public void scanfunc()
    {
        // Ticket numbers of one character or fewer are ignored.
        if(scanNum.text.Length>1)
        StartCoroutine(scanAPI());
    }
    IEnumerator scanAPI()
    {
        scanObj Info = new scanObj();
        UnityWebRequest www = UnityWebRequest.Get(loginID.urlFour + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + scanNum.text);
        Debug.Log(loginID.url + "Get_TICKETDETAILS?username=" + loginID.logedId + "&TICKETNUMBER=" + scanNum.text);
        yield return www.SendWebRequest();
        Debug.Log(www.downloadHandler.text);
        // On a request error only the message is logged, and no sprite or panel changes.
        if (www.error != null)
        {
            Debug.Log("Error" + www.error);
        }
        else
        {
            Info = JsonUtility.FromJson<scanObj>(www.downloadHandler.text);
            // Only the first ticket record is read. Its NARRATION is split on commas: the first
            // part picks the branch below, and the second part, where used, carries extra text or
            // a sprite index.
            string[] arraysplit = Info.Get_TICKETDETAILS_Result[0].NARRATION.Split(char.Parse(","));
            // anim is shown for any parsed reply, including a narration that matches none of the
            // branches.
            anim.SetActive(true);
            if (arraysplit[0] == "ALREADY CLAIMED")
            {
                winImage.sprite = alreadyClaimed; Debug.Log(Info.Get_TICKETDETAILS_Result[0].NARRATION); textIm.sprite = alreadyText;
                ticketInfoText.SetActive(true);
                // For an already-claimed ticket, the second narration part is shown as the ticket
                // text.
                scanText.text = arraysplit[1];
            }
            else if (arraysplit[0] == "YOU WIN")
            {
                // For a win, the second narration part indexes the race's sprite array. youWin is
                // set here, and only Start clears it.
                winImage.sprite = wheelRot.racemain.ims[int.Parse(arraysplit[1])]; textIm.sprite = winImtext; youWin = true;
                Debug.Log(Info.Get_TICKETDETAILS_Result[0].NARRATION);
                ticketInfoText.SetActive(true);
                // The win amount is shown from WINAMOUNT with no decimal places.
                scanText.text = "Win Points : "+Info.Get_TICKETDETAILS_Result[0].WINAMOUNT.ToString("f0");
            }
            else if (arraysplit[0] == "YOU LOSE")
            {
                textIm.sprite = lostText;
                winImage.sprite = lost; Debug.Log(Info.Get_TICKETDETAILS_Result[0].NARRATION);
                ticketInfoText.SetActive(false);
            }
            else if (arraysplit[0] == "DELETED")
            {
                textIm.sprite = deleteText;
                winImage.sprite = deleted; ticketInfoText.SetActive(false); Debug.Log(Info.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (arraysplit[0] == "INVALID TICKET")
            {
                winImage.sprite = invalid; textIm.sprite = invalidtext; ticketInfoText.SetActive(false); Debug.Log(Info.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (arraysplit[0] == "RESULT NOT DECLARED")
            {
                textIm.sprite = notDecText;
                winImage.sprite = notDeclared; ticketInfoText.SetActive(false); Debug.Log(Info.Get_TICKETDETAILS_Result[0].NARRATION);
            }
            else if (arraysplit[0] == "INVALID COUNTER")
            {
                // An invalid counter reuses the invalid-ticket caption but shows its own status
                // sprite.
                textIm.sprite = invalidtext;
                winImage.sprite = counter; ticketInfoText.SetActive(false); Debug.Log(Info.Get_TICKETDETAILS_Result[0].NARRATION);
            }
        }
    }
    [System.Serializable]
    public class scanclass
    {
        /// <summary>
        /// Field names match the JSON keys of one ticket record so JsonUtility can fill them.
        /// </summary>
        public float WINAMOUNT;
        public string STATUS;
        public string NARRATION;
    }
    [System.Serializable]
    public class scanObj
    {
        /// <summary>
        /// The reply's top-level array holds the ticket records.
        /// </summary>
        public scanclass[] Get_TICKETDETAILS_Result;
    }
}
