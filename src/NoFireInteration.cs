/*
 * Temperature variant that skips the per-frame burn, freeze and surrounding-temperature update
 * entirely.
 */
using UnityEngine;

public class NoFireInteration :Temperature
{
 public override void UpdateInteration()
 {
  //DO NOTHING
 }
}
