/*
 * Game-over panel: Setup shows it with the score, Restart clears the snake's game-over flag and
 * hides it so play resumes, and Exit returns to the Menu scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameOverScreen : MonoBehaviour
{
    public Text pointsText;
    public Snake snake;

    public void Setup(int score)
    {
        gameObject.SetActive(true);
        pointsText.text = score.ToString() + " points";
    }

    public void RestartButton()
    {
        snake.gameOver = false;
        gameObject.SetActive(false);
    }

    public void ExitButton()
    {
        SceneManager.LoadScene("Menu");
    }
}
