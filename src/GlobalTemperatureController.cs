using UnityEngine;

//the temperature that objects drift toward when no local source holds them
public class GlobalTemperatureController : MonoBehaviour
{
    public static GlobalTemperatureController GT;

    public float GlobalTemperature = 80;

    void Awake()
    {
        GT = this;
    }
}
