/*
 * Makes the gLight sprite follow GravityCube.gVector. When the vector changes, RotateLight fades
 * the light out, snaps it to the new signed angle at the midpoint, and fades it back in over 0.3
 * seconds. While gravity is unchanged, fadeTimer is reset every frame, so each fade starts the
 * moment the vector changes.
 */
using UnityEngine;

[System.Serializable]
public class LevelCubeEffects : MonoBehaviour {

	public SpriteRenderer gLight;
	private Vector2 oldGVector;
	private float fadeTimer;
	
	
	public virtual void Start () {
		
	}

	public virtual void Update () {
	
		if(!GravityCube.gVector.Equals(oldGVector)){

			var roll = RotateLight(gLight, Vector2.Angle(Vector2.up, GravityCube.gVector)*Mathf.Sign(-GravityCube.gVector.x), 0.3f);
			if(roll == true) oldGVector = GravityCube.gVector; 
		}else{

			fadeTimer = Time.time;
		}
	}






	public virtual bool RotateLight(SpriteRenderer spr, float angle, float time){
		
		var isFinished = false;

		var lapseFade = Mathf.Lerp(-1, 1, (Time.time - fadeTimer)/time);
		
	
		if(lapseFade >= 0) {
			spr.transform.eulerAngles = new Vector3(spr.transform.eulerAngles.x, spr.transform.eulerAngles.y, angle);
		}


		if(lapseFade == 1) isFinished=true;
		
		var alpha = Mathf.Abs(lapseFade);
		var oldColor = spr.color;
		oldColor.a = alpha;
		spr.color = oldColor;
		
		
		return isFinished;
	}
}
