/*
 * Moves a physics body left and right from the horizontal axis, jumps it when a ray cast down from
 * the body finds ground, and allows one air dash while a timer started by the jump is still
 * running. Each frame Update measures ground contact first, then sets velocity, animations and
 * facing from it. The Dash coroutine only changes the horizontal velocity once and relies on
 * Update for everything else.
 */
using UnityEngine;
using System.Collections;

public class controller1 : MonoBehaviour {

public int speed;
public int jumpforce;
public int rotspeed;
public int dir;

public GameObject Downray;
public float raysize;

public bool grounded;

public float doubletaptimer;
public float doubletCooldown;

public int dashforce;
public bool dash;
	// Use this for initialization
	public void Start () {
	
	}
	
	public void Update () {

        RaycastHit raycast = new RaycastHit();

        if (Physics.Raycast(this.transform.position, Downray.transform.forward, out raycast, raysize))
        {
            grounded = true;

        }
        else
        {
            grounded = false;
        }

        Debug.DrawRay(this.transform.position, Downray.transform.forward * raysize, Color.red);

        // The cast to int drops the fraction, so an axis value of 0.7 gives 0 and the body only
        // moves once the axis reaches a full 1 or -1.
        dir = (int)Input.GetAxis("Horizontal");




		if(dir !=0)
		{
			GetComponent<Animation>().CrossFade("Dash");
		}
		
		if(GetComponent<Rigidbody>().velocity == Vector3.zero )
			{
				GetComponent<Animation>().CrossFade("Dash_001");
			}

        // X is overwritten every frame and Y is kept so gravity and jumps carry on, while Z stays
        // 0 to hold the body on one plane.
        GetComponent<Rigidbody>().velocity = new Vector3(speed * dir, GetComponent<Rigidbody>().velocity.y, 0);
        if (Input.GetButtonDown("Jump") && grounded )
        {

			 // Starting the timer at the jump opens the window in which a second Jump press in the
			 // air dashes.
			 doubletaptimer = doubletCooldown ;
			 GetComponent<Rigidbody>().velocity = new Vector3(speed*dir, jumpforce,0* Mathf.Abs( dir));
			 GetComponent<Animation>().CrossFade("Dash_002");
            
           


        }
		if(!grounded)
		{
			if( GetComponent<Rigidbody>().velocity.y < 0)
			{
			GetComponent<Animation>().CrossFade("Dash_003");
			}
		}


		if (doubletaptimer > 0)
		{
			doubletaptimer -= Time.deltaTime;
			// Dash stays true while the timer runs and is cleared when it runs out.
			dash = true;
		}
		if(doubletaptimer <= 0)
		{
			doubletaptimer =0;
			dash = false;
		}
       
		// Only a press in the air dashes, so the jump's own press does not.
		if (Input.GetButtonDown("Jump") && dash && !grounded)
		{
			StartCoroutine( Dash());
			GetComponent<Animation>().CrossFade("Dash_003");
		}

		if(dir !=0)
		{
		// Clearing the quaternion's x and z parts leaves only y and w, so the body turns about the
		// vertical axis toward its motion without pitching or rolling.
		transform.rotation = Quaternion.LookRotation( GetComponent<Rigidbody>().velocity- transform.forward );

        Quaternion rotx = this.transform.rotation;
        rotx.x = 0 ;
        transform.rotation = rotx;
        Quaternion rotz = this.transform.rotation;
        rotz.z = 0;
        transform.rotation = rotz;

        
		}

      

    }
    public IEnumerator Dash()
    {
		// The dash pushes the way the body faces, and the wait after it delays nothing.
		GetComponent<Rigidbody>().velocity = new Vector3(dashforce * Mathf.Sign(transform.forward.x), GetComponent<Rigidbody>().velocity.y, 0 );


		yield return new WaitForSeconds(1);	
    }

}
