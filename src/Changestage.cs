/*
 * Picks one random stage index when the object starts and then, every frame, activates the stage
 * object stored in that slot of the stage array.
 */
using System;

[Serializable]
public class Changestage : UnityEngine.MonoBehaviour
{
	public int rand;

	public int maxrand;

	public UnityEngine.GameObject[] stage;

	public Changestage()
	{
		this.stage = new UnityEngine.GameObject[3];
	}

	// Use this for initialization
	public virtual void Start()
	{
		// Int Random.Range excludes its upper bound, so maxrand 3 yields 0, 1 or 2, and the value
		// is kept for this object's life.
		this.rand = UnityEngine.Random.Range(0, this.maxrand);
	}

	// Update is called once per frame
	public virtual void Update()
	{
		if (this.rand == 0)
		{
			this.stage[0].active = true;
		}
		if (this.rand == 1)
		{
			this.stage[1].active = true;
		}
		if (this.rand == 2)
		{
			this.stage[2].active = true;
		}
		if (this.rand == 3)
		{
			this.stage[3].active = true;
		}
		if (this.rand == 4)
		{
			this.stage[4].active = true;
		}
		if (this.rand == 5)
		{
			this.stage[5].active = true;
		}
	}

}
