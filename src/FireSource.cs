/*
 * Temperature variant starting at 1000 degrees whose burn never ends; it freezes at -50.
 */
using UnityEngine;

public class FireSource : Temperature
{
 public override void Start()
 {
  base.Start();
  CurrentTemperature = 1000f;
  tempToFreeze = -50f;
  IsBurnInfinite = true;
  Resistance = 2f;
 }
}
