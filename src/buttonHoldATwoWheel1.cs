/*
 * Handles one betting button: it moves the chip amount on Atwo between the shared balance in
 * buttonLogic.mainMoney and this button's bet. A left-button release adds one chip, and a release
 * with any other button takes one chip back. externalCoinInstantiate spawns a coin animation and
 * adds a chip each time its timer passes 0.2 seconds. assignMoneyFuncDouble doubles the stake.
 * Each add is capped at 5000 per button through middleMoney, and each change also updates Atwo's
 * bet totals and texts.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using static UnityEngine.EventSystems.EventTrigger;
using UnityEngine;

public class buttonHoldATwoWheel1 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool isPressed = false;
    public float Money;
    /// <summary>
    /// Running total used for the 5000 cap check; it is reset to thisVal when an add would exceed
    /// the cap.
    /// </summary>
    public float middleMoney;
    public float thisVal;
    public float previousMoney;
    public mainLogicATwoWheel1 Atwo;
    public string names;
    public TextMeshProUGUI moneyText;
    public Image image;
    /// <summary>
    /// Seconds of frame time built up since the last chip was added during a hold.
    /// </summary>
    float invokeHelp;
    public int lastButtonPress;
    public GameObject coinAnim;
    public GameObject passer;
    GameObject newAnim;
    bool animOver;
    bool updateAnim;
    public float speed;
    void Start()
    {
       animOver = true;
    }
    public void OnPointerDown(PointerEventData data)
    {
        isPressed = true;
        
    }
     /// <summary>
     /// Spawns a coin only if there is balance, touch is not disabled, one more chip keeps the
     /// button at or under 5000, and Money is nonzero. Each call adds Time.deltaTime to the timer,
     /// so calling it every frame adds a chip about every 0.2 seconds.
     /// </summary>
     public void externalCoinInstantiate()
    {
        if (buttonLogic.mainMoney > 0 && Atwo.touchDisable.activeInHierarchy == false && middleMoney + Atwo.chipMoney <= 5000 && Money != 0)
        {
            newAnim = Instantiate(coinAnim, passer.transform.position, passer.transform.rotation);
            // Parented to this button and sent toward this button's position.
            newAnim.transform.parent = this.gameObject.transform;
            newAnim.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            newAnim.GetComponent<destroyCoins>().finalPos = this.transform.position;
        }
        invokeHelp += Time.deltaTime;
        if (invokeHelp > 0.2)
        {
            if (buttonLogic.mainMoney > 0 && Atwo.touchDisable.activeInHierarchy == false)
            {
                Debug.Log(buttonLogic.coinCancel);
                assignMoneyFunc();
                refundOpti();
            }

            invokeHelp = 0;
        }
    }
    /// <summary>
    /// Both branches reset coinCancel and the hold timer, so the next hold starts counting from
    /// zero.
    /// </summary>
    public void OnPointerUp(PointerEventData data)
    {
        if(data.button == PointerEventData.InputButton.Left)
        {
            isPressed = false;
            if (buttonLogic.mainMoney > 0 && Atwo.touchDisable.activeInHierarchy == false)
            {
                animOver = true;
                assignMoneyFunc();
                Atwo.refundTarget = Atwo.coinCancelTarget;
            }
            buttonLogic.coinCancel = 0;
            invokeHelp = 0;
        }
        else
        {
            isPressed = false;
            if (Money > 0 && Atwo.touchDisable.activeInHierarchy == false)
            {
                animOver = true;
                assignMoneyFuncOther();
                Atwo.refundTarget = Atwo.coinCancelTarget;
            }
            buttonLogic.coinCancel = 0;
            invokeHelp = 0;
        }
    }
    public void refundOpti()
    {
        Atwo.refundTarget = Atwo.coinCancelTarget;
    }
    /// <summary>
    /// Needs balance at least equal to the chip and a nonzero chip. middleMoney is raised first as
    /// a trial total. For example, thisVal 4900 with chip 200 gives 5100, which is over the cap, so
    /// middleMoney goes back to 4900 and nothing else changes.
    /// </summary>
    public void assignMoneyFunc()
    {
        buttonLogic.refund = 0;
        if (buttonLogic.mainMoney >= Atwo.chipMoney  && Atwo.chipMoney !=0)
        {
            middleMoney += Atwo.chipMoney;
            if(middleMoney > 5000)
            {
                Debug.Log(middleMoney);
                 middleMoney = thisVal;
                 return;
            }
            Money += Atwo.chipMoney;
            Atwo.lastButtonPress = lastButtonPress;
            // The chip leaves the balance and is added to every bet total and to this button's
            // thisVal.
            buttonLogic.mainMoney -= Atwo.chipMoney;
            Atwo.mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
            Atwo.betMoneyTarget += Atwo.chipMoney;
            Atwo.betDouble += Atwo.chipMoney;
            Atwo.betText.text = Atwo.betDouble.ToString();
            Atwo.coinCancelTarget += Atwo.chipMoney;
            thisVal += Atwo.chipMoney;
            Debug.Log(buttonLogic.coinCancel);
            moneyText.text = thisVal.ToString();
            Atwo.moveMade = true;
        }

    }
    /// <summary>
    /// Takes back one chip only if Money does not go below zero. For example, Money 100 with chip
    /// 50 leaves 50 and returns 50 to the balance.
    /// </summary>
    public void assignMoneyFuncOther()
    {
        float val3 = Atwo.chipMoney;
        buttonLogic.refund = 0;
        if (Money - val3 >= 0)
        {
            if (Atwo.chipMoney != 0)
            {
                Money -= val3;
                middleMoney -= val3;
                Atwo.lastButtonPress = lastButtonPress;
                buttonLogic.mainMoney += val3;
                Atwo.mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
                Atwo.betMoneyTarget -= val3;
                Atwo.betDouble -= val3;
                Atwo.betText.text = Atwo.betDouble.ToString();
                Atwo.coinCancelTarget -= val3;
                thisVal -= val3;
                Debug.Log(buttonLogic.coinCancel);
                moneyText.text = thisVal.ToString();
                Atwo.moveMade = true;
            }
            // An empty stake clears the label instead of showing 0.
            if (Money == 0)
            {
                moneyText.text = "";
            }
    
        }
    }
    /// <summary>
    /// Doubles this button's stake by charging thisVal again. For example, Money and thisVal both
    /// 100 take 100 from the balance and become 200. The cap is checked with Money added to
    /// middleMoney. A nonzero chipMoney is still required, though the chip size is not part of the
    /// amount.
    /// </summary>
    public void assignMoneyFuncDouble()
    {
        buttonLogic.refund = 0;
        invokeHelp = 0;
        if (buttonLogic.mainMoney >= thisVal && Atwo.chipMoney != 0)
        {
            middleMoney += Money;
            if(middleMoney > 5000)
            {
               
                 middleMoney = thisVal;
                 return;
            }
            Atwo.lastButtonPress = lastButtonPress;
            Atwo.betDouble += Money;
            Atwo.betText.text = Atwo.betDouble.ToString();
            Atwo.betMoneyTarget += thisVal;
            buttonLogic.mainMoney -= thisVal;
            Atwo.coinCancelTarget += thisVal;
            Money *= 2;

            thisVal = Money;
            Atwo.mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
            Debug.Log(buttonLogic.coinCancel);
            moneyText.text = thisVal.ToString();
            Atwo.moveMade = true;
        }

    }
}
