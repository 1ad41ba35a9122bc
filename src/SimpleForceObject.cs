/*
 * WorldInteraction whose physics step only runs the base force update.
 */
using UnityEngine;

public class SimpleForceObject : WorldInteraction
{
 protected override void FixedUpdate()
 {
  base.FixedUpdate();
 }
}
