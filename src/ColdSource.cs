/*
 * Temperature variant that starts at -100 degrees and needs 500 to ignite.
 */
using UnityEngine;

public class ColdSource : Temperature
{
 public override void Start()
 {
  base.Start();
  tempToBurn = 500f;
  CurrentTemperature = -100f;
  Resistance = 2f;
 }
}
