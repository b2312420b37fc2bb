/*
 * Whenever enabled, waits a set delay and then deactivates its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class DisableInSeconds : MonoBehaviour
{
	public float seconds = 0.5f;
	
	void OnEnable()
	{
		Debug.Log("before coroutine...");
		
		StartCoroutine(DisableMe(this.gameObject));
	}
	
	public IEnumerator DisableMe(GameObject me)
	{
		// Uses scaled time, so a zero timeScale postpones the disable.
		yield return new WaitForSeconds(seconds);
		Debug.Log("disabling...");
		
		NGUITools.SetActive(me, false);		
	}

}
