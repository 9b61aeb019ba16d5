/*
 * Drives the main menu by choosing which one of four canvases is active. It records the chosen
 * stadium in PlayerPrefs under "stadium" and loads the next scene in build order to start play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public Canvas launchCanvas;
    public Canvas gameModeCanvas;
    public Canvas aboutCanvas;
    public Canvas stadiumSelectCanvas;

    // Start is called before the first frame update
    void Start()
    {
        launchCanvas.gameObject.SetActive(true);
        gameModeCanvas.gameObject.SetActive(false);
        aboutCanvas.gameObject.SetActive(false);
        stadiumSelectCanvas.gameObject.SetActive(false);
    }

    public void launch(){
        launchCanvas.gameObject.SetActive(false);
        gameModeCanvas.gameObject.SetActive(true);
        aboutCanvas.gameObject.SetActive(false);
        stadiumSelectCanvas.gameObject.SetActive(false);
    }

    /// <summary>
    /// Leaves the same canvas showing as launch does: the game-mode screen.
    /// </summary>
    public void gameSelect(){
        launchCanvas.gameObject.SetActive(false);
        gameModeCanvas.gameObject.SetActive(true);
        aboutCanvas.gameObject.SetActive(false);
        stadiumSelectCanvas.gameObject.SetActive(false);
    }

    public void credits(){
        launchCanvas.gameObject.SetActive(false);
        gameModeCanvas.gameObject.SetActive(false);
        aboutCanvas.gameObject.SetActive(true);
        stadiumSelectCanvas.gameObject.SetActive(false);
    }
     
    public void stadiumSelect(){
        launchCanvas.gameObject.SetActive(false);
        gameModeCanvas.gameObject.SetActive(false);
        aboutCanvas.gameObject.SetActive(false);
        stadiumSelectCanvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// The three stadium choices store 0, 1 and 2 and change no canvas.
    /// </summary>
    public void oakStadium(){
        PlayerPrefs.SetInt("stadium", 0);
    }
    public void poloGrounds(){
        PlayerPrefs.SetInt("stadium", 1);
    }
    public void byteLife(){
        PlayerPrefs.SetInt("stadium", 2);
    }

    /// <summary>
    /// Loads the scene one build index after the current one, so the menu must sit directly before
    /// the game scene in the build order.
    /// </summary>
    public void startGame(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
