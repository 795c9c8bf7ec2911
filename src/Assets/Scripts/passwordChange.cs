/*
 * Changes the logged-in user's password through a remote endpoint. updatePassword checks that the
 * new and confirm fields match, then starts takebuttonAPI. That coroutine posts the old and new
 * passwords and shows the outcome in passResult.
 */
using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using System;
using System.Collections;

public class passwordChange : MonoBehaviour
{
    public TMP_InputField oldPassword;

    public TMP_InputField newPassword;

    public TMP_InputField confirmPassword;

    public GameObject passwordChanged;
    public TextMeshProUGUI passResult;

    [Serializable] public class passwordclass{

        public string Column1;

    }

    [Serializable] public class passwordObj{
        public passwordclass[] api_result;
    }

    /// <summary>
    /// Fills each field with a single space, not an empty string.
    /// </summary>
    public void resetPassword(){

        newPassword.text = " ";
        confirmPassword.text = " ";
        oldPassword.text = " ";


    }
    public void updatePassword()
    {
        // Only the new and confirm texts are compared, exactly and case-sensitively; the old
        // password is checked solely by the server.
        if(newPassword.text == confirmPassword.text){
            StartCoroutine(takebuttonAPI());
        }

        else{
            passResult.text = "New Passwords do not match";
        }
    }

    IEnumerator takebuttonAPI(){
        passwordObj passclassObj = new passwordObj();
                    WWWForm form = new WWWForm();
                    form.AddField("oldpassword", oldPassword.text);
                    form.AddField("newpassword", newPassword.text);
                    // The retailer id comes from loginID.logedId, and a null id is sent as an
                    // empty string; both passwords travel in the form body.
                    UnityWebRequest www  = UnityWebRequest.Post("https://ng2api1.draw-service.example/Home/Fun_Change_Password/?retailerid=" + UnityWebRequest.EscapeURL(loginID.logedId ?? ""), form);
                    
                    Debug.Log("https://ng2api1.draw-service.example/Home/Fun_Change_Password/?retailerid=" + loginID.logedId);
                    
                    {
                yield return www.SendWebRequest();
                    Debug.Log(www.downloadHandler.text);
                // On a request error the failure is only logged and passResult keeps its previous
                // text.
                if(www.error != null){
                    Debug.Log("Error" + www.error);
                }
                else{
                passclassObj = JsonUtility.FromJson<passwordObj>(www.downloadHandler.text);

                // Success needs an exact match of this reply text; any other wording counts as an
                // invalid password.
                if(passclassObj.api_result[0].Column1 == "Password updated."){
                    Debug.Log("Password updated");
                    passwordChanged.SetActive(true);
                    passResult.text = "Password Updated";
                }
                else{
                    passResult.text = "Invalid Password";
                    Debug.Log("password not updated");
                }
                }
                    }
           
        

    }
}
