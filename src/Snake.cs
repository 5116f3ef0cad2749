/*
 * Runs a grid snake whose head is this object's transform and whose body segments are spawned
 * prefabs, stepped once per FixedUpdate with one-unit horizontal and half-unit vertical moves. The
 * head may cross over its own body, and a per-segment level list tracks how long each part of a
 * crossing stays raised, which drives sorting order and jump sprites. Update only turns WASD into
 * a direction. FixedUpdate moves the snake and re-sprites the head, neck, body and tail. Trigger
 * contacts grow the snake or end the game, which rebuilds the body at once and shows the game-over
 * screen with the length reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class Snake : MonoBehaviour
{
    public GameOverScreen gameOverScreen;
    public AudioSource audioSource;
    public int initialSize = 4;
    public Transform segmentPrefab;

    Vector3 nextPosition = Vector3.zero;
    /// <summary>
    /// Tail position taken at the start of each fixed step, before anything moves; compared with
    /// the new tail position to choose the tail sprite.
    /// </summary>
    Vector3 oldTailPosition = Vector3.zero;
    Vector3 tailPosition = Vector3.zero;
    Vector3 beforeTailPosition = Vector3.zero;
    int tailIndex;
    /// <summary>
    /// Unit step direction; its x is applied as a whole cell and its y as half a cell when the head
    /// moves.
    /// </summary>
    Vector2 direction = Vector2.zero;
     /// <summary>
     /// Index 0 is always this transform (the head), index 1 the neck and the last index the tail;
     /// the neck sprite code reads segments[2], so at least three segments are needed.
     /// </summary>
     List<Transform> segments = new List<Transform>();
    /// <summary>
    /// Parallel to segments: a positive value marks a segment raised over a crossing and counts
    /// down the steps it stays raised.
    /// </summary>
    List<int> level = new List<int>();
    int levelTemp;
    /// <summary>
    /// Segment count set by ResetState and raised by Grow; the zoom camera reads it.
    /// </summary>
    public int len;
    /// <summary>
    /// Length saved at the last reset and shown on the game-over screen as the score.
    /// </summary>
    public int oldLen;
    /// <summary>
    /// While true the snake neither moves nor takes input; GameOverScreen.RestartButton clears it.
    /// </summary>
    public bool gameOver;

    /// <summary>
    /// Head sprites: 0–3 for up, right, down and left on the ground, 4–7 for the same directions
    /// while raised.
    /// </summary>
    public Sprite[] glowa;
    public Sprite[] ogon;
    /// <summary>
    /// Corner sprites for the neck, picked in FixedUpdate from where the segment behind it and the
    /// head lie.
    /// </summary>
    public Sprite gl;
    public Sprite gp;
    public Sprite dp;
    public Sprite dl;
    public Sprite h;
    public Sprite v;
    public Sprite hSkok;
    public Sprite vSkok;
    /// <summary>
    /// True when the cell ahead of the head holds no body segment; touching Body ends the game only
    /// when it is false.
    /// </summary>
    bool skok;
    /// <summary>
    /// False while the head shares a cell with a body segment, which blocks turning until the head
    /// has moved off.
    /// </summary>
    bool skret;
    bool lot;



    private void Start()
    {
        ResetState();
    }

    /// <summary>
    /// Reads keys only; the chosen direction takes effect at the next FixedUpdate.
    /// </summary>
    private void Update()
    {
        if (skret && !gameOver)
        {
            // A key is accepted only if the neck is not on that side of the head, so even two
            // presses between fixed steps cannot send the head back into the neck; moving right,
            // the neck is left of the head, so A is refused.
            if (Input.GetKeyDown(KeyCode.W) && segments[1].position.y - segments[0].position.y <= 0)
            {
                direction = Vector2.up;
            }
            else if (Input.GetKeyDown(KeyCode.S) && segments[1].position.y - segments[0].position.y >= 0)
            {
                direction = Vector2.down;
            }
            else if (Input.GetKeyDown(KeyCode.A) && segments[1].position.x - segments[0].position.x >= 0)
            {
                direction = Vector2.left;
            }
            else if (Input.GetKeyDown(KeyCode.D) && segments[1].position.x - segments[0].position.x <= 0)
            {
                direction = Vector2.right;
            }

        }
    }

    private void FixedUpdate()
    {
        // During game over nothing moves, so this equals the current tail position.
        oldTailPosition = segments[segments.Count-1].position;
        if (!gameOver)
        {
            // Walks from the tail forward so each segment copies its predecessor's position before
            // that predecessor moves.
            for (int i = segments.Count - 1; i > 0; i--)
            {
                segments[i].position = segments[i - 1].position;
            }
            // Rounding snaps the head back onto the grid (whole units in x, halves in y) before
            // stepping, so the exact == comparisons below keep matching; for example (3, 1.5)
            // moving up becomes (3, 2).
            transform.position = new Vector3(Mathf.Round(transform.position.x) + direction.x, Mathf.Round(transform.position.y*2) * 0.5f + direction.y*0.5f, 0.0f);
        }
        // nextPosition is the cell the head will enter next step.
        nextPosition = new Vector3(direction.x + transform.position.x, direction.y * 0.5f + transform.position.y, 0);
        skret = true;
        levelTemp = 0;
        // A head standing on a body segment means a crossing: levelTemp becomes the number of
        // segments from the crossed one to the tail, so 6 segments with the head on index 2 gives
        // 4.
        for (int i = 1; i < segments.Count; i++)
        {
            if (segments[i].position == transform.position)
            {
                levelTemp = segments.Count - i;
                skret = false;
                break;
            }
        }
        // skok is cleared when the next cell is body, so a crossing is only survived where the
        // head can land on a free cell beyond it.
        skok = true;
        for (int i = 1; i < segments.Count; i++)
        {
            if (segments[i].position == nextPosition)
            {
                skok = false;
                break;
            }
        }
        // Moves each level one segment back per step and drops it by one, so a value of 4 on the
        // head reads 3 on the neck, 2 on the next segment and so on down to 0; running tail-ward
        // first keeps level[i-1] at last step's value.
        for (int i = segments.Count - 2; i > 1; i--)
        {
            if (level[i - 1] > 0)
            {
                level[i] = level[i - 1] - 1;
            }
            else
            {
                level[i] = 0;
            }
            // When the raised state matches the segment ahead, its sprite and order are copied:
            // segment i now sits in the cell segment i-1 had, and i-1 is not re-sprited yet, so
            // the shape stays with the cell. At a boundary the segment gets a plain straight
            // sprite at order 0.
            if ((level[i] > 0 && level[i - 1] > 0) || (level[i] == 0 && level[i - 1] == 0))
            {
                segments[i].gameObject.GetComponent<SpriteRenderer>().sprite = segments[i-1].gameObject.GetComponent<SpriteRenderer>().sprite;
                segments[i].gameObject.GetComponent<SpriteRenderer>().sortingOrder = segments[i - 1].gameObject.GetComponent<SpriteRenderer>().sortingOrder;
            }
            else
            {
                segments[i].gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
                if (segments[i - 1].position.x == segments[i].position.x)
                {
                    segments[i].gameObject.GetComponent<SpriteRenderer>().sprite = v;
                }
                else
                {
                    segments[i].gameObject.GetComponent<SpriteRenderer>().sprite = h;
                }
            }
        }
        // The neck's level is derived the same way, and then the head takes this step's crossing
        // value.
        if (level[0] > 0)
        {
            level[1] = level[0] - 1;
        }
        else
        {
            level[1] = 0;
        }
        level[0] = levelTemp;
        // Order 1000 draws a raised head above the body it crosses.
        if(level[0] > 0)
        {
            segments[0].gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;
        }
        else
        {
            segments[0].gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
        }

        if (direction == Vector2.up)
        {
            if (level[0] > 0)
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[4];
            }
            else
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[0];
            }
        }
        else if (direction == Vector2.right)
        {
            if (level[0] > 0)
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[5];
            }
            else
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[1];
            }
        }
        else if (direction == Vector2.down)
        {
            if (level[0] > 0)
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[6];
            }
            else
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[2];
            }
        }
        else if (direction == Vector2.left)
        {
            if (level[0] > 0)
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[7];
            }
            else
            {
                segments[0].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[3];
            }
        }

        // The neck goes back to order 0 and is raised again only for the straight jump sprites
        // below, so a corner neck is never drawn raised.
        segments[1].gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;

        // Three segments in one column or row give a straight neck; otherwise the corner is chosen
        // from where segment 2 lies vertically and, if it is level with the neck, from where the
        // head lies.
        if (segments[2].position.x == segments[1].position.x && segments[1].position.x == segments[0].position.x)
        {
            if (level[1] == 0)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = v;
            }
            else
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = vSkok;
                segments[1].gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;
            }
        }
        else if (segments[2].position.y == segments[1].position.y && segments[1].position.y == segments[0].position.y)
        {
            if (level[1] == 0)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = h;
            }
            else
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = hSkok;
                segments[1].gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;
            }
        }
        else if (segments[2].position.y > segments[1].position.y)
        {
            if (segments[1].position.x > segments[0].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = gl;
            }
            if (segments[1].position.x < segments[0].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = gp;
            }
        }
        else if (segments[2].position.y < segments[1].position.y)
        {
            if (segments[1].position.x > segments[0].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = dl;
            }
            if (segments[1].position.x < segments[0].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = dp;
            }
        }
        else if (segments[0].position.y > segments[1].position.y)
        {
            if (segments[1].position.x > segments[2].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = gl;
            }
            if (segments[1].position.x < segments[2].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = gp;
            }
        }
        else if (segments[0].position.y < segments[1].position.y)
        {
            if (segments[1].position.x > segments[2].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = dl;
            }
            if (segments[1].position.x < segments[2].position.x)
            {
                segments[1].gameObject.GetComponent<SpriteRenderer>().sprite = dp;
            }
        }
        // The tail sprite is picked from the segment ahead (beforeTailPosition) and the tail's
        // previous position (oldTailPosition): ogon 0–11, three per approach side.
        tailIndex = segments.Count - 1;
        tailPosition = segments[tailIndex].position;
        beforeTailPosition = segments[tailIndex-1].position;
        // For example, with the segment ahead above the tail and the tail having come from the
        // right, the sprite is ogon[0]; a tail that did not move, as during game over, gets the
        // middle sprite of its group (1, 4, 7 or 10).
        if (beforeTailPosition.y > tailPosition.y)
        {
            if (oldTailPosition.x > tailPosition.x)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[0];
                
            }
            else if (oldTailPosition.x == tailPosition.x)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[1];
                
            }
            else if (oldTailPosition.x < tailPosition.x)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[2];
                
            }
        }
        else if (beforeTailPosition.x > tailPosition.x)
        {
            if (oldTailPosition.y < tailPosition.y)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[3]; 
                
            }
            else if (oldTailPosition.y == tailPosition.y)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[4]; 
                
            }
            else if (oldTailPosition.y > tailPosition.y)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[5];
                
            }
        }
        else if (beforeTailPosition.y < tailPosition.y)
        {
            if (oldTailPosition.x < tailPosition.x)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[6]; 
                
            }
            else if (oldTailPosition.x == tailPosition.x)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[7]; 
                
            }
            else if (oldTailPosition.x > tailPosition.x)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[8]; 
                
            }
        }
        else if (beforeTailPosition.x < tailPosition.x)
        {
            if (oldTailPosition.y > tailPosition.y)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[9]; 
                
            }
            else if (oldTailPosition.y == tailPosition.y)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[10];
                
            }
            else if (oldTailPosition.y < tailPosition.y)
            {
                segments[tailIndex].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[11]; 
                
            }
        }
    }

    /// <summary>
    /// Adds a segment on the tail's cell with the tail's sprite; on the next step it copies the old
    /// tail's unmoved position while the old tail moves on, so the body extends by one.
    /// </summary>
    private void Grow()
    {
        Transform segment = Instantiate(this.segmentPrefab);
        segment.position = segments[segments.Count - 1].position;
        segment.gameObject.GetComponent<SpriteRenderer>().sprite = segments[segments.Count-1].gameObject.GetComponent<SpriteRenderer>().sprite;

        this.segments.Add(segment);
        level.Add(0);
        // Every positive level is raised by one for the extra tail segment, matching levelTemp's
        // count of segments from a crossing to the tail.
        for(int i = 0; i < level.Count; i++)
        {
            if(level[i] > 0)
            {
                level[i] = level[i] + 1;
            }
        }
        this.len++;
    }

    /// <summary>
    /// Rebuilds the starting snake at the origin, facing right; called from Start and on every
    /// death.
    /// </summary>
    private void ResetState()
    {
        // The length reached is saved before the reset so it can be shown as the score.
        oldLen = this.len;
        len = this.initialSize;
        levelTemp = 0;
        // Index 0 is the snake's own transform, so it is kept and only spawned segments are
        // destroyed.
        for (int i = 1; i < this.segments.Count; i++)
        {
            Destroy(this.segments[i].gameObject);
        }
        this.segments.Clear();
        this.level.Clear();
        this.segments.Add(this.transform);
        level.Add(0);
        this.transform.position = Vector3.zero;
        
        segments[segments.Count - 1].gameObject.GetComponent<SpriteRenderer>().sprite = glowa[1];

        // Body segments are placed one unit apart to the left of the head; initialSize 4 gives x =
        // 0, -1, -2, -3.
        for (int i = 1; i < this.initialSize; i++)
        {
            this.segments.Add(Instantiate(this.segmentPrefab));
            this.segments[i].position = this.segments[i - 1].position + Vector3.left;
            this.segments[i].gameObject.GetComponent<SpriteRenderer>().sprite = h;
            level.Add(0);
        }

        // ogon[4] is the sprite the tail rules pick for a tail with the segment ahead to its right
        // and no vertical movement.
        segments[segments.Count-1].gameObject.GetComponent<SpriteRenderer>().sprite = ogon[4];
        direction = Vector2.right;

        
        // At Start gameOver is false, so no screen appears; after a death the snake is already
        // rebuilt behind the screen and stays still until the flag is cleared.
        if (gameOver)
        {
            gameOverScreen.Setup(oldLen);
        }
        
    }

    /// <summary>
    /// Food grows the snake and plays the sound; Obstacle always ends the game; Body ends it only
    /// when the latest FixedUpdate found the next cell occupied, which lets the head hop over a
    /// single body cell.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Food")
        {
            Grow();
            audioSource.Play();
        }
        else if (other.tag == "Obstacle")
        {
            gameOver = true;
            ResetState();
        }
        else if (other.tag == "Body" && !skok)
        {
            gameOver = true;
            ResetState();
        }
    }

}
