/*
 * Routes physics contacts to each object's Force and Temperature components, and drives those
 * components over time. Awake finds or adds both components. Update runs the temperature step
 * every frame, while FixedUpdate runs the force step only while the force is active. Each
 * collision or trigger callback checks whether the other object has a WorldInteraction. If it
 * does, that object's InputOn flags decide whether this object's components receive it; if not,
 * this object's own flags decide and the bare GameObject is sent instead.
 */
using UnityEngine;

[RequireComponent(typeof(Force))]
[RequireComponent(typeof(Temperature))]
public class WorldInteraction : HealthSystem
{
 [Header("World Interaction")]
 [HideInInspector]
 public Force ForceController; //The force controller
 [HideInInspector]
 public Temperature TemperatureController; //The temperature controller
 [HideInInspector]
 public Vector3? LastCollidePoint;

 /// <summary>
 /// Overrides that skip this base call leave both controllers null, and the null checks below then
 /// silently do nothing.
 /// </summary>
 protected virtual void Awake()
 {
  ForceController = this.GetComponent<Force>();
  if (!ForceController)
  {
   ForceController = this.gameObject.AddComponent<Force>();
  }

  // GetComponent returns any Temperature subclass, so a FireSource or ColdSource on the same
  // object is the one used.
  TemperatureController = this.GetComponent<Temperature>();
  if (!TemperatureController)
  {
   TemperatureController = this.gameObject.AddComponent<Temperature>();
  }
 }

 /// <summary>
 /// Temperature is stepped once per rendered frame, not once per physics step.
 /// </summary>
 protected virtual void Update()
 {
  if (TemperatureController != null)
  {
   TemperatureController.UpdateInteration();
  }
 }

 protected virtual void FixedUpdate()
 {
  if (ForceController != null)
  {
   // An inactive Force gets no per-step update, though TriggerInteraction still feeds it Input
   // from contacts.
   if (ForceController.IsActive)
   {
    ForceController.UpdateInteration();
   }
  }
 }

 /// <summary>
 /// Little shortcut to load a prefab from the resources and instantiate it in the scene.
 /// </summary>
 /// <param name="filePath"></param>
 /// <returns>The instance, or null if the prefab was not found.</returns>
 public GameObject LoadGameObject(string filePath)
 {
  // Resources.Load searches Resources folders; the instance keeps the prefab's own position and
  // has no parent.
  Object prefab = Resources.Load(filePath, typeof(GameObject));
  if (!prefab) return null;
  return GameObject.Instantiate(prefab) as GameObject;
 }

 /// <summary>
 /// Send a script WorldInteraction to this object an proceed with the work.
 /// </summary>
 /// <param name="OtherWorldInt">The WorldInt to send</param>
 public void TriggerInteraction(WorldInteraction OtherWorldInt, bool useForce, bool useTemperature)
 {
  // Unity's bool check also treats destroyed objects as missing. Each controller is fed only when
  // it exists and the caller's matching flag is set.
  if (OtherWorldInt)
  {
   if (ForceController != null && useForce)
   {
    ForceController.Input(OtherWorldInt);
   }

   if (TemperatureController != null && useTemperature)
   {
    TemperatureController.Input(OtherWorldInt);
   }
  }
 }

 /// <summary>
 /// Send a Simple Gameobject to this object and proceed with the work.
 /// </summary>
 /// <param name="other">The gameobject to send</param>
 public void TriggerInteraction(GameObject other, bool useForce, bool useTemperature)
 {
  // Temperature does not override the GameObject overload of Input, so no heat is exchanged with
  // objects lacking a WorldInteraction.
  if (other)
  {
   if (ForceController != null && useForce)
   {
    ForceController.Input(other);
   }

   if (TemperatureController != null && useTemperature)
   {
    TemperatureController.Input(other);
   }
  }
 }

 /// <summary>
 /// Example: a crate at 80 touches a FireSource, whose InputOnCollisionEnter is true by default.
 /// The crate's Temperature then moves 5% toward 1000, reaching 126, which is above 100 and ignites
 /// it.
 /// </summary>
 protected virtual void OnCollisionEnter(Collision other)
 {
  WorldInteraction WorldObject = other.gameObject.GetComponent<WorldInteraction>();
  bool useForce = false, useTemperature = false;
  // Enter and Stay record the first contact point. Exit keeps the previous value, and triggers set
  // it to null because they have no contacts.
  LastCollidePoint = other.GetContact(0).point;
  if (WorldObject)
  {
   if (WorldObject.ForceController != null) useForce = WorldObject.ForceController.InputOnCollisionEnter;
   if (WorldObject.TemperatureController != null) useTemperature = WorldObject.TemperatureController.InputOnCollisionEnter;
   TriggerInteraction(WorldObject, useForce, useTemperature);
  }
  else
  {
   if (ForceController != null) useForce = ForceController.InputOnCollisionEnter;
   if (TemperatureController != null) useTemperature = TemperatureController.InputOnCollisionEnter;
   TriggerInteraction(other.gameObject, useForce, useTemperature);
  }
 }

 /// <summary>
 /// InputOnCollisionExit defaults to false, so nothing is sent on exit unless a flag is enabled.
 /// </summary>
 protected virtual void OnCollisionExit(Collision other)
 {
  WorldInteraction WorldObject = other.gameObject.GetComponent<WorldInteraction>();
  bool useForce = false, useTemperature = false;
  if (WorldObject)
  {
   if (WorldObject.ForceController != null) useForce = WorldObject.ForceController.InputOnCollisionExit;
   if (WorldObject.TemperatureController != null) useTemperature = WorldObject.TemperatureController.InputOnCollisionExit;
   TriggerInteraction(WorldObject, useForce, useTemperature);
  }
  else
  {
   if (ForceController != null) useForce = ForceController.InputOnCollisionExit;
   if (TemperatureController != null) useTemperature = TemperatureController.InputOnCollisionExit;
   TriggerInteraction(other.gameObject, useForce, useTemperature);
  }
 }

 /// <summary>
 /// This runs on every physics step while objects touch. When InputOnCollisionStay is enabled on a
 /// Temperature, each step applies another 5% move.
 /// </summary>
 protected virtual void OnCollisionStay(Collision other)
 {
  WorldInteraction WorldObject = other.gameObject.GetComponent<WorldInteraction>();
  bool useForce = false, useTemperature = false;
  LastCollidePoint = other.GetContact(0).point;
  if (WorldObject)
  {
   if (WorldObject.ForceController != null) useForce = WorldObject.ForceController.InputOnCollisionStay;
   if (WorldObject.TemperatureController != null) useTemperature = WorldObject.TemperatureController.InputOnCollisionStay;
   TriggerInteraction(WorldObject, useForce, useTemperature);
  }
  else
  {
   if (ForceController != null) useForce = ForceController.InputOnCollisionStay;
   if (TemperatureController != null) useTemperature = TemperatureController.InputOnCollisionStay;
   TriggerInteraction(other.gameObject, useForce, useTemperature);
  }
 }

 /// <summary>
 /// InputOnTrigger defaults to true. If the entering object's Temperature is flagged
 /// IsTemeratureSource, the receiver queues it and follows that source's temperature until it
 /// leaves the source's collider bounds.
 /// </summary>
 protected virtual void OnTriggerEnter(Collider other)
 {
  WorldInteraction WorldObject = other.gameObject.GetComponent<WorldInteraction>();
  bool useForce = false, useTemperature = false;
  LastCollidePoint = null;
  if (WorldObject)
  {
   if (WorldObject.ForceController != null) useForce = WorldObject.ForceController.InputOnTrigger;
   if (WorldObject.TemperatureController != null) useTemperature = WorldObject.TemperatureController.InputOnTrigger;
   TriggerInteraction(WorldObject, useForce, useTemperature);
  }
  else
  {
   if (ForceController != null) useForce = ForceController.InputOnTrigger;
   if (TemperatureController != null) useTemperature = TemperatureController.InputOnTrigger;
   TriggerInteraction(other.gameObject, useForce, useTemperature);
  }
 }

 /// <summary>
 /// InputOnTriggerStay defaults to false. When it is enabled, a temperature source is enqueued
 /// again on every call, so the same source can fill the queue several times.
 /// </summary>
 protected virtual void OnTriggerStay(Collider other)
 {
  WorldInteraction WorldObject = other.gameObject.GetComponent<WorldInteraction>();
  bool useForce = false, useTemperature = false;
  LastCollidePoint = null;
  if (WorldObject)
  {
   if (WorldObject.ForceController != null) useForce = WorldObject.ForceController.InputOnTriggerStay;
   if (WorldObject.TemperatureController != null) useTemperature = WorldObject.TemperatureController.InputOnTriggerStay;
   TriggerInteraction(WorldObject, useForce, useTemperature);
  }
  else
  {
   if (ForceController != null) useForce = ForceController.InputOnTriggerStay;
   if (TemperatureController != null) useTemperature = TemperatureController.InputOnTriggerStay;
   TriggerInteraction(other.gameObject, useForce, useTemperature);
  }
 }
}
