/*
 * Plays a difficulty-menu sound clip through the controller's audio source, skipping exactly one
 * call after disableOnce is set and clearing it then.
 */
using UnityEngine;

public class DifficultAnimatorFunctions : MonoBehaviour
{
    
    [SerializeField]
    private DifficultMenuButtonController DifficultButtonController;

    public bool disableOnce;

    private void PlaySound(AudioClip whichSound)
    {
        if (disableOnce == false)
        {
            DifficultButtonController.audioSource.PlayOneShot(whichSound);
        }
        else
        {
            disableOnce = false;
        }
    }
}
