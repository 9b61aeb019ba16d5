/*
 * Runs the pitch cycle and the batter's swing. requestNewPitch resets the ball at the pitcher and
 * queues a pitch. FixedUpdate waits out a delay, then newPitch resets Baseball's play state and
 * throws the ball along +x. Update reads the mouse. A left click counts only while Baseball
 * reports the ball in the hit zone and the cursor is inside the PCI circle. It turns the click
 * offset into a force that reverses the ball's direction, and then the follow camera takes over.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Pitch : MonoBehaviour
{
    public Canvas optionsCanvas;
    public AnimationCurve hitSpeedCurve;
    public AnimationCurve heightSpeedCurve;
    public GameObject baseball1;
    public GameObject GameManager;
    public GameObject hitzone;
    public Image plateIndicator;

    public bool testMode = false;
    public int clonesCount = 100;
    public int maxAngle;

    public bool batted;
    public bool pitchInQueue;

    public bool pitching = true;
    public bool foulBalls = true;

    public bool options;

    private Rigidbody rb;
    private int pitchDelay = 0;
    private int pitchVelocity;
    public int heightFactor;
    public int hitForce;
    private float pitchHeight;
    private float pitchSpeed;
    public Camera plateCam;
    public Camera followCam;

    private Baseball _baseball;
    private GameManager _gameManager;
    private CapsuleCollider capsuleCollider;

    public Image pci;
    public GameObject outputPCI;
    public GameObject outputArea;

    private int id;

    public Vector3 ballScale;
    public Vector3 pitcherPosition;

    public float TEST;

    private RectTransform rect;

    // Awake is called when the script instance is being loaded
    void Awake()
    {
        rb = baseball1.GetComponent<Rigidbody>();
        _baseball = baseball1.GetComponent<Baseball>();
        _gameManager = GetComponent<GameManager>();
        capsuleCollider = hitzone.GetComponent<CapsuleCollider>();
        rect = pci.GetComponent<RectTransform>();
        // Test mode spawns clonesCount copies of the ball. Update and FixedUpdate then skip all
        // pitching and input.
        if(testMode){
            for(int i = 0; i < clonesCount; i++){
                Instantiate(baseball1, new Vector3(-2, 0.5f, 0), baseball1.transform.rotation);
            }
            id++;
        }
    }

    void FixedUpdate()
    {
        if(!testMode){
            if(pitchInQueue){
                pitchDelay++;
                pitching = true;
                // While the options menu is open, the delay keeps resetting, so the queued pitch
                // waits until the menu closes.
                if(options){
                    pitchDelay = 0;
                }
                // The pitch is thrown on the 81st fixed step after queuing, about 1.6 s at Unity's
                // default 0.02 s step.
                if(pitchDelay > 80){
                    pitchInQueue = false;
                    pitchDelay = 0;
                    newPitch();
                }
            }

            // Pitching only becomes false after a hit, so the view switches to the follow camera
            // once the ball is batted.
            if(!pitching && !pitchInQueue){

                baseball1.transform.localScale = ballScale;
                followBall();
            }
        }
    }

    void Update(){
        if(!testMode){
        getPlayerInputs();
        }
    }

    public void requestNewPitch(){
        
        if(!_gameManager.gameOver){
            // pitchInQueue ignores repeat requests, such as a backstop trigger and the bounce
            // timer in the same play.
            if(!pitchInQueue && !testMode){
                pitchInQueue = true;
                plateCam.enabled = true;
                followCam.enabled = false;
                plateIndicator.gameObject.SetActive(true);
                pitching = true;
                // Gravity stays off until a hit, so the pitch keeps the path set by the force in
                // newPitch.
                rb.useGravity = false;
                rb.velocity = Vector3.zero;
                baseball1.transform.localScale = ballScale;
                baseball1.transform.position = pitcherPosition;
            }
        }
    }

    void newPitch(){
        _baseball.playDone = false;
        _baseball.bounced = false;
        _baseball.bounces = 0;
        rb.velocity = Vector3.zero;
        pitching = true;
        pitchHeight = UnityEngine.Random.Range(0.1f, 0.25f);
        pitchSpeed = UnityEngine.Random.Range(1.5f, 3f);
        // The int overload excludes its maximum, so the forward force is 90 to 134. The z force is
        // likewise an int from -5 to 4.
        pitchVelocity = UnityEngine.Random.Range(90, 135);
        rb.AddForce(new Vector3(pitchVelocity, UnityEngine.Random.Range(-2.5f, 5f), UnityEngine.Random.Range(-5, 5)));
        _baseball.hitZone = false;
        _baseball.homerunHit = false;
    }


    public void getPlayerInputs(){
        // Right click only toggles the options menu while a pitch is queued, and shows the cursor
        // while the menu is open.
        if(Input.GetMouseButtonDown(1) && pitchInQueue){
            options = !options;
            optionsCanvas.gameObject.SetActive(options);
            Cursor.visible = options;
        }

        float xDist = plateCam.WorldToScreenPoint(baseball1.transform.position).x - Input.mousePosition.x;
        float yDist = plateCam.WorldToScreenPoint(baseball1.transform.position).y - Input.mousePosition.y;
        // Pixel distance between the ball's screen point on the plate camera and the cursor.
        double difference = Math.Sqrt(Math.Abs(Math.Pow(xDist, 2)) + Math.Abs(Math.Pow(yDist, 2)));
        if(Input.GetMouseButtonDown(0) && _baseball.hitZone && pitching && !pitchInQueue){
            // The hit must land inside the PCI circle, whose radius is half its rect width.
            if(difference < rect.rect.width/2){
            // Shows where the click fell inside the PCI, scaled into the output area and mirrored
            // by the negative factor.
            outputPCI.transform.localPosition = new Vector3((xDist)/Screen.width * outputArea.GetComponent<RectTransform>().rect.width * (rect.rect.width/outputPCI.GetComponent<RectTransform>().rect.width)*-2.1f, (yDist)/Screen.height * outputArea.GetComponent<RectTransform>().rect.height * (rect.rect.height/outputPCI.GetComponent<RectTransform>().rect.height)*-2.1f, 0);
            rb.velocity = Vector3.zero;

            float hitZoneCenter = hitzone.transform.position.x;
            float capsuleHeight = capsuleCollider.height;

            float spotDistance = Mathf.Abs(Mathf.Abs(plateCam.WorldToScreenPoint(baseball1.transform.position).x - Input.mousePosition.x)/Screen.width + Mathf.Abs(plateCam.WorldToScreenPoint(baseball1.transform.position).y - Input.mousePosition.y) * 2/Screen.height);
            // A spotDistance of 0 gives -100, and 0.3 gives (1-0.1)*-100 = -90. The negative sign
            // sends the hit back along -x, against the pitch.
            float speedMultiplier = (1 - Mathf.Abs(spotDistance / 3)) * -100;
            // The first curve input runs from 0 at the PCI center to just under 1 at its edge. The
            // second depends on the vertical offset between ball and cursor.
            float hitSpeed = hitSpeedCurve.Evaluate(((float)difference/rect.rect.width) * 2) * heightSpeedCurve.Evaluate(((plateCam.WorldToScreenPoint(baseball1.transform.position).y - Input.mousePosition.y)/rect.rect.height)*50);
            Debug.Log(((plateCam.WorldToScreenPoint(baseball1.transform.position).y - Input.mousePosition.y)/rect.rect.height)*50);
            float finalSpeed = speedMultiplier * hitSpeed;

            float justBatHeight = plateCam.WorldToScreenPoint(baseball1.transform.position).y - (Input.mousePosition.y - Screen.height/20);
            // Screen.height/20 is integer division. With a 1000-pixel screen and the cursor level
            // with the ball, justBatHeight is 50, giving (0.16+0.05)*heightFactor upward force.
            float justBatHeightTranslated = (0.16f - justBatHeight/Screen.height * (-1)) * heightFactor; 
            // The angle grows with the ball's x distance from the hit zone's reference point,
            // scaled by maxAngle.
            float angle = (hitZoneCenter - capsuleCollider.center.y*(0.2f) - baseball1.transform.position.x)*maxAngle/(hitzone.transform.position.x - capsuleCollider.center.y*(0.2f) - capsuleHeight/10);

            if(!foulBalls){ 
                if(angle > 44){
                    angle = 44;
                } 
                else if(angle < -44){ 
                    angle = -44; 
                }
            }
            angle *= Mathf.PI / 180;
                
            // The z component takes the opposite sign to the angle. At 30° with finalSpeed -90,
            // zForce is +45 and xForce is about -77.9.
            float zForce = finalSpeed * Mathf.Sin(Mathf.Abs(angle));
            if(angle > 0){
                zForce *= -1; 
                }
            float xForce = finalSpeed * Mathf.Cos(Mathf.Abs(angle));

            rb.AddForce(new Vector3(xForce, justBatHeightTranslated, zForce));
            
            pitching = false;
            batted = true;
            rb.useGravity = true;
            }
        }
    }

    void followBall(){
        plateCam.enabled = false;
        followCam.enabled = true;
        plateIndicator.gameObject.SetActive(false);
    }
}
