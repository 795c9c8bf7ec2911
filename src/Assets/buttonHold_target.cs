/*
 * Places chips on one bet target while its button is held. OnPointerDown and OnPointerUp toggle
 * isPressed, OnUpdateSelected places a chip every 0.2 s of holding, and the release places one
 * more. Each chip moves funtarget.chipMoney from buttonLogic.mainMoney to this button's totals and
 * the target's totals, up to 5000 per button.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class buttonHold_target : MonoBehaviour, IUpdateSelectedHandler, IPointerDownHandler, IPointerUpHandler {

	bool isPressed;
	public float Money, middleMoney, thisVal, previousMoney;
	public funTargetmainLogic funtarget;
	public TextMeshProUGUI moneyText;
	public Image image;
	float invokeHelp;
	public int lastButtonPress;




	public void OnUpdateSelected (BaseEventData data)
	{
		if (isPressed)
		{
			Debug.Log("pressed");
			invokeHelp += Time.deltaTime;
			// Chips are placed only while the balance is positive and touchDisable is inactive.
			if (invokeHelp > 0.2)
			{
				if (buttonLogic.mainMoney > 0 && !funtarget.touchDisable.activeInHierarchy)
				{
					assignMoneyFunc();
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
	public void OnPointerUp(PointerEventData data)
	{
		isPressed = false;
		if (buttonLogic.mainMoney > 0 && !funtarget.touchDisable.activeInHierarchy)
		{
			assignMoneyFunc();
			funtarget.refundTarget = funtarget.coinCancelTarget;
		}
		buttonLogic.coinCancel = 0;
		invokeHelp = 0;
	}


	public void refundOpti()
	{
		funtarget.refundTarget = funtarget.coinCancelTarget;
	}



	public void assignMoneyFunc()
	{
		buttonLogic.refund = 0;


		if (buttonLogic.mainMoney >= funtarget.chipMoney && funtarget.chipMoney != 0)
		{
			middleMoney += funtarget.chipMoney;
			// middleMoney is raised before the check and set back to thisVal when it goes over the
			// cap. For example, thisVal 4950 and a chip of 100 give 5050, so no chip is placed.
			if (middleMoney > 5000)
			{
				middleMoney = thisVal;
				return;
			}
			image.sprite = funtarget.greenbuttons.sprite;
			Money += funtarget.chipMoney;
			funtarget.lastButtonPress = lastButtonPress;
			buttonLogic.mainMoney -= funtarget.chipMoney;
			funtarget.betMoneyTarget += funtarget.chipMoney;
			funtarget.coinCancelTarget = funtarget.coinCancelTarget +  funtarget.chipMoney;
			thisVal += funtarget.chipMoney;
			Debug.Log(buttonLogic.coinCancel);
			moneyText.text = thisVal.ToString();
			funtarget.moveMade = true;

		}




	}















}
