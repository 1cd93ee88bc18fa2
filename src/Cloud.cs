/*
 * Moves a cloud sprite at constant speed, fading it in until it passes maxPos along its direction,
 * then fading it out and destroying it. set must run before Update, because it supplies direction,
 * speed and the boundary and starts the alpha at zero.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
    public GameObject origin;

	public float alphaSpeed = 1.0f;

    private Vector2 maxPos;
    private Vector2 dir;
    private float speed;
    private int layer;

	public void set(Vector2 pos, Vector2 maxPos, Vector2 dir, float speed) {
        // Subtracting the origin child's local offset puts that child, not the root, at pos.
        transform.position = (Vector3)pos - origin.transform.localPosition;
        this.maxPos = maxPos;
        this.dir = dir.normalized;
        this.speed = speed;
		SpriteRenderer s = GetComponentInChildren<SpriteRenderer> ();
		Color c = s.color;
		c.a = 0.0f;
		s.color = c;
	}

	void Update () {
		SpriteRenderer s = GetComponentInChildren<SpriteRenderer> ();
		// Lower clouds draw in front: y = -2 gives order 4, and y = 1 gives -2.
		s.sortingOrder = (int)(-transform.position.y / 0.5f) ;

		transform.position = transform.position + (Vector3)dir * speed * Time.deltaTime;

		// The dot product turns positive once the cloud has moved past maxPos in its own
		// direction.
		if (Vector2.Dot (((Vector2)transform.position - maxPos), dir) > 0) {
			Color c = s.color;
			c.a -= alphaSpeed * Time.deltaTime;
			s.color = c;
			if (c.a <= 0) {
				GameObject.Destroy (gameObject);
			}
		} else {
			Color c = s.color;
			c.a = Mathf.Min (1, c.a + alphaSpeed * Time.deltaTime);
			s.color = c;
		}
	}
}
