/*
 * Runs every frame, in the editor as well, keeping this transform at local x = 0 and setting its
 * local y from the size of its parent's sprite.
 */
using System;

[Serializable]
[UnityEngine.ExecuteInEditMode]
public class SetJointPosition : UnityEngine.MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
		var position = transform.localPosition;
		position.x = 0;
		transform.localPosition = position;
		var s = (UnityEngine.SpriteRenderer)transform.parent.GetComponent (typeof(UnityEngine.SpriteRenderer));
		// Half the sprite's height minus half its width: a sprite 4 units tall and 1 wide gives 2
		// − 0.5 = 1.5.
		var y = s.sprite.bounds.size.y / 2f - s.sprite.bounds.size.x / 2f;
		var position2 = transform.localPosition;
		position2.y = y;
		transform.localPosition = position2;
	}

	public virtual void Main ()
	{
	}
}
