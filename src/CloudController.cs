/*
 * Drifts two clouds endlessly: each moves linearly from its starting spot to its target over 20
 * seconds, and the iTween oncomplete callback calls its loop method again, which snaps it back to
 * the start and repeats.
 */
using UnityEngine;

public class CloudController : MonoBehaviour {
	public GameObject cloud1,cloud2; const float totalDuration=20f;
	public Transform cloud1Target,cloud2Target;
	private Vector3 cloud1Start,cloud2Start;
	// Use this for initialization
	void Start () { 
		// Start spots are recorded before the first tween moves the clouds.
		cloud1Start = cloud1.transform.position;
		cloud2Start= cloud2.transform.position;
		DoCloud1Loop();
		DoCloud2Loop();
	}
	
	
	private void DoCloud1Loop() { 
		cloud1.transform.position = cloud1Start;
		
		iTween.MoveTo( cloud1, iTween.Hash("position", cloud1Target,"easetype", iTween.EaseType.linear,"time", totalDuration ,"oncomplete", "DoCloud1Loop", "oncompletetarget", gameObject));
		
	}
	private void DoCloud2Loop() { 
		cloud2.transform.position = cloud2Start;
		
		iTween.MoveTo( cloud2, iTween.Hash("position", cloud2Target,"easetype", iTween.EaseType.linear,"time", totalDuration ,"oncomplete", "DoCloud2Loop", "oncompletetarget", gameObject));
		
	}
}
