/*
 * Puts the food on a random free cell of the grid area. It samples points at 1-unit steps in x and
 * 0.5 in y inside the area's bounds, keeps those with no collider on the given layers, and moves
 * there at start and whenever the player touches it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Food : MonoBehaviour
{
    public BoxCollider2D gridArea;

    public LayerMask layerMask;

    Collider2D hitColl;
    List<Vector3> lista = new List<Vector3>();

    private void Start()
    {
        RandomizePosition();
    }

    private void RandomizePosition()
    {
        Bounds bounds = this.gridArea.bounds;
        for(float x = bounds.min.x + 0.5f; x < bounds.max.x; x += 1)
        {
            for (float y = bounds.min.y + 0.5f; y < bounds.max.y; y += 0.5f)
            {
                hitColl = Physics2D.OverlapPoint(new Vector2(x, y), this.layerMask);
                if (!hitColl)
                {
                    lista.Add(new Vector3(x, y, 0.0f));
                }
            }
        }
        // With no free point the food stays where it is.
        if (lista.Count == 0)
        {
            Debug.Log("XDXDDDD");
        }
        else {
            // Random.Range with ints excludes the upper bound, so the index is always valid.
            transform.position = lista[Random.Range(0,lista.Count)];
            lista.Clear();
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            RandomizePosition();
        }
    }
}
