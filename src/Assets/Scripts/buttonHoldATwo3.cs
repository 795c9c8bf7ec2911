/*
 * Lets one board cell take bets by press and hold. While the cell is held, the selected-update
 * callback spawns a single coin that flies from passer to the cell. On release, assignMoneyFunc
 * adds the chosen chip once. The cell keeps its own stake (middleMoney, thisVal, Money) and moves
 * money between the shared balance buttonLogic.mainMoney and the running totals on Atwo, with each
 * cell's stake capped at 5000.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class buttonHoldATwo3 : MonoBehaviour, IUpdateSelectedHandler, IPointerDownHandler, IPointerUpHandler
{
    bool isPressed;
    
    public float Money;
    public float middleMoney;
    public float thisVal;
    public float previousMoney;

    public mainLogicATwo3 Atwo;
    
    public string names;
    public TextMeshProUGUI moneyText;

    public Image image;

    private float invokeHelp;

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

    public void OnUpdateSelected(BaseEventData data)
    {
        
        if (isPressed)
        {
            // A coin is spawned only if the balance exceeds twice the chip, the board is not
            // blocked, the cell stays within 5000 and the last coin is done. animOver is set back
            // to true only on pointer up, so a press spawns at most one coin.
            if (buttonLogic.mainMoney > Atwo.chipMoney*2 && !Atwo.touchDisable.activeInHierarchy && middleMoney + Atwo.chipMoney <= 5000 && animOver)  
            {
                newAnim = Instantiate(coinAnim, passer.transform.position, passer.transform.rotation);
                newAnim.transform.parent = transform;
                newAnim.transform.localScale = new Vector3(.5f,.5f,.5f);
                newAnim.GetComponent<destroyCoins>().finalPos = transform.position;
                animOver = false;
            }
            
            // This 0.2 second timer only logs buttonLogic.coinCancel. It charges nothing; money
            // moves only on release.
            invokeHelp += Time.deltaTime;
            if (invokeHelp > .2)
            {
                if (buttonLogic.mainMoney > 0 && !Atwo.touchDisable.activeInHierarchy)
                {
                    Debug.Log(buttonLogic.coinCancel);
                }
                invokeHelp = 0;
            }
            

        }

    }
    
    public void OnPointerDown(PointerEventData data)
    {
        isPressed = true;
    }
    
         public void OnPointerUp(PointerEventData data)
    {
        isPressed = false;
        // On release the chip is added once, provided there is any balance and the board is not
        // blocked. refundTarget is then set to match coinCancelTarget.
        if (buttonLogic.mainMoney > 0 && !Atwo.touchDisable.activeInHierarchy)
        {
            animOver = true;
            assignMoneyFunc();
            Atwo.refundTarget = Atwo.coinCancelTarget;

        }
        buttonLogic.coinCancel = 0;
        invokeHelp = 0f;
    }

    public void refundOpti()
    {
        Atwo.refundTarget = Atwo.coinCancelTarget;
    }

    public void assignMoneyFunc()
    {
        buttonLogic.refund =0;
        if (buttonLogic.mainMoney >= Atwo.chipMoney && Atwo.chipMoney !=0)
        {
            middleMoney +=  Atwo.chipMoney;

            // The cap is checked against the provisional sum, and middleMoney rolls back to
            // thisVal. For example, thisVal 4900 with chip 200 gives 5100, which resets to 4900
            // with nothing charged.
            if (middleMoney > 5000)
            {
                middleMoney = thisVal;
                return;
            }
            
            Money += Atwo.chipMoney ;
            Atwo.lastButtonPress = lastButtonPress;
            buttonLogic.mainMoney -= Atwo.chipMoney;
            Atwo.mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
            Atwo.betMoneyTarget +=Atwo.chipMoney;
            Atwo.betDouble += Atwo.chipMoney;
            Atwo.betText.text = Atwo.betDouble.ToString();
            Atwo.coinCancelTarget += Atwo.chipMoney;
            // thisVal is the cell's confirmed stake shown in moneyText, and it is the value
            // middleMoney rolls back to.
            thisVal += Atwo.chipMoney;
            Debug.Log(buttonLogic.coinCancel);
            moneyText.text = thisVal.ToString();
            Atwo.moveMade = true;
            Atwo.colorButton = false;
        }

    }
}
