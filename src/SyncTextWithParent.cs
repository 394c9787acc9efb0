/*
 * Mirrors the parent's TextMesh text, font and size onto this object's TextMesh every frame, in
 * edit mode too; the parent must have one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SyncTextWithParent : MonoBehaviour {

	private TextMesh text;
	private TextMesh parentText;

	void Start () {
		text = GetComponent<TextMesh>();
		parentText = transform.parent.GetComponent<TextMesh>();
		Sync();
	}
	
	// Update is called once per frame
	void Update () {
		Sync();
	}

	private void Sync()
	{
		text.text = parentText.text;
		text.font = parentText.font;
		text.fontSize = parentText.fontSize;
	}
}
