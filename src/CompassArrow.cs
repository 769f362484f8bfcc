using UnityEngine;
/// <summary>
/// this script is attached to the compass pointer,helps in rotatng the compass point to it's target
/// </summary>
public class CompassArrow : MonoBehaviour {

   public Transform target;
    public Color color;
	// Use this for initialization
	void Start () {
        // Reading .material gives this renderer its own material copy, so each arrow can have its
        // own colour.
        gameObject.GetComponent<Renderer>().material.color = color;
	}
	
	// Update is called once per frame
	void Update () {
        // The target must be assigned. The arrow re-aims every frame on all three axes.
        Vector3 relativePos = target.position - transform.position;

        // the second argument, upwards, defaults to Vector3.up
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        transform.rotation = rotation;
    }
}
