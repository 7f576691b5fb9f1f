/*
 * Loops a UISprite through the names in anims, switching every time seconds for as long as the
 * object is active. The index starts at 0, so the first switch shows the second entry, and it
 * wraps back to 0 after the last.
 */
using System.Collections;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

public class NGUIAnimation : MonoBase
{

    public float time;
    public List<string> anims;
    private UISprite sprite;
    int index;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<UISprite>();
        StartCoroutine("StartAnim");
    }

    IEnumerator StartAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(time);
            index++;
            if (index >= anims.Count)
            {
                index = 0;
            }
            sprite.spriteName = anims[index];
        }
    }
}
