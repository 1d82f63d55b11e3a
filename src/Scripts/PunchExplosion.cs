/*
 * One-shot trigger that pushes the hit stickman's parts away from its position, then destroys
 * itself whether or not a player was hit.
 */
using UnityEngine;

[System.Serializable]
public class PunchExplosion : MonoBehaviour {
	
	public float force;
	
	private GameObject player1;
	private GameObject player2;

	
	public virtual void Start () {
		player1 = GameObject.Find("Player1");
		player2 = GameObject.Find("Player2");
	}
	
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		
		// Смотрит какой игрок "Задет" и запоминает соответствующего ему стикмена.
		GameObject _player = null;
		if(coll.gameObject.layer == 8) _player = player1;
		if(coll.gameObject.layer == 9) _player = player2;
		
		if(_player) {
			for(var i = 0; i < _player.transform.childCount; i++) {
				var part = _player.transform.GetChild(i);
				if(part.rigidbody2D) {
					// Force falls off with distance plus one, so force 100 gives 50 to a part 1
					// unit away. All parts share the direction toward the touching collider.
					var _force = force / (Vector3.Distance(part.transform.position, transform.position) + 1.0f);
					part.rigidbody2D.AddForce((Vector2)(coll.transform.position - transform.position).normalized * _force);
				}
			}
		}
		
		// Удаление трагера:
		Destroy(gameObject);
	}
}
