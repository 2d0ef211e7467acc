/*
 * Lets clicks pass through the transparent parts of a UI Image. The raycast filter maps the
 * pointer onto the sprite's texture and counts a hit only where alpha is above 0.1. Start checks
 * only that the texture exists and can be read, and logs an error if not, so the filter still runs
 * either way.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Note that this script require the readable image sprite(Texture)
/// </summary>
public class AlphaButtonClickMask : MonoBehaviour ,ICanvasRaycastFilter
{
	protected Image _image;
	public void Start ()
	{
		_image = GetComponent<Image> ();
		Texture2D texture = _image.sprite.texture;
		
		// Early Out if texture is null.
		bool fail = false;
		if (texture != null) {
			try {
				texture.GetPixels32 ();
			} catch (UnityException e) {
				Debug.LogError (e.Message);
				fail = true;
			}
		} else
			fail = true;
		// We need readable Texture2D
		if (fail)
			Debug.LogError ("This script need an Image with a readbale Texture2D to work.");
	}
	public bool IsRaycastLocationValid (Vector2 sp, Camera eventCamera)
	{
		Vector2 local_position;
		// Local coordinates are measured from the pivot, so they have to be offset by it below.
		RectTransformUtility.ScreenPointToLocalPointInRectangle (_image.rectTransform, sp, eventCamera, out local_position);
		Vector2 pivot = _image.rectTransform.pivot;
		// Dividing by the rect size and adding the pivot gives a 0 to 1 position; for example,
		// pivot 0.5 with local x 25 on a rect 100 wide gives 0.75.
		Vector2 onImagePosition = new Vector2 (pivot.x + (local_position.x / _image.rectTransform.rect.width),
			                          pivot.y + (local_position.y / _image.rectTransform.rect.height));
		Vector2 spritePosition = new Vector2 (_image.sprite.rect.x + onImagePosition.x * _image.sprite.rect.width,
			                         _image.sprite.rect.y + onImagePosition.y * _image.sprite.rect.height);

		// Dividing the sprite pixel position by the texture size turns it into the UV coordinates
		// GetPixelBilinear expects.
		spritePosition.x /= _image.sprite.texture.width;
		spritePosition.y /= _image.sprite.texture.height;

		float alpha = _image.sprite.texture.GetPixelBilinear (spritePosition.x, spritePosition.y).a;
		return  alpha > 0.1f;
	}
}
