/*
 * Carries a serialized sprite array for other code to read.
 */
using UnityEngine;
using Utils;

public class ResPathPrefab :MonoBehaviour
{
    public Sprite[] SpriteRes;
}
