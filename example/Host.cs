/*
 * Builds the Menu, Game and Game2 scenes from code and runs the program one frame per line of
 * standard input. Register must run first. It makes the segment prefab while no scene is loading,
 * so the prefab stays out of the scene list and survives every load. It also registers the set-up
 * methods that a scene load calls. Frame turns each character into a menu or panel button call or
 * a WASD press, runs one engine frame and reports the game state as one line of text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the host's part: sets up the Menu, Game and Game2 scenes in code, as their scene files
/// would hold them, and runs one frame for each line of keys read from standard input.
/// </summary>
public static class Host
{
    /// <summary>
    /// Food's mask clears this layer's bit, so its point queries skip the grid box that covers the
    /// whole field.
    /// </summary>
    const int GridLayer = 8;
    static Transform segmentPrefab;

    public static void Main()
    {
        Register();
        SceneManager.LoadScene("Menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string shown = Frame(line);
            // Frame returns null in the menu and after quitting, so nothing is printed then.
            if (shown != null) Console.WriteLine(shown);
        }
    }

    public static void Register()
    {
        segmentPrefab = Box("Segment", "Body", Vector3.zero, 0.8f, 0.4f).transform;
        segmentPrefab.gameObject.AddComponent<SpriteRenderer>();
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", () => Game(false));
        Engine.AddScene("Game2", () => Game(true));
    }

    static void Menu()
    {
        new GameObject("Menu").AddComponent<SceneLoader>();
        Console.WriteLine("Menu: 1 Game, 2 Game2, q Quit");
    }

    static void Game(bool following)
    {
        // The grid spans x -12.5 to 36.5 and y -7 to 20; the side walls lie just outside it, while
        // the floor and ceiling bars overlap its bottom and top edges by 0.25.
        BoxCollider2D grid = Box("Grid", "Untagged", new Vector3(12, 6.5f, 0), 49, 27);
        grid.gameObject.layer = GridLayer;
        Box("Wall", "Obstacle", new Vector3(-13, 6.5f, 0), 1, 27.5f);
        Box("Wall", "Obstacle", new Vector3(37, 6.5f, 0), 1, 27.5f);
        Box("Wall", "Obstacle", new Vector3(12, -7, 0), 51, 0.5f);
        Box("Wall", "Obstacle", new Vector3(12, 20, 0), 51, 0.5f);

        // Head, segments and food are 0.8 by 0.4, smaller than the steps of 1 across and 0.5 up
        // that the tests show, so parts on neighbouring cells never overlap and only a shared cell
        // triggers.
        GameObject head = Box("Snake", "Player", Vector3.zero, 0.8f, 0.4f).gameObject;
        Snake snake = head.AddComponent<Snake>();
        head.AddComponent<SpriteRenderer>();
        snake.audioSource = head.AddComponent<AudioSource>();
        snake.segmentPrefab = segmentPrefab;
        snake.initialSize = 4;
        snake.glowa = Sprites("glowa", 8);
        snake.ogon = Sprites("ogon", 12);
        snake.gl = Blank("gl");
        snake.gp = Blank("gp");
        snake.dp = Blank("dp");
        snake.dl = Blank("dl");
        snake.h = Blank("h");
        snake.v = Blank("v");
        snake.hSkok = Blank("hSkok");
        snake.vSkok = Blank("vSkok");

        Food food = Box("Food", "Food", Vector3.zero, 0.8f, 0.4f).gameObject.AddComponent<Food>();
        food.gridArea = grid;
        // With GridLayer 8, ~(1 << 8) keeps every layer bit except bit 8.
        food.layerMask = ~(1 << GridLayer);

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;
        if (following)
        {
            CameraMotor2 motor = camera.AddComponent<CameraMotor2>();
            motor.wonsz = head.transform;
            motor.camTransform = camera.transform;
        }
        else
        {
            CameraMotor motor = camera.AddComponent<CameraMotor>();
            motor.wonsz = head.transform;
            motor.camTransform = camera.transform;
        }

        GameObject panel = new GameObject("GameOverScreen");
        snake.gameOverScreen = panel.AddComponent<GameOverScreen>();
        snake.gameOverScreen.pointsText = panel.AddComponent<Text>();
        snake.gameOverScreen.snake = snake;
        // Hidden at first; Frame treats its being active as game over, which enables the r and e
        // keys.
        panel.SetActive(false);

        GameObject music = new GameObject("Music");
        music.AddComponent<Sound>().audioSource = music.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Presses the buttons and keys of one line, runs the frame and returns what the game scene
    /// holds, or null outside a game.
    /// </summary>
    public static string Frame(string keys)
    {
        List<KeyCode> down = new List<KeyCode>();
        // Both are looked up once per line; after a key loads another scene the old objects test
        // false, so later characters on the line only count as WASD presses.
        SceneLoader menu = Object.FindObjectOfType<SceneLoader>();
        Snake snake = Object.FindObjectOfType<Snake>();
        foreach (char key in keys)
        {
            bool over = snake && snake.gameOverScreen.gameObject.activeSelf;
            if (menu && key == '1') menu.LoadScene("Game");
            else if (menu && key == '2') menu.LoadScene("Game2");
            else if (menu && key == 'q') menu.Quit();
            else if (over && key == 'r') snake.gameOverScreen.RestartButton();
            else if (over && key == 'e') snake.gameOverScreen.ExitButton();
            else if ("wasd".IndexOf(key) >= 0) down.Add(Enum.Parse<KeyCode>(key.ToString().ToUpper()));
        }
        if (Engine.quit) return null;
        Engine.Frame(down.ToArray());

        // Looked up again, as a key may have loaded another scene.
        snake = Object.FindObjectOfType<Snake>();
        if (!snake) return null;
        List<string> shown = new List<string> { Part(snake.gameObject) };
        // Body parts follow in creation order; the prefab is not in the scene list, so it never
        // appears here.
        foreach (GameObject body in GameObject.FindGameObjectsWithTag("Body")) shown.Add(Part(body));
        shown.Add("len " + snake.len);
        shown.Add("food " + Position(Object.FindObjectOfType<Food>().transform.position));
        Camera camera = Object.FindObjectOfType<Camera>();
        Vector3 at = camera.transform.position;
        shown.Add("camera (" + Number(at.x) + ", " + Number(at.y) + ", " + Number(at.z) + ") size " + Number(camera.orthographicSize));
        if (snake.gameOverScreen.gameObject.activeSelf) shown.Add(snake.gameOverScreen.pointsText.text);
        return string.Join(" | ", shown);
    }

    static BoxCollider2D Box(string name, string tag, Vector3 position, float width, float height)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = position;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Blank(name + i);
        return sprites;
    }

    // A part's position and sprite; ^ marks one drawn above the body.
    static string Part(GameObject part)
    {
        SpriteRenderer renderer = part.GetComponent<SpriteRenderer>();
        return Position(part.transform.position) + " " + renderer.sprite.name + (renderer.sortingOrder == 1000 ? "^" : "");
    }

    static string Position(Vector3 p) => "(" + Number(p.x) + ", " + Number(p.y) + ")";

    /// <summary>
    /// Invariant culture and at most two decimals: 0.5f prints 0.5, 1f prints 1 and -7f prints -7.
    /// </summary>
    static string Number(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
}
