/*
 * Drives a body like a side-scroller character: horizontal axis movement with a mirrored scale for
 * facing, a ground ray, a jump, a dash on a second Jump press inside a short window, and free
 * flight started by pressing up in the air. Update reads last frame's axis for facing and lastdir
 * before it reads the new axis, so those lag one frame. The Dash coroutine only raises the dash
 * flag after 0.1 s; Update then applies the dash velocity and shows auradash until doubletaptimer
 * reaches 0. While voando is set, the vertical axis drives Y velocity, and releasing it freezes Y
 * so the body hovers.
 */
using UnityEngine;
using System.Collections;

public class controller2 : MonoBehaviour 
{
    public int speed;
    public int jumpforce;
    public int rotspeed;
    public float dir;
	public float dirUp ;
	public int lastdir;

    public GameObject Downray;
    public float raysize;

    public bool grounded;

    public float doubletaptimer;
    public float doubletCooldown;

    public int dashforce;
    public bool dash;

    public GameObject auradash;

    public bool voando;

	// Use this for initialization
	public void Start () 
    {

		// The aura is hidden until a dash turns it on.
		auradash.active = false;

    }

    public void Update()
    {
        RaycastHit raycast = new RaycastHit();
       
        if( Physics.Raycast(this.transform.position, Downray.transform.forward, out raycast, raysize))
        {
            grounded = true;
			voando = false;
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        }

        else
        {
            grounded = false;
        }

        Debug.DrawRay(this.transform.position, Downray.transform.forward * raysize, Color.red);

		// lastdir changes only on a full ±1 axis value, so partial tilts keep the earlier dash
		// direction.
		if(dir ==-1)
		{
			lastdir = (int)dir ;
		}
		if(dir == 1)
		{
			lastdir = (int)dir  ;
		}

		if(dir < 0)
		{
		 transform.localScale=  new Vector3(-1f,1f,1f);
		}
		if(dir > 0)
		{
		 transform.localScale=  new Vector3(1f,1f,1f);
		}
        dir = Input.GetAxis("Horizontal");

		if(dir !=0)
		{
			GetComponent<Animation>().CrossFade("Dash");
		}
		
		if(GetComponent<Rigidbody>().velocity == Vector3.zero )
			{
				GetComponent<Animation>().CrossFade("Dash_001");
			}
		
       
        GetComponent<Rigidbody>().velocity = new Vector3(speed* dir, GetComponent<Rigidbody>().velocity.y, 0);


		// This runs before the jump block below, so the press that starts a jump does not dash
		// unless a window is already open; a second press within doubletCooldown seconds does.
		if (Input.GetButtonDown("Jump") && doubletaptimer > 0)
		{
			StartCoroutine( Dash());
			GetComponent<Animation>().CrossFade("Dash_004");
		}


        if (Input.GetButtonDown("Jump") && grounded)
        {

			 doubletaptimer = doubletCooldown ;
			 GetComponent<Rigidbody>().velocity = new Vector3(speed*dir, jumpforce, 0);
			 GetComponent<Animation>().CrossFade("Dash_002");
            
           


        }

		if(!grounded)
		{
			if( GetComponent<Rigidbody>().velocity.y < 0 && !dash)
			{
			GetComponent<Animation>().CrossFade("Dash_003");
			}
		}


		if (doubletaptimer > 0)
		{
			doubletaptimer -= Time.deltaTime;

		}
		// Dash ends when the timer runs out, also when the dash starts after the timer is at 0.
		if(doubletaptimer <= 0)
		{
			doubletaptimer =0;
			dash = false;
		}

		if(dash)
		{
			 
			// Y is zeroed so the dash runs level. With doubletCooldown 0.5 and a second press 0.2
			// s after the jump, dash turns on at 0.3 s and lasts about 0.2 s.
			GetComponent<Rigidbody>().velocity = new Vector3(dashforce * lastdir, 0, 0);
			auradash.active = true;
		}
		if(!dash)
		{
			auradash.active = false;
		}
		dirUp = Input.GetAxis("Vertical");

		// Flight can only start in the air; landing clears voando and the hover's Y freeze via the
		// ground ray.
		if(dirUp > 0 && !grounded && !voando)
		{
			voando = true;




		}
		if(voando)
		{
             if(dirUp ==0)
             {
				// With no vertical input the Y position is frozen, which holds the body at its
				// height.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezeRotation;

             }
             else
             {
				GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezeRotation;
             }

			// This runs after the dash block, so while flying the flight velocity replaces the
			// dash velocity.
			GetComponent<Rigidbody>().velocity = new Vector3(speed * dir, speed * dirUp  , 0 );

			

		}
		if(dir !=0)
		{
			transform.rotation = Quaternion.LookRotation( GetComponent<Rigidbody>().velocity- transform.forward  );

			Quaternion rotx = transform.rotation ;
			rotx.x = 0 ;
			transform.rotation = rotx ;
			Quaternion rotz = this.transform.rotation;
			rotz.z = 0;
			transform.rotation = rotz;


		}
    }
    public IEnumerator Dash()
    {
		yield return new WaitForSeconds(0.1f);	

		dash = true;

    }
}
