/*
 * Lets UI clicks through only where the Image's sprite is visibly opaque. Start checks once that
 * the sprite texture can be read and logs errors if not. IsRaycastLocationValid then samples the
 * alpha under the pointer.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{
	protected Image _image;

	public void Start()
	{
		this._image = base.GetComponent<Image>();
		Texture2D texture = this._image.sprite.texture;
		bool textureUnreadable = false;
		if (texture != null)
		{
			try
			{
				// The result is unused; reading pixels throws when the texture is not marked
				// readable, and that is what this probes.
				texture.GetPixels32();
			}
			catch (UnityException ex)
			{
				Debug.LogError(ex.Message);
				textureUnreadable = true;
			}
		}
		else
		{
			textureUnreadable = true;
		}
		if (textureUnreadable)
		{
			Debug.LogError("This script need an Image with a readbale Texture2D to work.");
		}
	}

	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
		Vector2 localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(this._image.rectTransform, sp, eventCamera, out localPoint);
		Vector2 pivot = this._image.rectTransform.pivot;
		// The local point is measured from the pivot, so adding the pivot gives 0 to 1 across the
		// rect: pivot 0.5, width 200 and local x 50 give 0.75.
		Vector2 normalizedPoint = new Vector2(pivot.x + localPoint.x / this._image.rectTransform.rect.width, pivot.y + localPoint.y / this._image.rectTransform.rect.height);
		Vector2 texturePoint = new Vector2(this._image.sprite.rect.x + normalizedPoint.x * this._image.sprite.rect.width, this._image.sprite.rect.y + normalizedPoint.y * this._image.sprite.rect.height);
		texturePoint.x /= this._image.sprite.texture.width;
		texturePoint.y /= this._image.sprite.texture.height;
		return this._image.sprite.texture.GetPixelBilinear(texturePoint.x, texturePoint.y).a > 0.1f;
	}
}
