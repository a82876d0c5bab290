/*
 * Stretches an object along the chosen axes by how far the screen's aspect ratio differs from 16:9
 * in landscape or 9:16 in portrait. The scale is applied at Start and again whenever ChangeScale
 * is called. The factor replaces the axis scale instead of multiplying it.
 */
using UnityEngine;

public class ScaleObject : MonoBehaviour {

	public ScaleType scaleType;
	private float dim2;

	void Start () 
	{
		
		float dim1 = (float)Screen.width / (float)Screen.height;
		
		if (Screen.width > Screen.height)
		{
			dim2 = 9f / 16f;
		}
		else
		{
			dim2 = 16f / 9f;
		}

		// A 2000×1000 landscape screen gives 2 × 9/16 = 1.125, and exact 16:9 gives 1. A square
		// screen counts as portrait, which gives 16/9.
		float dimensionsChange = dim1 * dim2;
		if(scaleType == ScaleType.Horizontal)
		{
			transform.localScale = new Vector3(dimensionsChange ,transform.localScale.y,transform.localScale.z);
		}
		if(scaleType == ScaleType.Vertical)
		{
			transform.localScale = new Vector3(transform.localScale.x ,dimensionsChange,transform.localScale.z);
		}
		if(scaleType == ScaleType.Both)
		{
			transform.localScale = new Vector3(dimensionsChange ,dimensionsChange,transform.localScale.z);
		}

	}

	public void ChangeScale()
	{
		float dim1 = (float)Screen.width / (float)Screen.height;
		
		if (Screen.width > Screen.height)
		{
			dim2 = 9f / 16f;
		}
		else
		{
			dim2 = 16f / 9f;
		}
		float dimensionsChange = dim1 * dim2;
		if(scaleType == ScaleType.Horizontal)
		{
			transform.localScale = new Vector3(dimensionsChange ,transform.localScale.y,transform.localScale.z);
		}
		if(scaleType == ScaleType.Vertical)
		{
			transform.localScale = new Vector3(transform.localScale.x ,dimensionsChange,transform.localScale.z);
		}
		if(scaleType == ScaleType.Both)
		{
			transform.localScale = new Vector3(dimensionsChange ,dimensionsChange,transform.localScale.z);
		}

	}
}
