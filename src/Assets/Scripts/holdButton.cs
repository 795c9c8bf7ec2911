/*
 * Hands money to wheel: external passes the object itself, externalMinus its index in
 * wheel.moneyclass, which is -1 if absent.
 */
using UnityEngine;

public class holdButton : MonoBehaviour
{
    public wheelRotation wheel;
    public moneyClass money;

    public void external()
    {
        wheel.assignMoneyExternal(money);
    }

    public void externalMinus()
    {
        wheel.assignMoneyOther(System.Array.IndexOf(wheel.moneyclass, money));
    }
}
