/*
 * Runs the player: it holds a fixed horizontal speed, detects ground with short downward raycasts,
 * and turns button presses and touch swipes into jump, slam and drop-through requests. Update only
 * sets the request flags jump, jump2 and getdown; FixedUpdate applies them and clears each one it
 * applies. fail is 1 while alive and becomes 0 on touching the kaktus layer or colliding with
 * layer 12. Public flags such as counter, dogPrep and dogGrounded are read by DogAnim to drive the
 * dog's animations.
 */
using UnityEngine;


public class Controller : MonoBehaviour
{

	public GameObject record;
	Recording recordscript;
	public Transform playerPos2;
	public GameObject ads;
	int day;
	public bool facingRight = true;
	public Transform groundCheck;			
	public LayerMask layerGround;
	public LayerMask kaktus;
	public LayerMask layerUi;
	public LayerMask layerFloor;
	public int fail=1;
	public bool menu;
	public int counter;
	public bool jump;
	public bool jump2;

	public float speedtranslate;
	public float moveForce=365f;			
	public float maxSpeed = 5f;			
	public float jumpForce = 1000f;
	public float jumpForce2 = 1000f;
	
	/// <summary>
	/// A negative x marks that no touch is awaiting resolution; it is reset to -1 once a swipe is
	/// handled, so each touch resolves once.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;
	private Vector2 touchOrigin2;
	public bool getdown;
	private float timer;
	/// <summary>
	/// Length of a drop-through in seconds. timer equals this value only on the first frame of a
	/// drop, which plays the sound once.
	/// </summary>
	private float timerp=0.3f;
	public float timerStart=0.75f;
	private bool hitground;
	public bool restart;
	public bool grounded;	
	public bool grounded2;
	private Rigidbody2D rb2d;
	public bool dogjumpdown;
	public bool dogjumpdownfast;
	public bool dogGrounded;
	public bool dogPrep;
	public bool nojump;
	public GameObject music;
	public AudioSource skate2;
	public AudioSource skate;
	public AudioSource sounds;
	public AudioClip jumpsnd1;
	public AudioClip jumpsnd2;
	public AudioClip jumpsnd3;
	public AudioClip deathsnd;
	bool sktbool;
	bool donetouch=true;
	public float timetouch;
 
	void Start ()
	{
		recordscript=record.GetComponent<Recording>();
			
		rb2d =GetComponent<Rigidbody2D>();
		Physics2D.IgnoreLayerCollision(10, 11);
		timer=timerp;
		restart=false;
	}
	
	void Update ()
	{
		if(timerStart>0){
		timerStart-=Time.deltaTime;
		}else if(timerStart<=0){
		timerStart=0;
		}
		if(fail==0){
		GetComponent<Collider2D>().enabled=false;
		ads.SetActive(true);
		music.SetActive(false);
		}


		
		Vector2 position = new Vector2(rb2d.position.x,rb2d.position.y);

		// Either the body position or playerPos2 within 0.1 units of layerGround counts as
		// grounded, but only when not rising, so the takeoff frame of a jump is not grounded.
		if(Physics2D.Raycast(position,Vector2.down, 0.1f, layerGround) && rb2d.velocity.y<=0){
			grounded=true;
			dogGrounded=true;
		
			
		}else if(Physics2D.Raycast(playerPos2.position,Vector2.down, 0.1f, layerGround) && rb2d.velocity.y<=0){
			grounded=true;
			dogGrounded=true;
		
			
		}else{
				
				grounded=false;
		dogGrounded=false;

			
			}
			
			// Same test against layerFloor from the body position only; grounded2 makes a down
			// input jump instead of dropping through.
			if(Physics2D.Raycast(position,Vector2.down, 0.1f, layerFloor) && rb2d.velocity.y<=0){
			grounded2=true;
			}else{
				
				grounded2=false;
			}
	
		if ( Input.GetButtonDown("Jump"))
		{
			jump=true;
		}
		
		if (Input.GetButtonDown("DownJump") && grounded==false && grounded2==false)
		{
			jump2=true;
			
		}else if(Input.GetButtonDown("DownJump") && grounded==true && grounded2==false){
			getdown=true;
		}
		
		if(getdown){
			if(timer==timerp){
			sounds.pitch=1.5f;
			sounds.PlayOneShot(jumpsnd3,0.5f);
			}
			dogjumpdown=true;
			// Ignoring collisions between layers 8 and 10 for timerp seconds lets the player fall
			// through; they are restored and the timer reset when it runs out.
			Physics2D.IgnoreLayerCollision (8, 10, true);
			timer-=Time.deltaTime;
			if(timer<=0){
			Physics2D.IgnoreLayerCollision (8, 10, false);
			getdown=false;
			timer=timerp;
			dogjumpdown=false;
			
			}
		}
		
			// Decreases by 0.1 per frame, not per second, so 0.4 lasts about four frames before
			// the else branch pins it to exactly 0.
			if (timetouch>0 && donetouch==false){

				timetouch-=0.1f;
			}else{
				timetouch=0;
			}

		if(Input.touchCount>0){
			Touch touched=Input.touches[0];
			
			
			if (touched.phase == TouchPhase.Began)
			{
				touchOrigin = touched.position;
				dogPrep=true;
				timetouch=0.4f;
				donetouch=false;
			}else if(touched.phase==TouchPhase.Ended && touchOrigin.x>=0 || timetouch==0 && touchOrigin.x>=0){
				
				donetouch=true;
				
				Vector2 touchEnd=touched.position;
				dogPrep=false;
				float touchYdelta=touchEnd.y - touchOrigin.y;

				touchOrigin.x = -1;

				// Pixel delta. Dragging from y=100 to y=40 gives -60: a slam in the air, a
				// drop-through on ground, or a jump on floor. Taps and anything above -40 jump.
				if(touchYdelta<-40 && grounded==false){
				jump2=true;
				}else if(touchYdelta<-40 && grounded==true){
				
					if(grounded2==false){
					getdown=true;
					}else if(grounded2==true){
					jump=true;
				}
				}else if(touchYdelta>=-40){
				
				jump=true;
				}
			}

	  	}

	  
	  	// Landing resets the jump count. sktbool restarts the skate sound only on the first
	  	// grounded frame while alive.
	  	if (grounded==true){
			counter = 0;
			dogjumpdownfast=false;
			nojump=false;
			if(sktbool==false && fail==1){
			skate2.Play();
			skate.UnPause();
			}
			sktbool=true;
	  	}else{
	  		skate.Pause();
			sktbool=false;
		}
	}

	void OnCollisionEnter2D( Collision2D collision ){
	if(collision.gameObject.layer==12){
	fail=0;
	sounds.PlayOneShot(deathsnd,0.4f);
	}
	}
	
	void FixedUpdate ()
	{
	      
		// Horizontal velocity is overwritten each step, so forces only change vertical motion.
		rb2d.velocity = new Vector2(speedtranslate, rb2d.velocity.y);
		
		if(rb2d.IsTouchingLayers(kaktus)){
			fail=0;
		
			}
		
		// After two jumps, new jump requests are discarded until landing resets counter.
		if(counter==2){
		nojump=true;
		jump=false;
		}
		//jump normal
		if(jump==true && counter==0  && fail==1){
		sounds.pitch=1f;
		sounds.PlayOneShot(jumpsnd1,0.3f);
		dogjumpdownfast=false;
		counter++;
		// Zeroing vertical speed first gives every jump the same lift whatever the fall speed.
		// jump is cleared here, so the second-jump block below cannot also fire in the same step.
		rb2d.velocity = new Vector2(rb2d.velocity.x,0);
		rb2d.AddForce(new Vector2(0,jumpForce));
		jump=false;

		}
		//second jump

		if(jump==true && counter==1 && fail==1){
		sounds.pitch=1f;
		sounds.PlayOneShot(jumpsnd2,0.3f);
		dogjumpdownfast=false;
		counter++;
		rb2d.velocity = new Vector2(rb2d.velocity.x,0);
		rb2d.AddForce(new Vector2(0,jumpForce));
		jump=false;

		}
		

		//jump down not onground and not ongrund2
		if(jump2==true && fail==1){
		sounds.pitch=1.5f;
		sounds.PlayOneShot(jumpsnd3,0.5f);
		dogjumpdownfast=true;
		// Pushes downward with jumpForce2 for a fast fall, which DogAnim shows through
		// dogjumpdownfast.
		rb2d.AddForce(new Vector2(0,-jumpForce2));
		jump2=false;
		
		}

	}

}
