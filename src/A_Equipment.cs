using UnityEngine;
using System;

/// <summary>
/// Base for anything a Histrio can equip; subclasses add stats in Install and remove them in
/// Uninstall.
/// </summary>
public class A_Equipment : MonoBehaviour, ICloneable {

	// [+] Component Reference-related variables.
	[HideInInspector]
	public GameObject myGameObject;
	[HideInInspector]
	public Transform myTransform;
	// [-] Component Reference-related variables.

	// [+] Inspector inputs.
	// Identification
	public string equipName;
	public string equipDesc;
	// Histrio that is using this Equipment at the moment.
	[HideInInspector]
	public A_HistrioBase masterUser;
	// The icon which is rendered on GUI.
	public Texture2D icon;

	// Status
	[HideInInspector]
	public bool isReady = true;
	// [-] Inspector inputs.

	// Method to create a clone of this Equipment.
	object ICloneable.Clone(){
		return Clone();
	}
	/// <summary>
	/// MemberwiseClone is shallow, so the copy shares references such as masterUser and myTransform
	/// with the original.
	/// </summary>
	public A_Equipment Clone(){
		return (A_Equipment)MemberwiseClone();
	}

	//////////////////// Indispensable Methods ////////////////////
	/// Awake -> Start -> Update -> ...;

	// Awake method is invoked immediately after the instantiation.
	// We will use this method only to initialize Component References.
	public virtual void Awake(){
		// Cached here so subclasses can use myGameObject and myTransform from Install, which runs
		// before Start.
		myGameObject = gameObject;
		myTransform = transform;
	}

	// Logic update method.
	public virtual void Update(){
	}

	// Start method will not be called until the player has selected this Equipment to install.
	public virtual void Start(){
	}

	///////////////////// Equipment Functions /////////////////////
	// Functions that represents basic abilities of this Equipment.
	// Used in real-time by A_HistrioBase.

	// Equip this Equipment to the Histrio referenced by masterHistrio.
	// Since this function is invoked right after the instantiation, its invokation timing is earlier than Start().
	public virtual void Install(A_HistrioBase histrio){
		// First, set to whom it was equipped.
		masterUser = histrio;
		// Attach the game object to appropriate transform.
		myTransform.parent = histrio.transform;
	}
	// Unequip this Equipment from the Histrio referenced by masterHistrio.
	public virtual void Uninstall(A_HistrioBase histrio){
		// Destroying the object ends its Update and any Invoke calls, so subclass Uninstall must
		// undo stat changes before calling this base.
		masterUser = null;
		Destroy(myGameObject);
	}
}
