/*
 * A component with one flag, loadByResource, and empty Start and Update methods.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public bool loadByResource=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
