/*
 * Tracks one pitched ball through a play and keeps the home-run and out counts. Trigger volumes
 * open and close the swing window that Pitch checks, and count backstop outs and home runs. The
 * first stadium contact shows a distance. After a bounce, Update counts frames until the play
 * ends, scores an out if no home run was hit, and calls Pitch.requestNewPitch. Pitch.newPitch
 * clears playDone, bounced, bounces, hitZone and homerunHit for the next play.
 */
using UnityEngine;
using UnityEngine.UI;

public class Baseball : MonoBehaviour
{
    public GameObject OakStadium;
    public GameObject PoloGrounds;
    public GameObject Ringo;
    public GameObject gameManager;
    private GameManager _gameManager;

    private Pitch pitch;
    private Rigidbody rb;

    /// <summary>
    /// Read by Pitch: a left click only swings while this is true.
    /// </summary>
    public bool hitZone;
    public bool bounced;
    public bool playDone;

    public bool homerunHit;

    public int homerunCount;
    public int outCount;

    /// <summary>
    /// Must stay 0 for a Homerun trigger to count, so a ball that touches the stadium first is
    /// never a home run.
    /// </summary>
    public int bounces;

    private float previousHeight;

    /// <summary>
    /// Measured in Update frames, not seconds.
    /// </summary>
    public int timeDelay;
    private int timer;


    // Start is called before the first frame update
    void Start()
    {    
        OakStadium.SetActive(false);
        PoloGrounds.SetActive(false);
        Ringo.SetActive(false);

        // GetInt returns 0 when the key is missing, so Oak Stadium is the default; a value other
        // than 0, 1 or 2 leaves every stadium inactive.
        int stadiumID = PlayerPrefs.GetInt("stadium");

        if(stadiumID == 0)
        {
            OakStadium.SetActive(true);
        }
        else if(stadiumID == 1)
        {
            PoloGrounds.SetActive(true);
        }
        else if(stadiumID == 2)
        {
            Ringo.SetActive(true);
        }

        pitch = gameManager.GetComponent<Pitch>();
        rb = GetComponent<Rigidbody>();
        _gameManager = gameManager.GetComponent<GameManager>();
    }

    void OnTriggerEnter(Collider collision){
        if(collision.gameObject.tag == "HitZone"){
            hitZone = true;
        }
        if(collision.gameObject.tag == "TooLate"){
            hitZone = false;
        }
        // A ball reaching the backstop is an out and starts the next pitch straight away, without
        // waiting for the bounce timer.
        if(collision.gameObject.tag == "Backstop"){
            outCount++;
            _gameManager.UpdateUI(homerunCount, outCount);
            pitch.requestNewPitch();
        }
        // homerunHit stops the count repeating if the ball passes through more than one Homerun
        // trigger.
        if(collision.gameObject.tag == "Homerun" && bounces == 0 && !homerunHit){
            homerunHit = true;
            homerunCount++;
            _gameManager.UpdateUI(homerunCount, outCount);
            }
    }

    void OnCollisionEnter(Collision collision){
        if(collision.gameObject.tag == "Stadium"){
            if(!bounced){
                // Distance is the horizontal radius from (-0.122, z=0) times 38, plus height times
                // 15. For example, x=2.878, z=4, y=0.2 gives sqrt(9+16)=5, 5*38=190, plus
                // round(3)=3, shown as 193.
                _gameManager.showDistance(Mathf.RoundToInt(Mathf.Sqrt(Mathf.Pow(transform.position.x + .122f, 2) + ((transform.position.z) * (transform.position.z))) * 38) + Mathf.RoundToInt(transform.position.y*15), transform.position);
            }
            bounced = true;
            bounces++;
            previousHeight = 0;
            hitZone = false;
        }
    }

    void Update(){
        if(bounced){
            timer++;
        }
        // playDone makes this run once per play, until newPitch clears it.
        if(timer > timeDelay && bounces >= 1 && !_gameManager.gameOver && !playDone){
            playDone = true;
            bounced = false;
            if(!homerunHit){
                outCount++;
            }
            _gameManager.UpdateUI(homerunCount, outCount);
            _gameManager.hideDistance();
            pitch.requestNewPitch();
            timer = 0;
        }
        if(transform.position.y > previousHeight){
            previousHeight = transform.position.y;
        }
    }
}
