/*
 * Gives a sprite button a hover look. The input manager's hover event sets flags when the hovered
 * object's name matches this GameObject's name. Each Update applies the hover sprite and/or the
 * scale, depending on the sprite and scale settings, and then clears the flags. The hover look
 * therefore lasts only while hover events keep arriving before each Update.
 */
using UnityEngine;

public class ChangeSpriteButtonStates : MonoBehaviour
{
	public Sprite normalTexture,
				  hoverTexture;
	public bool scale,
				sprite;
	public float scaleValue;
	private SpriteRenderer BG;
	private IInput inputInterface;
	private Vector3 currentScale;
	private bool buttonHoveredScale,
				buttonHoveredSprite;
	
	/// <summary>
	/// Subscribes again when re-enabled; the first subscription is made in Start.
	/// </summary>
	void OnEnable()
	{
		if (inputInterface != null)
		{
			inputInterface.onButtonHover += ButtonHovered;
		}
	}

	/// <summary>
	/// Unsubscribes from the input manager taken in Start, if Start has run.
	/// </summary>
	void OnDisable()
	{
		if (inputInterface != null)
		{
			inputInterface.onButtonHover -= ButtonHovered;
		}
	}
	void ButtonHovered(GameObject button)
	{
		// Matching is by name, so every button with the same name reacts.
		if (button.name == gameObject.name)
		{
			buttonHoveredScale = true;
			buttonHoveredSprite = true;
		}
	}
	
	void Start ()
	{
		BG = gameObject.GetComponent<SpriteRenderer> ();
        
		inputInterface = (Singleton<GameManager>.Instance.GetInputManager ());
		inputInterface.onButtonHover += ButtonHovered;
		// The starting scale is captured once and restored when hovering stops.
		currentScale = gameObject.transform.localScale;
	}
	void ChangeSprite()
	{
		
		if (buttonHoveredSprite)
		{
			if (BG.sprite != hoverTexture)
			{
				BG.sprite = hoverTexture;
			}
		} else
		{
			if (BG.sprite != normalTexture)
			{
				BG.sprite = normalTexture;
			}
		}
		buttonHoveredSprite = false;
	}


	void ChangeScale()
	{
		if (buttonHoveredScale)
		{
			if (transform.localScale == currentScale)
			{
				// scaleValue is an absolute uniform scale, not a multiple of the starting scale.
				transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
			}
		} else
		{
			if (transform.localScale != currentScale)
			{
				transform.localScale = currentScale;
			}
		}
		
		buttonHoveredScale = false;
	}
	
	void Update ()
	{
		if (sprite)
		{
			ChangeSprite ();
		}
		if (scale)
		{
			ChangeScale ();
		}
		
	}
}
