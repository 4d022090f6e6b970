/*
 * Holds a sprite array set in the Inspector; its Start and Update do nothing.
 */
using UnityEngine;

public class SkinScripts : MonoBehaviour
{
    public Sprite[] skins;

    void Start()
    {

    }

    void Update()
    {

    }
}
