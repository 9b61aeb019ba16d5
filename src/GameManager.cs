/*
 * Runs the derby's scoring UI and game flow. It shows homerun and out totals, swaps the derby
 * canvas for the game-over canvas once outs reach 10, and animates a distance marker over the
 * landing spot. newGame resets the Baseball's counters and asks Pitch for a pitch, so Start must
 * fetch both components before calling it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Text homerunText;
    public Text outText;
    public Text homerunCounter;
    public Text outCounter;
    public Text homerunOutput;

    public float width = 0;
    public Text homerunDistance;
    public Image homerunMarker;
    public Image homerunContainer;

    public Canvas gameOverCanvas;
    public Canvas derbyCanvas;

    public GameObject Baseball;
    private Pitch pitch;
    private Baseball baseball;

    public bool gameOver;

    public Camera followCam;

    // Start is called before the first frame update
    void Start()
    {
        pitch = GetComponent<Pitch>();
        baseball = Baseball.GetComponent<Baseball>();
        newGame();
    }

    // Update is called once per frame
    void Update()
    {
        // Grows the marker's x scale by 0.05 each frame until it reaches 1, about 20 frames after
        // showDistance resets it to 0.
        if(width < 1){
            width += 0.05f;
        }
        homerunMarker.transform.localScale = new Vector3(width, 1, 1);
    }

    public void showDistance(int distance, Vector3 location){
        homerunDistance.text = distance.ToString();
        homerunMarker.enabled = true;
        width = 0;
        homerunMarker.transform.localScale = new Vector3(width, 1, 1);
        homerunDistance.enabled = true;
        // Converts the world landing point to screen space through followCam, so the label sits
        // over where the ball landed.
        homerunContainer.transform.position = followCam.WorldToScreenPoint(location);
    }

    public void hideDistance(){
        homerunMarker.enabled = false;
        homerunDistance.enabled = false;
    }

    public void UpdateUI(int homeruns, int outs){
        homerunText.text = "Homeruns: " + homeruns.ToString();
        outText.text = "Outs: " + outs.ToString();
        homerunCounter.text = "Runs: " + homeruns.ToString();
        outCounter.text = "Outs: " + outs.ToString();

        // Ten or more outs end the game and show the cursor, which newGame hides again.
        if(outs >= 10){
            gameOver = true;
            derbyCanvas.gameObject.SetActive(false);
            gameOverCanvas.gameObject.SetActive(true);
            homerunOutput.text = "Homeruns: " + homeruns.ToString();
            Cursor.visible = true;
        }
    }

    public void newGame(){
        Cursor.visible = false;
        gameOver = false;
        derbyCanvas.gameObject.SetActive(true);
        gameOverCanvas.gameObject.SetActive(false);
        baseball.homerunCount = 0;
        baseball.outCount = 0;
        UpdateUI(baseball.homerunCount, baseball.outCount);
        pitch.pitching = true;
        pitch.requestNewPitch();
    }
}
