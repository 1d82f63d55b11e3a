/*
 * Medkit pickup that hops up in an arc from its spawn point, pulses its cross and glow, and heals
 * a damaged stickman on touch. The trigger sets hideFlag; Update then grows and fades all three
 * sprites until the cross is transparent and destroys the object. Any kit more than 10 units from
 * the main camera is also destroyed.
 */
using UnityEngine;

[System.Serializable]
public class MedKit : MonoBehaviour {
	
	public SpriteRenderer cross;
	public SpriteRenderer bloom;
	
	private SpriteRenderer box;
	
	private bool hideFlag;
	private float activationTimer;
	private Vector2 startPos;
	private float jumpForce;
	private float gravityForce;
	private bool jumpFlag;
	
	
	public virtual void Start () {
		hideFlag = false;
		box = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		activationTimer = Time.time;
		startPos = new Vector2(transform.position.x, transform.position.y);
		jumpForce = 2.0f;
		gravityForce = -2.5f;
		jumpFlag = false;
	}
	
	
	public virtual void Update () {
		
		if(!hideFlag) {
			// Анимация крестика на милке.
			if(cross) {
				// Sine mapped to 0..1, then to alpha 0.4..1, one cycle about every 1.26 seconds;
				// the glow below pulses twice as fast between 0.4 and 0.8.
				var normAlpha = Mathf.Lerp(0.4f, 1, (Mathf.Sin(Time.time * 5) + 1) / 2);
				var _color = cross.color;
				_color.a = normAlpha;
				cross.color = _color;
				
				normAlpha = Mathf.Lerp(0.4f, 0.8f, (Mathf.Sin(Time.time * 10) + 1) / 2);
				_color = bloom.color;
				_color.a = normAlpha;
				bloom.color = _color;
			}
		} else {
			
			// Если милка была использована, то увеличиваем её, плавно растворяем
			// и затем удаляем.
			var scale = transform.localScale;
			// Scale grows 4 per second and alpha drops 3 per second, so from alpha 1 the fade
			// lasts about a third of a second.
			scale.x = transform.localScale.x + 4 * Time.deltaTime;
			scale.y = transform.localScale.y + 4 * Time.deltaTime;
			transform.localScale = scale;
			var alpha = cross.color.a - 3 * Time.deltaTime;
			var _color = cross.color;
			_color.a = alpha;
			cross.color = _color;
			alpha = bloom.color.a - 3 * Time.deltaTime;
			_color = bloom.color;
			_color.a = alpha;
			bloom.color = _color;
			alpha = box.color.a - 3 * Time.deltaTime;
			_color = box.color;
			_color.a = alpha;
			box.color = _color;
			if(cross.color.a <= 0) Destroy(gameObject);
		}
		
		// Все милки удаляются, когда находятся на растоянии больше 10 от
		// центра камеры.
		if(Vector2.Distance(new Vector2(transform.position.x, transform.position.y), new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.y)) > 10) Destroy(gameObject);
	
		
		if(!jumpFlag) {
			// Подбрасывем милку по дуге.
			var newY = startPos.y + Mathf.Lerp(Mathf.Lerp(0, jumpForce, (Time.time - activationTimer) * 0.8f), Mathf.Lerp(jumpForce, 0, (Time.time - activationTimer) * 0.8f), (Time.time - activationTimer) * 0.8f);
			var pos = transform.position;
			pos.y = newY;
			transform.position = pos;
			
			// И после того, как она упала ниже первоначального уровня * фиксируем милку.
			if(transform.position.y < startPos.y) {
				newY = startPos.y;
				pos = transform.position;
				pos.y = newY;
				transform.position = pos;
				jumpFlag = true;
			}
		}
	}
	
	
	// Когда игрок подходит к милке, милка начинает исчезать, а игроку восстанавливается жизнь.
	public virtual void OnTriggerStay2D (Collider2D coll) {
		var _stickman = (Stickman)coll.transform.root.GetComponent(typeof(Stickman));
		// Only a damaged stickman can take it, and not in the first second after spawn.
		if(!hideFlag && _stickman && _stickman.life < 1 && Time.time > activationTimer + 1.0f) {
			_stickman.life = 1;
			Effects.PlaySound(Globals.effects.medkitSnd, Vector2.zero, 0, Random.Range(0.95f, 1.05f), 0.8f);
			var alpha = 1.0f;
			// Cross alpha is forced to 1 so the fade starts from full, wherever the pulse was.
			var _color = cross.color;
			_color.a = alpha;
			cross.color = _color;
			hideFlag = true;
		}
	}
	
	
}
