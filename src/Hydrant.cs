    /*
     * Breaks on a fast 2D collision: it spawns the fountain prefab where the object stood, plays a
     * crack sound, then destroys itself.
     */
    using UnityEngine;
    using System;
    [Serializable]
    public class Hydrant : MonoBehaviour
    {
        public GameObject fountain;
        public virtual void  Start()
        {
            
        }
        
        public virtual void  Update()
        {
            
        }
        
        public virtual void  OnCollisionEnter2D(Collision2D coll)
        {
            Collider2D collider = coll.collider;
            if (coll.collider.gameObject.name.Equals("Hammer"))
            {
                // A hit by a child named Hammer is judged by its parent's collider and rigidbody
                // instead.
                collider = coll.collider.transform.parent.collider2D;
            }
            
            // Distance from zero is the speed: velocity (3,4) gives 5, which does not break,
            // because the test is strictly greater.
            if (collider.rigidbody2D && Mathf.Abs(Vector2.Distance(Vector2.zero, collider.rigidbody2D.velocity)) > 5f)
            {
                Break();
            }
            
        }
        
        public virtual void  Break()
        {
            GameObject.Instantiate(fountain, transform.position, Quaternion.identity);
            Effects.PlaySound(Globals.effects.crackHydrant, Vector2.zero, 0, UnityEngine.Random.Range(0.9f, 1.1f), 9f);
            GameObject.Destroy(gameObject);
        }
        
        public static void  Main()
        {
            
        }
        
    }
