/*
 * WorldInteraction that adds nothing; its physics step only runs the base force update.
 */
using UnityEngine;

public class SimpleTemperatureSource : WorldInteraction
{
 protected override void FixedUpdate()
 {
  base.FixedUpdate();
 }
}
