/*
 * Runs the example through Host.Frame as the program does and checks the one-line text each frame
 * returns, mostly by its prefix or suffix. Engine state is static, so the constructor rebuilds it
 * for every test: it captures console output, seeds the random numbers, clears the quit flag,
 * registers the scenes and loads Menu. Loading Menu destroys whatever the previous test left in
 * the scene list. Begin sets initialSize after the load but before the first frame, in which the
 * engine calls Start.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// Each test plays the example's scenes frame by frame, as the program does.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        // A fixed seed makes Random.Range give the same numbers on every run.
        UnityEngine.Random.InitState(1);
        Engine.quit = false;
        Host.Register();
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Looked up on every use, since scene loads replace these objects.
    /// </summary>
    static Snake Snake => Object.FindObjectOfType<Snake>();
    static Transform Food => Object.FindObjectOfType<Food>().transform;
    static Camera Camera => Object.FindObjectOfType<Camera>();

    // Loads a game scene, runs its first frame and puts the food in a far corner, off the snake's way.
    static string Begin(string scene = "Game", int size = 4)
    {
        SceneManager.LoadScene(scene);
        Snake.initialSize = size;
        string shown = Host.Frame("");
        Food.position = new Vector3(-12, 19.5f, 0);
        return shown;
    }

    static string Play(params string[] lines)
    {
        string shown = null;
        foreach (string line in lines) shown = Host.Frame(line);
        return shown;
    }

    static string DieInWall()
    {
        string shown = "";
        // Stops at the first frame whose text ends in the panel's points line, or after 100
        // frames.
        for (int i = 0; i < 100 && !shown.EndsWith("points"); i++) shown = Host.Frame("");
        return shown;
    }

    [Fact]
    public void MenuLoadsEitherGameOrQuits()
    {
        Play("1");
        Assert.NotNull(Object.FindObjectOfType<CameraMotor>());
        SceneManager.LoadScene("Menu");
        Play("2");
        Assert.NotNull(Object.FindObjectOfType<CameraMotor2>());
        Assert.Null(Object.FindObjectOfType<CameraMotor>());
        SceneManager.LoadScene("Menu");
        Play("q");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void KeysTurnTheHeadButNotTowardsTheNeck()
    {
        Assert.StartsWith("(1, 0) glowa1 | (0, 0) h", Begin());
        // 'a' points back at the neck, so it is ignored, and two frames carry the head from x 1 to
        // 3.
        Assert.StartsWith("(3, 0) glowa1", Play("a", ""));
        Assert.StartsWith("(4, 0.5) glowa0", Play("w", ""));
        // 's' while heading up is ignored too: y climbs 0.5 per frame, from 0.5 to 1.5.
        Assert.StartsWith("(4, 1.5) glowa0", Play("s", ""));
        Assert.StartsWith("(3, 2) glowa3", Play("a", ""));
        Assert.StartsWith("(2, 1.5) glowa2", Play("s", ""));
        Assert.StartsWith("(3, 1) glowa1", Play("d", ""));
    }

    [Fact]
    public void EatingGrowsPlaysAndMovesTheFood()
    {
        Begin();
        // The food sits on the next cell, so the first frame eats it.
        Food.position = new Vector3(2, 0, 0);
        Play("");
        Assert.Equal(5, Snake.len);
        Assert.True(Snake.audioSource.isPlaying);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Body").Length);
        Assert.NotEqual(new Vector3(2, 0, 0), Food.position);
        foreach (GameObject part in GameObject.FindGameObjectsWithTag("Body")) Assert.NotEqual(part.transform.position, Food.position);
    }

    [Fact]
    public void FoodTakesOnlyAFreeCellAndStaysWhenNoneIs()
    {
        SceneManager.LoadScene("Game");
        // A grid of two cells, (0, 0) under the head and (1, 0), outside the scene.
        BoxCollider2D grid = new GameObject("Grid").AddComponent<BoxCollider2D>();
        // The box spans x -0.5 to 1.5 and y -0.5 to 0.25.
        grid.transform.position = new Vector3(0.5f, -0.125f, 0);
        grid.size = new Vector2(2, 0.75f);
        Object.FindObjectOfType<Food>().gridArea = grid;
        // Start puts the food on (1, 0); the head moves onto it, and with both cells taken it stays.
        Play("");
        Assert.Equal(5, Snake.len);
        Assert.Equal(new Vector3(1, 0, 0), Food.position);
        Assert.Contains("XDXDDDD", output.ToString());
    }

    [Fact]
    public void AWallEndsTheGameWithTheLengthAsPoints()
    {
        Begin();
        Food.position = new Vector3(2, 0, 0);
        Play("");
        Food.position = new Vector3(-12, 19.5f, 0);
        string shown = DieInWall();
        // When the panel shows, the snake is already back at its start with length 4, yet the
        // points keep the 5 it died with.
        Assert.StartsWith("(0, 0) glowa1 | (-1, 0) h | (-2, 0) h | (-3, 0) ogon4 | len 4", shown);
        Assert.EndsWith("| 5 points", shown);
        // With the panel up, a further frame leaves the head in place.
        Assert.StartsWith("(0, 0) glowa1", Play(""));
    }

    [Fact]
    public void CrossingLivesWhereTheNextCellIsFreeAndDiesWhereItIsNot()
    {
        Begin("Game", 8);
        // After w, a, s, a the head is back on its own body at (1, 0) and drawn on top, as the ^
        // shows; the next frame leaves the vSkok sprite on top there.
        Assert.StartsWith("(1, 0) glowa6^", Play("w", "a", "s", "a"));
        Assert.StartsWith("(1, -0.5) glowa2 | (1, 0) vSkok^", Play(""));
        Begin("Game", 8);
        // This route crosses where the next cell is taken, so the game ends with all 8 parts as
        // points.
        Assert.EndsWith("| 8 points", Play("w", "d", "s", "", "a", "w", ""));
    }

    [Fact]
    public void NeckCornersAndTailFollowTheTurn()
    {
        Begin();
        // The neck becomes the corner sprite gl, which moves one part down each frame until the
        // tail reaches it and changes from ogon4 to ogon2.
        Assert.StartsWith("(2, 0.5) glowa0 | (2, 0) gl | (1, 0) h | (0, 0) ogon4 |", Play("w", ""));
        Assert.StartsWith("(2, 1) glowa0 | (2, 0.5) v | (2, 0) gl | (1, 0) ogon4 |", Play(""));
        Assert.StartsWith("(2, 1.5) glowa0 | (2, 1) v | (2, 0.5) v | (2, 0) ogon2 |", Play(""));
    }

    [Fact]
    public void PanelRestartsOrExitsToMenu()
    {
        Begin();
        DieInWall();
        string shown = Play("r");
        Assert.StartsWith("(1, 0) glowa1", shown);
        Assert.DoesNotContain("points", shown);
        DieInWall();
        Play("e");
        Assert.NotNull(Object.FindObjectOfType<SceneLoader>());
        Assert.Null(Snake);
    }

    [Fact]
    public void FixedCameraEasesToTheHeadsScreen()
    {
        Begin();
        Play("", "", "", "", "", "", "", "", "", "", "", "");
        // Twelve frames bring the head to x 13; the camera has moved off 0 but is still easing.
        Assert.InRange(Camera.transform.position.x, 0.1f, 23);
        Play("w");
        for (int i = 0; i < 30; i++) Play("");
        // Thirty frames after turning up, it has settled within 0.05 of (24, 13).
        Assert.InRange(Camera.transform.position.x, 23.95f, 24.05f);
        Assert.InRange(Camera.transform.position.y, 12.95f, 13.05f);
        Assert.Equal(-10, Camera.transform.position.z);
    }

    [Fact]
    public void FollowingCameraTrailsTheHeadAndWidensWithLength()
    {
        Begin("Game2");
        Play("", "", "", "", "", "", "", "", "");
        Assert.InRange(Camera.transform.position.x, 0.1f, 9.9f);
        Assert.Equal(5, Camera.orthographicSize);
        Begin("Game2", 8);
        // Starting lengths 4, 8 and 16 give sizes 5, 6 and 7.
        Assert.Equal(6, Camera.orthographicSize);
        Begin("Game2", 16);
        Assert.Equal(7, Camera.orthographicSize);
    }

    [Fact]
    public void MusicPlaysWhenTheGameStarts()
    {
        Begin();
        Assert.True(Object.FindObjectOfType<Sound>().audioSource.isPlaying);
        Assert.Contains("AudioSource Music plays", output.ToString());
    }
}
