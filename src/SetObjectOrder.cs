/*
 * Puts this object's renderer in the configured sorting layer and order at Start.
 */
using UnityEngine;

public class SetObjectOrder : MonoBehaviour
{
	public string sortingLayerName;
	public int orderInLayer;
	
	void Start ()
	{
		renderer.sortingLayerName = sortingLayerName;
		renderer.sortingOrder = orderInLayer;
	}
}
