/*
 * Tiles a sprite downward or rightward across its scaled bounds. The tiles are child copies, each
 * with a BoxCollider2D and the Wall tag, and the original renderer is hidden. Awake builds the
 * tiles once; in edit mode, Update destroys all children and rebuilds them on every editor update.
 * Each tile is cloned from a template object that also stays as a child.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteRepeater : MonoBehaviour
{
    SpriteRenderer sprite;
    Vector2 spriteSize;

    GameObject childPrefab;
    SpriteRenderer childSprite;

    public bool vertical = true;
    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        // spriteSize is the unscaled sprite size. E.g. a sprite 1 unit tall at y scale 4 has
        // bounds 4, spriteSize.y 1 and Round(4) = 4, giving tiles at offsets 1 to 3 plus the
        // template at 0.
        spriteSize = new Vector2(sprite.bounds.size.x / transform.localScale.x, sprite.bounds.size.y / transform.localScale.y);
        childPrefab = new GameObject();
        childSprite = childPrefab.AddComponent<SpriteRenderer>();
        childPrefab.transform.position = transform.position;
        childSprite.sprite = sprite.sprite;

        GameObject newBox;
        if (vertical)
        {
            // The loop starts at 1 because the template itself sits at the origin as the first
            // tile, without a collider.
            for (int i = 1; i < Mathf.Round(sprite.bounds.size.y); i++)
            {
                newBox = Instantiate(childPrefab);
                newBox.transform.position = transform.position - new Vector3(0, spriteSize.y, 0) * i;
                newBox.AddComponent<BoxCollider2D>();
                newBox.tag = "Wall";
                
                // Setting parent keeps the world transform, so tiles keep their unscaled size
                // under the scaled parent.
                newBox.transform.parent = transform;
            }

        }
        else
        {
            for (int i = 1; i < Mathf.Round(sprite.bounds.size.x); i++)
            {
                newBox = Instantiate(childPrefab);
                newBox.transform.position = transform.position + new Vector3(spriteSize.x, 0, 0) * i;
                newBox.AddComponent<BoxCollider2D>();
                newBox.tag = "Wall";

                newBox.transform.parent = transform;
            }
        }
        
        childPrefab.transform.parent = transform;
        sprite.enabled = false;
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            // Every child, including the old template, is removed on each edit-mode Update before
            // the tiles are rebuilt.
            // Backwards, as each DestroyImmediate removes its child from the list at once.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(transform.GetChild(i).gameObject);
            }
            // Tile spacing still uses spriteSize from Awake; only the tile count follows the
            // current bounds.
            sprite.enabled = true;
            childPrefab = new GameObject();
            childSprite = childPrefab.AddComponent<SpriteRenderer>();
            childPrefab.transform.position = transform.position;
            childSprite.sprite = sprite.sprite;

            GameObject newBox;
            if (vertical)
            {
                for (int i = 1; i < Mathf.Round(sprite.bounds.size.y); i++)
                {
                    newBox = Instantiate(childPrefab);
                    newBox.transform.position = transform.position - new Vector3(0, spriteSize.y, 0) * i;
                    newBox.AddComponent<BoxCollider2D>();
                    newBox.tag = "Wall";
                    newBox.transform.parent = transform;
                }

            }
            else
            {
                for (int i = 1; i < Mathf.Round(sprite.bounds.size.x); i++)
                {
                    newBox = Instantiate(childPrefab);
                    newBox.transform.position = transform.position + new Vector3(spriteSize.x, 0, 0) * i;
                    newBox.AddComponent<BoxCollider2D>();
                    newBox.tag = "Wall";
                    newBox.transform.parent = transform;
                }
            }

            childPrefab.transform.parent = transform;
            sprite.enabled = false;
        }
        
    }
}
