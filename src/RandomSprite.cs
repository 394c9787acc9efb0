/*
 * At start, shows one random entry of sprites on the required SpriteRenderer, unless the array is
 * empty.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RandomSprite : MonoBehaviour {

	public Sprite[] sprites;

	// Use this for initialization
	void Start()
	{
		SetSprite();
	}

	void SetSprite ()
	{
		if(sprites.Length > 0)
		{
			GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0, sprites.Length)];
		}
	}
}
