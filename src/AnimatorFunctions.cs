/*
 * Plays a menu sound clip through the menu controller's audio source, except that one call is
 * skipped after disableOnce is set, which also clears the flag.
 */
using UnityEngine;

public class AnimatorFunctions : MonoBehaviour
{
    
    [SerializeField]
    private MenuButtonController menuButtonController;

    public bool disableOnce;

    private void PlaySound(AudioClip whichSound)
    {
        // A set flag swallows exactly one sound request.
        if (disableOnce == false)
        {
            menuButtonController.audioSource.PlayOneShot(whichSound);
        }
        else
        {
            disableOnce = false;
        }
    }
}
