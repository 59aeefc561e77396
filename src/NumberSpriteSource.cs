/*
 * Asset holding the number sprites, looked up by index. NumberCtrl uses 0 to 9 for digits and 10
 * for '+', so those slots must be filled in that order.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Source", menuName = "Source/NumberSpriteSource", order = 1)]
public class NumberSpriteSource : ScriptableObject
{
    /* fields */
    public Sprite[] sprites;

    /* fields */
    public int Count
    {
        get
        {
            return sprites.Length;
        }
    }

    /* method */
    public Sprite Get(int value)
    {
        // No range check; an index past the array throws.
        return sprites[value];
    }
}
