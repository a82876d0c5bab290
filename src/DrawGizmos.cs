using UnityEngine;

public class DrawGizmos : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDrawGizmos()
	{
        // The result includes this object's own transform, so the root also gets a cube.
        Transform[] myNodes = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform myNode in myNodes)
        {
            Gizmos.DrawCube(myNode.position, Vector3.one);
        }
	}
}
