/*
 * Removes its Rigidbody on hitting a "Level"-tagged collider, destroying itself 0.6 seconds later.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Arrow : MonoBehaviour
{	
	public void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "Level")
			Stop();
	}
	
	void Destroy()
    {
		Object.Destroy(gameObject);
	}
	
	public void Stop()
	{
		Object.Destroy(GetComponent<Rigidbody>());
		Invoke("Destroy",0.6f);
	}

	void FixedUpdate()
	{
		// The squared-magnitude check destroys arrows beyond 1000 units from the origin.
		if(transform.position.sqrMagnitude > 1000000.0f)
			Object.Destroy(gameObject);
	}
}
