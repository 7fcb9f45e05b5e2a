/*
 * Forwards this collider's trigger enter, stay and exit events to an I_Sensor on the parent;
 * without one, the events are dropped.
 */
using UnityEngine;

public class U_ScannerRelay : MonoBehaviour {
	
	I_Sensor sensor;
	
	void Start()
	{
		sensor = transform.parent.GetComponent(typeof(I_Sensor)) as I_Sensor;
	}
	
	void OnTriggerEnter(Collider colli)
	{
		if(sensor != null)
			sensor.OnScannerTriggerEnter(colli);
	}
	
	void OnTriggerExit(Collider colli)
	{
		if(sensor != null)
			sensor.OnScannerTriggerExit(colli);
	}
	
	void OnTriggerStay(Collider colli)
	{
		if(sensor != null)
			sensor.OnScannerTriggerStay(colli);
	}
}
