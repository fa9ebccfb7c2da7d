/*
 * Drives one difficulty-menu button: each frame it compares its own index with the controller's
 * selection to set the animator's selected and pressed flags. Its public handlers play a click,
 * store a pair count in DifficultySet and load a scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DifficultMenuButton : MonoBehaviour
{
    
    [SerializeField]
    private DifficultMenuButtonController DifficultButtonController;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private DifficultAnimatorFunctions difficultAnimatorFunctions;

    [SerializeField]
    private int thisIndex;

    public AudioController audioControl;

    private void Update() 
    {
        if (DifficultButtonController.index == thisIndex)
        {
            animator.SetBool("selected", true);
            if (Input.GetAxis("Submit") == 1)
            {
                animator.SetBool("pressed", true);
                
            }
            else if (animator.GetBool("pressed"))
            {
                animator.SetBool("pressed", false);
                // Releasing Submit after a press sets disableOnce, so the next PlaySound call on
                // the animator functions is skipped.
                difficultAnimatorFunctions.disableOnce = true;
            }
        }
        else
        {
            animator.SetBool("selected", false);
        }
    }

    public void Normal()
    {
        audioControl.Click();
        // GameControl reads this value as the number of pairs to deal, so Normal deals 8 pairs (16
        // cards) and Hard 18 pairs.
        DifficultySet.difficulty = 8;
        SceneManager.LoadScene(3);
    }

    public void Hard()
    {
        audioControl.Click();
        DifficultySet.difficulty = 18;
        SceneManager.LoadScene(3);
    }

    public void Back()
    {
        audioControl.Click();
        SceneManager.LoadScene(0);
    }
}
