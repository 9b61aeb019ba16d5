/*
 * Backs the game-over buttons: Again restarts through the GameManager on this same object, and
 * Menu loads the previous scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OverScreen : MonoBehaviour
{
    public GameObject GameManager;
    private GameManager gameManager;

    void Start()
    {
        gameManager = GetComponent<GameManager>();
    }

    public void Again(){
        gameManager.newGame();
    }

    public void Menu(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
}
