using UnityEngine;

/// <summary>
/// Generic interaction type of the objects in the game.
/// </summary>
public class WIType : MonoBehaviour
{
 /// <summary>
 /// Types of objects to send with the force.
 /// </summary>
 public enum InputType { Force, Fire, Water }

 /// <summary>
 /// These flags are read from the other object's controller when it has a WorldInteraction, and
 /// from this object's own otherwise.
 /// </summary>
 public bool InputOnCollisionEnter = true;
 public bool InputOnCollisionStay = false;
 public bool InputOnCollisionExit = false;
 public bool InputOnTrigger = true;
 public bool InputOnTriggerStay = false;

 protected WorldInteraction myWordInteration;
 /// <summary>
 /// Subclasses must call base.Start, or myWordInteration stays null.
 /// </summary>
 public virtual void Start()
 {
  myWordInteration = this.gameObject.GetComponent<WorldInteraction>();
 }

 /// <summary>
 /// Updates the interation when some action is happening on the main object.
 /// Use it wisely, you can send the info with the "Input" function.
 /// </summary>
 public virtual void UpdateInteration()
 {
  //No work to do
 }

 public virtual void Input(WorldInteraction OtherWordObject)
 {
  //Called from the main interaction controller
 }

 /// <summary>
 /// Receives contacts from objects without a WorldInteraction. It does nothing here.
 /// </summary>
 public virtual void Input(GameObject other)
 {
  //Called form the main interaction controller. If this is called, it mean that the controller is not setup.
 }
}
