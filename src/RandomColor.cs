/*
 * Tints this object once at start with a random entry of colors, on its SpriteRenderer if present,
 * else its TextMesh; an empty array changes nothing.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour {

	public Color[] colors;

	// Use this for initialization
	void Start()
	{
		SetColor();
	}

	public void SetColor ()
	{
		if(colors.Length > 0)
		{
			if(GetComponent<SpriteRenderer>() != null)
			{
				GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];
			}
			
			else if(GetComponent<TextMesh>() != null)
			{
				GetComponent<TextMesh>().color = colors[Random.Range(0, colors.Length)];
			}
		}
	}


}
