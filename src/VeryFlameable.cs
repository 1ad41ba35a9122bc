/*
 * Temperature variant igniting at 100, with zero resistance and a 15-second burn.
 */
using UnityEngine;

public class VeryFlameable : Temperature {

 public override void Start()
 {
  base.Start();
  tempToBurn = 100f;
  Resistance = 0f;
  burnTime = 15f;
 }
}
