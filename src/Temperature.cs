using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Temperature class.
/// Used to simulate temperatures in a game, it can set an object on fire.
/// Each temperature of the class initialize at 80. Be sure to know all the temperature from in-game life.
/// </summary>
public class Temperature : WIType
{
 /// <summary>
 /// Current Temperature as a float
 /// </summary>
 public float CurrentTemperature = 80f;

 public float Resistance;

 public float Insulation;

 /// <summary>
 /// Is the controller a temperature source. A source does not take temperature from other objects.
 /// </summary>
 public bool IsTemeratureSource;
 public bool IsFlameable = true;
 protected float tempToBurn = 100f;
 //Temperature at which the object will burn, be carefull when changing this. It can lead to unwanted behavior.
 protected float tempToFreeze;
 protected float timeToFreeze = 10f;
 public float burnTime = 10f; //Time that it gonna take for the object to burn.

 public GameObject BurnEffectPrefab;
 public AudioClip IgnitionSound;
 public Transform EffectParent;

 public  delegate void IgniteCallBack();
 public IgniteCallBack OnWasIgnited;

 [HideInInspector]
 private bool InteractingOnThisFrame = false;
 private GameObject BurnEffect;
 protected bool isOnFire = false; //Bool to know if the object is on fire.
 public bool IsOnFire { get { return isOnFire; } }
 protected bool isFrozen = false; //Is the object frozen?	
 public bool IsFrozen { get { return isFrozen; } }
 public bool IsBurnInfinite; //Does the object keep burning forever. False = no.
 protected float timeOnFire = 0f; //Time the object has been on fire.
 protected bool isColdSource;
 protected float timeFrozen;
 protected HealthSystem myHeathSystem;

 /// <summary>
 /// Temperature sources the object has entered. The first one in the queue sets the temperature of the object,
 /// otherwise the global temperature is used.
 /// </summary>
 protected Queue<WorldInteraction> localTemperature = new Queue<WorldInteraction>();
 protected bool HasLocalTemperature = false;

 /// <summary>
 /// Start this instance.
 /// </summary>
 public override void Start()
 {
  base.Start();
  myHeathSystem = this.gameObject.GetComponent<HealthSystem>();
  // Evaluates the initial temperature, so an object set at or above tempToBurn starts burning and
  // one at or below tempToFreeze starts frozen.
  CheckTemperature();
 }

 /// <summary>
 /// Updates the interation.
 /// </summary>
 public override void UpdateInteration()
 {
  base.UpdateInteration();
  if (isOnFire) //If the object is on fire, end the burn when reaching the burn time.
  {
   timeOnFire += Time.deltaTime;
   if (myHeathSystem) myHeathSystem.TakeDamage(Time.fixedDeltaTime, HealthSystem.DamageTypes.Fire);
   // Infinite burners never reach this branch, so timeOnFire keeps growing while they burn.
   if (timeOnFire > burnTime && !IsBurnInfinite)
   {
    timeOnFire = 0f;
    OnEndBurn();
   }
  }
  else if (isFrozen)
  {
   timeFrozen += Time.deltaTime;
   // Ice damage only starts after timeToFreeze seconds (10 by default) spent frozen.
   if (timeFrozen >= timeToFreeze)
   {
    if (myHeathSystem) myHeathSystem.TakeDamage(Time.fixedDeltaTime, HealthSystem.DamageTypes.Ice);
   }
  }
  else
  {
   //Reset all variables after one of those 3 behavior has passed.
   timeFrozen = 0f;
   timeOnFire = 0f;
  }

  while (localTemperature.Count > 0 && localTemperature.Peek() == null) localTemperature.Dequeue();
  if (localTemperature.Count == 0) HasLocalTemperature = false;

  if (HasLocalTemperature == true)
  {
   // Only the front source is tested, and it must carry a Collider. Once this object's pivot
   // leaves its bounds, that source is dequeued and the frame ends without any temperature change.
   if (!localTemperature.Peek().GetComponent<Collider>().bounds.Contains(this.transform.position))
   {
    localTemperature.Dequeue();
    if (localTemperature.Count == 0) HasLocalTemperature = false;
    return;
   }
   else
   {
    // Later queued sources have no effect until the ones ahead of them are dequeued.
    AddTemp(localTemperature.Peek().TemperatureController.CurrentTemperature);
   }
  }
  else
  {
   // With no local source and no global controller, the temperature stays where it is.
   if (GlobalTemperatureController.GT) AddTemp(GlobalTemperatureController.GT.GlobalTemperature);
  }
 }

 public void LateUpdate()
 {
  InteractingOnThisFrame = false;
 }

 /// <summary>
 /// Changes the state depending on the current temperature value.
 /// </summary>
 void CheckTemperature()
 {
  // Burning is checked first, so a flameable object at or above tempToBurn never freezes. A
  // non-flameable one there matches no branch and keeps its state.
  if (CurrentTemperature >= tempToBurn && !isOnFire && IsFlameable) //If the temp reach the temp needed to burn, set the object on Fire.
  {
   isOnFire = true;
   isFrozen = false;
   timeOnFire = 0f;
   // Only one burn effect may exist, so any old one is removed before spawning.
   if (BurnEffect) GameObject.Destroy(BurnEffect);
   if (BurnEffectPrefab)
   {
    BurnEffect = GameObject.Instantiate(BurnEffectPrefab, (EffectParent) ? EffectParent : this.transform);

    if (myWordInteration)
    {
     AudioDropper.PlaySound(IgnitionSound, this.transform.position, 0.01f);
    }
   }
   else
   {
    // Needs a WorldInteraction on this object. The loaded instance is unparented, and it is null
    // if the resource is missing.
    BurnEffect = myWordInteration.LoadGameObject("FireParticleEffect");
   }
   if (OnWasIgnited != null) OnWasIgnited();
  }
  else if (CurrentTemperature <= tempToFreeze && !IsFrozen) //Meme chose pour le gel.
  {
   isFrozen = true;
   isOnFire = false;
   if (BurnEffect) GameObject.Destroy(BurnEffect);
  }
  else if (CurrentTemperature < tempToBurn && CurrentTemperature > tempToFreeze) //Si tout vas bien, s'assurer que rien ne brule ou ne gel. 
  {
   if (isFrozen || IsOnFire)
   {
    isOnFire = false;
    isFrozen = false;
    timeFrozen = 0f;
    timeOnFire = 0f;
    if (BurnEffect) GameObject.Destroy(BurnEffect); //Détruire tout les effets speciaux rattacher.
   }
  }

  // Reparents and centres the effect on every check, which also covers the unparented instance
  // from the fallback.
  if (BurnEffect)
  {
   BurnEffect.transform.parent = (EffectParent) ? EffectParent : this.transform;
   BurnEffect.transform.localPosition = Vector3.zero;
  }
 }

 /// <summary>
 /// Do stuff when the burn has finished its progress.
 /// </summary>
 protected virtual void OnEndBurn()
 {
  isOnFire = false;
  // 80 is below the default tempToBurn of 100, so the object only re-ignites after more heat
  // arrives.
  CurrentTemperature = 80f;
  if (BurnEffect) GameObject.Destroy(BurnEffect);
 }

 /// <summary>
 /// Literally light the object on fire when needed.
 /// </summary>
 public virtual void LightOnFire()
 {
  // Exactly tempToBurn satisfies the >= test. Nothing happens if the object is not flameable or is
  // already burning.
  CurrentTemperature = tempToBurn;
  CheckTemperature();
 }

 /// <summary>
 /// Add the temperature from an object send.
 /// Huge syntax in case the temperature is null, so use two if.
 /// </summary>
 public override void Input(WorldInteraction OtherWordObject)
 {
  if (OtherWordObject != null)
  {
   if (OtherWordObject.TemperatureController != null)
   {
    // There is no duplicate check, so repeated contacts enqueue the same source again.
    if (OtherWordObject.TemperatureController.IsTemeratureSource)
    {
     HasLocalTemperature = true;
     localTemperature.Enqueue(OtherWordObject);
    }

    // Sources queue other sources but never take heat themselves.
    if (!IsTemeratureSource)
    {
     InteractingOnThisFrame = true;
     AddTemp(OtherWordObject.TemperatureController.CurrentTemperature);
    }
   }
  }
 }

 public void AddTemp(float otherTemp)
 {
  if (!IsTemeratureSource)
  {
   // Each call closes 5% of the gap. Example: at 80 next to 1000, the gap is 920, so the
   // temperature rises by 46 to 126 and the object ignites. The step is per call, not per second.
   float gap = otherTemp - CurrentTemperature;
   float rate = 0.05f;
   CurrentTemperature += gap * rate;
   CheckTemperature();
  }
 }

 public void ForceSetTemp(float otherTemp)
 {
  if (!IsTemeratureSource)
  {
   // Adds an offset rather than setting the value. Example: -30 at 80 gives 50.
   CurrentTemperature += otherTemp;
   CheckTemperature();
  }
 }
}
