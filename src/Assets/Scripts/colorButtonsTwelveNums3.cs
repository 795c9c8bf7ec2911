/*
 * Places one chip on every button in a group and can later take back exactly what it placed.
 * colorButtonsFunc checks that the shared balance covers chipMoney times the group size. It then
 * calls assignMoneyFunc on each button and records in added how much that button's Money grew.
 * cancelbalance subtracts those recorded amounts from the buttons, the bet totals and the balance.
 * It needs colorButtonsFunc to have run first, because added is only created there.
 */
using UnityEngine;

public class colorButtonsTwelveNums3 : MonoBehaviour
{
    public mainLogicATwo3 Atwo;
    public buttonHoldATwo3[] nums;
    float[] added;

    public void colorButtonsFunc()
    {
        float checkcolormoney = 0f;
        // For example, chipMoney 10 across 12 buttons needs a balance of at least 120, or nothing
        // is placed.
        checkcolormoney = Atwo.chipMoney * nums.Length;

        if (buttonLogic.mainMoney >= checkcolormoney)
        {
            added = new float[nums.Length];
            for (int i = 0; i < nums.Length; i++)
            {
                added[i] = nums[i].Money;
                nums[i].assignMoneyFunc();
                // The code stores the measured difference, not chipMoney, so the undo matches
                // whatever assignMoneyFunc actually added.
                added[i] = nums[i].Money - added[i];
            }
            Atwo.colorButton = true;
            // IndexOf gives -1 if this group is not in colorButtonsone.
            Atwo.lastcolorcount = System.Array.IndexOf(Atwo.colorButtonsone, this);
            Atwo.moveMade = false;
        }
    }

    public void cancelbalance()
    {
        for (int i = 0; i < nums.Length; i++)
        {
            float back = added[i];
            // The refund is clamped to the button's current Money, so a stake that was already
            // lowered never goes negative.
            if (back > nums[i].Money)
            {
                back = nums[i].Money;
            }
            nums[i].Money -= back;
            nums[i].thisVal -= back;
            nums[i].middleMoney -= back;
            nums[i].moneyText.text = nums[i].thisVal > 0 ? nums[i].thisVal.ToString() : "";
            buttonLogic.mainMoney += back;
            Atwo.betMoneyTarget -= back;
            Atwo.betDouble -= back;
            Atwo.coinCancelTarget -= back;
            added[i] = 0;
        }
        Atwo.mainMoneyText.text = buttonLogic.mainMoney.ToString("f0");
        Atwo.betText.text = Atwo.betDouble.ToString();
    }
}
