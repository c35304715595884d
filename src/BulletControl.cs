/*
 * A Unity shot component that stays invisible at the shoot point until the left mouse button is
 * released during play, then flies toward the pointer at a fixed speed. Update keeps re-applying
 * the stored velocity, and the collision handlers change direction only by reflecting that
 * velocity off contact normals. Counted hits raise a counter toward hitTimes; at that count the
 * object destroys itself and may ask the main camera to create the next shot. The Set*Bullet
 * methods pick a mode: throw passes through "Bar" objects, track flies an iTween path to the
 * release point and detonates there through BombControl, and split spawns two children on its
 * first counted hit. Any trigger it touches is destroyed, and a "Bomb" trigger first pushes nearby
 * rigidbodies with the extension methods.
 */
using UnityEngine;
using LitJson;

public static class Rigidbody2DExtension{
    /// <summary>
    /// Pushes the body away from explosionPosition with a force that falls linearly with distance.
    /// Example: force 1000, radius 10, body 4 units away gives wearoff 0.6 and a 600-unit push. A
    /// body at the exact centre gets no push because the normalized zero vector is zero.
    /// </summary>
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius)
    {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        body.AddForce(dir.normalized * explosionForce * wearoff);
    }
 
    /// <summary>
    /// The same radial push, plus an upward push. That upward push does not depend on distance: its
    /// wearoff comes only from upliftModifier / explosionRadius. Example: force 1000, modifier 2,
    /// radius 10 gives 800 straight up.
    /// </summary>
    public static void AddExplosionForce(this Rigidbody2D body, float explosionForce, Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        body.AddForce(baseForce);
     
        float upliftWearoff = 1 - upliftModifier / explosionRadius;
        Vector3 upliftForce = Vector2.up * explosionForce * upliftWearoff;
        body.AddForce(upliftForce);
    }
}
public class BulletControl : MonoBehaviour {

    /// <summary>
    /// Number of counted hits the shot survives; it is destroyed once m_hitTimes reaches this
    /// value.
    /// </summary>
    public int hitTimes = 1;
    /// <summary>
    /// Speed applied to the normalized aim direction, in world units per second.
    /// </summary>
    public float VelocityLength;
    public AudioClip sndPlayerShoot;
    public AudioClip sndMonDie1;
    public AudioClip sndMonDie2;
    public AudioClip sndMonDie3;
    public AudioClip sndMonDie4;
    public AudioClip sndHitWall;
    public AudioClip sndHitBar;
    public AudioClip sndHitIce;
    public AudioClip sndHitStone;
    public AudioClip sndHitIron;
    public AudioClip sndHitWood;
    public AudioClip sndHitRope;
    public AudioClip sndHitBallon;
    public AudioClip sndHitOnoff;
    public AudioClip sndShiedOff;
    public AudioClip sndHitStar;
    public AudioClip sndHitStick;
    public AudioClip sndHitBallonBroken;
    public AudioClip sndHitWheel;
    public AudioClip sndHitDiamond;
    
    /// <summary>
    /// The velocity the shot is meant to have. For non-track shots, Update writes it back to the
    /// rigidbody every frame, so physics bounces cannot change speed or direction. Only the
    /// reflections in the collision handlers change it.
    /// </summary>
    private Vector2 m_velocity;
    /// <summary>
    /// Lets OnCollisionStay2D act only when m_velocity is unchanged since the previous stay
    /// callback.
    /// </summary>
    private Vector2 lastCollisionVelocity;
    /// <summary>
    /// m_hitTimes counts hits that did not exit early; Diamond, Monster, rope, BallonBroken,
    /// wall-layer and ignored contacts never increment it.
    /// </summary>
    private int m_hitTimes; private bool move = true;
    private bool mouseDown; private float inputX, inputY;
    private AudioSource audioSource;
    /// <summary>
    /// Filled in Awake from the four death clips; playHitMusic picks one at random for "Monster"
    /// hits.
    /// </summary>
    private AudioClip[] sndMonDie;
    /// <summary>
    /// False while the shot waits to be fired. Once true, mouse input no longer launches it. Split
    /// children get it set directly so they never react to the mouse.
    /// </summary>
    private bool inUse;
    public Texture2D throwBullet, normalBullet, trackBullet, splitBullet;
    /// <summary>
    /// Remembers the last object hit, so repeated contacts with the same "Stick" or "Iron" object
    /// are neither counted nor reflected.
    /// </summary>
    private GameObject lastCollisonObject;

    /// <summary>
    /// The three mode flags are set together by the Set*Bullet methods; at most one is true, and
    /// all false means a normal shot.
    /// </summary>
    private bool isThrow;
    private bool isTrack;
    private bool isSplit;
    private Vector2 curPos;
    /// <summary>
    /// World position of the pointer, with z dropped by the Vector2 conversion. For a track shot it
    /// is both the path's end and the detonation point.
    /// </summary>
    private Vector2 inputPos;
	private float targetAngle;
    private bool split;

    /// <summary>
    /// Fills the clip array and makes the shot fully transparent until it is fired.
    /// </summary>
    void Awake() {
        audioSource = GetComponent<AudioSource>();
        sndMonDie = new AudioClip[] {
            sndMonDie1,
            sndMonDie2,
            sndMonDie3,
            sndMonDie4
        };
        HideBullet(true);
    }
	
	// Use this for initialization
	void Start () {
        
	}

    void OnMouseDown()
    {
    }

    void OnMouseUp()
    {
    }

    /// <summary>
    /// Each Set*Bullet method builds a new centre-pivoted sprite from its texture, doubles the
    /// scale and sets the mode flags.
    /// </summary>
    public void SetThrowBullet() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = Sprite.Create(throwBullet,
        new Rect(0, 0, throwBullet.width, throwBullet.height), new Vector2(0.5f, 0.5f));
        spriteRenderer.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f); 
        isThrow = true;
        isTrack = false;
        isSplit = false;
    }
    public void SetSplitBullet() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = Sprite.Create(splitBullet,
        new Rect(0, 0, splitBullet.width, splitBullet.height), new Vector2(0.5f, 0.5f));
        spriteRenderer.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f); 
        isThrow = false;
        isSplit = true;
        isTrack = false;
    }
    public void SetTrackBullet() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = Sprite.Create(trackBullet,
        new Rect(0, 0, trackBullet.width, trackBullet.height), new Vector2(0.5f, 0.5f));
        spriteRenderer.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f); 
        isTrack = true;
        isThrow = false;
        isSplit = false;
    }
    public void SetNormalBullet() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = Sprite.Create(normalBullet,
        new Rect(0, 0, normalBullet.width, normalBullet.height), new Vector2(0.5f, 0.5f));
        spriteRenderer.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f); 
        isThrow = false;
        isTrack = false;
        isSplit = false;
    }

    /// <summary>
    /// Changes only sprite alpha; the collider and rigidbody keep working while hidden.
    /// </summary>
    public void HideBullet(bool hide) {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if(hide) {
            spriteRenderer.color = new Color(1, 1, 1, 0);
        } else {
            spriteRenderer.color = new Color(1, 1, 1, 1);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Shots do nothing while the board is being unlocked, a UI press is active or the game is
        // not in play.
        if(Common.instance.getUnlockBoard() ||
            Common.instance.getInUIPress() ||
            Common.instance.GetGameStatus() != defines.MainGameStatus.GamePlay)
            return;

        // Ignores input while the pointer is over any NGUI object other than the root, so clicks
        // on buttons do not fire.
        if(UICamera.hoveredObject != null &&
              UICamera.hoveredObject != GameControl.nguiRoot)
        {
            return;
        }
        // While the button is held, keep recording the aim point so the release frame uses a
        // current value.
        if(!inUse && Input.GetMouseButton(0)) {
            curPos = transform.position;
            inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if(!inUse && Input.GetMouseButtonUp(0)) {
            if(GameControl.isMusicOn)
                audioSource.PlayOneShot(sndPlayerShoot);
            HideBullet(false);

            // Aim is computed in screen space. Example: shot at screen (100,100), mouse at
            // (400,500) gives (300,400), normalized to (0.6,0.8); with VelocityLength 10 the
            // velocity is (6,8).
            Vector2 p1 = Camera.main.WorldToScreenPoint(new Vector2(
                transform.position.x,
                transform.position.y));

            Vector2 p2 = new Vector2(Input.mousePosition.x - p1.x , Input.mousePosition.y - p1.y);
            m_velocity = p2.normalized;

            m_velocity *= VelocityLength;
            rigidbody2D.velocity = m_velocity;
			// Rotates by the motion angle minus 90 so the sprite's up axis faces the direction of
			// travel. For (6,8) the angle is about 53.1°, so the z rotation is about -36.9°.
			targetAngle = Mathf.Atan2 (m_velocity.y,m_velocity.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0,targetAngle-90);
            
            inUse = true;
            
            GameObject.Find("Main Camera").SendMessage("UseBullet");

            // A track shot drops its physics velocity, and iTween moves it instead.
            if(isTrack) {
                curPos = transform.position;
                inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                rigidbody2D.velocity = new Vector2(0, 0);        
                TrackShoot();
            }
        }
        
        // Detonates a track shot once it is within 0.5 units of the release point and the button
        // is up. This needs a BombControl on the same object. It also clears the track flag in
        // Common and requests the next shot after 1 second.
        if(Vector2.Distance(transform.position, inputPos) < 0.5f && isTrack && !Input.GetMouseButton(0)) {
            BombControl bombControl = GetComponent<BombControl>();
            bombControl.Bomb();
            Common.instance.setIsTrack(false);
            GameObject.Find("Main Camera").SendMessage("CreateBullet", 1.0f);
        }
        

        // Re-applying m_velocity every frame keeps the speed constant, because only the
        // reflections below may change it.
        if(!isTrack) {
            rigidbody2D.velocity = m_velocity;
        }
	}
    void OnTriggerEnter2D(Collider2D collisionInfo) {
        Debug.Log("碰撞到的物体的名字是：" + collisionInfo.gameObject.name);
        if(collisionInfo.tag == "Bomb") {
            // Every collider within 10 units of the bomb trigger's position is affected; those
            // with a rigidbody are pushed with force 1000.
            float radius = 10;//定义爆炸范围.
            float powerForce = 1000;
            Collider2D[] colliders = Physics2D.OverlapCircleAll(collisionInfo.transform.position, radius);//计算出与"爆炸中心"一定距离内的碰撞体.
            Vector2 bombPos = collisionInfo.transform.position;
            Instantiate(Resources.Load("Prefab/sugarbom"), bombPos, collisionInfo.transform.rotation); 
            
            foreach(Collider2D hit in colliders) {
                // Unity's bool conversion skips colliders that are null or already destroyed.
                if (!hit)
                    continue;
                if(hit.rigidbody2D) {
                    hit.rigidbody2D.AddExplosionForce(powerForce, bombPos, radius);
                }
            }
            Vector3 shakeAmount = new Vector3(0.2f, 0.2f, 0.2f);
            iTween.ShakePosition(GameObject.FindWithTag("MainCamera"), shakeAmount, 0.5f);
        }
        // Runs for every trigger, not only bombs, so anything with a trigger collider that this
        // shot touches is removed.
        Destroy(collisionInfo.transform.gameObject);
    }

    /// <summary>
    /// The checks run in a fixed order: ignored pairs return first, then the wall layer, then
    /// repeat Stick/Iron contacts. Only after these come sound, shield removal, destroyable objects
    /// and finally hit counting with reflection.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collisionInfo) {
        if(isThrow && collisionInfo.collider.tag == "Bar") {
            // IgnoreCollision stays set for this pair, so later contacts with the same bar produce
            // no events at all.
            Physics2D.IgnoreCollision(collisionInfo.collider, collider2D, true);
            return;
        }
        if(isTrack) {
            Physics2D.IgnoreCollision(collisionInfo.collider, collider2D, true);
            return;
        }
        if(collisionInfo.collider.tag == "Bullet") {
            Physics2D.IgnoreCollision(collisionInfo.collider, collider2D, true);
            return;
        }
        // if hit the wall
        if(collisionInfo.collider.gameObject.layer == 5) {
            return;
        } 
            
        if(lastCollisonObject != collisionInfo.collider.gameObject) {
            lastCollisonObject = collisionInfo.collider.gameObject;
        } else if(lastCollisonObject.tag == "Stick" || lastCollisonObject.tag == "Iron") {
            return;
        }

        if(GameControl.isMusicOn)
            playHitMusic(collisionInfo.collider.tag);

        // Hitting the object named monOnoff removes every "sheild" object, and monOnoffB does the
        // same for "sheildB".
        if(collisionInfo.collider.name == "monOnoff") {
            GameObject[] sheilds = GameObject.FindGameObjectsWithTag("sheild");
            foreach(GameObject sheild in sheilds) {
                Destroy(sheild);
            }
        }
        if(collisionInfo.collider.name == "monOnoffB") {
            GameObject[] sheilds = GameObject.FindGameObjectsWithTag("sheildB");
            foreach(GameObject sheild in sheilds) {
                Destroy(sheild);
            }
        }
        // These targets are destroyed and the pair ignored. The return means the shot keeps its
        // velocity and the hit is not counted.
        if(collisionInfo.collider.tag == "Monster" ||
           collisionInfo.collider.tag == "rope" ||
           collisionInfo.collider.tag == "BallonBroken") {
            if(isTrack) {
                Physics2D.IgnoreCollision(collisionInfo.collider, collider2D);
            } else {
                Physics2D.IgnoreCollision(collisionInfo.collider, collider2D);
                Destroy(collisionInfo.gameObject);
            }
            return;
        }
        // Ice is scored and destroyed but still falls through to the counting and reflection
        // below.
        if (collisionInfo.collider.tag == "ice") {
            ScoreControl scoreControl = collisionInfo.gameObject.GetComponent<ScoreControl>();
            if(scoreControl != null) {
                scoreControl.CalcScore(this.gameObject, false);
            }
            Destroy(collisionInfo.gameObject);
        }
        // Diamonds are collected without counting a hit or changing direction.
        if(collisionInfo.collider.tag == "Diamond") {
            Physics2D.IgnoreCollision(collisionInfo.collider, collider2D);
            Destroy(collisionInfo.gameObject);
        } else {
            m_hitTimes++;
            // On the first counted hit, a split shot spawns two children under shootPoint at its
            // own position. The children are visible, already in use and not splitting, so they
            // neither re-split nor respond to the mouse. Both start from the reflected velocity,
            // turned to opposite sides.
            if(m_hitTimes == 1 && isSplit) {
                //create bullet
                GameObject bullet = (GameObject)Instantiate(Resources.Load("Prefab/bullet"));
                bullet.transform.parent = GameObject.Find("shootPoint").transform;
                SpriteRenderer sr = bullet.GetComponent<SpriteRenderer>();
                sr.sprite = Sprite.Create(splitBullet,
                new Rect(0, 0, splitBullet.width, splitBullet.height), new Vector2(0.5f, 0.5f));
                BulletControl bulletCtrl = bullet.GetComponent<BulletControl>();
                bulletCtrl.HideBullet(false);
                bulletCtrl.isSplit = false;
                bulletCtrl.inUse = true;
                bulletCtrl.setSplit1Velocity(Vector3.Reflect(m_velocity, collisionInfo.contacts[0].normal));
                bullet.transform.position = this.transform.position;
                
                GameObject bullet2 = (GameObject)Instantiate(Resources.Load("Prefab/bullet"));
                bullet2.transform.parent = GameObject.Find("shootPoint").transform;
                SpriteRenderer sr2 = bullet2.GetComponent<SpriteRenderer>();
                sr2.sprite = Sprite.Create(splitBullet,
                new Rect(0, 0, splitBullet.width, splitBullet.height), new Vector2(0.5f, 0.5f));
                BulletControl bulletCtrl2 = bullet2.GetComponent<BulletControl>();
                bulletCtrl2.HideBullet(false);
                bulletCtrl2.isSplit = false;
                bulletCtrl2.inUse = true;
                bulletCtrl2.setSplit2Velocity(Vector3.Reflect(m_velocity, collisionInfo.contacts[0].normal));
                bullet2.transform.position = this.transform.position;
            }
            // When Common reports split mode, only the split parent requests a new shot, so its
            // children vanish without adding more. Outside split mode, every finished shot
            // requests one. Destroy takes effect at the end of the frame, so the reflection below
            // still runs.
            if(m_hitTimes >= hitTimes) {
                // bomb
                if(Common.instance.getIsSplit()) {
                    if(isSplit) {
                        Destroy(this.gameObject);
                        GameObject.Find("Main Camera").SendMessage("CreateBullet", 1.0f);
                        
                    } else {
                        Destroy(this.gameObject);
                    }
                } else {
                    Destroy(this.gameObject);
                    //create
                    GameObject.Find("Main Camera").SendMessage("CreateBullet", 1.0f);
                }
            }
            
            Debug.Log("碰撞到的物体的名字是：" + collisionInfo.gameObject.name);
            Debug.Log("碰撞前速度：" + m_velocity);
            Debug.Log("碰撞切线：" + collisionInfo.contacts[0].normal);
            //计算碰撞后速度
            m_velocity = Vector3.Reflect(m_velocity, collisionInfo.contacts[0].normal);
            Debug.Log("碰撞后速度：" + m_velocity);
            //将速度应用到子弹
            float targetAngle = Mathf.Atan2 (m_velocity.y,m_velocity.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0,targetAngle-90);
            rigidbody2D.velocity = m_velocity;
        }
    }

    /// <summary>
    /// Called on every physics step while contact persists. The first callback after m_velocity
    /// changes only records it. Only a second callback with the same velocity, meaning the shot is
    /// stuck, applies the hit logic below.
    /// </summary>
    void OnCollisionStay2D(Collision2D collisionInfo) {
        Debug.Log("碰撞中速度：" + m_velocity);
        if(lastCollisionVelocity != m_velocity) {
            lastCollisionVelocity = m_velocity;
        } else {
            if(isThrow && collisionInfo.collider.tag == "Bar") {
                Physics2D.IgnoreCollision(collisionInfo.collider, collider2D, true);
                return;
            }

            if(lastCollisonObject == collisionInfo.collider.gameObject) {
                if(lastCollisonObject.tag == "Stick" || lastCollisonObject.tag == "Iron")
                    return;
            }

        if(GameControl.isMusicOn)
            playHitMusic(collisionInfo.collider.tag);

            // Unlike the enter handler, stuck contacts with monsters or rope are destroyed here
            // regardless of mode.
            if(collisionInfo.collider.tag == "Monster" || collisionInfo.collider.tag == "rope") {
                Physics2D.IgnoreCollision(collisionInfo.collider, collider2D);
                Destroy(collisionInfo.gameObject);
            } else if (collisionInfo.collider.tag == "Bullet") {
                Physics2D.IgnoreCollision(collisionInfo.collider, collider2D);
            }
            else if (collisionInfo.collider.tag == "sheild" || collisionInfo.collider.tag == "sheildB") {
                m_velocity = Vector3.Reflect(m_velocity, collisionInfo.contacts[0].normal);
                Debug.Log("碰撞后速度：" + m_velocity);
                //将速度应用到子弹
                float targetAngle = Mathf.Atan2 (m_velocity.y,m_velocity.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Euler(0, 0,targetAngle-90);
                rigidbody2D.velocity = m_velocity;
            }
            else {
                // A stuck contact counts as a hit and reflects the velocity exactly as in
                // OnCollisionEnter2D, with the same destroy-and-request rules.
                m_hitTimes++;
                if(m_hitTimes >= hitTimes) {
                    // bomb
                if(Common.instance.getIsSplit()) {
                    if(isSplit) {
                        Destroy(this.gameObject);
                        GameObject.Find("Main Camera").SendMessage("CreateBullet", 1.0f);
                        
                    } else {
                        Destroy(this.gameObject);
                    }
                } else {
                    Destroy(this.gameObject);
                    //create
                    GameObject.Find("Main Camera").SendMessage("CreateBullet", 1.0f);
                }
                }
                
                Debug.Log("碰撞到的物体的名字是：" + collisionInfo.gameObject.name);
                Debug.Log("碰撞前速度：" + m_velocity);
                Debug.Log("碰撞切线：" + collisionInfo.contacts[0].normal);
                //计算碰撞后速度
                m_velocity = Vector3.Reflect(m_velocity, collisionInfo.contacts[0].normal);
                Debug.Log("碰撞后速度：" + m_velocity);
                //将速度应用到子弹
                float targetAngle = Mathf.Atan2 (m_velocity.y,m_velocity.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Euler(0, 0,targetAngle-90);
                rigidbody2D.velocity = m_velocity;

                // Here ice is scored and destroyed only after the reflection.
                if(collisionInfo.collider.tag == "ice") {
                    ScoreControl scoreControl = collisionInfo.gameObject.GetComponent<ScoreControl>();
                    if(scoreControl != null) {
                        scoreControl.CalcScore(this.gameObject, false);
                    }
                    Destroy(collisionInfo.gameObject);
                }
            }
        }
    }

    // The two children leave along the bounce, one turned to each side, at the bounce's speed.
    private void setSplit1Velocity(Vector2 reflectVelocity) {
        // Adds half the left perpendicular, which turns the direction about 26.6°
        // counterclockwise. Example: (6,8) plus (-4,3) gives (2,11), rescaled to length 10, about
        // (1.79,9.84).
        m_velocity = (reflectVelocity + new Vector2(-reflectVelocity.y, reflectVelocity.x) * 0.5f).normalized * reflectVelocity.magnitude;
    }
    private void setSplit2Velocity(Vector2 reflectVelocity) {
        // Adds half the right perpendicular, the mirror of setSplit1Velocity: (6,8) plus (4,-3)
        // gives (10,5), rescaled to about (8.94,4.47).
        m_velocity = (reflectVelocity + new Vector2(reflectVelocity.y, -reflectVelocity.x) * 0.5f).normalized * reflectVelocity.magnitude;
    }

    /// <summary>
    /// Builds a three-point path: start, a midpoint halfway across in x with height min(inputPos.y
    /// + 1, 2), and the release point. Example: from (0,-4) to (6,0.5) the middle point is (3,1.5);
    /// to (6,3) it is capped at (3,2). iTween then follows the path at speed 17 with linear easing.
    /// </summary>
    private void TrackShoot() {
        Vector3[] path = new Vector3[3];
        path[0] = transform.position;
        float max_y = Mathf.Min((inputPos.y + 1), 2);

        path[1] = new Vector2((transform.position.x + inputPos.x) / 2, max_y);
        path[2] = inputPos;

        iTween.MoveTo(this.gameObject, 
            iTween.Hash("path", path, "speed", 17.0f, "easeType", iTween.EaseType.linear));
    }


    /// <summary>
    /// Maps a collider tag to its hit clip. Both shield tags share one clip, and tags not listed,
    /// such as "Diamond", play nothing.
    /// </summary>
    private void playHitMusic(string hitType) {
        switch (hitType) {
            case "Monster":
                int index = Random.Range(0, sndMonDie.Length);
                audioSource.PlayOneShot(sndMonDie[index]);
                break;
            case "Wall":
                audioSource.PlayOneShot(sndHitWall);
                break;
            case "Bar":
                audioSource.PlayOneShot(sndHitBar);
                break;
            case "ice":
                audioSource.PlayOneShot(sndHitIce);
                break;
            case "stone":
                audioSource.PlayOneShot(sndHitStone);
                break;
            case "Iron":
                audioSource.PlayOneShot(sndHitIron);
                break;
            case "Wood":
                audioSource.PlayOneShot(sndHitWood);
                break;
            case "rope":
                audioSource.PlayOneShot(sndHitRope);
                break;
            case "Ballon":
                audioSource.PlayOneShot(sndHitBallon);
                break;
            case "sheild":
                audioSource.PlayOneShot(sndHitOnoff);
                break;
            case "sheildB":
                audioSource.PlayOneShot(sndHitOnoff);
                break;
            case "Star":
                audioSource.PlayOneShot(sndHitStar);
                break;
            case "Stick":
                audioSource.PlayOneShot(sndHitStick);
                break;
            case "BallonBroken":
                audioSource.PlayOneShot(sndHitBallonBroken);
                break;
            case "WheelWood":
                audioSource.PlayOneShot(sndHitWheel);
                break;
            default:
                break;
            }
    }
}
