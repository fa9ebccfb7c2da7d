/*
 * Animates a RawImage by choosing the frame from elapsed time multiplied by fps, with a modulo to
 * loop over the frames.
 */
using UnityEngine.UI;
using UnityEngine;
 
public class GIF : MonoBehaviour
{
    public Texture2D[] frames;
    public int fps = 10;
 
    void  Update()
    {
        // At 10 fps and 2.35 seconds, 23 % frames.Length picks the frame; with 8 frames that is
        // frame 7.
        int index = (int)(Time.time * fps) % frames.Length;
        GetComponent<RawImage>().texture = frames[index];
    }

}
