using UnityEngine;

/// <summary>
/// Favor score kept in −100 to 100; each AddFavor is scaled by 5, so AddFavor(3) adds 15.
/// </summary>
public class Favor {
    float amount;

    float amountMod = 5;
    public float Amount
    {
        get
        {
            return amount;
        }
    }

    public void AddFavor(float value)
    {
        amount += value * amountMod;
        amount = Mathf.Clamp(amount,-100,100);
    }
}
