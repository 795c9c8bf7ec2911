/*
 * Places bets on one betting spot through a held UI button. It moves chip value from the shared
 * buttonLogic.mainMoney balance into this spot's totals and into the round totals on the
 * referenced mainLogicATwo2. A press sets isPressed. While the button stays held, OnUpdateSelected
 * spawns at most one flying coin and refreshes Atwo.refundTarget about every 0.2 seconds.
 * Releasing commits one chip through assignMoneyFunc. externalCoinInstantiate runs the same
 * spawn-and-commit path without a pointer, and assignMoneyFuncDouble doubles the stake already on
 * the spot. Both commit paths cap middleMoney at 5000.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class buttonHoldATwo2 : MonoBehaviour, IUpdateSelectedHandler, IPointerDownHandler, IPointerUpHandler
{
    bool isPressed;
    public float Money;
    public float middleMoney;
    public float thisVal, previousMoney;
    public mainLogicATwo2 Atwo;
    public string names;
    public TextMeshProUGUI moneyText;
    public Image image;
    float invokeHelp;
    public int lastButtonPress;
    public GameObject coinAnim,passer;
    GameObject newAnim;
    bool animOver, updateAnim;
    public float speed;

    private void Start()
    {
        animOver = true;
    }
    public void OnUpdateSelected(BaseEventData data)
    {
        if (isPressed)
        {
            // A coin spawns only when the balance is positive, the touch blocker is inactive,
            // another chip fits under the 5000 cap, and animOver is set.
            if (buttonLogic.mainMoney > 0 && !Atwo.touchDisable.activeInHierarchy && middleMoney + Atwo.chipMoney <= 5000 && animOver)
            {
                newAnim = Instantiate(coinAnim, passer.transform.position, passer.transform.rotation); //instantiating anim coin
                newAnim.transform.parent = transform;
                newAnim.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                // animOver is cleared on the same line, so holding does not spawn a coin every
                // frame; OnPointerUp sets it back.
                newAnim.GetComponent<destroyCoins>().finalPos = transform.position; animOver = false;
            }

            // invokeHelp adds up frame time while the button is held. Once it passes 0.2 seconds,
            // refundTarget is refreshed and the timer restarts, so this happens roughly five times
            // a second.
            invokeHelp += Time.deltaTime;
            if(invokeHelp > 0.2)
            {
                if (buttonLogic.mainMoney > 0 && !Atwo.touchDisable.activeInHierarchy)
                {
                    
                    Debug.Log(buttonLogic.coinCancel);
                    refundOpti();
                }
                invokeHelp = 0;

            }
        }
    }
    public void OnPointerDown(PointerEventData data)
    {
        isPressed = true;
    }
    public void externalCoinInstantiate()
    {
        // This path has no animOver guard but needs Money to be non-zero, so it only spawns a coin
        // on a spot that already holds a bet.
        if (buttonLogic.mainMoney > 0 && !Atwo.touchDisable.activeInHierarchy && middleMoney + Atwo.chipMoney <= 5000 && Money != 0)
        {
            newAnim = Instantiate(coinAnim, passer.transform.position, passer.transform.rotation); //instantiating anim coin
            newAnim.transform.parent = transform;
            newAnim.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            newAnim.GetComponent<destroyCoins>().finalPos = transform.position;
        }

        invokeHelp += Time.deltaTime;
        // Each call adds frame time to invokeHelp, and a chip is committed only once the total
        // passes 0.2 seconds.
        if (invokeHelp > 0.2)
        {
            if (buttonLogic.mainMoney > 0 && !Atwo.touchDisable.activeInHierarchy)
            {
                Debug.Log(buttonLogic.coinCancel);
                    assignMoneyFunc();
                    refundOpti();
            }
            invokeHelp = 0;

        }
    }
    public void OnPointerUp(PointerEventData data)
    {
        // Release commits exactly one chip and copies coinCancelTarget into refundTarget if
        // betting is still allowed. coinCancel and invokeHelp are reset either way.
        isPressed = false;
        if (buttonLogic.mainMoney > 0 && !Atwo.touchDisable.activeInHierarchy)
        {
            animOver = true;
            assignMoneyFunc();
            Atwo.refundTarget = Atwo.coinCancelTarget;
        }
        buttonLogic.coinCancel = 0; invokeHelp = 0;
        
    }
    public void refundOpti()
    {
        Atwo.refundTarget = Atwo.coinCancelTarget;
    }
    public void assignMoneyFunc()
    {
        Debug.Log("????????");
        // refund is zeroed before any check, even when no chip ends up committed.
        buttonLogic.refund = 0;
        if (buttonLogic.mainMoney >= Atwo.chipMoney && Atwo.chipMoney != 0)
        {
            middleMoney += Atwo.chipMoney;
            // If the chip pushes middleMoney past 5000, middleMoney is reset to thisVal and
            // nothing else changes. For example, 4900 plus a 200 chip gives 5100, which is
            // rejected.
            if (middleMoney > 5000)
            {
                middleMoney = thisVal;
                return;
            }
            // The chip is added to this spot's Money and thisVal, taken from the shared balance,
            // and added to the bet, doubled-bet and cancel totals.
            Money+= Atwo.chipMoney;
            Atwo.lastButtonPress = lastButtonPress;
            buttonLogic.mainMoney -= Atwo.chipMoney;
            Atwo.mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
            Atwo.betMoneyTarget += Atwo.chipMoney; Atwo.betDouble += Atwo.chipMoney; Atwo.betText.text = Atwo.betDouble.ToString();
            Atwo.coinCancelTarget += Atwo.chipMoney;
            thisVal += Atwo.chipMoney;
            Debug.Log(buttonLogic.coinCancel);
            moneyText.text = thisVal.ToString();
            Atwo.moveMade = true;
        }
    }
    /// <summary>
    /// Doubling stakes the spot's current amount again. With Money and thisVal both 100, the
    /// balance drops by 100, betDouble grows by 100, and Money becomes 200 with thisVal following
    /// it.
    /// </summary>
    public void assignMoneyFuncDouble()
    {
        buttonLogic.refund = 0; invokeHelp = 0;
        // The balance is checked against thisVal, the amount about to be deducted, but a chip
        // value must still be selected.
        if (buttonLogic.mainMoney >= thisVal && Atwo.chipMoney != 0)
        {
            // If adding Money takes middleMoney past 5000, middleMoney is reset to thisVal and the
            // stake stays undoubled.
            middleMoney += Money;
            if (middleMoney > 5000)
            {
                middleMoney = thisVal;
                return;
            }
            Atwo.lastButtonPress = lastButtonPress;
            Atwo.betDouble += Money; Atwo.betText.text = Atwo.betDouble.ToString();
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
