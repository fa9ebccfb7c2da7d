/*
 * Sends menu messages to a Pd patch: it switches menu music on at start and sends a click bang on
 * request.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public LibPdInstance audioControl;

    void Start()
    {
        audioControl.SendFloat("menu-music_on-off", 1);
    }

    public void Click()
    {
        Debug.Log("Click");
        audioControl.SendBang("click");
    }
}
