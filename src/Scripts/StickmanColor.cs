/*
 * Recolours every sprite of the fighters named Player1 and Player2 with the palette entry chosen
 * in Settings, and only when that choice changes. Fighters with other names are left alone.
 */
using UnityEngine;

[System.Serializable]
public class StickmanColor : MonoBehaviour {
	
	/// <summary>
	/// Starting at -1 makes the first valid palette index apply on the first Update.
	/// </summary>
	private int colorNum = -1;
	
	
	// Players wear the colour of the palette chosen in the settings.
	public virtual void Update () {
		int num = -1;
		if(name.Equals("Player1")) num = Settings.colorP1;
		if(name.Equals("Player2")) num = Settings.colorP2;
		if(num >= 0 && num != colorNum) {
			colorNum = num;
			ChangeColor(transform, Globals.colorList[num]);
		}
	}
	
	
	/// <summary>
	/// Recurses through the whole hierarchy and skips any object without a SpriteRenderer.
	/// </summary>
	public virtual void ChangeColor (Transform root, Color color) {
		SpriteRenderer spr = (SpriteRenderer)root.GetComponent(typeof(SpriteRenderer));
		if(spr) spr.color = color;
		foreach(Transform child in root) ChangeColor(child, color);
	}
}
